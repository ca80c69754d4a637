/*
 * Combinable ad module flags with values 1, 2, 4 and 8; no member has the value 0.
 */
using System;

namespace Hive.PellaVik
{
    [Flags]
    public enum IronSourceModule
    {
        RewardedVideo = 1,
        Interstitial = 1 << 1,
        Banner = 1 << 2,
        Offerwall = 1 << 3
    }
}
