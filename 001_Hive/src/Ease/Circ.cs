/*
 * Circular easing curves built from quarter-circle arcs sqrt(1-x²) over normalized time; t is
 * expected to stay within 0..d so that the square-root argument stays non-negative.
 */
using UnityEngine;

namespace Ease
{
    public class Circ : EaseBase
    {
        public Circ() : base()
        {
        }

        public static float EaseIn(float t,float b , float c, float d) {
            
            return -c * (Mathf.Sqrt(1 - (t/=d)*t) - 1) + b;
        }

        public static float EaseOut(float t,float b , float c, float d) {
            
            return c * Mathf.Sqrt(1 - (t=t/d-1)*t) + b;
        }

        public static float EaseInOut(float t,float b , float c, float d) {
            // t counts half-durations; the second branch shifts it by 2, so the arc ends at b+c
            // when t reaches d.
            if ((t/=d/2) < 1) return -c/2 * (Mathf.Sqrt(1 - t*t) - 1) + b;
            return c/2 * (Mathf.Sqrt(1 - (t-=2)*t) + 1) + b;
        }
    }
}
