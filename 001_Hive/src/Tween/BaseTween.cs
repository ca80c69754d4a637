/*
 * Base of all tweens: Duration, Tag, the ITarget it runs on, and the time mode it steps by.
 * Start takes the target, Step advances by seconds, Update sets the state at the part t of Duration.
 */
using UnityEngine;

namespace Tween
{
	public abstract class BaseTween
	{
		private float _elapsed;

		protected BaseTween( float duration )
		{
			Duration = duration;
		}

		public int Tag { get; set; }
		public float Duration { get; private set; }
		public float Elapsed { get { return _elapsed; } }
		public ITarget Target { get; private set; }
		public TimeMode TimeMode { get; set; }

		public virtual bool IsDone
		{
			get { return _elapsed >= Duration; }
		}

		public virtual void Start( ITarget target )
		{
			Target = target;
			_elapsed = 0f;
		}

		public virtual void Step( float deltaTime )
		{
			_elapsed += deltaTime;
			Update(Duration > 0f ? Mathf.Min(_elapsed / Duration, 1f) : 1f);
		}

		public abstract void Update( float t );

		protected static float Lerp( float from, float to, float t )
		{
			return from * (1f - t) + to * t;
		}
	}
}
