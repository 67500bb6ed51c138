using System.Collections.Generic;
using System.IO;
using TalretecOfficeModule;

namespace Talretec.Office.Controls.Native
{
    /// <summary>
    /// The dictionaries a search result control searches and which parts of an entry it shows: the
    /// parts a dictionary offers are enabled, the ones the user picked are checked.
    /// </summary>
    public class DicManager
    {
        private int checkState = (int)DicCtrlViewStyle.All;

        /// <summary>
        /// The installed dictionaries' names; null when none is installed.
        /// </summary>
        public IList<string> GetDicList()
        {
            using (DicManagerProxy proxy = new DicManagerProxy())
            {
                proxy.GetDicList();
                string folder = Path.Combine(PathUtil.PathToAbsolute("${SharedData}"), "TalretecDics");
                if (!Directory.Exists(folder))
                {
                    return null;
                }

                List<string> names = new List<string>();
                foreach (string file in Directory.GetFiles(folder, "*.dic"))
                {
                    string name = Path.GetFileNameWithoutExtension(file);
                    if (!string.IsNullOrEmpty(proxy.GetDicPath(name)))
                    {
                        names.Add(name);
                    }
                }
                return names.Count == 0 ? null : names;
            }
        }

        /// <summary>
        /// The parts that can be shown (DicCtrlViewStyle flags): every part while a dictionary is
        /// installed, none otherwise.
        /// </summary>
        public int GetEnableState()
        {
            return GetDicList() == null ? (int)DicCtrlViewStyle.None : (int)DicCtrlViewStyle.All;
        }

        /// <summary>
        /// The parts the user chose to show (DicCtrlViewStyle flags).
        /// </summary>
        public int GetCheckState()
        {
            return checkState;
        }

        public void SetCheckState(int state)
        {
            checkState = state & (int)DicCtrlViewStyle.All;
        }
    }
}
