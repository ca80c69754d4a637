namespace TouchScript.Devices.Display
{
    /// <summary>
    /// Defines a display device.
    /// </summary>
    public interface IDisplayDevice
    {
        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        /// <value>The name of the display.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the DPI of the display.
        /// </summary>
        /// <value>The DPI of the display surface.</value>
        float DPI { get; set; }
    }
}
