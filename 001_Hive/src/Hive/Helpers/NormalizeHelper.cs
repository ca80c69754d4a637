/*
 * Clamps int, long and float values. Min enforces a lower bound, Max an upper bound and MinMax
 * both, and each returns the bound when the value falls outside it.
 */
namespace Hive.Helpers
{
    public class NormalizeHelper
    {
        public NormalizeHelper()
        {

        }

        public static int Min(int currentValue, int minValue)
        {
            // Returns the larger of the two: Min(3, 5) gives 5 and Min(7, 5) gives 7.
            return currentValue < minValue ? minValue : currentValue;
        }

        public static long Min(long currentValue, long minValue)
        {
            return currentValue < minValue ? minValue : currentValue;
        }

        public static float Min(float currentValue, float minValue)
        {
            return currentValue < minValue ? minValue : currentValue;
        }

        public static int Max(int currentValue, int maxValue)
        {
            // Returns the smaller of the two: Max(7, 5) gives 5.
            return currentValue > maxValue ? maxValue : currentValue;
        }

        public static long Max(long currentValue, long maxValue)
        {
            return currentValue > maxValue ? maxValue : currentValue;
        }

        public static float Max(float currentValue, float maxValue)
        {
            return currentValue > maxValue ? maxValue : currentValue;
        }

        public static int MinMax(int currentValue, int minValue, int maxValue)
        {
            // The lower bound is checked first, so when minValue exceeds maxValue, MinMax(4, 5, 3)
            // gives 5 and MinMax(6, 5, 3) gives 3.
            if (currentValue < minValue)
                return minValue;
            if (currentValue > maxValue)
                return maxValue;
            return currentValue;
        }

        public static long MinMax(long currentValue, long minValue, long maxValue)
        {
            if (currentValue < minValue)
                return minValue;
            if (currentValue > maxValue)
                return maxValue;
            return currentValue;
        }

        public static float MinMax(float currentValue, float minValue, float maxValue)
        {
            // A NaN value fails both comparisons and is returned unchanged.
            if (currentValue < minValue)
                return minValue;
            if (currentValue > maxValue)
                return maxValue;
            return currentValue;
        }
    }
}
