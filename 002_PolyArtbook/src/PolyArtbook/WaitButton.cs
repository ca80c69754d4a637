/*
 * A ScaleButton that can show a waiter object as its child while waiting, with hooks for
 * subclasses when waiting starts or ends.
 */
using System;
using UnityEngine;

namespace PolyArtbook
{
    public class WaitButton : ScaleButton
    {
        private ButtonWaiter _waiter;
        private bool _activeWaiter;

        /// <summary>
        /// Setting the same value does nothing; true creates the waiter once, parents it at local z
        /// -0.2 on this layer and calls OnStartWaiter, false destroys it and calls OnEndWaiter.
        /// </summary>
        protected bool ActiveWaiter
		{
            get
            {
                return _activeWaiter;
            }
            set
            {
                if (_activeWaiter == value) return;
                _activeWaiter = value;
                if (_activeWaiter)
                {
                    if (_waiter == null)
                    {
                        _waiter = CreateWaiter();
                        _waiter.transform.SetParent(transform);
                        _waiter.transform.localPosition = new Vector3(0, 0, -0.2f);
                        _waiter.Layer = gameObject.layer;
                    }
                    OnStartWaiter(EventArgs.Empty);
                }
                else
                {
                    if (_waiter != null)
                    {
                        Destroy(_waiter.gameObject);
                        _waiter = null;
                    }
                    OnEndWaiter(EventArgs.Empty);
                }
            }
		}

        protected virtual ButtonWaiter CreateWaiter()
        {
            return Instantiate(Resources.Load<ButtonWaiter>("Prefabs/Subscribe/ButtonWaiter"));
        }

        protected virtual void OnStartWaiter(EventArgs args) { }
        protected virtual void OnEndWaiter(EventArgs args) { }

        /// <summary>
        /// Given to the base class as its press requirement; by default it reports whether the
        /// waiter is active, and subclasses may override it.
        /// </summary>
        protected virtual bool OnPressRequirement()
        {
            return _activeWaiter;
        }

        protected override void Awake()
        {
            base.Awake();

            PressRequirement = OnPressRequirement;
        }
	}
}
