/*
 * Tween target over a GameObject's transform. Its Color is a tk2d sprite's or a TextLabel's on
 * the same object unless a subclass overrides it. The tweens run in the object's TweenRunner.
 */
using UnityEngine;

namespace Tween
{
	public class TweenTarget : MonoBehaviour, ITarget
	{
		public Vector3 Scale { get { return transform.localScale; } set { transform.localScale = value; } }
		public Vector3 Position { get { return transform.position; } set { transform.position = value; } }
		public Vector3 LocalPosition { get { return transform.localPosition; } set { transform.localPosition = value; } }
		public Vector3 Rotation { get { return transform.eulerAngles; } set { transform.eulerAngles = value; } }
		public Vector3 LocalRotation { get { return transform.localEulerAngles; } set { transform.localEulerAngles = value; } }
		public bool Visible { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }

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

		public void RunTween( BaseTween tween, TimeMode timeMode = TimeMode.Default )
		{
			var runner = GetComponent<TweenRunner>();
			if (runner == null) runner = gameObject.AddComponent<TweenRunner>();
			tween.TimeMode = timeMode;
			tween.Start(this);
			runner.Tweens.Add(tween);
		}

		public void StopTween( BaseTween tween )
		{
			var runner = GetComponent<TweenRunner>();
			if (runner != null) runner.Tweens.Remove(tween);
		}

		public void StopTween( int tag )
		{
			var runner = GetComponent<TweenRunner>();
			if (runner != null) runner.Tweens.RemoveAll(x => x.Tag == tag);
		}

		public void StopAllTweens()
		{
			var runner = GetComponent<TweenRunner>();
			if (runner != null) runner.Tweens.Clear();
		}
	}

	internal class TweenRunner : MonoBehaviour
	{
		internal readonly System.Collections.Generic.List<BaseTween> Tweens = new System.Collections.Generic.List<BaseTween>();

		private void Update()
		{
			foreach (var tween in Tweens.ToArray())
			{
				if (!Tweens.Contains(tween))
					continue;
				tween.Step(tween.TimeMode == TimeMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
				if (tween.IsDone)
					Tweens.Remove(tween);
			}
		}
	}
}
