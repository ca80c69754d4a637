/*
 * Tweens without duration that act once when reached (InvokeAction calls an action,
 * DestroyObject destroys a GameObject), and Delay, which only takes its time.
 */
using System;
using UnityEngine;

namespace Tween
{
	public abstract class InstantTween : BaseTween
	{
		private bool _done;

		protected InstantTween() : base(0f)
		{
		}

		public override void Start( ITarget target )
		{
			base.Start(target);
			_done = false;
		}

		public override void Update( float t )
		{
			if (_done)
				return;
			_done = true;
			Act();
		}

		protected abstract void Act();
	}

	public class InvokeAction : InstantTween
	{
		private readonly Action _action;

		public InvokeAction( Action action )
		{
			_action = action;
		}

		protected override void Act()
		{
			if (_action != null) _action();
		}
	}

	public class DestroyObject : InstantTween
	{
		private readonly GameObject _gameObject;

		public DestroyObject( GameObject gameObject )
		{
			_gameObject = gameObject;
		}

		protected override void Act()
		{
			UnityEngine.Object.Destroy(_gameObject);
		}
	}

	public class Delay : BaseTween
	{
		public Delay( float duration ) : base(duration)
		{
		}

		public override void Update( float t )
		{
		}
	}
}
