/* Stands in for Unity's coroutine types: Coroutine, YieldInstruction, WaitForSeconds, WaitForSecondsRealtime, CustomYieldInstruction, AsyncOperation. */
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour _owner;
		internal readonly IEnumerator _root;
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal object _wait;
		internal float _until;
		internal int _lastFrame;
		internal bool _done;

		internal Coroutine(MonoBehaviour owner, IEnumerator root)
		{
			_owner = owner;
			_root = root;
			_stack.Push(root);
		}

		internal void Stop()
		{
			_done = true;
			_owner._coroutines.Remove(this);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	/* Waits in unscaled time; as in the engine, it ends on a later frame, never on the one that asked. */
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float _until;
		readonly int _frame;
		public WaitForSecondsRealtime(float time) { _until = Time.realtimeSinceStartup + time; _frame = Time.frameCount; }
		public override bool keepWaiting => Time.frameCount == _frame || Time.realtimeSinceStartup < _until;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool _done;
		public bool isDone => _done;
		internal void Complete() { _done = true; }
	}
}
