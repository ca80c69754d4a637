/*
 * Ease wrappers: each runs its tween over the same duration with time bent by an ease curve
 * from Ease/, so the tween still ends at its end value.
 */
namespace Tween
{
	public abstract class EaseTween : BaseTween
	{
		private readonly BaseTween _tween;

		/// <summary>
		/// Taking the inner tween's Duration keeps the wrapper's timing and IsDone the same as
		/// those of the unwrapped tween.
		/// </summary>
		protected EaseTween( BaseTween tween ) : base(tween.Duration)
		{
			_tween = tween;
		}

		public override void Start( ITarget target )
		{
			base.Start(target);
			_tween.Start(target);
		}

		public override void Update( float t )
		{
			// The inner tween gets Curve(t) instead of t and is never stepped itself, so its own
			// Elapsed stays 0; its Lerp extends past the ends when a curve leaves 0 to 1.
			_tween.Update(Curve(t));
		}

		protected abstract float Curve( float t );
	}

	public class EaseExponentialIn : EaseTween
	{
		public EaseExponentialIn( BaseTween tween ) : base(tween) { }

		/// <summary>
		/// Each curve is its ease with start 0, change 1 and duration 1, so t from 0 to 1 maps to a
		/// fraction of the inner tween's change.
		/// </summary>
		protected override float Curve( float t ) { return Ease.Expo.EaseIn(t, 0f, 1f, 1f); }
	}

	public class EaseExponentialOut : EaseTween
	{
		public EaseExponentialOut( BaseTween tween ) : base(tween) { }

		protected override float Curve( float t ) { return Ease.Expo.EaseOut(t, 0f, 1f, 1f); }
	}

	public class EaseSinOut : EaseTween
	{
		public EaseSinOut( BaseTween tween ) : base(tween) { }

		protected override float Curve( float t ) { return Ease.Sine.EaseOut(t, 0f, 1f, 1f); }
	}

	public class EaseElasticIn : EaseTween
	{
		private readonly float _period;

		public EaseElasticIn( BaseTween tween, float period ) : base(tween) { _period = period; }

		protected override float Curve( float t ) { return Ease.Elastic.EaseIn(t, 0f, 1f, 1f, _period); }
	}

	public class EaseElasticOut : EaseTween
	{
		private readonly float _period;

		public EaseElasticOut( BaseTween tween, float period ) : base(tween) { _period = period; }

		protected override float Curve( float t ) { return Ease.Elastic.EaseOut(t, 0f, 1f, 1f, _period); }
	}
}
