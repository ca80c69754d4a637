/*
 * Easing signature that maps four floats, t, b, c and d, to one float.
 */
namespace Ease
{
    public delegate float EaseDelegate(float t, float b, float c, float d);
}
