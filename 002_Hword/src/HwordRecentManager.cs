using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;

namespace Hword
{
    /// <summary>
    /// The word processor's recent settings beside the common ones: status-bar items, translate
    /// languages, hyperlink histories, caption labels, recent colours and shapes, macro security.
    /// Everything is kept in the program's ini store, under the program's own section.
    /// </summary>
    public class HwordRecentManager : OfficeRecentManager
    {
        private const int MaxHistoryCount = 10;

        private string AppSection
        {
            get { return PathManager.AppName; }
        }

        #region status bar
        /// <summary>
        /// Writes each item as "id=true|false"; the dictionary decides which ids exist.
        /// </summary>
        public void SaveStatusbarInfos(Dictionary<string, bool> infos)
        {
            List<string> values = new List<string>();
            foreach (KeyValuePair<string, bool> info in infos)
            {
                values.Add(info.Key + "=" + (info.Value ? "true" : "false"));
            }
            WriteList("StatusbarInfos", values);
        }

        /// <summary>
        /// Overwrites the entries of infos that were saved; ids that infos does not hold and
        /// entries that do not parse are skipped.
        /// </summary>
        public void LoadStatusbarInfos(Dictionary<string, bool> infos)
        {
            foreach (string value in ReadList("StatusbarInfos"))
            {
                int pos = value.IndexOf('=');
                if (pos <= 0)
                {
                    continue;
                }
                string id = value.Substring(0, pos);
                bool visible;
                if (infos.ContainsKey(id) && bool.TryParse(value.Substring(pos + 1), out visible))
                {
                    infos[id] = visible;
                }
            }
        }
        #endregion

        #region translate
        public void SaveTranslateLanguage(string kind, string language)
        {
            SetString("TranslateLanguage", kind, "Value", language ?? string.Empty);
        }

        public string LoadTranslateLanguage(string kind)
        {
            return GetString("TranslateLanguage", kind, "Value") ?? string.Empty;
        }
        #endregion

        #region histories
        public List<string> GetCircleTextList()
        {
            return ReadList("CircleTextList");
        }

        public void SetCircleTextList(List<string> list)
        {
            WriteList("CircleTextList", list ?? new List<string>());
        }

        public List<string> GetWebAddressList()
        {
            return ReadList("WebAddressList");
        }

        public void AddWebAddress(string address)
        {
            AddToHistory("WebAddressList", address);
        }

        public List<string> GetRecentEmailList()
        {
            return ReadList("RecentEmailList");
        }

        public void AddRecentEmail(string address)
        {
            AddToHistory("RecentEmailList", address);
        }

        public void RemoveEmail(string address)
        {
            List<string> list = ReadList("RecentEmailList");
            if (list.Remove(address))
            {
                WriteList("RecentEmailList", list);
            }
        }

        public List<string> GetExistingFileList()
        {
            return ReadList("ExistingFileList");
        }

        public void AddExistingFilePath(string path)
        {
            AddToHistory("ExistingFileList", path);
        }

        /// <summary>
        /// Files the hyperlink dialog created itself (its "new document" link target).
        /// </summary>
        public void AddExistMakeNewFilePath(string path)
        {
            AddToHistory("ExistMakeNewFileList", path);
        }
        #endregion

        #region captions
        /// <summary>
        /// The caption labels as the label list shows them: the built-in ones SetCaptionLabel
        /// puts first, then those the user added.
        /// </summary>
        public List<string> GetCaptionLabelList()
        {
            return ReadList("CaptionLabels");
        }

        /// <summary>
        /// Puts label at position index of the label list (the built-in labels take 0-2), moving
        /// it there when it is listed already.
        /// </summary>
        public void SetCaptionLabel(int index, string label)
        {
            if (string.IsNullOrEmpty(label))
            {
                return;
            }
            List<string> list = ReadList("CaptionLabels");
            list.Remove(label);
            list.Insert(Math.Min(index, list.Count), label);
            WriteList("CaptionLabels", list);
        }

        public void AddCaptionLabel(string label)
        {
            if (string.IsNullOrEmpty(label))
            {
                return;
            }
            List<string> list = ReadList("CaptionLabels");
            if (!list.Contains(label))
            {
                list.Add(label);
                WriteList("CaptionLabels", list);
            }
        }

        public void RemoveCaptionLabel(string label)
        {
            List<string> list = ReadList("CaptionLabels");
            if (list.Remove(label))
            {
                WriteList("CaptionLabels", list);
            }
        }

        public string GetLastCaption()
        {
            return GetString("CaptionLabel", "Last", "Value") ?? string.Empty;
        }

        public void SetLastCaption(string label)
        {
            SetString("CaptionLabel", "Last", "Value", label ?? string.Empty);
        }
        #endregion

        #region colours and shapes
        /// <summary>
        /// The most recent colours of one colour button (id), newest first.
        /// </summary>
        public List<ColorInfo> GetColors(string appName, string id = null)
        {
            List<ColorInfo> colors = new List<ColorInfo>();
            foreach (string xml in ReadList(appName, "RecentColors" + (id ?? string.Empty)))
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
        /// Puts the colour first in the button's recent list (an equal colour already there moves
        /// up) and keeps at most maxCount colours.
        /// </summary>
        public void AddColor(string appName, ColorInfo color, int maxCount, string id = null)
        {
            if (color == null)
            {
                return;
            }
            string group = "RecentColors" + (id ?? string.Empty);
            string xml = ColorToXml(color);
            List<string> list = ReadList(appName, group);
            list.Remove(xml);
            list.Insert(0, xml);
            if (maxCount >= 0 && list.Count > maxCount)
            {
                list.RemoveRange(maxCount, list.Count - maxCount);
            }
            WriteList(appName, group, list);
        }

        /// <summary>
        /// Recently inserted shapes as (group, item) pairs, newest first.
        /// </summary>
        public List<KeyValuePair<int, int>> GetShapes(string appName)
        {
            List<KeyValuePair<int, int>> shapes = new List<KeyValuePair<int, int>>();
            foreach (string value in ReadList(appName, "RecentShapes"))
            {
                string[] parts = value.Split(',');
                int group, item;
                if (parts.Length == 2 && int.TryParse(parts[0], out group) && int.TryParse(parts[1], out item))
                {
                    shapes.Add(new KeyValuePair<int, int>(group, item));
                }
            }
            return shapes;
        }

        public void AddShape(string appName, int groupIndex, int itemIndex)
        {
            string value = groupIndex + "," + itemIndex;
            List<string> list = ReadList(appName, "RecentShapes");
            list.Remove(value);
            list.Insert(0, value);
            if (list.Count > MaxHistoryCount)
            {
                list.RemoveRange(MaxHistoryCount, list.Count - MaxHistoryCount);
            }
            WriteList(appName, "RecentShapes", list);
        }
        #endregion

        #region macro security
        /// <summary>
        /// The macro security level the user chose; -1 when none was stored.
        /// </summary>
        public int GetSecurityLevel()
        {
            int level;
            return int.TryParse(GetString("Security", "Macro", "Level"), out level) ? level : -1;
        }

        public void AddSecurityLevel(int level)
        {
            SetString("Security", "Macro", "Level", level.ToString());
        }
        #endregion

        #region store
        private void AddToHistory(string group, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            List<string> list = ReadList(group);
            list.Remove(value);
            list.Add(value);
            if (list.Count > MaxHistoryCount)
            {
                list.RemoveRange(0, list.Count - MaxHistoryCount);
            }
            WriteList(group, list);
        }

        private List<string> ReadList(string group)
        {
            return ReadList(AppSection, group);
        }

        private void WriteList(string group, List<string> values)
        {
            WriteList(AppSection, group, values);
        }

        private List<string> ReadList(string appName, string group)
        {
            return IniManager.GetStrings(string.IsNullOrEmpty(appName) ? AppSection : appName, group) ?? new List<string>();
        }

        private void WriteList(string appName, string group, List<string> values)
        {
            string app = string.IsNullOrEmpty(appName) ? AppSection : appName;
            IniManager.Clear(app, group, string.Empty);
            foreach (string value in values)
            {
                IniManager.AddString(app, group, value);
            }
            IniManager.Save(app);
        }
        #endregion
    }
}
