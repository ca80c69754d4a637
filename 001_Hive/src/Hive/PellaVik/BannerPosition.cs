/*
 * Banner placements numbered 0 to 5, from Top to BottomRight.
 */
namespace Hive.PellaVik
{
    public enum BannerPosition
    {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5
    }
}
