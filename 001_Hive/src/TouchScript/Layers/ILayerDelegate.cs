namespace TouchScript.Layers
{
    /// <summary>
    /// Interface for objects controlling touch layer logic.
    /// </summary>
    public interface ILayerDelegate
    {
        /// <summary>
        /// Called before a touch is added to the layer.
        /// Touch will not be added to the layer if the method returns <c>false</c>.
        /// </summary>
        /// <param name="layer">The layer asking the question.</param>
        /// <param name="touch">The touch object which is about to be asked.</param>
        /// <returns><c>true</c> if the layer should handle this touch and include it in a gesture; otherwise, <c>false</c>.</returns>
        bool ShouldReceiveTouch(TouchLayer layer, TouchPoint touch);
    }
}
