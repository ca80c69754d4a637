namespace TouchScript
{
    /// <summary>
    /// Interface for gesture managers.
    /// </summary>
    public interface IGestureManager
    {
        /// <summary>
        /// Gets or sets a global gesture delegate.
        /// </summary>
        /// <value>A delegate to use for all gestures.</value>
        IGestureDelegate GlobalGestureDelegate { get; set; }
    }
}
