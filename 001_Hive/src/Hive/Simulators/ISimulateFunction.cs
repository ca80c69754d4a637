namespace Hive.Simulators
{
    /// <summary>
    /// Interface representing a simulate function that can be used to manipulate the way a <see cref="Simulator"/> is
    /// updated in <see cref="ApplicationSimulator.Main"/>.
    /// </summary>
    /// <remarks>
    /// It is useful to implement this interface for when you need a greater level of control than what an animation curve
    /// can provide.
    /// </remarks>
    public interface ISimulateFunction
    {
        /// <summary>
        /// Invokes the function.
        /// </summary>
        float Invoke(float time, float startValue, float endValue, float duration);
    }
} // namespace Hive.Simulators
