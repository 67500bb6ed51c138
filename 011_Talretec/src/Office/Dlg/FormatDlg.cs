namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Items the office font format dialogs share beside their own: how the dialog was opened,
    /// which script's font the style buttons work on and the Latin font's style.
    /// </summary>
    public static class FormatDlg
    {
        /// <summary>
        /// Item ids, after the dialogs' own item ids.
        /// </summary>
        public enum Id
        {
            /// <summary>0: opened as the font dialog, 1: as the font details.</summary>
            SearchInWay = 100,
            /// <summary>Which script the style buttons apply to (EngFontStyleType).</summary>
            EnglishComboSelectType,
            /// <summary>The Latin font's style (csFontStyleType).</summary>
            EnglishPreShowType,
            /// <summary>Whether the Latin font takes part (CsAbleStyle).</summary>
            IncludeEnglishFont,
            /// <summary>Whether the other script's font takes part (CsAbleStyle).</summary>
            IncludeOtherFont,
            EuroIsBold,
            EuroItalic
        }

        public enum CsAbleStyle
        {
            Unable = 0,
            Able = 1
        }

        public enum EngFontStyleType
        {
            CsEnglish = 0,
            CsOther = 1
        }

        public enum csFontStyleType
        {
            CsFontStyleNormal = 0,
            CsFontStyleBold,
            CsFontStyleIItalic,
            CsFontStyleBoldItalic
        }
    }
}
