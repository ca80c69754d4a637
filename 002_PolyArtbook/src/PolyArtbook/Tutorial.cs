/*
 * Two-step tutorial: a finger first shows dragging the first belt polygon to its place in the
 * puzzle, then, once a polygon is placed, two fingers show a spreading pinch until the puzzle is
 * scaled. Show creates the instance and fills its references, Start begins the drag step,
 * OnPolygonPlaced moves on to the scale step, and OnScaled closes it. Each finger is driven by two
 * looping tweens of equal length, one for position and sprite and one for fading.
 */
using System;
using Tween;
using UnityEngine;

namespace PolyArtbook
{
    public class Tutorial : MonoBehaviour
    {
        [SerializeField]
        private TutorialFinger _finger1;
        [SerializeField]
        private TutorialFinger _finger2;

        private Gameplay _gameplay;
        private TransformGestureTarget _gestureTarget;
        private Action _onClose;


        private void Start()
        {
            DragAction();
        }

        private float ScreenWidht
        {
            get { return Background.Instance.Width; }
        }

        private void DragAction()
        {
            _gameplay.OnPolygonPlaced += ScaleAction;
            // The puzzle collider stays off so gestures cannot scale the puzzle during the drag
            // step.
            _gestureTarget.Collider.enabled = false;

            // Both ends of the drag sit 3 units back along z from the polygon and its target.
            var polygonElevation = Vector3.back * 3;

            var polygon = _gameplay.Belt.Polygons[0];
            
            FingerMotion(_finger1, polygon.transform.position + polygonElevation, (Vector3)_gameplay.Puzzle.GetWorldIncenter(polygon.Idx) + polygonElevation, Space.World);

            HideFinger(_finger2);
        }

        private void ScaleAction()
        {
            _gameplay.Belt.Enabled(false);
            _gestureTarget.Collider.enabled = true;

            // Local positions from 140 to 300 units out on each side, moving apart.
            FingerMotion(_finger1, Vector3.left * 140, Vector3.left * 300);
            FingerMotion(_finger2, Vector3.right * 140, Vector3.right * 300);

            // Unsubscribed so later placements do not restart this step; the exit waits for the
            // first scale gesture.
            _gameplay.OnPolygonPlaced -= ScaleAction;
            _gestureTarget.OnScaled += Exit;
        }

        private void Exit()
        {
            _gestureTarget.OnScaled -= Exit;
            HideFinger(_finger1);
            HideFinger(_finger2);
            _gameplay.Belt.Enabled(true);

            if (_onClose != null) { _onClose.Invoke(); }

            // The delay lets the 0.25 s fade of the fingers finish.
            Destroy(gameObject, 0.3f);
        }

        private void HideFinger(TutorialFinger finger, float time = 0.25f)
        {
            if (!finger) return;

            finger.transform.StopAllTweens();
            finger.View.StopAllTweens();

            finger.View.RunTween(new ColorTo(Palette.Transparent, time, ColorChannels.RGBA));
        }

        private void FingerMotion(TutorialFinger finger, Vector3 startPosition, Vector3 finalPosition, Space space = Space.Self, float optionalDelay = 0)
        {
            if (!finger) return;

            // Both ends take the smaller z, so the finger moves only in x and y.
            startPosition.z = Mathf.Min(startPosition.z, finalPosition.z);
            finalPosition.z = Mathf.Min(startPosition.z, finalPosition.z);

            finger.transform.StopAllTweens();
            finger.View.StopAllTweens();

            // One cycle lasts 3.25 s plus optionalDelay: move to start, pause, press sprites, drag
            // to the end, hold.
            finger.transform.RunTween(new RepeatForever(
                new Sequence(
                    new InvokeAction(() => finger.View.SetSprite("Finger")),
                    new PositionTo(startPosition, 0.5f, space, Axes.All),
                    new Delay(0.5f),
                    new InvokeAction(() => finger.View.SetSprite("FingerPress")),
                    new Delay(0.25f),
                    new InvokeAction(() => finger.View.SetSprite("FingerPressed")),
                    new Delay(optionalDelay),
                    new PositionTo(finalPosition, 1f, space, Axes.All),
                    new Delay(1f))));

            // Also 3.25 s plus optionalDelay, so it stays in step: the finger fades in after
            // reaching the start and fades out half a second after reaching the end.
            finger.View.RunTween(new RepeatForever(
                new Sequence(
                    new Delay(0.5f),
                    new ColorTo(Color.white, 0.5f, ColorChannels.RGBA),
                    new Delay(1.75f + optionalDelay),
                    new ColorTo(Palette.Transparent, 0.25f, ColorChannels.RGBA),
                    new Delay(0.25f))));
        }

        public static void Show(Gameplay gameplay, Action onClose = null)
        {
            // Fields are set right after Instantiate, so they are ready in Start but not in Awake.
            var tutorial = Instantiate(Resources.Load<Tutorial>("Prefabs/Tutorial/Tutorial"), gameplay.transform);
            tutorial._gameplay = gameplay;
            tutorial._gestureTarget = gameplay.PuzzleGestureTarget;
            tutorial._onClose = onClose;
        }
    }
}
