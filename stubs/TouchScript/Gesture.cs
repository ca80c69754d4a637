/*
 * Stands in for TouchScript's gestures (Gesture, TransformGesture, GestureStateChangeEventArgs,
 * TouchPoint, TouchLayer). A gesture takes the touches that a test feeds through BeginTouch,
 * MoveTouch, EndTouch and CancelTouch, or that begin on its object's 2D collider (Input.touches
 * each frame, seen through Camera.main or else the first camera; the nearest object takes the
 * touch; none while that camera's eventMask leaves out the object's layer). The first move raises
 * Began, later moves Changed, and the last touch lifted Ended (Failed when it never moved). A
 * gesture whose object is disabled or destroyed under a finger is Cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TouchScript
{
    public class TouchPoint
    {
        public int Id { get; internal set; }
        public Vector2 Position { get; internal set; }
        public Vector2 PreviousPosition { get; internal set; }
    }
}

namespace TouchScript.Layers
{
    /// <summary>
    /// This class is empty. Each Gesture hit-tests through its own Collider2D, whereas TouchScript
    /// sends touches through its layers.
    /// </summary>
    public abstract class TouchLayer : MonoBehaviour
    {
    }
}

namespace TouchScript.Gestures
{
    public class GestureStateChangeEventArgs : EventArgs
    {
        public Gesture.GestureState State { get; private set; }
        public Gesture.GestureState PreviousState { get; private set; }

        public GestureStateChangeEventArgs(Gesture.GestureState state, Gesture.GestureState previousState)
        {
            State = state;
            PreviousState = previousState;
        }
    }

    public class Gesture : MonoBehaviour
    {
        public enum GestureState { Idle, Possible, Began, Changed, Ended, Cancelled, Failed, Recognized = Ended }

        private readonly List<TouchPoint> _touches = new List<TouchPoint>();
        private Vector2 _screenPosition;

        public event EventHandler<GestureStateChangeEventArgs> StateChanged;

        public GestureState State { get; private set; }
        public Vector2 ScreenPosition { get { return _touches.Count > 0 ? Center(false) : _screenPosition; } }

        public void BeginTouch(int id, Vector2 position)
        {
            if (_touches.Count == 0)
                State = GestureState.Possible;
            _touches.Add(new TouchPoint { Id = id, Position = position, PreviousPosition = position });
        }

        public void MoveTouch(int id, Vector2 position)
        {
            Move(new Dictionary<int, Vector2> { { id, position } });
        }

        public void EndTouch(int id)
        {
            Release(id, State == GestureState.Possible ? GestureState.Failed : GestureState.Ended);
        }

        public void CancelTouch(int id)
        {
            Release(id, GestureState.Cancelled);
        }

        private void OnDisable()
        {
            foreach (var touch in _touches.ToArray())
                CancelTouch(touch.Id);
        }

        protected virtual void OnMoved() { }

        protected Vector2 Center(bool previous)
        {
            var sum = Vector2.zero;
            foreach (var t in _touches)
                sum += previous ? t.PreviousPosition : t.Position;
            return sum / _touches.Count;
        }

        protected float Spread(bool previous)
        {
            if (_touches.Count < 2)
                return 0f;
            return Vector2.Distance(previous ? _touches[0].PreviousPosition : _touches[0].Position, previous ? _touches[1].PreviousPosition : _touches[1].Position);
        }

        private void Move(Dictionary<int, Vector2> moves)
        {
            var moved = false;
            foreach (var t in _touches)
            {
                t.PreviousPosition = t.Position;
                Vector2 position;
                if (moves.TryGetValue(t.Id, out position) && position != t.Position)
                {
                    t.Position = position;
                    moved = true;
                }
            }
            if (!moved || State == GestureState.Ended || State == GestureState.Failed || State == GestureState.Cancelled)
                return;
            OnMoved();
            SetState(State == GestureState.Possible ? GestureState.Began : GestureState.Changed);
        }

        private void Release(int id, GestureState end)
        {
            var touch = _touches.Find(t => t.Id == id);
            if (touch == null)
                return;
            _screenPosition = ScreenPosition;
            _touches.Remove(touch);
            if (_touches.Count == 0 && State != GestureState.Idle && State < GestureState.Ended)
                SetState(end);
        }

        private void SetState(GestureState state)
        {
            var previous = State;
            State = state;
            if (StateChanged != null) StateChanged(this, new GestureStateChangeEventArgs(state, previous));
        }

        private void Update()
        {
            var moves = new Dictionary<int, Vector2>();
            foreach (var touch in Input.touches)
            {
                var mine = _touches.Exists(t => t.Id == touch.fingerId);
                if (touch.phase == TouchPhase.Began && !mine && Hits(touch.position) && Topmost(touch.position) == this)
                    BeginTouch(touch.fingerId, touch.position);
                else if (mine && (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary))
                    moves[touch.fingerId] = touch.position;
                else if (mine && touch.phase == TouchPhase.Ended)
                    EndTouch(touch.fingerId);
                else if (mine && touch.phase == TouchPhase.Canceled)
                    CancelTouch(touch.fingerId);
            }
            if (moves.Count > 0)
                Move(moves);
        }

        private bool Hits(Vector2 position)
        {
            var collider = GetComponent<Collider2D>();
            var camera = EventCamera();
            return collider != null && collider.enabled && (camera == null || (camera.eventMask & (1 << gameObject.layer)) != 0) && collider.OverlapPoint(ScreenToWorld(position));
        }

        private static Gesture Topmost(Vector2 position)
        {
            return FindObjectsOfType<Gesture>().Where(g => g.isActiveAndEnabled && g.Hits(position)).OrderBy(g => g.transform.position.z).First();
        }

        private static Camera EventCamera()
        {
            var camera = Camera.main;
            return camera != null ? camera : FindObjectOfType<Camera>();
        }

        protected static Vector3 ScreenToWorld(Vector2 position)
        {
            var camera = EventCamera();
            return camera != null ? camera.ScreenToWorldPoint(position) : (Vector3)position;
        }
    }

    public class TransformGesture : Gesture
    {
        [Flags]
        public enum TransformType { Translation = 0x1, Rotation = 0x2, Scaling = 0x4 }

        public TransformType Type = TransformType.Translation | TransformType.Scaling | TransformType.Rotation;

        public Vector3 DeltaPosition { get; private set; }
        public float DeltaScale { get; private set; }

        /// <summary>
        /// Only translation and scaling are worked out, so the Rotation flag changes nothing and
        /// there is no rotation delta, unlike TouchScript's TransformGesture, which also reports
        /// DeltaRotation. DeltaScale compares the spread of the first two touches before and after
        /// the move, so a single finger always gives 1.
        /// </summary>
        protected override void OnMoved()
        {
            DeltaPosition = (Type & TransformType.Translation) != 0 ? ScreenToWorld(Center(false)) - ScreenToWorld(Center(true)) : Vector3.zero;
            var spread = Spread(true);
            DeltaScale = (Type & TransformType.Scaling) != 0 && spread > 0f ? Spread(false) / spread : 1f;
        }
    }
}
