/*
 * Tween target over a GameObject's transform. Its Color is a tk2d sprite's or a TextLabel's on
 * the same object unless a subclass overrides it. Its tweens run in the game-wide TweenRunner,
 * whether or not the object is active, until it is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tween
{
	public class TweenTarget : MonoBehaviour, ITarget
	{
		/// <summary>
		/// Live tweens of this target; TweenRunner steps them each frame and removes finished ones,
		/// and the Stop methods remove from it directly.
		/// </summary>
		internal readonly List<BaseTween> Tweens = new List<BaseTween>();

		public Vector3 Scale { get { return transform.localScale; } set { transform.localScale = value; } }
		public Vector3 Position { get { return transform.position; } set { transform.position = value; } }
		public Vector3 LocalPosition { get { return transform.localPosition; } set { transform.localPosition = value; } }
		public Vector3 Rotation { get { return transform.eulerAngles; } set { transform.eulerAngles = value; } }
		public Vector3 LocalRotation { get { return transform.localEulerAngles; } set { transform.localEulerAngles = value; } }
		public bool Visible { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }

		/// <summary>
		/// Getter tries the tk2d sprite, then the TextLabel, else reports white; the setter prefers
		/// the sprite too and drops the value when neither exists.
		/// </summary>
		public virtual Color Color
		{
			get
			{
				var sprite = GetComponent<tk2dBaseSprite>();
				if (sprite != null) return sprite.color;
				var label = GetComponent<TextLabel>();
				return label != null ? label.Color : Color.white;
			}
			set
			{
				var sprite = GetComponent<tk2dBaseSprite>();
				var label = GetComponent<TextLabel>();
				if (sprite != null) sprite.color = value;
				else if (label != null) label.Color = value;
			}
		}

		/// <summary>
		/// TimeMode is set before Start and Start runs before the add, so the first Step sees a
		/// started tween in the right time mode; the same tween added twice would be stepped twice
		/// per frame.
		/// </summary>
		public void RunTween( BaseTween tween, TimeMode timeMode = TimeMode.Default )
		{
			tween.TimeMode = timeMode;
			tween.Start(this);
			Tweens.Add(tween);
			TweenRunner.Add(this);
		}

		public void StopTween( BaseTween tween )
		{
			Tweens.Remove(tween);
		}

		/// <summary>
		/// Removes every tween with this tag; a tween removed mid-frame is skipped by the runner's
		/// Contains check.
		/// </summary>
		public void StopTween( int tag )
		{
			Tweens.RemoveAll(x => x.Tag == tag);
		}

		public void StopAllTweens()
		{
			Tweens.Clear();
		}
	}

	/// <summary>
	/// Created lazily through Game.InitSingleton on the first Add and kept as the one static
	/// instance.
	/// </summary>
	internal class TweenRunner : MonoBehaviour
	{
		private static TweenRunner _instance;

		private readonly List<TweenTarget> _targets = new List<TweenTarget>();

		internal static void Add( TweenTarget target )
		{
			if (_instance == null)
				_instance = Game.InitSingleton<TweenRunner>();
			if (!_instance._targets.Contains(target))
				_instance._targets.Add(target);
		}

		private void Update()
		{
			// Drops destroyed targets (Unity's null check) and idle ones; a later RunTween re-adds
			// the target.
			_targets.RemoveAll(target => target == null || target.Tweens.Count == 0);
			// Both loops walk snapshots, so a tween's step may start or stop tweens without
			// breaking enumeration.
			foreach (var target in _targets.ToArray())
			{
				foreach (var tween in target.Tweens.ToArray())
				{
					if (!target.Tweens.Contains(tween))
						continue;
					// UnscaledTime keeps moving when Time.timeScale is 0; any other mode follows
					// scaled time.
					tween.Step(tween.TimeMode == TimeMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
					if (tween.IsDone)
						target.Tweens.Remove(tween);
				}
			}
		}
	}
}
