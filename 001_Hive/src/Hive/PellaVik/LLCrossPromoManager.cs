/*
 * Drives the studio's own cross-promo (Veltano) through the static methods of its Java class; a
 * show passes a wrapped callback that raises OnCrossPromoFinishPromo when the promo closes.
 */
using System;

namespace Hive.PellaVik
{
    public sealed class LLCrossPromoManager
    {
        const string METHOD_IS_PROMO_AVAILABLE = "LLCrossPromoIsAvailable";
        const string METHOD_SHOW_PROMO = "LLCrossPromoShow";

        public static event Action OnCrossPromoFinishPromo;

        public static bool IsAvailablePromo
        {
            get { return LLAndroidJavaSingletone<LLCrossPromoManager>.CallStatic<bool>(METHOD_IS_PROMO_AVAILABLE); }
        }

        public static void ShowPromo()
        {
            LLAndroidJavaSingletone<LLCrossPromoManager>.CallStatic(METHOD_SHOW_PROMO, LLAndroidJavaCallback.ProxyCallback(new Action(PromoDidFinish), -1f));
        }

        static void PromoDidFinish()
        {
            if (OnCrossPromoFinishPromo != null)
            {
                OnCrossPromoFinishPromo();
            }
        }
    }
}
