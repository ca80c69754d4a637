/*
 * Elastic easing, where t is the elapsed time, b the start value, c the change and d the duration.
 * EaseIn swings with growing size before reaching b + c, and EaseOut overshoots b + c and then
 * settles onto it.
 */
using UnityEngine;

namespace Ease
{
    public class Elastic : EaseBase
    {
        public Elastic() : base()
        {
        }

        // p is the period as a part of d.
        public static float EaseIn(float t, float b, float c, float d, float p = 0.3f)
        {
            if (t == 0) return b;
            // t is divided by d in place here, so the formula below works on time scaled to 0..1.
            // When t equals d, the exact end value is returned instead.
            if ((t/=d) == 1) return b + c;
            return -c * Mathf.Pow(2, 10 * (t-=1)) * Mathf.Sin((t - p/4) * TWO_PI / p) + b;
        }

        public static float EaseOut(float t, float b, float c, float d, float p = 0.3f)
        {
            if (t == 0) return b;
            if ((t/=d) == 1) return b + c;
            return c * Mathf.Pow(2, -10 * t) * Mathf.Sin((t - p/4) * TWO_PI / p) + c + b;
        }
    }
}
