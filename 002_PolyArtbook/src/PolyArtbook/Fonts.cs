/*
 * Loads the regular and bold PT Sans fonts from Resources on first access and caches them in
 * static fields.
 */
using UnityEngine;

namespace PolyArtbook
{
    public static class Fonts
    {
        private static Font _PtSans_reg;
        private static Font _PtSans_bold;

        public static Font PtSans_reg
        {
            get
            {
                // Unity's null check is also true for a destroyed font, and a failed load leaves
                // the field null, so loading is retried on every access.
                if (_PtSans_reg == null)
                    _PtSans_reg = Resources.Load<Font>("Fonts/PT_Sans-Regular");

                return _PtSans_reg;
            }
        }

        public static Font PtSans_bold
        {
            get
            {
                if (_PtSans_bold == null)
                    _PtSans_bold = Resources.Load<Font>("Fonts/PT_Sans-Bold");

                return _PtSans_bold;
            }
        }
    }
}
