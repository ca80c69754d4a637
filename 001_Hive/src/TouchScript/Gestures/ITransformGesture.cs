using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>
    /// Interface for something that can apply the transformation of a transform gesture.
    /// </summary>
    public interface ITransformGesture
    {
        /// <summary>
        /// Occurs when gesture <see cref="Gesture.State">StateChanged</see> to <see cref="Gesture.GestureState.Began"/>.
        /// </summary>
        event EventHandler<System.EventArgs> TransformStarted;

        /// <summary>
        /// Occurs when gesture <see cref="Gesture.State">StateChanged</see> to <see cref="Gesture.GestureState.Changed"/>.
        /// </summary>
        event EventHandler<System.EventArgs> Transformed;

        /// <summary>
        /// Occurs when gesture <see cref="Gesture.State">StateChanged</see> to <see cref="Gesture.GestureState.Ended"/> or <see cref="Gesture.GestureState.Recognized"/>.
        /// </summary>
        event EventHandler<System.EventArgs> TransformCompleted;

        /// <summary>
        /// Apply this gesture's latest transformation directly to some transform.
        /// </summary>
        /// <param name="target">The transform to which to apply this gesture's transformation.</param>
        void ApplyTransform(Transform target);

    }
}
