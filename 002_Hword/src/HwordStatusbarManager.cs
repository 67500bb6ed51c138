/*
 * Keeps visibility flags for eight status bar items. Each starts visible, HwordApp.RecentManager
 * may overwrite the flags at construction, and they are saved back on every change and on Dispose.
 * Dirty is raised whenever the flags may no longer match what is shown.
 */
using System.Collections.Generic;

namespace Hword
{
    public class HwordStatusbarManager
    {
        private Dictionary<string, bool> statusbarInfos = null;
        public bool Dirty
        {
            get;
            set;
        }
        public HwordStatusbarManager()
        {
            statusbarInfos = new Dictionary<string, bool>();
            statusbarInfos.Add("PageInfo", true);
            statusbarInfos.Add("WordInfo", true);
            statusbarInfos.Add("Over", true);
            statusbarInfos.Add("Capslock", true);
            statusbarInfos.Add("TrackChange", true);
            statusbarInfos.Add("ViewMode", true);
            statusbarInfos.Add("ZoomSlider", true);
            statusbarInfos.Add("ZoomInfo", true);
            LoadInfo();
            Dirty = true;
        }

        public void Dispose()
        {
            SaveInfo();
        }

        public bool GetVisible(string id)
        {
            bool bVisible = true;
            // TryGetValue sets bVisible to false for an id that is not in the dictionary, so
            // unknown ids read as hidden despite the initial true.
            statusbarInfos.TryGetValue(id, out bVisible);
            return bVisible;
        }
        public void SetVisible(string id, bool visible)
        {
            // Unknown ids are ignored; a known id is replaced, saved at once and marks Dirty.
            if (statusbarInfos.ContainsKey(id))
            {
                statusbarInfos.Remove(id);
                statusbarInfos.Add(id, visible);
                SaveInfo();
                Dirty = true;
            }
        }
        private void SaveInfo()
        {
            HwordApp.RecentManager.SaveStatusbarInfos(statusbarInfos);
        }
        private void LoadInfo()
        {
            HwordApp.RecentManager.LoadStatusbarInfos(statusbarInfos);
        }
    }

}
