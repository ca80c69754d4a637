/*
 * Exponential easing with start b, change c and duration d. The ends are pinned to exact values
 * because the curve itself stays 2^-10 of c away from them.
 */
using UnityEngine;

namespace Ease
{
    public class Expo : EaseBase
    {
        public Expo() : base()
        {
        }

        public static float EaseIn(float t, float b, float c, float d)
        {
            return (t == 0) ? b : c * Mathf.Pow(2, 10 * (t/d - 1)) + b;
        }

        public static float EaseOut(float t, float b, float c, float d)
        {
            return (t == d) ? b + c : c * (-Mathf.Pow(2, -10 * t/d) + 1) + b;
        }
    }
}
