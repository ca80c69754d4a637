namespace TouchScript
{
    /// <summary>
    /// Implemented if it is possible to activate debugging graphics through Unity UI.
    /// </summary>
    /// <seealso cref="TouchScript.Utils.Attributes.DebugAttribute"/>
    public interface IDebuggable
    {
        /// <summary>
        /// Gets or sets a value indicating whether debug mode is on.
        /// </summary>
        /// <value><c>true</c> if debug mode is on; otherwise, <c>false</c>.</value>
        bool DebugMode { get; set; }
    }
}
