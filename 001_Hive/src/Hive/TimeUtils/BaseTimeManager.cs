using UnityEngine;

namespace Hive.TimeUtils
{
    /// <summary>
    /// Time manager that answers the engine's scaled frame times.
    /// </summary>
    public class BaseTimeManager : MonoBehaviour, ITimeManager
    {
        public float GetDeltaTime()
        {
            return Time.deltaTime;
        }

        public float GetFixedDeltaTime()
        {
            return Time.fixedDeltaTime;
        }
    }
} // namespace Hive.TimeUtils
