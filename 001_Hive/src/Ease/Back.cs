/*
 * Back easing curves that overshoot: each method maps time t within duration d to a value that
 * starts at b and changes by c, and s sets how far the curve dips below b or runs past b+c.
 */
namespace Ease
{
    public class Back : EaseBase
    {
        public Back() : base()
        {
        }

        // s is the "back" amount. s == 0 has no back effect.
        public static float EaseIn(float t,float b, float c, float d, float s = 1.70158f)
        {
            return c*(t/=d)*t*((s+1)*t - s) + b;
        }

        public static float EaseOut(float t,float b , float c, float d, float s = 1.70158f)
        {
            return c*((t=t/d-1)*t*((s+1)*t + s) + 1) + b;
        }

        public static float EaseInOut(float t,float b , float c, float d, float s = 1.70158f)
        {
            // t is now counted in half-durations (0 to 2), so this branch covers the first half; s
            // is scaled by 1.525 in whichever branch runs, because each branch returns.
            if( (t/=d/2) < 1 ) return c/2*(t*t*(((s*=(1.525f))+1)*t - s)) + b;
            return c/2*((t-=2)*t*(((s*=(1.525f))+1)*t + s) + 2) + b;
        }
    }

}
