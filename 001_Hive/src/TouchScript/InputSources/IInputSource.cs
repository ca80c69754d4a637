using UnityEngine;

namespace TouchScript.InputSources
{
    /// <summary>
    /// Interface for an input source providing unified interface for different types of touch and pointer input.
    /// </summary>
    public interface IInputSource
    {
        /// <summary>
        /// Gets or sets the coordinates remapper.
        /// </summary>
        /// <value>Remapper object.</value>
        ICoordinatesRemapper CoordinatesRemapper { get; set; }

        /// <summary>
        /// Updates the input data.
        /// </summary>
        void UpdateInput();

        /// <summary>
        /// Cancels a touch given it's id and optionally returns it to the pool.
        /// </summary>
        /// <param name="touch">Touch to cancel.</param>
        /// <param name="return">If set to <c>true</c> the touch will be returned to the pool.</param>
        void CancelTouch(TouchPoint touch, bool @return);
    }
}
