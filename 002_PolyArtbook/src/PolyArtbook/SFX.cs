/*
 * Resources paths of the game's sound effects.
 */
using Hive;

namespace PolyArtbook
{
    public static class SFX
    {
        public const string Ready = "Audio/SFX/ready";
        public const string UIButton = "Audio/SFX/ui_button";
        public const string UIWindowOut = "Audio/SFX/ui_window_out";
        public const string Wrong = "Audio/SFX/wrong";

        public static string PolyFuse
        {
            // Builds the path anew on each read from Help.Random.Next(2, 4), so two reads can name
            // different clips.
            get { return "Audio/SFX/poly_fuse_v" + Help.Random.Next(2, 4); }
        }
    }
}
