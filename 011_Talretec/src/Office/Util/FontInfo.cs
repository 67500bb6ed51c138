namespace Talretec.Office.Util
{
    /// <summary>
    /// A font as the recent fonts keep it: its name, its font type (see FONTTYPE) and the language
    /// its name is shown in.
    /// </summary>
    public class FontInfo
    {
        public string Name { get; private set; }

        public int FontType { get; private set; }

        public int LanguageIndex { get; private set; }

        public FontInfo(string name, int fontType, int languageIndex)
        {
            Name = name;
            FontType = fontType;
            LanguageIndex = languageIndex;
        }
    }
}
