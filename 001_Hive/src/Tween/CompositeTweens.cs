/*
 * Tweens made of tweens: Sequence runs its parts one after another, Union runs them together
 * for the longest one's duration, and RepeatForever restarts its tween whenever it ends.
 */
using UnityEngine;

namespace Tween
{
	public class Sequence : BaseTween
	{
		private readonly BaseTween[] _tweens;
		private int _index;
		private bool _started;
		private float _begin;

		public Sequence( params BaseTween[] tweens ) : base(TotalDuration(tweens))
		{
			_tweens = tweens;
		}

		public override void Start( ITarget target )
		{
			base.Start(target);
			_index = 0;
			_started = false;
			_begin = 0f;
		}

		public override void Update( float t )
		{
			// A t of 1 becomes infinite time, so every remaining part finishes even when float
			// sums fall short. With parts of 1 s and 2 s, t 0.5 is time 1.5: the first gets 1, the
			// second (1.5 - 1) / 2 = 0.25.
			float time = t >= 1f ? float.PositiveInfinity : t * Duration;
			while (_index < _tweens.Length)
			{
				var tween = _tweens[_index];
				if (!_started)
				{
					tween.Start(Target);
					_started = true;
				}
				float end = _begin + tween.Duration;
				// A part at or past its end gets exactly 1, which also keeps a zero-length part
				// from dividing by zero; _index only moves forward until Start, so a smaller t
				// never rewinds a finished part.
				tween.Update(time >= end ? 1f : (time - _begin) / tween.Duration);
				if (time < end)
					return;
				_begin = end;
				_index++;
				_started = false;
			}
		}

		private static float TotalDuration( BaseTween[] tweens )
		{
			float duration = 0f;
			foreach (var tween in tweens)
				duration += tween.Duration;
			return duration;
		}
	}

	public class Union : BaseTween
	{
		private readonly BaseTween[] _tweens;

		public Union( params BaseTween[] tweens ) : base(LongestDuration(tweens))
		{
			_tweens = tweens;
		}

		public override void Start( ITarget target )
		{
			base.Start(target);
			foreach (var tween in _tweens)
				tween.Start(target);
		}

		public override void Update( float t )
		{
			foreach (var tween in _tweens)
			{
				float time = t * Duration;
				// Each part's fraction is the union's time over the part's own duration, and once
				// past it the part gets 1. With parts of 1 s and 4 s, t 0.5 gives them 1 and 0.5.
				tween.Update(time < tween.Duration ? time / tween.Duration : Mathf.Max(t, 1f));
			}
		}

		private static float LongestDuration( BaseTween[] tweens )
		{
			float duration = 0f;
			foreach (var tween in tweens)
				duration = Mathf.Max(duration, tween.Duration);
			return duration;
		}
	}

	public class RepeatForever : BaseTween
	{
		private readonly BaseTween _tween;

		/// <summary>
		/// An infinite Duration keeps IsDone false, so the repeat never ends by itself.
		/// </summary>
		public RepeatForever( BaseTween tween ) : base(float.PositiveInfinity)
		{
			_tween = tween;
		}

		public override void Start( ITarget target )
		{
			base.Start(target);
			_tween.Start(target);
		}

		public override void Step( float deltaTime )
		{
			_tween.Step(deltaTime);
			while (_tween.IsDone)
			{
				// Time left past the end carries into the next round: a 1 s tween stepped by 2.5 s
				// restarts twice and sits at 0.5 s. A zero-length tween breaks out, since stepping
				// it would never make progress.
				float rest = _tween.Elapsed - _tween.Duration;
				_tween.Start(Target);
				if (_tween.Duration <= 0f)
					break;
				_tween.Step(rest);
			}
		}

		public override void Update( float t )
		{
		}
	}
}
