/*
 * Banner size choices numbered 0 to 9 in declaration order, from kGADAdSizeBannerType first to
 * kGADAdSizeInvalidType last.
 */
namespace Hive.PellaVik
{
    public enum BannerSize
    {
        kGADAdSizeBannerType = 0,
        kGADAdSizeLargeBannerType,
        kGADAdSizeMediumRectangleType,
        kGADAdSizeFullBannerType,
        kGADAdSizeLeaderboardType,
        kGADAdSizeSkyscraperType,
        kGADAdSizeSmartBannerPortraitType,
        kGADAdSizeSmartBannerLandscapeType,
        kGADAdSizeFluidType,
        kGADAdSizeInvalidType
    }
}
