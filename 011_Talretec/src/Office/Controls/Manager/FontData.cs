using Talretec.Controls;
using Talretec.Foundation.Interface;

namespace Talretec.Office.Controls.Manager
{
    /// <summary>
    /// One font in a font category: its name as caption, the font type icon, the font type and,
    /// for a theme font, what the theme uses it for.
    /// </summary>
    public class FontData : Talretec.Controls.Data
    {
        public int FontType { get; set; }

        public string ThemeDesc { get; set; }

        public FontData(string caption, ITalretecImage image, int fontType, string themeDesc)
            : base(caption, image)
        {
            FontType = fontType;
            ThemeDesc = themeDesc;
        }
    }
}
