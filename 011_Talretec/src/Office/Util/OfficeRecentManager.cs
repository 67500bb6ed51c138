using System.Collections.Generic;
using System.Linq;
using Talretec.Controls.Manager;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Recent settings of the office programs beside the recent files: the tab the template dialog
    /// reopens on and the table auto-fill options, kept in the program's recent settings.
    /// </summary>
    public class OfficeRecentManager : RecentManager
    {
        private const string FileTemplateGroup = "FileTemplate";
        private const string AutoFillGroup = "AutoFill";
        private const string RecentFontGroup = "RecentFonts";

        /// <summary>
        /// The tab the template dialog was closed on; 0 until one is stored.
        /// </summary>
        public int GetFileTemplateTabIndex()
        {
            return ReadInt(FileTemplateGroup, "TabIndex", 0);
        }

        public void AddFileTemplateTabIndex(int index)
        {
            SetString(FileTemplateGroup, "TabIndex", "Value", index.ToString());
        }

        /// <summary>
        /// Whether tables offer auto-fill lists and how many entries they show (on, 8 by default).
        /// </summary>
        public void GetAutoFillInfo(ref bool autoFill, ref int autoFillCount)
        {
            autoFill = ReadInt(AutoFillGroup, "Enable", 1) != 0;
            autoFillCount = ReadInt(AutoFillGroup, "Count", 8);
        }

        /// <summary>
        /// Puts a font at the front of the program's recent fonts (once), keeping at most
        /// <paramref name="maxCount"/> of them.
        /// </summary>
        public void AddRecentFont(string appName, string category, FontInfo font, int maxCount)
        {
            if (font == null || string.IsNullOrEmpty(font.Name) || IniManager == null)
            {
                return;
            }

            List<FontInfo> fonts = GetRecentFonts(appName);
            fonts.RemoveAll(f => f.Name == font.Name);
            fonts.Insert(0, font);
            if (maxCount >= 0 && fonts.Count > maxCount)
            {
                fonts.RemoveRange(maxCount, fonts.Count - maxCount);
            }

            string value = string.Join("\n", fonts.Select(f => string.Format("{0}\t{1}\t{2}", f.Name, f.FontType, f.LanguageIndex)));
            SetString(appName, RecentFontGroup, "Fonts", "Value", value);
        }

        /// <summary>
        /// The program's recent fonts, newest first.
        /// </summary>
        public List<FontInfo> GetRecentFonts(string appName)
        {
            List<FontInfo> fonts = new List<FontInfo>();
            string value = IniManager == null ? null : GetString(appName, RecentFontGroup, "Fonts", "Value");
            if (string.IsNullOrEmpty(value))
            {
                return fonts;
            }

            foreach (string line in value.Split('\n'))
            {
                string[] parts = line.Split('\t');
                int fontType = 0;
                int language = 0;
                if (parts.Length == 3 && parts[0].Length > 0 && int.TryParse(parts[1], out fontType) && int.TryParse(parts[2], out language))
                {
                    fonts.Add(new FontInfo(parts[0], fontType, language));
                }
            }

            return fonts;
        }

        private int ReadInt(string group, string element, int defaultValue)
        {
            int value;
            string text = IniManager == null ? null : GetString(group, element, "Value");
            return int.TryParse(text, out value) ? value : defaultValue;
        }
    }
}
