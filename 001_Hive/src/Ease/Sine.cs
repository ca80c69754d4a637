/*
 * Sine easing over a quarter wave: EaseIn follows 1 - cos and EaseOut follows sin of t/d times
 * π/2. Both return exactly b + c when t equals d.
 */
using UnityEngine;

namespace Ease
{
    public class Sine : EaseBase
    {
        public Sine() : base()
        {
        }

        public static float EaseIn(float t, float b, float c, float d)
        {
            return (t == d) ? b + c : -c * Mathf.Cos(t/d * HALF_PI) + c + b;
        }

        public static float EaseOut(float t, float b, float c, float d)
        {
            return (t == d) ? b + c : c * Mathf.Sin(t/d * HALF_PI) + b;
        }
    }
}
