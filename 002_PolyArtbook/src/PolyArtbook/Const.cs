/*
 * Shared constants: the wireframe line width, the game hashtag and the addresses of external
 * pages.
 */
namespace PolyArtbook
{
    public static class Const
    {
        public const float WireframeLineWidth = 1f;

        /// <summary>
        /// Unlike WireframeLineWidth, these are mutable static fields, so any code can reassign
        /// them at runtime.
        /// </summary>
        public static string GameHashtag = "#polyartbook";
        public static string TermsOfUseUrl = "http://www.veltano.example/terms-of-use/";
        public static string PrivacyPolicyUrl = "http://www.veltano.example/privacy-policy/";
        public static string AutoRenewableSubscriptionPageUrl = "https://www.veltano.example/auto-renewable-subscription-poly-art-android/";
    }
}
