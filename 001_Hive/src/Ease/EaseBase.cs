/*
 * Abstract base for the easing classes, holding the shared float constants 2π and π/2.
 */
using System;

namespace Ease
{
    public abstract class EaseBase
    {
        protected const float TWO_PI = ((float)(Math.PI*2));
        protected const float HALF_PI = ((float)(Math.PI/2));

        protected EaseBase()
        {
        }
    }
}
