namespace Hive.Simulators
{
    /// <summary>
    /// Interface representing a simulation object that is updated by a <see cref="ApplicationSimulator"/>.
    /// </summary>
    public interface ISimulator
    {
        /// <summary>
        /// Simulate the object a given number of seconds.
        /// </summary>
        void Simulate(float time);
    }
} // namespace Hive.Simulators
