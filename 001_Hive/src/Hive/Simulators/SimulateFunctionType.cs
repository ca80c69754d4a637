namespace Hive.Simulators
{
    /// <summary>
    /// A literal for the different types of functions that are available.
    /// </summary>
    public enum SimulateFunctionType 
    {
        /// <summary>
        /// Uninitialized type
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Easing type <see cref="Hive.Simulators.EaseType"/>
        /// </summary>
        Easing,

        /// <summary>
        /// Unity animation curve <see cref="UnityEngine.AnimationCurve"/>
        /// </summary>
        Curve,
    }
}
