/*
 * Stores settings and history for the running application in one IniManager store and reads them
 * back. Values live either in a section named by the application (PathManager.AppName or a given
 * app name) or in the shared "Common" section, and are addressed by group, element and attribute.
 * Init must run before any instance member, because those members read the PathManager, IniManager
 * and Engine properties it sets. Richer records go through paired *ToXml and XmlTo* helpers that
 * write and read one small XML element each, and lists are replaced by clearing their element and
 * adding every item again. Two static readers open recentInfo.xml from the roaming application
 * data folder directly, so they need no instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shell;
using System.Xml;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using static Talretec.Foundation.Interface.AttrType;
using Talretec.Util;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Instance members wrap IniManager calls with fixed group, element and attribute names, so a
    /// setter and its getter must keep the same names for a value to round-trip.
    /// </summary>
    public class RecentManager
    {
        /// <summary>
        /// Holds the GUID stored under Common/ConfigInfo/UserGuid; it is set in Init and handed out
        /// unchanged by UserGuid.
        /// </summary>
        private string userGuid;
        /// <summary>
        /// The most entries per application that TruncateRecentFileList keeps.
        /// </summary>
        public const int MaxRecentFileListSaveCountPerApp = 50;
        /// <summary>
        /// Supplies AppName, the default section for app-scoped values, plus RecentInfoPath for the
        /// store file and CultureName for automation client entries.
        /// </summary>
        protected PathManager PathManager
        {
            get;
            set;
        }

        /// <summary>
        /// Created by Init on PathManager.RecentInfoPath; it is public, so callers can reach the
        /// same store this class writes to.
        /// </summary>
        public IniManager IniManager
        {
            get;
            set;
        }

        protected FrameSite FrameSite
        {
            get;
            set;
        }

        /// <summary>
        /// Kept so IsNotifyUnLicenseFont can fall back to an option of Engine.Framework when
        /// nothing is stored.
        /// </summary>
        protected Engine Engine
        {
            get;
            set;
        }

        /// <summary>
        /// The order matters: PathManager must be set before the IniManager is built from
        /// RecentInfoPath. The GUID read and the possible write sit between one Lock and Unlock
        /// pair.
        /// </summary>
        public void Init(Engine engine)
        {
            this.PathManager = engine.PathManager;
            this.IniManager = new IniManager(this.PathManager.RecentInfoPath, true);

            this.FrameSite = engine.FrameSite;

            this.Engine = engine;

            this.IniManager.Lock();
            this.userGuid = this.IniManager.GetValue("Common", "ConfigInfo", "UserGuid", "value", true);
            // Only a null result makes a new GUID and stores it; an empty stored string is kept
            // and returned as the user GUID.
            if (userGuid == null)
            {
                this.userGuid = Guid.NewGuid().ToString();
                this.IniManager.SetValue("Common", "ConfigInfo", "UserGuid", "value", userGuid, true);
            }

            this.IniManager.Unlock();
        }

        /// <summary>
        /// Passes the current app name to IniManager.Save; none of the setters in this class call
        /// it themselves.
        /// </summary>
        public void Save()
        {
            this.IniManager.Save(this.PathManager.AppName);
        }

        /// <summary>
        /// Static and tied to Application.Current. A JumpList is created, set to show the Recent
        /// category and applied only when none is attached yet, so a second call leaves an existing
        /// list as it is.
        /// </summary>
        public static void RegisterJumpList()
        {
            JumpList jumpList = JumpList.GetJumpList(Application.Current);
            if (jumpList == null)
            {
                jumpList = new JumpList();
                JumpList.SetJumpList(Application.Current, jumpList);
                jumpList.ShowRecentCategory = true;
                jumpList.Apply();
            }
        }

        /// <summary>
        /// Reads from the current app section without the trailing true flag that the four-argument
        /// overload passes.
        /// </summary>
        public string GetString(string groupName, string elementName, string attrName)
        {
            return this.IniManager.GetValue(this.PathManager.AppName, groupName, elementName, attrName);
        }

        public string GetString(
          string appName,
          string groupName,
          string elementName,
          string attrName)
        {
            // A null or empty appName falls back to the current app section.
            if (string.IsNullOrEmpty(appName))
                return this.IniManager.GetValue(this.PathManager.AppName, groupName, elementName, attrName, true);
            return this.IniManager.GetValue(appName, groupName, elementName, attrName, true);
        }

        /// <summary>
        /// Writes to the current app section without the trailing true flag.
        /// </summary>
        public void SetString(
          string groupName,
          string elementName,
          string attrName,
          string value)
        {
            this.IniManager.SetValue(this.PathManager.AppName, groupName, elementName, attrName, value);
        }

        public void SetString(
          string appName,
          string groupName,
          string elementName,
          string attrName,
          string value)
        {
            if (string.IsNullOrEmpty(appName))
                this.IniManager.SetValue(this.PathManager.AppName, groupName, elementName, attrName, value);
            this.IniManager.SetValue(appName, groupName, elementName, attrName, value, true);
        }

        /// <summary>
        /// Kept under its own "IsJumpList" group rather than ConfigInfo. A missing or empty value
        /// reads as true.
        /// </summary>
        public virtual bool IsJumpList
        {
            get
            {
                string storedValue = this.IniManager.GetValue(this.PathManager.AppName, "IsJumpList", "IsJumpList", "value");
                // Only the exact texts "true" and "True" count as true when a value is present, so
                // "TRUE" or "1" read as false. The setter writes bool.ToString(), "True" or
                // "False", which round-trips.
                if (string.IsNullOrEmpty(storedValue) || storedValue == "true" || storedValue == "True")
                    return true;
                return false;
            }
            set
            {
                this.IniManager.SetValue(this.PathManager.AppName, "IsJumpList", "IsJumpList", "value", value.ToString());
            }
        }

        public string UserGuid
        {
            get
            {
                return userGuid;
            }
        }

        /// <summary>
        /// Same rule as IsJumpList, under ConfigInfo: absent or empty means true, and only "true"
        /// or "True" stay true once a value is stored.
        /// </summary>
        public virtual bool IsBallonTip
        {
            get
            {
                string storedValue = this.IniManager.GetValue(this.PathManager.AppName, "ConfigInfo", "IsBallonTip", "value");
                if (string.IsNullOrEmpty(storedValue) || storedValue == "true" || storedValue == "True")
                    return true;
                return false;
            }
            set
            {
                this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "IsBallonTip", "value", value.ToString());
            }
        }

        /// <summary>
        /// Defaults to true when nothing is stored. Any stored text other than "true" or "True"
        /// reads as false.
        /// </summary>
        public virtual bool IsShowToastTip
        {
            get
            {
                string storedValue = this.IniManager.GetValue(this.PathManager.AppName, "ConfigInfo", "IsShowToastTip", "value");
                if (string.IsNullOrEmpty(storedValue) || storedValue == "true" || storedValue == "True")
                    return true;
                return false;
            }
            set
            {
                this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "IsShowToastTip", "value", value.ToString());
            }
        }

        /// <summary>
        /// Defaults to true when absent. The setter's "True" or "False" reads back as written.
        /// </summary>
        public virtual bool IsShowRecentFileList
        {
            get
            {
                string storedValue = this.IniManager.GetValue(this.PathManager.AppName, "ConfigInfo", "IsShowRecentFileList", "value");
                if (string.IsNullOrEmpty(storedValue))
                    return true;
                if (storedValue == "true" || storedValue == "True")
                    return true;
                return false;
            }
            set
            {
                this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "IsShowRecentFileList", "value", value.ToString());
            }
        }

        /// <summary>
        /// Unlike most flags here, an absent or empty value means false, so this flag is off until
        /// it is stored as true.
        /// </summary>
        public virtual bool UseOtherAppRecentFileList
        {
            get
            {
                string storedValue = this.IniManager.GetValue(this.PathManager.AppName, "ConfigInfo", "UseOtherAppRecentFileList", "value");
                if (string.IsNullOrEmpty(storedValue))
                    return false;
                if (storedValue == "true" || storedValue == "True")
                    return true;
                return false;
            }
            set
            {
                this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "UseOtherAppRecentFileList", "value", value.ToString());
            }
        }
        /// <summary>
        /// Absent or empty reads as false, and only "true" or "True" turn it on.
        /// </summary>
        public virtual bool UseTempFileRecentFileList
        {
            get
            {
                string storedValue = this.IniManager.GetValue(this.PathManager.AppName, "ConfigInfo", "UseTempFileRecentFileList", "value");
                if (string.IsNullOrEmpty(storedValue))
                    return false;
                if (storedValue == "true" || storedValue == "True")
                    return true;
                return false;
            }
            set
            {
                this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "UseTempFileRecentFileList", "value", value.ToString());
            }
        }
        /// <summary>
        /// Defaults to true when nothing is stored.
        /// </summary>
        public virtual bool IsFontNamePreview
        {
            get
            {
                string storedValue = this.IniManager.GetValue(this.PathManager.AppName, "ConfigInfo", "IsFontNamePreview", "value");
                if (string.IsNullOrEmpty(storedValue))
                    return true;
                if (storedValue == "true" || storedValue == "True")
                    return true;
                return false;
            }
            set
            {
                this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "IsFontNamePreview", "value", value.ToString());
            }
        }

        /// <summary>
        /// A stored "true" or "True" wins. Any other stored text is false. With no stored value the
        /// result comes from Engine.Framework.IsOption, so Init must have set Engine.
        /// </summary>
        public virtual bool IsNotifyUnLicenseFont
        {
            get
            {
                string str = this.IniManager.GetValue(this.PathManager.AppName, "ConfigInfo", "IsNotifyUnLicenseFont", "value");
                if (string.IsNullOrEmpty(str))
                    return this.Engine.Framework.IsOption("EnableNotifyUnLicenseFont ");
                if (str == "true" || str == "True")
                    return true;
                return false;
            }
            set
            {
                this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "IsNotifyUnLicenseFont", "value", value.ToString());
            }
        }

        /// <summary>
        /// Defaults to true when absent. Other text than "true" or "True" reads as false.
        /// </summary>
        public virtual bool IsCategoryFontNameCombo
        {
            get
            {
                string storedValue = this.IniManager.GetValue(this.PathManager.AppName, "ConfigInfo", "IsCategoryFontNameCombo", "value");
                if (string.IsNullOrEmpty(storedValue))
                    return true;
                if (storedValue == "true" || storedValue == "True")
                    return true;
                return false;
            }
            set
            {
                this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "IsCategoryFontNameCombo", "value", value.ToString());
            }
        }

        /// <summary>
        /// Defaults to true when absent, with the same text rule as the flags above.
        /// </summary>
        public virtual bool HasRecentFontName
        {
            get
            {
                string storedValue = this.IniManager.GetValue(this.PathManager.AppName, "ConfigInfo", "HasRecentFontName", "value");
                if (string.IsNullOrEmpty(storedValue))
                    return true;
                if (storedValue == "true" || storedValue == "True")
                    return true;
                return false;
            }
            set
            {
                this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "HasRecentFontName", "value", value.ToString());
            }
        }

        /// <summary>
        /// Defaults to true when absent, with the same text rule as the flags above.
        /// </summary>
        public virtual bool DramezaFontsOnTop
        {
            get
            {
                string storedValue = this.IniManager.GetValue(this.PathManager.AppName, "ConfigInfo", "DramezaFontsOnTop", "value");
                if (string.IsNullOrEmpty(storedValue))
                    return true;
                if (storedValue == "true" || storedValue == "True")
                    return true;
                return false;
            }
            set
            {
                this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "DramezaFontsOnTop", "value", value.ToString());
            }
        }

        /// <summary>
        /// Returns 9 when nothing is stored.
        /// </summary>
        public virtual int MaxRecentFileCount
        {
            get
            {
                string storedValue = this.IniManager.GetValue(this.PathManager.AppName, "ConfigInfo", "MaxRecentFileCount", "value");
                if (string.IsNullOrEmpty(storedValue))
                    return 9;
                // int.Parse uses the current culture and throws FormatException on non-numeric
                // text. A stored 0 or negative number is returned unchanged, since no range is
                // applied.
                return int.Parse(storedValue);
            }
            set
            {
                this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "MaxRecentFileCount", "value", value.ToString());
            }
        }

        /// <summary>
        /// Returns 5 when nothing is stored. Otherwise the stored text goes through int.Parse with
        /// the same rules as MaxRecentFileCount.
        /// </summary>
        public virtual int MaxRecentFontCount
        {
            get
            {
                string storedValue = this.IniManager.GetValue(this.PathManager.AppName, "ConfigInfo", "MaxRecentFontCount", "value");
                if (string.IsNullOrEmpty(storedValue))
                    return 5;
                return int.Parse(storedValue);
            }
            set
            {
                this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "MaxRecentFontCount", "value", value.ToString());
            }
        }

        /// <summary>
        /// Accepts "1" as true besides "true" and "True"; absent means true. The setter still
        /// writes "True" or "False".
        /// </summary>
        public virtual bool OptionEditSmartTag
        {
            get
            {
                string storedValue = this.IniManager.GetValue(this.PathManager.AppName, "ConfigInfo", "OptionEditSmartTag", "value");
                if (string.IsNullOrEmpty(storedValue))
                    return true;
                if (storedValue == "1" || storedValue == "true" || storedValue == "True")
                    return true;
                return false;
            }
            set
            {
                this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "OptionEditSmartTag", "value", value.ToString());
            }
        }

        /// <summary>
        /// Sets IsFixed, written as "True" or "False", on the Common RecentFileListInfo element
        /// whose PathName matches. XmlToRecentFileListInfo reads it back with bool.Parse.
        /// </summary>
        public void ModifyRecentFileFixedIcon(RecentFileData data)
        {
            this.IniManager.ModifyElement("Common", "RecentFileListInfos", "RecentFileListInfo", "PathName", data.PathName, "IsFixed", data.IsFixed.ToString(), true);
        }

        /// <summary>
        /// Moves or inserts an entry at the front of the shared recent list, which spans all apps.
        /// It keeps an existing pin, trims the oldest unpinned entries of the same app, then
        /// rewrites the whole list.
        /// </summary>
        public void AddRecentFileList(RecentFileData data)
        {
            // Paths that VfsUtils reports as VFS files are not recorded at all.
            if (VfsUtils.IsVfsFile(data.PathName))
                return;

            List<RecentFileData> recentFileList = this.GetRecentFileListInfos();
            RecentFileData existingEntry = null;

            // Paths match with ordinal, case-sensitive string equality, so "C:\a.txt" and
            // "c:\a.txt" become two entries.
            foreach (RecentFileData storedEntry in recentFileList)
            {
                if (data.PathName == storedEntry.PathName)
                {
                    // The caller's object takes the stored pin flag, so reopening a pinned file
                    // keeps it pinned, and the old entry is dropped before the new one is
                    // inserted.
                    data.IsFixed = storedEntry.IsFixed;
                    existingEntry = storedEntry;
                    break;
                }
            }

            if (null != existingEntry)
                recentFileList.Remove(existingEntry);

            // Index 0 is the newest. The positions used by GetRecentPath and DelRecentFileList
            // count from this front.
            recentFileList.Insert(0, data);

            // Only entries of data.AppName are counted and trimmed here; entries of other apps are
            // left in place.
            this.TruncateRecentFileList(data.AppName, recentFileList);

            this.IniManager.Lock();
            // The stored list is cleared and every entry is added again in list order. The list
            // itself was read earlier, outside this Lock and Unlock pair.
            this.IniManager.Clear("Common", "RecentFileListInfos", "RecentFileListInfo", true);

            List<string> dataXmlList = new List<string>();
            for (int i = 0; i < recentFileList.Count; i++)
                dataXmlList.Add(RecentFileListInfoToXml(recentFileList[i]));

            this.IniManager.AddDatas("Common", "RecentFileListInfos", dataXmlList, true);
            this.IniManager.Unlock();
        }

        public virtual void AddLastFileList(RecentFileData data)
        {
        }

        /// <summary>
        /// index counts over the unfiltered list of all apps and users, newest first. An index at
        /// or past Count returns quietly, while a negative index throws ArgumentOutOfRangeException
        /// from the list indexer.
        /// </summary>
        public void DelRecentFileList(int index)
        {
            List<RecentFileData> allRecentFileList = this.GetRecentFileListInfos();
            if (allRecentFileList == null || index >= allRecentFileList.Count)
                return;

            string pathName = allRecentFileList[index].PathName;
            allRecentFileList.RemoveAt(index);
            // The store drops the entry by its PathName, not by position.
            this.IniManager.RemoveElement("Common", "RecentFileListInfos", "RecentFileListInfo", "PathName", pathName, true);
        }

        /// <summary>
        /// Removes by PathName. A null record or an empty path is ignored.
        /// </summary>
        public void DelRecentFile(RecentFileData data)
        {
            if (data == null || string.IsNullOrEmpty(data.PathName))
                return;

            this.IniManager.RemoveElement("Common", "RecentFileListInfos", "RecentFileListInfo", "PathName", data.PathName, true);
        }

        /// <summary>
        /// Uses the same unfiltered, newest-first order as DelRecentFileList, so both agree on what
        /// an index means. Returns null when the index is at or past the end.
        /// </summary>
        public string GetRecentPath(int index)
        {
            List<RecentFileData> allRecentFileList = this.GetRecentFileListInfos();
            if (allRecentFileList != null && index < allRecentFileList.Count)
                return allRecentFileList[index].PathName;
            return null;
        }

        /// <summary>
        /// Counts the entries of all apps and users. Each call reads and parses the whole stored
        /// list again.
        /// </summary>
        public int GetRecentCount()
        {
            List<RecentFileData> allRecentFileList = this.GetRecentFileListInfos();
            if (allRecentFileList != null)
                return allRecentFileList.Count;
            return 0;
        }

        /// <summary>
        /// Trims appName's entries to MaxRecentFileListSaveCountPerApp by removing its oldest
        /// unpinned ones. Example: app A has 53 entries and the two oldest are pinned; the excess
        /// is 3, so the walk from the end skips those two and removes the next three unpinned A
        /// entries. If every A entry is pinned, nothing is removed and the count stays above the
        /// limit.
        /// </summary>
        protected void TruncateRecentFileList(string appName, List<RecentFileData> allFileList)
        {
            // A null or empty appName, a null list or an empty list is left as is.
            if (string.IsNullOrEmpty(appName) || allFileList == null || allFileList.Count == 0)
                return;
            int appFileCount = 0;
            foreach (RecentFileData recentFile in allFileList)
            {
                if (appName == recentFile.AppName)
                    ++appFileCount;
            }
            // At exactly 50 entries nothing is removed; trimming starts at 51.
            if (MaxRecentFileListSaveCountPerApp >= appFileCount)
                return;
            int excessCount = appFileCount - MaxRecentFileListSaveCountPerApp;
            // The walk goes from the end so the oldest entries go first, and RemoveAt never shifts
            // an entry not yet visited.
            for (int index = allFileList.Count - 1; 0 <= index; --index)
            {
                if (allFileList[index].AppName == appName && !allFileList[index].IsFixed)
                {
                    allFileList.RemoveAt(index);
                    --excessCount;
                }
                // Checked after every step, so the loop stops as soon as the excess reaches zero.
                if (excessCount == 0)
                    break;
            }
        }

        /// <summary>
        /// Produces one RecentFileListInfo element with IsFixed, PathName, AppName and UserName
        /// attributes and no XML declaration; this is the form XmlToRecentFileListInfo parses.
        /// </summary>
        private static string RecentFileListInfoToXml(RecentFileData info)
        {
            XmlWriterSettings settings = new XmlWriterSettings()
            {
              OmitXmlDeclaration = true,
              Indent = true,
              NewLineChars = Environment.NewLine
            };
            StringBuilder stringBuilder = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(stringBuilder, settings))
            {
                writer.WriteStartElement("RecentFileListInfo");
                writer.WriteAttributeString("IsFixed", info.IsFixed.ToString());
                writer.WriteAttributeString("PathName", info.PathName);
                writer.WriteAttributeString("AppName", info.AppName);
                writer.WriteAttributeString("UserName", info.UserName);
                writer.WriteEndElement();
                writer.Flush();
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Parses every stored entry between Lock and Unlock, then filters the local copy. A null
        /// filter argument means that filter is not applied.
        /// </summary>
        public List<RecentFileData> GetRecentFileListInfos(
          string appName = null,
          string userName = null)
        {
            List<RecentFileData> recentFileDataList = new List<RecentFileData>();
            this.IniManager.Lock();
            List<string> elements = this.IniManager.GetElements("Common", "RecentFileListInfos", "RecentFileListInfo", true);
            if (elements != null)
            {
                foreach (string xml in elements)
                {
                    RecentFileData recentFileListInfo = XmlToRecentFileListInfo(xml);
                    // Entries whose XML has no document element come back null and are skipped.
                    if (recentFileListInfo != null)
                        recentFileDataList.Add(recentFileListInfo);
                }
            }
            this.IniManager.Unlock();
            if (appName != null)
                recentFileDataList.RemoveAll(x => !x.AppName.Equals(appName));
            if (userName != null)
                recentFileDataList.RemoveAll(x => { if (x.UserName != null && !x.UserName.Equals(userName)) return !x.UserName.Equals(""); return false; });
            return recentFileDataList;
        }

        /// <summary>
        /// Builds &lt;key value="val"/&gt; and adds it under group in the current app section.
        /// GetAppInfo reads it back by the same key and the "value" attribute.
        /// </summary>
        public void SetAppInfo(string group, string key, string val)
        {
            XmlWriterSettings settings = new XmlWriterSettings()
            {
              OmitXmlDeclaration = true,
              Indent = true,
              NewLineChars = Environment.NewLine
            };
            StringBuilder stringBuilder = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(stringBuilder, settings))
            {
                writer.WriteStartElement(key);
                writer.WriteAttributeString("value", val);
                writer.WriteEndElement();
                writer.Flush();
            }
            string xml = stringBuilder.ToString();
            this.IniManager.AddData(this.PathManager.AppName, group, xml);
        }

        /// <summary>
        /// Returns false and sets val to "" only when nothing is stored. A stored empty string
        /// returns true with val set to "".
        /// </summary>
        public bool GetAppInfo(string group, string key, ref string val)
        {
            string storedValue = this.IniManager.GetValue(this.PathManager.AppName, group, key, "value");
            if (storedValue == null)
            {
                val = "";
                return false;
            }
            val = storedValue;
            return true;
        }

        /// <summary>
        /// Attributes that are absent leave RecentFileData's own defaults. bool.Parse accepts
        /// "True" or "true" in any case and throws FormatException on other text such as "1".
        /// </summary>
        private static RecentFileData XmlToRecentFileListInfo(string xml)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
                return null;
            RecentFileData recentFileData = new RecentFileData();
            if (documentElement.Attributes["AppName"] != null)
                recentFileData.AppName = documentElement.Attributes["AppName"].Value;
            if (documentElement.Attributes["PathName"] != null)
                recentFileData.PathName = documentElement.Attributes["PathName"].Value;
            if (documentElement.Attributes["IsFixed"] != null)
                recentFileData.IsFixed = bool.Parse(documentElement.Attributes["IsFixed"].Value);
            if (documentElement.Attributes["UserName"] != null)
                recentFileData.UserName = documentElement.Attributes["UserName"].Value;
            return recentFileData;
        }

        /// <summary>
        /// With a null appName the whole shared list is cleared. With an app name, the other apps'
        /// entries are put back through AddRecentFileList. Example: stored [A1, B1, A2, B2], newest
        /// first, and appName A; the rest [B1, B2] is reversed to [B2, B1] and re-added, giving
        /// [B1, B2] again.
        /// </summary>
        public void ClearRecentFileList(
          string appName = null)
        {
            List<RecentFileData> fileListInfos = this.GetRecentFileListInfos();
            // An empty store returns before anything is cleared.
            if (fileListInfos == null || fileListInfos.Count <= 0)
                return;
            this.IniManager.Clear("Common", "RecentFileListInfos", "RecentFileListInfo", true);
            if (appName != null)
            {
                fileListInfos.RemoveAll(x => x.AppName.Equals(appName));
                // Each add goes to the front, so the oldest is added first to keep the order.
                fileListInfos.Reverse();
                foreach (RecentFileData data in fileListInfos)
                    this.AddRecentFileList(data);
            }
        }

        /// <summary>
        /// Replaces the workspace with the same Id, or adds a new one. The updated record goes to
        /// the end, so updating an existing Id moves it last, and the whole list is then written
        /// again.
        /// </summary>
        public void AddWorkspaceInfo(WorkspaceInfo info)
        {
            List<WorkspaceInfo> workspacesInfos = this.GetWorkspacesInfos();
            foreach (WorkspaceInfo workspaceInfo in workspacesInfos)
            {
                if (info.Id == workspaceInfo.Id)
                {
                    workspacesInfos.Remove(workspaceInfo);
                    break;
                }
            }
            workspacesInfos.Add(info);
            // Lock is taken only while IsCachedCompleted is false. The early return skips Unlock
            // in the same case, so each Lock taken here has its Unlock. Many methods below repeat
            // this pattern.
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            this.IniManager.Clear(this.PathManager.AppName, "WorkspaceInfos", "WorkspaceInfo");
            foreach (WorkspaceInfo workspaceInfo in workspacesInfos)
                this.IniManager.AddData(this.PathManager.AppName, "WorkspaceInfos", WorkspaceToXml(workspaceInfo));
            if (isCachedCompleted)
                return;
            this.IniManager.Unlock();
        }

        /// <summary>
        /// Reads WorkspaceInfo elements by position in stored order, between Lock and Unlock only
        /// when the cache is not yet complete.
        /// </summary>
        private List<WorkspaceInfo> GetWorkspacesInfos()
        {
            List<WorkspaceInfo> workspaceInfoList = new List<WorkspaceInfo>();
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            int elementCount = this.IniManager.GetElementCount(this.PathManager.AppName, "WorkspaceInfos", "WorkspaceInfo");
            for (int index = 0; index < elementCount; ++index)
            {
                WorkspaceInfo info = XmlToWorkspaceInfo(this.IniManager.GetElement(this.PathManager.AppName, "WorkspaceInfos", "WorkspaceInfo", index));
                // The loop stops at the first element that does not parse, for example one with no
                // id. Later elements are then left out, not skipped past.
                if (info == null)
                    break;
                workspaceInfoList.Add(info);
            }
            if (!isCachedCompleted)
                this.IniManager.Unlock();
            return workspaceInfoList;
        }

        /// <summary>
        /// Linear search over a fresh read. The first workspace whose Id matches is returned, and
        /// null when none matches.
        /// </summary>
        public WorkspaceInfo GetWorkspaceInfo(string id)
        {
            foreach (WorkspaceInfo workspaceInfo in this.GetWorkspacesInfos())
            {
                if (id == workspaceInfo.Id)
                    return workspaceInfo;
            }
            return null;
        }

        /// <summary>
        /// Keeps, in stored order, only the workspaces marked NeedToShowOnStart.
        /// </summary>
        public List<WorkspaceInfo> GetSerializedWorkspaceInfos()
        {
            List<WorkspaceInfo> workspacesInfos = this.GetWorkspacesInfos();
            List<WorkspaceInfo> workspaceInfoList = new List<WorkspaceInfo>();
            foreach (WorkspaceInfo workspaceInfo in workspacesInfos)
            {
                if (workspaceInfo.NeedToShowOnStart)
                    workspaceInfoList.Add(workspaceInfo);
            }
            return workspaceInfoList;
        }

        /// <summary>
        /// Drops needToShowOnStart and workspaceIndex from the WorkspaceInfo elements.
        /// XmlToWorkspaceInfo then leaves those two fields at WorkspaceInfo's defaults, because it
        /// sets them only when present.
        /// </summary>
        public void ClearWorkspaceSerialInfo()
        {
            this.IniManager.RemoveAttr(this.PathManager.AppName, "WorkspaceInfos", "WorkspaceInfo", new string[1] { "needToShowOnStart" });
            this.IniManager.RemoveAttr(this.PathManager.AppName, "WorkspaceInfos", "WorkspaceInfo", new string[1] { "workspaceIndex" });
        }

        /// <summary>
        /// An element without an id attribute gives null, which ends the read in
        /// GetWorkspacesInfos.
        /// </summary>
        private static WorkspaceInfo XmlToWorkspaceInfo(string xml)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
                return null;
            if (documentElement.Attributes["id"] != null)
            {
                WorkspaceInfo workspaceInfo = new WorkspaceInfo(documentElement.Attributes["id"].Value);
                // The dock text is lowercased before comparing. Anything other than "left" or
                // "right", such as "top", becomes Dock.Bottom.
                string dockName = documentElement.Attributes["dock"].Value.ToLower();
                if ("left" == dockName)
                    workspaceInfo.Dock = Dock.Left;
                else if ("right" == dockName)
                    workspaceInfo.Dock = Dock.Right;
                else
                    workspaceInfo.Dock = Dock.Bottom;
                if (documentElement.Attributes["floating"] != null)
                    workspaceInfo.Floating = bool.Parse(documentElement.Attributes["floating"].Value);
                // Doubles are parsed with the invariant culture to match WorkspaceToXml, so "1.5"
                // reads the same on a machine whose culture uses a decimal comma.
                if (documentElement.Attributes["floatingX"] != null)
                    workspaceInfo.FloatingX = double.Parse(documentElement.Attributes["floatingX"].Value, CultureInfo.InvariantCulture);
                if (documentElement.Attributes["floatingY"] != null)
                    workspaceInfo.FloatingY = double.Parse(documentElement.Attributes["floatingY"].Value, CultureInfo.InvariantCulture);
                if (documentElement.Attributes["floatingWidth"] != null)
                    workspaceInfo.FloatingWidth = double.Parse(documentElement.Attributes["floatingWidth"].Value, CultureInfo.InvariantCulture);
                if (documentElement.Attributes["floatingHeight"] != null)
                    workspaceInfo.FloatingHeight = double.Parse(documentElement.Attributes["floatingHeight"].Value, CultureInfo.InvariantCulture);
                if (documentElement.Attributes["dockingWidth"] != null)
                    workspaceInfo.DockingWidth = double.Parse(documentElement.Attributes["dockingWidth"].Value, CultureInfo.InvariantCulture);
                if (documentElement.Attributes["needToShowOnStart"] != null)
                    workspaceInfo.NeedToShowOnStart = bool.Parse(documentElement.Attributes["needToShowOnStart"].Value);
                if (documentElement.Attributes["workspaceIndex"] != null)
                    workspaceInfo.WorkspaceIndex = int.Parse(documentElement.Attributes["workspaceIndex"].Value);
                return workspaceInfo;
            }
            return null;
        }

        /// <summary>
        /// dock and floating are lowercased. needToShowOnStart is written as bool.ToString gives
        /// it, "True" or "False", and bool.Parse reads both forms.
        /// </summary>
        private static string WorkspaceToXml(WorkspaceInfo info)
        {
            XmlWriterSettings settings = new XmlWriterSettings()
            {
              OmitXmlDeclaration = true,
              Indent = true,
              NewLineChars = Environment.NewLine
            };
            StringBuilder stringBuilder = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(stringBuilder, settings))
            {
                writer.WriteStartElement("WorkspaceInfo");
                writer.WriteAttributeString("id", info.Id);
                writer.WriteAttributeString("dock", Enum.GetName(typeof(Dock), info.Dock).ToLower());
                writer.WriteAttributeString("floating", info.Floating.ToString(CultureInfo.InvariantCulture).ToLower());
                // Invariant culture keeps the decimal point fixed, for example "120.5" rather than
                // "120,5", whatever the user's culture is.
                writer.WriteAttributeString("floatingX", info.FloatingX.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("floatingY", info.FloatingY.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("floatingWidth", info.FloatingWidth.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("floatingHeight", info.FloatingHeight.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("dockingWidth", info.DockingWidth.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("needToShowOnStart", info.NeedToShowOnStart.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("workspaceIndex", info.WorkspaceIndex.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
                writer.Flush();
            }
            return stringBuilder.ToString();
        }

        private bool ContainsWorkspaceInfo(string id, List<WorkspaceInfo> infoList)
        {
            foreach (WorkspaceInfo info in infoList)
            {
                if (id == info.Id)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// ConvertId turns the id into the element name, for example "Main::Accent" into
        /// "Main_Accent". A null or empty id uses the default "ColorThemeInfo" element. The named
        /// element is cleared before the one new element is added.
        /// </summary>
        public void SetColorThemeInfo(ColorThemeInfo info, string id = null)
        {
            string themeElementName = ConvertId(id);
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            if (string.IsNullOrEmpty(themeElementName))
                this.IniManager.Clear(this.PathManager.AppName, "ColorThemeInfos", "ColorThemeInfo");
            else
                this.IniManager.Clear(this.PathManager.AppName, "ColorThemeInfos", themeElementName);
            this.IniManager.AddData(this.PathManager.AppName, "ColorThemeInfos", ColorThemeInfoToXml(info, themeElementName));
            if (isCachedCompleted)
                return;
            this.IniManager.Unlock();
        }

        /// <summary>
        /// When no element of that name exists, a new ColorThemeInfo with the given index is stored
        /// and returned. Otherwise the first stored element is parsed and index is not used.
        /// </summary>
        public ColorThemeInfo GetColorThemeInfo(string id = null, int index = 0)
        {
            string themeElementName = ConvertId(id);
            ColorThemeInfo colorThemeInfo = null;
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            if ((string.IsNullOrEmpty(themeElementName) ? this.IniManager.GetElementCount(this.PathManager.AppName, "ColorThemeInfos", "ColorThemeInfo") : this.IniManager.GetElementCount(this.PathManager.AppName, "ColorThemeInfos", themeElementName)) == 0)
            {
                colorThemeInfo = new ColorThemeInfo();
                colorThemeInfo.Index = index;
                // The name is already converted, so the ConvertId inside SetColorThemeInfo changes
                // nothing because no "::" remains.
                this.SetColorThemeInfo(colorThemeInfo, themeElementName);
            }
            else
                colorThemeInfo = string.IsNullOrEmpty(themeElementName) ? XmlToColorThemeInfo(this.IniManager.GetElement(this.PathManager.AppName, "ColorThemeInfos", "ColorThemeInfo", 0)) : XmlToColorThemeInfo(this.IniManager.GetElement(this.PathManager.AppName, "ColorThemeInfos", themeElementName, 0));
            if (!isCachedCompleted)
                this.IniManager.Unlock();
            return colorThemeInfo;
        }

        /// <summary>
        /// All five attributes must be present. byte.Parse throws OverflowException for a component
        /// above 255, and Index is read as a short.
        /// </summary>
        private static ColorThemeInfo XmlToColorThemeInfo(string xml)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
                return null;
            return new ColorThemeInfo()
            {
              Index = short.Parse(documentElement.Attributes["Index"].Value),
              Color = Color.FromArgb(byte.Parse(documentElement.Attributes["A"].Value), byte.Parse(documentElement.Attributes["R"].Value), byte.Parse(documentElement.Attributes["G"].Value), byte.Parse(documentElement.Attributes["B"].Value))
            };
        }

        /// <summary>
        /// The root element is "ColorThemeInfo" for a null or empty id, otherwise the converted id.
        /// Color components are written as decimal bytes.
        /// </summary>
        private static string ColorThemeInfoToXml(ColorThemeInfo info, string id = null)
        {
            XmlWriterSettings settings = new XmlWriterSettings()
            {
              OmitXmlDeclaration = true,
              Indent = true,
              NewLineChars = Environment.NewLine
            };
            StringBuilder stringBuilder = new StringBuilder();
            string rootName = string.IsNullOrEmpty(id) ? "ColorThemeInfo" : ConvertId(id);
            using (XmlWriter writer = XmlWriter.Create(stringBuilder, settings))
            {
                writer.WriteStartElement(rootName);
                writer.WriteAttributeString("Index", info.Index.ToString());
                writer.WriteAttributeString("A", info.Color.A.ToString());
                writer.WriteAttributeString("R", info.Color.R.ToString());
                writer.WriteAttributeString("G", info.Color.G.ToString());
                writer.WriteAttributeString("B", info.Color.B.ToString());
                writer.WriteEndElement();
                writer.Flush();
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Every "::" becomes "_". Example: "a::b::c" gives "a_b_c", a single ":" is left alone,
        /// and null stays null.
        /// </summary>
        private static string ConvertId(string id)
        {
            if (id != null)
                return id.Replace("::", "_");
            return id;
        }

        /// <summary>
        /// The element name is id as given, without ConvertId, or "Color" when id is null. Entries
        /// that parse to null are skipped, so the list can be shorter than the stored count.
        /// </summary>
        public List<ColorInfo> GetUserColors(
          string appName,
          string id = null)
        {
            string userColorsGroup = "UserColors";
            List<ColorInfo> colorInfoList = new List<ColorInfo>();
            int colorCount = id != null ? this.IniManager.GetElementCount(appName, userColorsGroup, id) : this.IniManager.GetElementCount(appName, userColorsGroup, "Color");
            for (int index = 0; index < colorCount; ++index)
            {
                ColorInfo info = id != null ? XmlToColor(this.IniManager.GetElement(appName, userColorsGroup, id, index)) : XmlToColor(this.IniManager.GetElement(appName, userColorsGroup, "Color", index));
                if (info != null)
                    colorInfoList.Add(info);
            }
            return colorInfoList;
        }

        /// <summary>
        /// Drops one trailing entry equal to Colors.White (#FFFFFFFF) from the caller's list before
        /// storing. Example: [red, white, white] is stored as [red, white]. The old elements are
        /// then cleared and the rest added in order.
        /// </summary>
        public void SetUserColors(
          string appName,
          List<ColorInfo> colors,
          int maxCount,
          string id = null)
        {
            string userColorsGroup = "UserColors";
            if (0 < colors.Count && colors[colors.Count - 1].ArgbValue == Colors.White)
                colors.RemoveAt(colors.Count - 1);
            if (id != null)
                this.IniManager.Clear(appName, userColorsGroup, id);
            else
                this.IniManager.Clear(appName, userColorsGroup, "Color");
            for (int index = 0; index < colors.Count; ++index)
                this.IniManager.AddData(appName, userColorsGroup, ColorToXml(colors[index], id));
        }

        /// <summary>
        /// The Type attribute holds the enum name. ArgbValue colors add A, R, G and B, and
        /// ColorScheme colors add ColorSchemeStyle. Every effect becomes an attribute named by its
        /// effect type, and Desc is added only when IsDesc() is true. Example: opaque red gives
        /// Type="ArgbValue" A="255" R="255" G="0" B="0".
        /// </summary>
        protected static string ColorToXml(ColorInfo color, string id = null)
        {
            XmlWriterSettings settings = new XmlWriterSettings()
            {
              OmitXmlDeclaration = true,
              Indent = true,
              NewLineChars = Environment.NewLine
            };
            StringBuilder stringBuilder = new StringBuilder();
            string rootName = id != null ? id : "Color";
            using (XmlWriter writer = XmlWriter.Create(stringBuilder, settings))
            {
                writer.WriteStartElement(rootName);
                writer.WriteAttributeString("Type", color.Type.ToString());
                if (color.Type == ColorInfoType.ArgbValue)
                {
                    writer.WriteAttributeString("A", color.ArgbValue.A.ToString());
                    writer.WriteAttributeString("R", color.ArgbValue.R.ToString());
                    writer.WriteAttributeString("G", color.ArgbValue.G.ToString());
                    writer.WriteAttributeString("B", color.ArgbValue.B.ToString());
                }
                else
                {
                    // Types other than ArgbValue and ColorScheme return null and produce no XML.
                    if (ColorInfoType.ColorScheme != color.Type)
                        return null;
                    writer.WriteAttributeString("ColorSchemeStyle", color.ColorSchemeStyle.ToString());
                }
                if (color.ColorEffect != null)
                {
                    for (int index = 0; index < color.ColorEffect.Count; ++index)
                    {
                        var item = color.ColorEffect[index];
                        writer.WriteAttributeString(item.Type.ToString(), item.Value.ToString());
                    }
                }
                if (color.IsDesc())
                    writer.WriteAttributeString("Desc", color.Desc);
                writer.WriteEndElement();
                writer.Flush();
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Reverses ColorToXml. A null or empty string, or XML with no root, gives null.
        /// </summary>
        protected static ColorInfo XmlToColor(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return null;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
                return null;
            string[] effectNames = Enum.GetNames(typeof(ColorEffectType));
            string[] styleNames = Enum.GetNames(typeof(ColorSchemeStyle));
            ColorEffect colorEffect = null;
            // Each effect name found as an attribute is added. The name's position in
            // Enum.GetNames is cast straight to ColorEffectType, which holds only while that
            // enum's values run 0, 1, 2 and so on without gaps.
            for (int index = 0; index < effectNames.Length; ++index)
            {
                if (documentElement.Attributes[effectNames[index]] != null)
                {
                    if (colorEffect == null)
                        colorEffect = new ColorEffect();
                    // float.Parse uses the current culture, as does the float ToString that wrote
                    // the value.
                    colorEffect.Add((ColorEffectType)index, float.Parse(documentElement.Attributes[effectNames[index]].Value));
                }
            }
            string desc = null;
            if (documentElement.Attributes["Desc"] != null)
                desc = documentElement.Attributes["Desc"].Value;
            string typeName = documentElement.Attributes["Type"].Value;
            if (typeName == ColorInfoType.ArgbValue.ToString())
                return new ColorInfo(Color.FromArgb(byte.Parse(documentElement.Attributes["A"].Value), byte.Parse(documentElement.Attributes["R"].Value), byte.Parse(documentElement.Attributes["G"].Value), byte.Parse(documentElement.Attributes["B"].Value)), (ColorScheme)null, colorEffect, desc);
            if (typeName == ColorInfoType.ColorScheme.ToString())
            {
                string schemeStyle = documentElement.Attributes["ColorSchemeStyle"].Value;
                // The style is recovered from its name's position in Enum.GetNames. An unknown
                // name gives -1 from IndexOf, which is cast as it is.
                return new ColorInfo((ColorSchemeStyle)Array.IndexOf<string>(styleNames, schemeStyle), (ColorScheme)null, colorEffect, desc);
            }
            // An unknown Type gives null, which GetUserColors skips.
            return null;
        }

        /// <summary>
        /// Replaces the stored page list for appName, which falls back to the current app when null
        /// or empty, with infos in their given order.
        /// </summary>
        public void AddInsertSymbolPage(string appName, List<InsertSymbolPageInfo> infos)
        {
            if (string.IsNullOrEmpty(appName))
                appName = this.PathManager.AppName;
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            // ToString on a string returns the same string, so strFileName is just appName.
            string strFileName = appName.ToString();
            this.IniManager.Clear(strFileName, "InsertSymbolPageInfos", "InsertSymbolPageInfo");
            for (int index = 0; index < infos.Count; ++index)
                this.IniManager.AddData(strFileName, "InsertSymbolPageInfos", InsertSymbolPageInfoToXml(infos[index]));
            if (isCachedCompleted)
                return;
            this.IniManager.Unlock();
        }

        /// <summary>
        /// Writes the five page fields as attributes, with integers and booleans in their ToString
        /// form.
        /// </summary>
        private static string InsertSymbolPageInfoToXml(InsertSymbolPageInfo info)
        {
            XmlWriterSettings settings = new XmlWriterSettings()
            {
              OmitXmlDeclaration = true,
              Indent = true,
              NewLineChars = Environment.NewLine
            };
            StringBuilder stringBuilder = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(stringBuilder, settings))
            {
                writer.WriteStartElement("InsertSymbolPageInfo");
                writer.WriteAttributeString("SymbolIndex", info.SymbolIndex.ToString());
                writer.WriteAttributeString("TableIndex", info.TableIndex.ToString());
                writer.WriteAttributeString("PageTypeString", info.PageTypeString);
                writer.WriteAttributeString("IsLastOpenPage", info.IsLastOpenPage.ToString());
                writer.WriteAttributeString("IsEnableZoom", info.IsEnableZoom.ToString());
                writer.WriteEndElement();
                writer.Flush();
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Unlike AddInsertSymbolPage, appName has no fallback here, so it must not be null.
        /// Elements are parsed in stored order.
        /// </summary>
        public List<InsertSymbolPageInfo> GetInsertSymbolPageInfos(string appName)
        {
            string symbolPageGroup = "InsertSymbolPageInfos";
            string name = "InsertSymbolPageInfo";
            List<InsertSymbolPageInfo> symbolPageInfoList = new List<InsertSymbolPageInfo>();
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            string strFileName = appName.ToString();
            int elementCount = this.IniManager.GetElementCount(strFileName, symbolPageGroup, name);
            if (0 < elementCount)
            {
                for (int index = 0; index < elementCount; ++index)
                {
                    InsertSymbolPageInfo xml = XmlToInsertSymbolPageInfo(this.IniManager.GetElement(strFileName, "InsertSymbolPageInfos", "InsertSymbolPageInfo", index));
                    symbolPageInfoList.Add(xml);
                }
            }
            if (!isCachedCompleted)
                this.IniManager.Unlock();
            return symbolPageInfoList;
        }

        /// <summary>
        /// Attributes that are absent keep InsertSymbolPageInfo's defaults. int.Parse and
        /// bool.Parse throw on malformed text.
        /// </summary>
        private static InsertSymbolPageInfo XmlToInsertSymbolPageInfo(string xml)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
                return null;
            InsertSymbolPageInfo symbolPageInfo = new InsertSymbolPageInfo();
            if (documentElement.Attributes["PageTypeString"] != null)
                symbolPageInfo.PageTypeString = documentElement.Attributes["PageTypeString"].Value.ToString();
            if (documentElement.Attributes["TableIndex"] != null)
                symbolPageInfo.TableIndex = int.Parse(documentElement.Attributes["TableIndex"].Value);
            if (documentElement.Attributes["SymbolIndex"] != null)
                symbolPageInfo.SymbolIndex = int.Parse(documentElement.Attributes["SymbolIndex"].Value);
            if (documentElement.Attributes["IsLastOpenPage"] != null)
                symbolPageInfo.IsLastOpenPage = bool.Parse(documentElement.Attributes["IsLastOpenPage"].Value);
            if (documentElement.Attributes["IsEnableZoom"] != null)
                symbolPageInfo.IsEnableZoom = bool.Parse(documentElement.Attributes["IsEnableZoom"].Value);
            return symbolPageInfo;
        }

        /// <summary>
        /// Puts the given symbols in front of the stored ones, keeping their own order and removing
        /// repeats. Example: stored [a, b, c] with info [c, d, c] gives distinct [c, d], reversed
        /// [d, c], then [d, a, b, c], then [c, d, a, b, c], and after Distinct [c, d, a, b]. The
        /// list has no length cap.
        /// </summary>
        public void AddRecentSymbol(string appName, List<string> info)
        {
            if (info == null)
                return;
            string elementName = "RecentSymbols";
            string name = "RecentSymbol";
            string attributeName = "Symbol";
            if (string.IsNullOrEmpty(appName))
                appName = this.PathManager.AppName;
            List<string> recentSymbols = this.GetRecentSymbols(appName);
            info = info.Distinct<string>().ToList<string>();
            // The reversal is needed because each item is inserted at index 0; without it info's
            // order would come out backwards.
            info.Reverse();
            if (recentSymbols == null)
            {
                recentSymbols = info;
            }
            else
            {
                for (int index = 0; index < info.Count; ++index)
                    recentSymbols.Insert(0, info[index]);
                // Distinct keeps the first, newest copy of a repeated symbol, which is how an old
                // copy further back is dropped.
                recentSymbols = recentSymbols.Distinct<string>().ToList<string>();
            }
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            string strFileName = appName.ToString();
            this.IniManager.Clear(strFileName, elementName, name);
            for (int index = 0; index < recentSymbols.Count; ++index)
                this.IniManager.AddData(strFileName, elementName, DataToXml(name, attributeName, recentSymbols[index]));
            if (isCachedCompleted)
                return;
            this.IniManager.Unlock();
        }

        /// <summary>
        /// Does nothing when target is not stored. After the stored list is cleared,
        /// AddRecentSymbol reads an empty store and restores the remaining order. Example: [a, b,
        /// c] without b is reversed to [c, a] and inserted front-first, giving [a, c].
        /// </summary>
        public void RemoveRecentSymbol(string appName, string target)
        {
            List<string> recentSymbols = this.GetRecentSymbols(appName);
            if (!recentSymbols.Contains(target))
                return;
            recentSymbols.Remove(target);
            string elementName = "RecentSymbols";
            string name = "RecentSymbol";
            this.IniManager.Clear(appName, elementName, name);
            this.AddRecentSymbol(appName, recentSymbols);
        }

        /// <summary>
        /// appName must not be null. Elements whose Symbol attribute is missing or empty are left
        /// out.
        /// </summary>
        public List<string> GetRecentSymbols(string appName)
        {
            string recentSymbolsGroup = "RecentSymbols";
            string name = "RecentSymbol";
            string attributeName = "Symbol";
            List<string> recentSymbolList = new List<string>();
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            string strFileName = appName.ToString();
            int elementCount = this.IniManager.GetElementCount(strFileName, recentSymbolsGroup, name);
            if (0 < elementCount)
            {
                for (int index = 0; index < elementCount; ++index)
                {
                    string symbol = RecentManager.XmlToData(this.IniManager.GetElement(strFileName, recentSymbolsGroup, name, index), attributeName);
                    if (!string.IsNullOrEmpty(symbol))
                        recentSymbolList.Add(symbol);
                }
            }
            if (!isCachedCompleted)
                this.IniManager.Unlock();
            return recentSymbolList;
        }

        /// <summary>
        /// Keeps a single LauncherInfo element holding "True" or "False". A null or empty appName
        /// falls back to the current app.
        /// </summary>
        public virtual void AddLauncherDontShowAgain(
          string appName,
          bool dontNotShowAgain)
        {
            string launcherGroup = "LauncherInfos";
            string name = "LauncherInfo";
            string attributeName = "DontShowAgain";
            if (string.IsNullOrEmpty(appName))
                appName = this.PathManager.AppName;
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            string strFileName = appName.ToString();
            this.IniManager.Clear(strFileName, launcherGroup, name);
            this.IniManager.AddData(strFileName, launcherGroup, DataToXml(name, attributeName, dontNotShowAgain.ToString()));
            if (isCachedCompleted)
                return;
            this.IniManager.Unlock();
        }

        /// <summary>
        /// When several elements exist, the last one decides. The result is false when none exists
        /// or the attribute is empty, and bool.Parse throws on other malformed text.
        /// </summary>
        public virtual bool GetLauncherDontShowAgain(string appName)
        {
            bool result = false;
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            string strFileName = appName.ToString();
            string launcherGroup = "LauncherInfos";
            string name = "LauncherInfo";
            int elementCount = this.IniManager.GetElementCount(strFileName, launcherGroup, name);
            if (0 < elementCount)
            {
                string dontShowAgainText = RecentManager.XmlToData(this.IniManager.GetElement(appName, launcherGroup, name, elementCount - 1), "DontShowAgain");
                if (!string.IsNullOrEmpty(dontShowAgainText))
                    result = bool.Parse(dontShowAgainText);
            }
            if (!isCachedCompleted)
                this.IniManager.Unlock();
            return result;
        }

        /// <summary>
        /// Removes Serialize elements whose name and culture attributes both match, so entries
        /// saved for other cultures stay.
        /// </summary>
        public void ClearAutomationClientSerializeData(string name)
        {
            string strFileName = this.PathManager.AppName;
            string automationClientGroup = "AutomationClient";
            string serializeElement = "Serialize";
            string[] attributeNames = new string[2]
            {
        "name",
        "culture"
            };
            string[] attributeValues = new string[2]
            {
        name,
        this.PathManager.CultureName
            };
            this.IniManager.Lock();
            this.IniManager.RemoveElement(strFileName, automationClientGroup, serializeElement, attributeNames, attributeValues);
            this.IniManager.Unlock();
        }

        /// <summary>
        /// Scans every Serialize element and keeps the last one that matches name and the current
        /// culture. Returns string.Empty when none matches.
        /// </summary>
        public string GetAutomationClientSerializeData(string name)
        {
            string strFileName = this.PathManager.AppName;
            string automationClientGroup = "AutomationClient";
            string serializeElement = "Serialize";
            string nameAttribute = "name";
            string cultureAttribute = "culture";
            string serializeXml = string.Empty;
            this.IniManager.Lock();
            int elementCount = this.IniManager.GetElementCount(strFileName, automationClientGroup, serializeElement);
            for (int index = 0; index < elementCount; ++index)
            {
                string entryName = this.IniManager.GetValue(strFileName, automationClientGroup, serializeElement, index, nameAttribute);
                if (!string.IsNullOrEmpty(entryName) && entryName.Equals(name) && this.IniManager.GetValue(strFileName, automationClientGroup, serializeElement, index, cultureAttribute).Equals(this.PathManager.CultureName))
                    serializeXml = this.IniManager.GetElement(strFileName, automationClientGroup, serializeElement, index);
            }
            this.IniManager.Unlock();
            return serializeXml;
        }

        /// <summary>
        /// The old entry for name and culture is cleared first. xml is added as given, so it must
        /// be a Serialize element carrying name and culture attributes, or the two methods above
        /// will not find it.
        /// </summary>
        public void AddAutomationClientSerializeData(string name, string xml)
        {
            string strFileName = this.PathManager.AppName;
            string elementName = "AutomationClient";
            this.ClearAutomationClientSerializeData(name);
            this.IniManager.Lock();
            this.IniManager.AddData(strFileName, elementName, xml);
            this.IniManager.Unlock();
        }

        /// <summary>
        /// Clears the four printer element kinds in the Common section between one Lock and Unlock
        /// pair.
        /// </summary>
        public void ClearPrinterSettings()
        {
            string strFileName = "Common";
            string printerSettingsGroup = "PrinterSettings";
            string printerElement = "Printer";
            string virtualPrinterElement = "VirtualPrinter";
            string insertVirtualPrinterElement = "InsertVirtualPrinter";
            string installFlagElement = "InstallVirtualPrinterFlag";
            this.IniManager.Lock();
            this.IniManager.Clear(strFileName, printerSettingsGroup, printerElement, true);
            this.IniManager.Clear(strFileName, printerSettingsGroup, virtualPrinterElement, true);
            this.IniManager.Clear(strFileName, printerSettingsGroup, insertVirtualPrinterElement, true);
            this.IniManager.Clear(strFileName, printerSettingsGroup, installFlagElement, true);
            this.IniManager.Unlock();
        }

        /// <summary>
        /// The number of pending InsertVirtualPrinter entries; zero means nothing waits for
        /// InsertVirtualPrinterAtInstall.
        /// </summary>
        public int CheckVirtualPrinterAtInstall()
        {
            string strFileName = "Common";
            string printerSettingsGroup = "PrinterSettings";
            string insertVirtualPrinterElement = "InsertVirtualPrinter";
            return this.IniManager.GetElementCount(strFileName, printerSettingsGroup, insertVirtualPrinterElement, true);
        }

        /// <summary>
        /// Turns pending virtual printers into VirtualPrinter entries once their linked real
        /// printer is stored. virtualLink is stored as the real printer's position in the Printer
        /// list, not its name.
        /// </summary>
        public void InsertVirtualPrinterAtInstall()
        {
            string strFileName = "Common";
            string printerSettingsGroup = "PrinterSettings";
            string insertVirtualPrinterElement = "InsertVirtualPrinter";
            string virtualPrinterElement = "VirtualPrinter";
            string[] attributeNames = new string[4]
            {
        "name",
        "virtualLink",
        "defaultSourceVirtual",
        "defaultSourceOriginal"
            };
            this.IniManager.Lock();
            int elementCount = this.IniManager.GetElementCount(strFileName, printerSettingsGroup, insertVirtualPrinterElement, true);
            // Example: pending [P1 linked to "X", P2 linked to "Y"] and printers [X, Z]. P1 finds
            // X at 0 and is added with virtualLink "0", then removed. The index steps back to 0,
            // where P2 now sits; "Y" is not found, so P2 stays pending and the loop ends.
            for (int index = 0; index < elementCount; ++index)
            {
                string element = this.IniManager.GetElement(strFileName, printerSettingsGroup, insertVirtualPrinterElement, index, true);
                if (!string.IsNullOrEmpty(element))
                {
                    string printerName = RecentManager.XmlToData(element, "name");
                    string virtualLink = RecentManager.XmlToData(element, "virtualLink");
                    string defaultSourceVirtual = RecentManager.XmlToData(element, "defaultSourceVirtual");
                    // A pending virtual printer is promoted only when its link names a stored real
                    // printer. It is then added with original source 0 and removed from the
                    // pending list.
                    int linkIndex = this.FindVirtualPrinterLinkAtInstall(virtualLink);
                    if (0 <= linkIndex)
                    {
                        string[] attributeValues = new string[4]
                        {
              printerName,
              linkIndex.ToString(),
              defaultSourceVirtual,
              "0"
                        };
                        this.IniManager.AddData(strFileName, printerSettingsGroup, virtualPrinterElement, attributeNames, attributeValues, true);
                        // After a removal the index steps back and the count is read again.
                        this.IniManager.RemoveElement(strFileName, printerSettingsGroup, insertVirtualPrinterElement, "name", printerName, true);
                        --index;
                        elementCount = this.IniManager.GetElementCount(strFileName, printerSettingsGroup, insertVirtualPrinterElement, true);
                    }
                }
            }
            this.IniManager.Unlock();
        }

        /// <summary>
        /// Returns the position of the first stored real printer whose name equals link, or -1 when
        /// none matches. string.CompareTo compares with the current culture, and a null link never
        /// matches.
        /// </summary>
        public int FindVirtualPrinterLinkAtInstall(string link)
        {
            string strFileName = "Common";
            string printerSettingsGroup = "PrinterSettings";
            string printerElement = "Printer";
            this.IniManager.Lock();
            int elementCount = this.IniManager.GetElementCount(strFileName, printerSettingsGroup, printerElement, true);
            for (int index = 0; index < elementCount; ++index)
            {
                string element = this.IniManager.GetElement(strFileName, printerSettingsGroup, printerElement, index, true);
                if (!string.IsNullOrEmpty(element) && RecentManager.XmlToData(element, "name").CompareTo(link) == 0)
                {
                    // Unlock runs on both exits, so the Lock taken above is released before the
                    // early return.
                    this.IniManager.Unlock();
                    return index;
                }
            }
            this.IniManager.Unlock();
            return -1;
        }

        /// <summary>
        /// Replaces the stored real printer list. Null and empty names are skipped, so stored
        /// positions, the ones that virtualLink refers to, can differ from the positions in list.
        /// </summary>
        public void AddPrinterSettingsRealPrinter(ref List<string> list)
        {
            string strFileName = "Common";
            string printerSettingsGroup = "PrinterSettings";
            string printerElement = "Printer";
            string[] attributeNames = new string[1] { "name" };
            this.IniManager.Lock();
            this.IniManager.Clear(strFileName, printerSettingsGroup, printerElement, true);
            foreach (string printerName in list)
            {
                if (!string.IsNullOrEmpty(printerName))
                {
                    string[] attributeValues = new string[1] { printerName };
                    this.IniManager.AddData(strFileName, printerSettingsGroup, printerElement, attributeNames, attributeValues, true);
                }
            }
            this.IniManager.Unlock();
        }

        /// <summary>
        /// A null list is left alone. Otherwise it is cleared and filled in stored order; an
        /// element without a name attribute adds "".
        /// </summary>
        public void GetPrinterSettingsRealPrinter(ref List<string> list)
        {
            if (list == null)
                return;
            list.Clear();
            string strFileName = "Common";
            string printerSettingsGroup = "PrinterSettings";
            string printerElement = "Printer";
            this.IniManager.Lock();
            int elementCount = this.IniManager.GetElementCount(strFileName, printerSettingsGroup, printerElement, true);
            for (int index = 0; index < elementCount; ++index)
            {
                string element = this.IniManager.GetElement(strFileName, printerSettingsGroup, printerElement, index, true);
                if (!string.IsNullOrEmpty(element))
                {
                    string printerName = RecentManager.XmlToData(element, "name");
                    list.Add(printerName);
                }
            }
            this.IniManager.Unlock();
        }

        /// <summary>
        /// Replaces the stored virtual printer list. Null items are skipped, and the numbers become
        /// text through string.Format, which uses the current culture.
        /// </summary>
        public void AddPrinterSettingsVirtualPrinter(
          ref List<VirtualPrinterInfo> list)
        {
            string strFileName = "Common";
            string printerSettingsGroup = "PrinterSettings";
            string virtualPrinterElement = "VirtualPrinter";
            string[] attributeNames = new string[4]
            {
        "name",
        "virtualLink",
        "defaultSourceVirtual",
        "defaultSourceOriginal"
            };
            this.IniManager.Lock();
            this.IniManager.Clear(strFileName, printerSettingsGroup, virtualPrinterElement, true);
            foreach (VirtualPrinterInfo virtualPrinterInfo in list)
            {
                if (virtualPrinterInfo != null)
                {
                    string[] attributeValues = new string[4]
                    {
            virtualPrinterInfo.Name,
            string.Format("{0}", virtualPrinterInfo.VirtualLink),
            string.Format("{0}", virtualPrinterInfo.DefaultSourceVirtual),
            string.Format("{0}", virtualPrinterInfo.DefaultSourceOriginal)
                    };
                    this.IniManager.AddData(strFileName, printerSettingsGroup, virtualPrinterElement, attributeNames, attributeValues, true);
                }
            }
            this.IniManager.Unlock();
        }

        /// <summary>
        /// A null list is left alone; otherwise it is cleared and refilled from the store in stored
        /// order.
        /// </summary>
        public void GetPrinterSettingsVirtualPrinter(
          ref List<VirtualPrinterInfo> list)
        {
            if (list == null)
                return;
            list.Clear();
            string strFileName = "Common";
            string printerSettingsGroup = "PrinterSettings";
            string virtualPrinterElement = "VirtualPrinter";
            this.IniManager.Lock();
            int elementCount = this.IniManager.GetElementCount(strFileName, printerSettingsGroup, virtualPrinterElement, true);
            for (int index = 0; index < elementCount; ++index)
            {
                string element = this.IniManager.GetElement(strFileName, printerSettingsGroup, virtualPrinterElement, index, true);
                if (!string.IsNullOrEmpty(element))
                {
                    VirtualPrinterInfo virtualPrinterInfo = XmlToVirtualPrinterInfo(element);
                    list.Add(virtualPrinterInfo);
                }
            }
            this.IniManager.Unlock();
        }

        /// <summary>
        /// All four attributes must be present. The three numeric fields are read with short.Parse,
        /// so text outside the short range throws.
        /// </summary>
        private static VirtualPrinterInfo XmlToVirtualPrinterInfo(string xml)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
                return null;
            return new VirtualPrinterInfo()
            {
              Name = documentElement.Attributes["name"].Value,
              VirtualLink = short.Parse(documentElement.Attributes["virtualLink"].Value),
              DefaultSourceVirtual = short.Parse(documentElement.Attributes["defaultSourceVirtual"].Value),
              DefaultSourceOriginal = short.Parse(documentElement.Attributes["defaultSourceOriginal"].Value)
            };
        }

        /// <summary>
        /// Returns an empty nullable when nothing is stored. Otherwise the stored integer is cast
        /// to UnitType, and the cast accepts numbers the enum does not define.
        /// </summary>
        public UnitType? GetDefaultUnit()
        {
            string storedUnit = this.IniManager.GetValue("Common", "Control", "DefaultUnit", "value", true);
            if (storedUnit == null)
                return new UnitType?();
            return new UnitType?((UnitType)int.Parse(storedUnit));
        }

        /// <summary>
        /// Stores the enum's integer value, not its name, in the Common section; GetDefaultUnit
        /// casts it back.
        /// </summary>
        public void SetDefaultUnit(UnitType unitType)
        {
            this.IniManager.SetValue("Common", "Control", "DefaultUnit", "value", ((int)unitType).ToString(), true);
        }

        /// <summary>
        /// Keeps the 16 newest searches with the latest first. Example: 16 stored and a new "x"
        /// give 17, and the oldest is cut. Adding an existing "x" moves it to the front; the match
        /// is case-sensitive.
        /// </summary>
        public void AddQuickSearch(string str)
        {
            List<string> quickSearchs = this.GetQuickSearchs();
            if (quickSearchs.Contains(str))
                quickSearchs.Remove(str);
            quickSearchs.Insert(0, str);
            if (16 < quickSearchs.Count)
                quickSearchs.RemoveRange(16, quickSearchs.Count - 16);
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            // The whole QuickSearchs list is written again in its new order.
            this.IniManager.Clear(this.PathManager.AppName, "QuickSearchs", "");
            foreach (string quickSearch in quickSearchs)
                this.IniManager.AddString(this.PathManager.AppName, "QuickSearchs", quickSearch);
            if (isCachedCompleted)
                return;
            this.IniManager.Unlock();
        }

        public List<string> GetQuickSearchs()
        {
            return this.IniManager.GetStrings(this.PathManager.AppName, "QuickSearchs");
        }

        /// <summary>
        /// Stores the state's enum name, such as "Maximized", in the single
        /// WindowStates/WindowState State attribute.
        /// </summary>
        public void SetFrameState(string id, WindowState state)
        {
            this.IniManager.SetValue(this.PathManager.AppName, "WindowStates", "WindowState", "State", state.ToString());
        }

        /// <summary>
        /// Missing or empty text gives WindowState.Normal. Enum.Parse throws ArgumentException for
        /// a name WindowState lacks.
        /// </summary>
        public WindowState? GetFrameState(string id)
        {
            WindowState? frameState = new WindowState?(WindowState.Normal);
            string storedState = this.IniManager.GetValue(this.PathManager.AppName, "WindowStates", "WindowState", "State");
            if (!string.IsNullOrEmpty(storedState))
                frameState = new WindowState?((WindowState)Enum.Parse(typeof(WindowState), storedState));
            if (!frameState.HasValue)
                return new WindowState?();
            return frameState;
        }

        /// <summary>
        /// Width and Height are set only when present, otherwise the caller's values stay; a
        /// missing X or Y becomes NaN. The result is valid only when both sizes are positive.
        /// Example: Width "0" with Height "300" zeroes all four values and returns false.
        /// </summary>
        private static bool GetPositionInfo(
          XmlNode positionInfoNode,
          ref Point position,
          ref Size size)
        {
            if (positionInfoNode == null)
                return false;
            if (positionInfoNode.Attributes["Width"] != null)
                size.Width = double.Parse(positionInfoNode.Attributes["Width"].Value, CultureInfo.InvariantCulture);
            if (positionInfoNode.Attributes["Height"] != null)
                size.Height = double.Parse(positionInfoNode.Attributes["Height"].Value, CultureInfo.InvariantCulture);
            if (positionInfoNode.Attributes["X"] != null)
                position.X = double.Parse(positionInfoNode.Attributes["X"].Value, CultureInfo.InvariantCulture);
            else
                position.X = double.NaN;
            if (positionInfoNode.Attributes["Y"] != null)
                position.Y = double.Parse(positionInfoNode.Attributes["Y"].Value, CultureInfo.InvariantCulture);
            else
                position.Y = double.NaN;
            if (0.0 < size.Width && 0.0 < size.Height)
                return true;
            size.Width = 0.0;
            size.Height = 0.0;
            position.X = 0.0;
            position.Y = 0.0;
            return false;
        }

        /// <summary>
        /// Reads the fixed recentInfo.xml path under the roaming application data folder for
        /// versionName, without an instance. A missing file or any load error gives false.
        /// </summary>
        public static bool GetFramePositionInfo(
          string appName,
          string versionName,
          ref Point position,
          ref Size size)
        {
            // DoNotVerify returns the folder path even when the folder does not exist; File.Exists
            // below handles that case.
            string path = string.Format("{0}\\Talretec\\User\\Common\\{1}\\recentInfo.xml", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), versionName);
            if (!File.Exists(path))
                return false;
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                xmlDocument.Load(path);
            }
            catch (Exception)
            {
                return false;
            }
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
                return false;
            // appName is used as the first XPath step under the root, so it must be a valid XML
            // name. The first PositionInfo under that app is used.
            XmlNode positionInfoNode = documentElement.SelectSingleNode(string.Format("{0}/FramePositionInfos/PositionInfo", appName));
            return RecentManager.GetPositionInfo(positionInfoNode, ref position, ref size);
        }

        /// <summary>
        /// isFrame chooses FramePositionInfos or PositionInfos, the same split SetPositionInfo
        /// writes to. Nothing stored gives false with size and point untouched.
        /// </summary>
        public bool GetPositionInfo(
          string id,
          ref Size size,
          ref Point point,
          bool isFrame = false)
        {
            string element = this.IniManager.GetElement(this.PathManager.AppName, isFrame ? "FramePositionInfos" : "PositionInfos", "PositionInfo", id);
            if (string.IsNullOrEmpty(element))
                return false;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(element);
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
                return false;
            return RecentManager.GetPositionInfo(documentElement, ref point, ref size);
        }

        /// <summary>
        /// Missing X, Y, Width or Height become 0, not NaN as in GetPositionInfo. The six min and
        /// serial values change only when present, so the caller's inputs remain otherwise.
        /// </summary>
        public bool GetDlgSerialInfo(
          string id,
          ref Point point,
          ref Size size,
          ref double minWidth,
          ref double minHeight,
          ref double serialWidth,
          ref double serialHeight,
          ref double serialMinWidth,
          ref double serialMinHeight,
          ref bool isSizeChanged,
          ref bool isLocationChanged)
        {
            string element = this.IniManager.GetElement(this.PathManager.AppName, "PositionInfos", "PositionInfo", id);
            if (string.IsNullOrEmpty(element))
                return false;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(element);
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
                return false;
            if (documentElement.Attributes["X"] != null)
                point.X = double.Parse(documentElement.Attributes["X"].Value, CultureInfo.InvariantCulture);
            else
                point.X = 0.0;
            if (documentElement.Attributes["Y"] != null)
                point.Y = double.Parse(documentElement.Attributes["Y"].Value, CultureInfo.InvariantCulture);
            else
                point.Y = 0.0;
            if (documentElement.Attributes["Width"] != null)
                size.Width = double.Parse(documentElement.Attributes["Width"].Value, CultureInfo.InvariantCulture);
            else
                size.Width = 0.0;
            if (documentElement.Attributes["Height"] != null)
                size.Height = double.Parse(documentElement.Attributes["Height"].Value, CultureInfo.InvariantCulture);
            else
                size.Height = 0.0;
            if (documentElement.Attributes["minWidth"] != null)
                minWidth = double.Parse(documentElement.Attributes["minWidth"].Value, CultureInfo.InvariantCulture);
            if (documentElement.Attributes["minHeight"] != null)
                minHeight = double.Parse(documentElement.Attributes["minHeight"].Value, CultureInfo.InvariantCulture);
            if (documentElement.Attributes["serialWidth"] != null)
                serialWidth = double.Parse(documentElement.Attributes["serialWidth"].Value, CultureInfo.InvariantCulture);
            if (documentElement.Attributes["serialHeight"] != null)
                serialHeight = double.Parse(documentElement.Attributes["serialHeight"].Value, CultureInfo.InvariantCulture);
            if (documentElement.Attributes["serialMinWidth"] != null)
                serialMinWidth = double.Parse(documentElement.Attributes["serialMinWidth"].Value, CultureInfo.InvariantCulture);
            if (documentElement.Attributes["serialMinHeight"] != null)
                serialMinHeight = double.Parse(documentElement.Attributes["serialMinHeight"].Value, CultureInfo.InvariantCulture);
            // The two change flags default to false when absent, and bool.Parse accepts either
            // "True" or "true".
            if (documentElement.Attributes["IsSizeChanged"] != null)
                isSizeChanged = bool.Parse(documentElement.Attributes["IsSizeChanged"].Value);
            else
                isSizeChanged = false;
            if (documentElement.Attributes["IsLocationChanged"] != null)
                isLocationChanged = bool.Parse(documentElement.Attributes["IsLocationChanged"].Value);
            else
                isLocationChanged = false;
            // minWidth and minHeight can still be the caller's own inputs here. On failure every
            // value except the two flags is zeroed.
            if (0.0 < size.Width && 0.0 < size.Height && 0.0 < minWidth && 0.0 < minHeight)
                return true;
            point.X = 0.0;
            point.Y = 0.0;
            size.Width = 0.0;
            size.Height = 0.0;
            minWidth = 0.0;
            minHeight = 0.0;
            serialWidth = 0.0;
            serialHeight = 0.0;
            serialMinWidth = 0.0;
            serialMinHeight = 0.0;
            return false;
        }

        /// <summary>
        /// Replaces the entry with the same Id. Numbers are written with the invariant culture so
        /// the readers parse them back the same on any machine.
        /// </summary>
        public void SetPositionInfo(
          string id,
          Size size,
          Point point,
          bool isFrame = false)
        {
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            this.IniManager.RemoveElement(this.PathManager.AppName, isFrame ? "FramePositionInfos" : "PositionInfos", "PositionInfo", "Id", id);
            this.IniManager.AddData(this.PathManager.AppName, isFrame ? "FramePositionInfos" : "PositionInfos", "PositionInfo", new string[5]
            {
        "Id",
        "Width",
        "Height",
        "X",
        "Y"
            }, new string[5]
            {
        id,
        size.Width.ToString(CultureInfo.InvariantCulture),
        size.Height.ToString(CultureInfo.InvariantCulture),
        point.X.ToString(CultureInfo.InvariantCulture),
        point.Y.ToString(CultureInfo.InvariantCulture)
            });
            if (isCachedCompleted)
                return;
            this.IniManager.Unlock();
        }

        /// <summary>
        /// Writes to the same PositionInfos element kind and Id key as SetPositionInfo with isFrame
        /// false, so whichever call runs last replaces the other's entry for that id.
        /// </summary>
        public void SetDlgSerialInfo(
          string id,
          Point point,
          Size size,
          double minWidth,
          double minHeight,
          double serialWidth,
          double serialHeight,
          double serialMinWidth,
          double serialMinHeight,
          bool isSizeChanged,
          bool isLocationChanged)
        {
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            this.IniManager.RemoveElement(this.PathManager.AppName, "PositionInfos", "PositionInfo", "Id", id);
            this.IniManager.AddData(this.PathManager.AppName, "PositionInfos", "PositionInfo", new string[13]
            {
        "Id",
        "X",
        "Y",
        "Width",
        "Height",
        "minWidth",
        "minHeight",
        "serialWidth",
        "serialHeight",
        "serialMinWidth",
        "serialMinHeight",
        "IsSizeChanged",
        "IsLocationChanged"
            }, new string[13]
            {
        id,
        point.X.ToString(CultureInfo.InvariantCulture),
        point.Y.ToString(CultureInfo.InvariantCulture),
        size.Width.ToString(CultureInfo.InvariantCulture),
        size.Height.ToString(CultureInfo.InvariantCulture),
        minWidth.ToString(CultureInfo.InvariantCulture),
        minHeight.ToString(CultureInfo.InvariantCulture),
        serialWidth.ToString(CultureInfo.InvariantCulture),
        serialHeight.ToString(CultureInfo.InvariantCulture),
        serialMinWidth.ToString(CultureInfo.InvariantCulture),
        serialMinHeight.ToString(CultureInfo.InvariantCulture),
        isSizeChanged.ToString(),
        isLocationChanged.ToString()
            });
            if (isCachedCompleted)
                return;
            this.IniManager.Unlock();
        }

        /// <summary>
        /// With X and Y gone, GetDlgSerialInfo reads the point as 0,0 while GetPositionInfo reads
        /// it as NaN.
        /// </summary>
        public void ClearDlgPosition()
        {
            this.IniManager.RemoveAttr(this.PathManager.AppName, "PositionInfos", "PositionInfo", new string[2] { "X", "Y" });
        }

        /// <summary>
        /// GetDlgSerialInfo then reports both change flags as false.
        /// </summary>
        public void ClearDlgSizeAndLocationChangedInfo()
        {
            this.IniManager.RemoveAttr(this.PathManager.AppName, "PositionInfos", "PositionInfo", new string[2] { "IsSizeChanged", "IsLocationChanged" });
        }

        /// <summary>
        /// The four serial values are then left at whatever the caller passed into
        /// GetDlgSerialInfo.
        /// </summary>
        public void ClearDlgFirstMeasureInfo()
        {
            this.IniManager.RemoveAttr(this.PathManager.AppName, "PositionInfos", "PositionInfo", new string[4]
            {
        "serialWidth",
        "serialHeight",
        "serialMinWidth",
        "serialMinHeight"
            });
        }

        /// <summary>
        /// Without Width and Height, GetDlgSerialInfo reads a zero size and returns false for those
        /// entries.
        /// </summary>
        public void ClearDlgPositionAndSize()
        {
            this.IniManager.RemoveAttr(this.PathManager.AppName, "PositionInfos", "PositionInfo", new string[4]
            {
        "X",
        "Y",
        "Width",
        "Height"
            });
        }

        /// <summary>
        /// Acts on the given appName's section, not only the current one. GetFramePositionInfo then
        /// reads NaN for X and Y.
        /// </summary>
        public void ClearFramePosition(string appName)
        {
            this.IniManager.RemoveAttr(appName, "FramePositionInfos", "PositionInfo", new string[2] { "X", "Y" });
        }

        public void SetToolBoxPanelVisibility(bool value)
        {
            this.IniManager.SetValue(this.PathManager.AppName, "ToolBoxPanels", "ToolBoxPanel", "visible", value.ToString());
        }

        /// <summary>
        /// Case-insensitive check: any stored text other than "true" is false, and no stored value
        /// means true.
        /// </summary>
        public bool GetToolBoxPanelVisibility()
        {
            string visibleText;
            if (!string.IsNullOrEmpty(visibleText = this.IniManager.GetValue(this.PathManager.AppName, "ToolBoxPanels", "ToolBoxPanel", "visible")))
                return visibleText.ToLower() == "true";
            return true;
        }

        /// <summary>
        /// Replaces the entry keyed by id and stores the flag in lowercase, "true" or "false".
        /// </summary>
        public void SetToolBarVisibility(string id, bool visible)
        {
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            this.IniManager.RemoveElement(this.PathManager.AppName, "ToolBarInfos", "ToolBarInfo", "id", id);
            this.IniManager.AddData(this.PathManager.AppName, "ToolBarInfos", "ToolBarInfo", new string[2]
            {
        "id",
        "visible"
            }, new string[2]
            {
        id,
        visible.ToString().ToLower()
            });
            if (isCachedCompleted)
                return;
            this.IniManager.Unlock();
        }

        /// <summary>
        /// A null or empty id, or no stored entry, reads as visible. Stored text compares
        /// case-insensitively with "true".
        /// </summary>
        public bool GetToolBarVisibility(string id)
        {
            if (string.IsNullOrEmpty(id))
                return true;
            bool result = true;
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            string element = this.IniManager.GetElement(this.PathManager.AppName, "ToolBarInfos", "ToolBarInfo", id);
            if (element != null)
            {
                Dictionary<string, string> attributes = RecentManager.XmlToData(element);
                if (attributes != null && attributes["visible"] != null)
                {
                    string visibleText;
                    if (!string.IsNullOrEmpty(visibleText = attributes["visible"]))
                    {
                        if (visibleText.ToLower() == "true")
                            result = true;
                        else
                            result = false;
                    }
                }
            }
            if (!isCachedCompleted)
                this.IniManager.Unlock();
            return result;
        }

        /// <summary>
        /// id serves as the element name under DlgInfos, so it must be a valid XML name.
        /// </summary>
        public string GetDlgInfo(string id, string attr)
        {
            return this.IniManager.GetValue(this.PathManager.AppName, "DlgInfos", id, attr);
        }

        public void SetDlgInfo(string id, string attr, string value)
        {
            this.IniManager.SetValue(this.PathManager.AppName, "DlgInfos", id, attr, value);
        }

        /// <summary>
        /// Adds one more history element; nothing here removes duplicates or caps the count. An
        /// empty attrName becomes "Value", the same default GetSearchHistory uses.
        /// </summary>
        public void AddHistory(
          string groupName,
          string elementName,
          string attrName,
          string value)
        {
            if (string.IsNullOrEmpty(groupName) || string.IsNullOrEmpty(elementName) || string.IsNullOrEmpty(value))
                return;
            string strFileName = this.PathManager.AppName;
            if (string.IsNullOrEmpty(strFileName))
                return;
            if (attrName.Length == 0)
                attrName = "Value";
            List<string> attrNames = new List<string>();
            attrNames.Add(attrName);
            List<string> attrValues = new List<string>();
            attrValues.Add(value);
            this.IniManager.AddData(strFileName, groupName, elementName, attrNames.ToArray(), attrValues.ToArray());
        }

        /// <summary>
        /// Clears the group in the current app section and also removes Common entries whose
        /// AppName attribute names the current app.
        /// </summary>
        public void RemoveHistory(string groupName, string elementName)
        {
            if (string.IsNullOrEmpty(groupName) || string.IsNullOrEmpty(elementName))
                return;
            string strFileName = this.PathManager.AppName;
            if (string.IsNullOrEmpty(strFileName))
                return;
            this.IniManager.Lock();
            this.IniManager.Clear(strFileName, groupName, elementName);
            this.IniManager.RemoveElement("Common", groupName, elementName, "AppName", strFileName, true);
            this.IniManager.Unlock();
        }

        /// <summary>
        /// Returns null when the current app name is empty, otherwise a list in stored order. An
        /// empty attrName reads the "Value" attribute, and elements without the attribute are
        /// skipped.
        /// </summary>
        public List<string> GetSearchHistory(
          string groupName,
          string elementName,
          string attrName = "")
        {
            string strFileName = this.PathManager.AppName;
            if (string.IsNullOrEmpty(strFileName))
                return null;
            List<string> stringList = new List<string>();
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            int elementCount = this.IniManager.GetElementCount(strFileName.ToString(), groupName, elementName);
            if (elementCount != 0)
            {
                Dictionary<string, string> attributes = null;
                for (int index = 0; index < elementCount; ++index)
                {
                    attributes = RecentManager.XmlToData(this.IniManager.GetElement(strFileName.ToString(), groupName, elementName, index));
                    if (attrName.Length != 0)
                    {
                        if (attributes.ContainsKey(attrName))
                            stringList.Add(attributes[attrName]);
                    }
                    else if (attributes.ContainsKey("Value"))
                        stringList.Add(attributes["Value"]);
                }
            }
            if (!isCachedCompleted)
                this.IniManager.Unlock();
            return stringList;
        }

        /// <summary>
        /// Builds &lt;elementName attributeName="attributeValue"/&gt; with no XML declaration.
        /// </summary>
        protected static string DataToXml(
          string elementName,
          string attributeName,
          string attributeValue)
        {
            XmlWriterSettings settings = new XmlWriterSettings()
            {
              OmitXmlDeclaration = true,
              Indent = true,
              NewLineChars = Environment.NewLine
            };
            StringBuilder stringBuilder = new StringBuilder();
            using (XmlWriter output = XmlWriter.Create(stringBuilder, settings))
            {
                output.WriteStartElement(elementName);
                output.WriteAttributeString(attributeName, attributeValue);
                output.WriteEndElement();
                output.Flush();
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns null for an empty element name, a null array, mismatched counts or no values.
        /// Example: attributes {"a", "b"} with values ["1"] gives null.
        /// </summary>
        protected static string DataToXml(
          string element,
          string[] attributes,
          List<string> values)
        {
            if (string.IsNullOrEmpty(element) || attributes == null || (values == null || attributes.Count<string>() != values.Count) || 0 >= values.Count)
                return null;
            XmlWriterSettings settings = new XmlWriterSettings()
            {
              OmitXmlDeclaration = true,
              Indent = true,
              NewLineChars = Environment.NewLine
            };
            StringBuilder stringBuilder = new StringBuilder();
            using (XmlWriter output = XmlWriter.Create(stringBuilder, settings))
            {
                output.WriteStartElement(element);
                for (int index = 0; index < values.Count; ++index)
                    output.WriteAttributeString(attributes[index], values[index]);
                output.WriteEndElement();
                output.Flush();
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// rootName is the name of the attribute to read. A missing attribute gives "", and null
        /// comes back only when the XML has no document element.
        /// </summary>
        protected static string XmlToData(string xml, string rootName)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
                return null;
            string attributeValue = string.Empty;
            if (documentElement.Attributes[rootName] != null)
                attributeValue = documentElement.Attributes[rootName].Value;
            return attributeValue;
        }

        /// <summary>
        /// Only attributes that are present are added, so positions can shift. Example: asking for
        /// {"a", "b", "c"} when "b" is missing gives the values of a and c.
        /// </summary>
        protected static List<string> XmlToData(string xml, string[] attributes)
        {
            if (string.IsNullOrEmpty(xml) || attributes == null || 0 >= attributes.Count<string>())
                return null;
            List<string> stringList = new List<string>();
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
                return null;
            foreach (string attribute in attributes)
            {
                if (documentElement.Attributes[attribute] != null)
                    stringList.Add(documentElement.Attributes[attribute].Value);
            }
            return stringList;
        }

        /// <summary>
        /// Maps every attribute of the root element by name. Well-formed XML cannot repeat an
        /// attribute, so Add cannot hit a duplicate key.
        /// </summary>
        protected static Dictionary<string, string> XmlToData(string xml)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
                return null;
            IEnumerator enumerator = documentElement.Attributes.GetEnumerator();
            while (enumerator.MoveNext())
            {
                XmlAttribute current = (XmlAttribute)enumerator.Current;
                dictionary.Add(current.Name, current.Value);
            }
            return dictionary;
        }

        /// <summary>
        /// Looks up the Storage element whose name matches storageName. Returns string.Empty when
        /// there is none or it has no path attribute.
        /// </summary>
        public string GetTFCLastDirPath(string storageName)
        {
            string xml = this.IniManager.GetElement(this.PathManager.AppName, "StorageLastDirPath", "Storage", "name", storageName);
            if (string.IsNullOrEmpty(xml))
                return string.Empty;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
                return string.Empty;
            if (documentElement.Attributes["path"] != null)
                return documentElement.Attributes["path"].Value.ToString();
            return string.Empty;
        }

        /// <summary>
        /// Replaces the Storage entry with the same name so only the newest path is kept for it.
        /// </summary>
        public void SetTFCLastDirPath(string storageName, string path)
        {
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            this.IniManager.RemoveElement(this.PathManager.AppName, "StorageLastDirPath", "Storage", "name", storageName);
            this.IniManager.AddData(this.PathManager.AppName, "StorageLastDirPath", "Storage", new string[2]
            {
        "name",
        "path"
            }, new string[2]
            {
        storageName,
        path
            });
            if (isCachedCompleted)
                return;
            this.IniManager.Unlock();
        }

        public void ClearTFCLastDirPath(string storageName)
        {
            this.IniManager.RemoveElement(this.PathManager.AppName, "StorageLastDirPath", "Storage", "name", storageName);
        }

        /// <summary>
        /// Removes only these three fixed storage names; entries under any other name stay.
        /// </summary>
        public void ClearAllTFCLastDirPath()
        {
            this.IniManager.RemoveElement(this.PathManager.AppName, "StorageLastDirPath", "Storage", "name", "Dropbox");
            this.IniManager.RemoveElement(this.PathManager.AppName, "StorageLastDirPath", "Storage", "name", "GoogleDrive");
            this.IniManager.RemoveElement(this.PathManager.AppName, "StorageLastDirPath", "Storage", "name", "YandexDisk");
        }

        /// <summary>
        /// Missing text gives 0, and so does non-numeric text, because TryParse leaves result at 0.
        /// A stored negative number is returned as is.
        /// </summary>
        public int GetLastShowBannerIndex()
        {
            string storedIndex = this.IniManager.GetValue(this.PathManager.AppName, "MalangMalang", "LastShowBannerIndex", "value");
            if (!string.IsNullOrEmpty(storedIndex))
            {
                int result = 0;
                int.TryParse(storedIndex, out result);
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Stores the index as decimal text, which GetLastShowBannerIndex parses back.
        /// </summary>
        public void SetLastShowBannerIndex(int index)
        {
            bool isCachedCompleted = this.IniManager.IsCachedCompleted;
            if (!isCachedCompleted)
                this.IniManager.Lock();
            this.IniManager.SetValue(this.PathManager.AppName, "MalangMalang", "LastShowBannerIndex", "value", index.ToString());
            if (isCachedCompleted)
                return;
            this.IniManager.Unlock();
        }

        /// <summary>
        /// GetIsAlreadyEasterEgg reads recentInfo.xml from disk rather than this store.
        /// </summary>
        public void SetIsAlreadyEasterEgg(bool value)
        {
            this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "EasterEgg", "isAlready", value.ToString());
        }

        /// <summary>
        /// Static and file-based like GetFramePositionInfo: a missing file, a load error or no node
        /// gives false, and the text compares case-insensitively with "true".
        /// </summary>
        public static bool GetIsAlreadyEasterEgg(string appName, string versionName)
        {
            string path = string.Format("{0}\\Talretec\\User\\Common\\{1}\\recentInfo.xml", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), versionName);
            if (!File.Exists(path))
                return false;
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                xmlDocument.Load(path);
            }
            catch (Exception)
            {
                return false;
            }
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
                return false;
            string isAlreadyText = string.Empty;
            // appName is the first XPath step, so it must be a valid XML name.
            XmlNode xmlNode = documentElement.SelectSingleNode(string.Format("{0}/ConfigInfo/EasterEgg", appName));
            if (xmlNode != null && xmlNode.Attributes["isAlready"] != null)
                isAlreadyText = xmlNode.Attributes["isAlready"].Value;
            if (!string.IsNullOrEmpty(isAlreadyText))
                return isAlreadyText.ToLower() == "true";
            return false;
        }

        public void SetIsStartedEasterEgg(bool value)
        {
            this.IniManager.SetValue(this.PathManager.AppName, "ConfigInfo", "EasterEgg", "isStarted", value.ToString());
        }

        /// <summary>
        /// Missing or empty text gives false, and other text compares case-insensitively with
        /// "true".
        /// </summary>
        public bool GetIsStartedEasterEgg()
        {
            string isStartedText;
            if (!string.IsNullOrEmpty(isStartedText = this.IniManager.GetValue(this.PathManager.AppName, "ConfigInfo", "EasterEgg", "isStarted")))
                return isStartedText.ToLower() == "true";
            return false;
        }
    }
}
