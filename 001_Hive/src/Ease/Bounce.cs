/*
 * Bounce easing: EaseOut builds the curve from four parabolic arcs over normalized time, and
 * EaseIn and EaseInOut are derived from it by mirroring time and by splitting the duration into
 * halves.
 */
using UnityEngine;

namespace Ease
{
    public class Bounce : EaseBase
    {
        public Bounce() : base()
        {
        }

        public static float EaseOut(float t, float b , float c, float d)
        {
        	// t becomes t/d, and the breakpoints 1/2.75, 2/2.75 and 2.5/2.75 choose the arc; each
        	// later arc shifts t to its centre, where the value dips to 0.75, 0.9375 or 0.984375
        	// of c and then climbs back to c.
        	if ((t/=d) < (1/2.75f))
            {
        		return c*(7.5625f*t*t) + b;
        	}
            else if (t < (2/2.75))
            {
        		return c*(7.5625f*(t-=(1.5f/2.75f))*t + .75f) + b;
        	}
            else if (t < (2.5f/2.75f))
            {
        		return c*(7.5625f*(t-=(2.25f/2.75f))*t + .9375f) + b;
        	}
            else
            {
    		    return c*(7.5625f*(t-=(2.625f/2.75f))*t + 0.984375f) + b;
    		}
        }
                
        public static float EaseIn (float t, float b , float c, float d)
        {
    		// Runs EaseOut backwards: t=0 gives c-c+b=b, and t=d gives c-0+b.
    		return c - EaseOut (d-t, 0, c, d) + b;
        }
        
        public static float EaseInOut (float t, float b , float c, float d) {
            if (t < d*0.5f)
                return EaseIn (t*2, 0, c, d) * 0.5f + b;
            else
                return EaseOut (t*2-d, 0, c, d) * 0.5f + c*0.5f + b;
        }
    }
}
