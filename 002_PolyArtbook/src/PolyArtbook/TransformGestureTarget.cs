/*
 * Lets a pinch and drag gesture scale and move this puzzle object, keeping scale between 1 and
 * Puzzle.MAX_SCALE and softly pulling position back inside a limit that grows with scale.
 * Releasing starts a coroutine that keeps sliding the object with decaying speed, and OnScaled or
 * OnMoved fire at release if that gesture changed scale or position.
 */
using System;
using System.Collections;
using TouchScript.Gestures;
using UnityEngine;

namespace PolyArtbook
{
    [RequireComponent(typeof(Puzzle))]
    [RequireComponent(typeof(TransformGesture))]
    [RequireComponent(typeof(Collider2D))]
    public class TransformGestureTarget : MonoBehaviour
    {
        public TransformGesture Touch;
        public Collider2D Collider;

        public event Action OnScaled;
        public event Action OnMoved;

        private Vector3 _prevDetlaPos;
        private Coroutine _inertion;

        private void Start()
        {
            var background = Background.Instance;

            // Captured by the handler; they record whether the current gesture scaled or moved the
            // object, and Began resets them.
            bool scaled = false;
            bool moved = false;

            Touch.StateChanged += (sender, e) =>
            {
                switch (Touch.State)
                {
                    case Gesture.GestureState.Began:
                        scaled = moved = false;
                        break;
                    case Gesture.GestureState.Changed:
                        // Each frame's translation is kept for the inertia on release.
                        _prevDetlaPos = Touch.DeltaPosition; // Save velocity

                        var scaleLimits = new Vector2(1, Puzzle.MAX_SCALE);
                        var s = Mathf.Clamp(transform.localScale.x * Touch.DeltaScale, scaleLimits.x, scaleLimits.y);

                        transform.localScale = new Vector3(s, s, 1f);
                        transform.localPosition += Touch.DeltaPosition;

                        ClampPosition();

                        Background.Instance.SetShadowScaleFactor(s);

                        scaled |= Touch.DeltaScale != 1;
                        moved |= Touch.DeltaPosition != Vector3.zero;
                        break;
                    case Gesture.GestureState.Ended:
                        if (_inertion != null)
                        {
                            StopCoroutine(_inertion);
                        }

                        // Together these two steps give 0.05 of the final delta plus 0.95 of the
                        // kept one.
                        var velocity = Touch.DeltaPosition * 0.1f + _prevDetlaPos * 0.9f;
                        velocity = Vector3.Lerp(velocity, _prevDetlaPos, 0.5f);
                        _inertion = StartCoroutine(Inertion(velocity));

                        if (scaled && OnScaled != null) { OnScaled.Invoke(); }
                        if (moved && OnMoved != null) { OnMoved(); }

                        break;
                }
            };
        }

        private IEnumerator Inertion(Vector3 force)
        {
            // Each frame the speed shrinks by 0.86; a force of 1 falls under 0.01 after 31 frames.
            while (Mathf.Abs(force.x) > 0.01f || Mathf.Abs(force.y) > 0.01f)
            {
                // Decrease velocity
                force *= 0.86f;
                transform.localPosition += force;

                ClampPosition();

                yield return null;
            }
        }

        private void ClampPosition()
        {
            var position = transform.localPosition;
            // The limit is 0.3 of the screen width times the current scale plus 100, used on both
            // axes.
            var width = Game.Instance.ScreenCoords.width * 0.3f * transform.localScale.x + 100;
            ClampValue(ref position.x, -width, width);
            ClampValue(ref position.y, -width, width);
            transform.localPosition = position;
        }

        /// <summary>
        /// Soft clamp: a value past a bound moves halfway back to it, e.g. max 500 and f 600 gives
        /// 550, so repeated calls ease it toward the bound.
        /// </summary>
        private void ClampValue(ref float f, float min, float max)
        {
            if (f > max)
            {
                f = Mathf.Lerp(max, f, 0.5f);
            }
            else if (f < min)
            {
                f = Mathf.Lerp(f, min, 0.5f);
            }
        }
    }
}
