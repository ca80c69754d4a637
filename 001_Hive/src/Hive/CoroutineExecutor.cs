/*
 * Runs a coroutine with nested coroutines flattened into one enumerator. Whenever the running
 * enumerator yields another IEnumerator, that child becomes active and the parent waits on a stack
 * until the child ends.
 */
using System.Collections;
using System.Collections.Generic;


namespace Hive
{
    public class CoroutineExecutor : IEnumerator
    {
        /// <summary>
        /// Suspended parents, with the most recently suspended one on top.
        /// </summary>
        private Stack<IEnumerator> _stack = new Stack<IEnumerator>();

        private IEnumerator _activeCoroutine = null;

        public object Current
        {
            get { return _activeCoroutine != null ? _activeCoroutine.Current : null; }
        }

        public CoroutineExecutor(IEnumerator coroutine)
        {
            _activeCoroutine = coroutine;
        }

        public bool MoveNext()
        {
            if (_activeCoroutine == null) return false;

            bool result = _activeCoroutine.MoveNext();

            if (result)
            {
                // This step still returns true, and Current then reads the child before its first
                // MoveNext.
                if (_activeCoroutine.Current is IEnumerator)
                {
                    _stack.Push(_activeCoroutine);
                    _activeCoroutine = _activeCoroutine.Current as IEnumerator;
                }
            }
            else
            {
                // The parent resumes, and this step returns true with Current set to the parent's
                // last yield, which is the finished child itself.
                _activeCoroutine =  _stack.Count > 0 ? _stack.Pop() : null;

                result = _activeCoroutine != null;
            }

            return result;
        }

        public void Reset()
        {
            _activeCoroutine = null;
            _stack.Clear();
        }
    }
}
