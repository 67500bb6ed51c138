// Stand-in for the engine's label template manager: reads the label template ini it is pointed at (the categories
// listed in its category section, a category's labels and their values in the section named after the category).
using System.Collections.Generic;
using System.IO;
using TalretecOfficeModule;

namespace HwordAppModule
{
    public partial class CHwordLabelTemplateMgr
    {
        private string sharedPath;
        private string overwritePath;
        private string categorySection;
        private string itemSection;
        private string categoryIniName;
        private Dictionary<string, List<KeyValuePair<string, string>>> sections = new Dictionary<string, List<KeyValuePair<string, string>>>();
        private readonly Dictionary<string, List<KeyValuePair<string, string>>> categories = new Dictionary<string, List<KeyValuePair<string, string>>>();
        private readonly Dictionary<string, List<KeyValuePair<string, string>>> items = new Dictionary<string, List<KeyValuePair<string, string>>>();

        /// <summary>
        /// The folder of the shipped templates and the user's folder whose ini, where there is one,
        /// is read instead (both with the office folder tokens, ${SharedData}, ...).
        /// </summary>
        public void SetPath(string shared, string overwrite)
        {
            sharedPath = shared;
            overwritePath = overwrite;
        }

        /// <summary>
        /// The section (as written in the ini, "[CATEGORY]") that lists the categories, and the
        /// name under which a loaded category's labels are read back.
        /// </summary>
        public void SetSectionName(string category, string item)
        {
            categorySection = category;
            itemSection = item;
        }

        public void SetCategoryIniName(string name)
        {
            categoryIniName = name;
        }

        /// <summary>
        /// Reads the ini and its categories; false when there is no ini or no category section.
        /// </summary>
        public bool LoadCategory()
        {
            string path = IniPath(overwritePath);
            if (!File.Exists(path))
            {
                path = IniPath(sharedPath);
            }
            if (path == null || !File.Exists(path) || categorySection == null)
            {
                return false;
            }
            sections = ReadIni(path);
            List<KeyValuePair<string, string>> list;
            if (!sections.TryGetValue(categorySection, out list))
            {
                return false;
            }
            categories[categorySection] = list;
            return true;
        }

        /// <summary>
        /// Takes the labels of the category's section; false for a category the ini does not hold.
        /// </summary>
        public bool LoadItem(string category)
        {
            List<KeyValuePair<string, string>> list;
            if (category == null || itemSection == null || !sections.TryGetValue("[" + category + "]", out list))
            {
                return false;
            }
            items[itemSection] = list;
            return true;
        }

        public int GetCategoryIdCount(string section)
        {
            return Entries(categories, section).Count;
        }

        public string GetCategoryIdStr(string section, int index)
        {
            List<KeyValuePair<string, string>> list = Entries(categories, section);
            return index >= 0 && index < list.Count ? list[index].Key : null;
        }

        public int GetItemIdCount(string section)
        {
            return Entries(items, section).Count;
        }

        public string GetItemIdStr(string section, int index)
        {
            List<KeyValuePair<string, string>> list = Entries(items, section);
            return index >= 0 && index < list.Count ? list[index].Key : null;
        }

        /// <summary>
        /// The value of the label of that name in the loaded category, or null.
        /// </summary>
        public string GetItemValueStrForName(string section, string name)
        {
            foreach (KeyValuePair<string, string> entry in Entries(items, section))
            {
                if (entry.Key == name)
                {
                    return entry.Value;
                }
            }
            return null;
        }

        public string GetItemValueStrForIndex(string section, int index)
        {
            List<KeyValuePair<string, string>> list = Entries(items, section);
            return index >= 0 && index < list.Count ? list[index].Value : null;
        }

        private string IniPath(string folder)
        {
            if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(categoryIniName))
            {
                return null;
            }
            return Path.Combine(PathUtil.PathToAbsolute(folder).Replace('\\', Path.DirectorySeparatorChar), categoryIniName);
        }

        private static List<KeyValuePair<string, string>> Entries(Dictionary<string, List<KeyValuePair<string, string>>> lists, string section)
        {
            List<KeyValuePair<string, string>> list;
            return section != null && lists.TryGetValue(section, out list) ? list : new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// The ini's sections by their header line ("[name]"), each with its lines in order as
        /// name and value (the text after the first '='; a line without one is a name alone).
        /// </summary>
        private static Dictionary<string, List<KeyValuePair<string, string>>> ReadIni(string path)
        {
            var result = new Dictionary<string, List<KeyValuePair<string, string>>>();
            List<KeyValuePair<string, string>> current = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == ';')
                {
                    continue;
                }
                if (line[0] == '[' && line[line.Length - 1] == ']')
                {
                    if (!result.TryGetValue(line, out current))
                    {
                        current = new List<KeyValuePair<string, string>>();
                        result.Add(line, current);
                    }
                }
                else if (current != null)
                {
                    int split = line.IndexOf('=');
                    current.Add(split < 0
                        ? new KeyValuePair<string, string>(line, string.Empty)
                        : new KeyValuePair<string, string>(line.Substring(0, split).Trim(), line.Substring(split + 1).Trim()));
                }
            }
            return result;
        }
    }
}
