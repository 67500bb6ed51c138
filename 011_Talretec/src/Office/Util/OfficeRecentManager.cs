using System.Collections.Generic;
using System.Linq;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Recent settings of the office programs beside the recent files: the tab the template dialog
    /// reopens on, the table auto-fill options, the recent fonts, colours and shapes and the
    /// translator's languages, kept in the program's recent settings.
    /// </summary>
    public class OfficeRecentManager : RecentManager
    {
        private const string FileTemplateGroup = "FileTemplate";
        private const string AutoFillGroup = "AutoFill";
        private const string RecentFontGroup = "RecentFonts";
        private const string TranslateGroup = "TranslateLanguage";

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

        /// <summary>
        /// The recent colours of a colour picker (by its id; all pickers share the list without
        /// one), newest first.
        /// </summary>
        public List<ColorInfo> GetColors(string appName, string id = null)
        {
            List<ColorInfo> colors = new List<ColorInfo>();
            foreach (string xml in ReadColorXml(appName, "RecentColors" + id))
            {
                ColorInfo color = XmlToColor(xml);
                if (color != null)
                {
                    colors.Add(color);
                }
            }
            return colors;
        }

        /// <summary>
        /// Puts the colour (as it is shown: scheme colour, effects and description kept) at the
        /// front of the picker's recent colours; an equal colour already there moves up; at most
        /// <paramref name="maxCount"/> are kept.
        /// </summary>
        public void AddColor(string appName, ColorInfo color, int maxCount, string id = null)
        {
            string xml = color == null ? null : ColorToXml(color);
            if (xml == null || IniManager == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(appName))
            {
                appName = PathManager.AppName;
            }

            string group = "RecentColors" + id;
            List<string> values = ReadColorXml(appName, group);
            values.Remove(xml);
            values.Insert(0, xml);
            if (maxCount >= 0 && values.Count > maxCount)
            {
                values.RemoveRange(maxCount, values.Count - maxCount);
            }

            bool isCachedCompleted = IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
            {
                IniManager.Lock();
            }
            IniManager.Clear(appName, group, "Color");
            foreach (string value in values)
            {
                IniManager.AddData(appName, group, value);
            }
            if (!isCachedCompleted)
            {
                IniManager.Unlock();
            }
        }

        private List<string> ReadColorXml(string appName, string group)
        {
            List<string> values = new List<string>();
            if (IniManager == null)
            {
                return values;
            }

            if (string.IsNullOrEmpty(appName))
            {
                appName = PathManager.AppName;
            }

            int count = IniManager.GetElementCount(appName, group, "Color");
            for (int index = 0; index < count; ++index)
            {
                string xml = IniManager.GetElement(appName, group, "Color", index);
                if (!string.IsNullOrEmpty(xml))
                {
                    values.Add(xml);
                }
            }
            return values;
        }

        /// <summary>
        /// The recently inserted shapes as (group index, item index), newest first.
        /// </summary>
        public List<KeyValuePair<int, int>> GetShapes(string appName)
        {
            List<KeyValuePair<int, int>> shapes = new List<KeyValuePair<int, int>>();
            foreach (string value in ReadList(appName, "RecentShapes", "RecentShape", "Index"))
            {
                string[] parts = value.Split(',');
                int group;
                int item;
                if (parts.Length == 2 && int.TryParse(parts[0], out group) && int.TryParse(parts[1], out item))
                {
                    shapes.Add(new KeyValuePair<int, int>(group, item));
                }
            }
            return shapes;
        }

        public void AddShape(string appName, int groupIndex, int itemIndex)
        {
            AddToList(appName, "RecentShapes", "RecentShape", "Index", groupIndex + "," + itemIndex, -1);
        }

        /// <summary>
        /// The translator's last language under a key ("SourceLanguage", "TargetLanguage").
        /// </summary>
        public string GetTranslateLanguage(string appName, string key)
        {
            return IniManager == null ? null : GetString(appName, TranslateGroup, key, "Value");
        }

        public void SetTranslateLanguage(string appName, string key, string language)
        {
            if (IniManager != null)
            {
                SetString(appName, TranslateGroup, key, "Value", language ?? string.Empty);
            }
        }

        private List<string> ReadList(string appName, string elementName, string name, string attributeName)
        {
            List<string> values = new List<string>();
            if (IniManager == null)
            {
                return values;
            }

            if (string.IsNullOrEmpty(appName))
            {
                appName = PathManager.AppName;
            }

            bool isCachedCompleted = IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
            {
                IniManager.Lock();
            }
            int count = IniManager.GetElementCount(appName, elementName, name);
            for (int index = 0; index < count; ++index)
            {
                string value = XmlToData(IniManager.GetElement(appName, elementName, name, index), attributeName);
                if (!string.IsNullOrEmpty(value))
                {
                    values.Add(value);
                }
            }
            if (!isCachedCompleted)
            {
                IniManager.Unlock();
            }
            return values;
        }

        /// <summary>
        /// Puts the value at the front of a stored list, once; a negative maxCount keeps them all.
        /// </summary>
        private void AddToList(string appName, string elementName, string name, string attributeName, string value, int maxCount)
        {
            if (IniManager == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(appName))
            {
                appName = PathManager.AppName;
            }

            List<string> values = ReadList(appName, elementName, name, attributeName);
            values.Remove(value);
            values.Insert(0, value);
            if (maxCount >= 0 && values.Count > maxCount)
            {
                values.RemoveRange(maxCount, values.Count - maxCount);
            }

            bool isCachedCompleted = IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
            {
                IniManager.Lock();
            }
            IniManager.Clear(appName, elementName, name);
            foreach (string item in values)
            {
                IniManager.AddData(appName, elementName, DataToXml(name, attributeName, item));
            }
            if (!isCachedCompleted)
            {
                IniManager.Unlock();
            }
        }

        private int ReadInt(string group, string element, int defaultValue)
        {
            int value;
            string storedText = IniManager == null ? null : GetString(group, element, "Value");
            return int.TryParse(storedText, out value) ? value : defaultValue;
        }
    }
}
