/*
 * Factory of tweens by method, for callers that name them as Tween.Tween.PositionTo(...).
 */
using System;
using UnityEngine;

namespace Tween
{
	/// <summary>
	/// Each method only wraps the matching tween constructor and returns it as BaseTween, so calls
	/// nest, e.g. Sequence(EaseExponentialOut(PositionTo(p, 0.5f)), Invoke(done)).
	/// </summary>
	public static class Tween
	{
		public static BaseTween Sequence( params BaseTween[] tweens ) { return new Sequence(tweens); }
		public static BaseTween EaseExponentialIn( BaseTween tween ) { return new EaseExponentialIn(tween); }
		public static BaseTween EaseExponentialOut( BaseTween tween ) { return new EaseExponentialOut(tween); }
		public static BaseTween PositionTo( Vector3 position, float duration ) { return new PositionTo(position, duration); }
		public static BaseTween PositionBy( Vector3 shift, float duration ) { return new PositionBy(shift, duration); }
		/// <summary>
		/// The action is only stored in an InvokeAction here; nothing runs it yet.
		/// </summary>
		public static BaseTween Invoke( Action action ) { return new InvokeAction(action); }
	}
}
