/*
 * Builds once a static table of the easing function for each EaseType, each taking time, start,
 * change and duration. Linear and EndValue are set directly; every other family goes through
 * AddFamily, given its Out member, with the power families built by PowerIn and PowerOut.
 */
using System.Collections.Generic;
using Ease;
using UnityEngine;

namespace Hive.Simulators
{
    /// <summary>
    /// The easing function of each <see cref="EaseType"/>, as (time, start, change, duration). EndValue jumps to the end.
    /// </summary>
    public static class EaseFunctionPerformer
    {
        public static readonly Dictionary<EaseType, EaseFunction> Ease = Create();

        private static Dictionary<EaseType, EaseFunction> Create()
        {
            // EndValue ignores t and returns b + c, the end value, from the first call.
            var result = new Dictionary<EaseType, EaseFunction>
            {
                { EaseType.Linear, (t, b, c, d) => c * t / d + b },
                { EaseType.EndValue, (t, b, c, d) => c + b },
            };
            AddFamily(result, EaseType.QuadOut, PowerIn(2), PowerOut(2));
            AddFamily(result, EaseType.ExpoOut, Expo.EaseIn, Expo.EaseOut);
            AddFamily(result, EaseType.CubicOut, Cubic.EaseIn, Cubic.EaseOut, Cubic.EaseInOut);
            AddFamily(result, EaseType.QuartOut, PowerIn(4), PowerOut(4));
            AddFamily(result, EaseType.QuintOut, PowerIn(5), PowerOut(5));
            AddFamily(result, EaseType.CircOut, Circ.EaseIn, Circ.EaseOut, Circ.EaseInOut);
            AddFamily(result, EaseType.SineOut, Sine.EaseIn, Sine.EaseOut);
            AddFamily(result, EaseType.ElasticOut, (t, b, c, d) => Elastic.EaseIn(t, b, c, d), (t, b, c, d) => Elastic.EaseOut(t, b, c, d));
            AddFamily(result, EaseType.BounceOut, Bounce.EaseIn, Bounce.EaseOut, Bounce.EaseInOut);
            AddFamily(result, EaseType.BackOut, (t, b, c, d) => Back.EaseIn(t, b, c, d), (t, b, c, d) => Back.EaseOut(t, b, c, d), (t, b, c, d) => Back.EaseInOut(t, b, c, d));
            return result;
        }

        // EaseType lists each family as Out, In, InOut, OutIn; the halves of InOut and OutIn are the In and Out eases
        private static void AddFamily(Dictionary<EaseType, EaseFunction> result, EaseType first, EaseFunction easeIn, EaseFunction easeOut, EaseFunction easeInOut = null)
        {
            result[first] = easeOut;
            result[first + 1] = easeIn;
            // With no InOut given, the first half of d runs the In ease at double speed over half
            // the change, and the second half runs the Out ease from the midpoint. Quad with b 0,
            // c 10, d 1: t 0.25 gives 1.25, t 0.75 gives 8.75.
            result[first + 2] = easeInOut ?? ((t, b, c, d) => t < d / 2 ? easeIn(t * 2, b, c / 2, d) : easeOut(t * 2 - d, b + c / 2, c / 2, d));
            // OutIn swaps the halves: Out up to the midpoint, In after it.
            result[first + 3] = (t, b, c, d) => t < d / 2 ? easeOut(t * 2, b, c / 2, d) : easeIn(t * 2 - d, b + c / 2, c / 2, d);
        }

        private static EaseFunction PowerIn(int power)
        {
            return (t, b, c, d) => c * Mathf.Pow(t / d, power) + b;
        }

        private static EaseFunction PowerOut(int power)
        {
            // PowerOut mirrors PowerIn: with power 2 and t/d 0.5 it gives 0.75 of the change,
            // where PowerIn gives 0.25.
            return (t, b, c, d) => c * (1 - Mathf.Pow(1 - t / d, power)) + b;
        }
    }
} // namespace Hive.Simulators
