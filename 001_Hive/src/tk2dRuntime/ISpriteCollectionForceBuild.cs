namespace tk2dRuntime
{
    // Implemented by data sources that use sprite collections, eg. fonts.
    public interface ISpriteCollectionForceBuild
    {
        // Returns true if we display from this sprite collection
        bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);

        // Rebuild
        void ForceBuild();
    }
}
