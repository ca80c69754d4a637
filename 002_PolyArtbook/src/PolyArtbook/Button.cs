/*
 * A touch button: a touch that begins and ends over its Collider2D (seen through the world
 * camera) raises OnPressed. Where buttons overlap, the one enabled last (the newest screen) takes
 * the touch, and none reaches it while the world camera's eventMask leaves out its layer. A press
 * plays one of Game.DefaultButtonSfxs. A scroll area that drags a finger takes its touch from the
 * buttons, and they raise nothing for it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PolyArtbook
{
	public class Button : MonoBehaviour
	{
		private static readonly List<Button> _enabledButtons = new List<Button>();

		private int _fingerId = -1;

		public event EventHandler OnPressed;

		public Collider2D Collider
		{
			get { return GetComponent<Collider2D>(); }
		}

		protected virtual void OnEnable()
		{
			_enabledButtons.Add(this);
		}

		protected virtual void OnDisable()
		{
			_enabledButtons.Remove(this);
			_fingerId = -1;
		}

		protected virtual void Update()
		{
			foreach (var touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began && TopmostAt(touch.position) == this)
				{
					_fingerId = touch.fingerId;
					OnTouchDown();
				}
				else if (touch.fingerId == _fingerId && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
				{
					_fingerId = -1;
					if (touch.phase == TouchPhase.Ended && Contains(touch.position))
					{
						Press();
					}
				}
			}
		}

		public static void Cancel(int fingerId)
		{
			foreach (var button in _enabledButtons)
			{
				if (button._fingerId == fingerId)
				{
					button._fingerId = -1;
				}
			}
		}

		private static Button TopmostAt(Vector2 screenPosition)
		{
			_enabledButtons.RemoveAll(button => button == null);
			for (int i = _enabledButtons.Count - 1; i >= 0; i--)
			{
				if (_enabledButtons[i].Contains(screenPosition))
				{
					return _enabledButtons[i];
				}
			}
			return null;
		}

		private bool Contains(Vector2 screenPosition)
		{
			var collider = Collider;
			var camera = Game.Instance.WorldCamera;
			return collider && collider.enabled && (camera.eventMask & (1 << gameObject.layer)) != 0 && collider.OverlapPoint(camera.ScreenToWorldPoint(screenPosition));
		}

		protected virtual void OnTouchDown()
		{
		}

		protected virtual void Press()
		{
			var sfxs = Game.DefaultButtonSfxs;
			if (sfxs.Count > 0)
			{
				SoundManager.Instance.PlaySfx(sfxs[Help.Random.Next(0, sfxs.Count)]);
			}
			if (OnPressed != null)
			{
				OnPressed(this, EventArgs.Empty);
			}
		}
	}
}
