/*
 * Whether an artwork is free to paint or needs the premium subscription.
 */
namespace PolyArtbook
{
    public enum ArtworkType
    {
        Free,
        Premium,
    }
}
