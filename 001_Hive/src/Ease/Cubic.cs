/*
 * Cubic easing curves on normalized time x=t/d: EaseIn cubes x, EaseOut uses (x-1)³+1, and
 * EaseInOut runs each half over c/2.
 */
namespace Ease
{
    public class Cubic : EaseBase
    {
        public Cubic() : base()
        {
        }

        public static float EaseIn(float t, float b, float c, float d)
        {
            return c*(t/=d)*t*t + b;
        }


        public static float EaseOut(float t, float b, float c, float d)
        {
            return c*((t=t/d-1)*t*t + 1) + b;
        }

        public static float EaseInOut(float t, float b, float c, float d)
        {
            if ((t/=d/2) < 1)
                return c/2*t*t*t + b;
            return c/2*((t-=2)*t*t + 2) + b;
        }
    }
}
