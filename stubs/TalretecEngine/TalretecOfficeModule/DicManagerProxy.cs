// Stand-in for the engine's dictionary manager (TalretecOfficeModule): finds the installed dictionary files and opens them.
using System;
using System.Collections.Generic;
using System.IO;

namespace TalretecOfficeModule
{
    /// <summary>
    /// The dictionaries installed in the shared TalretecDics folder, each named by its file name
    /// without extension. One dictionary is open at a time.
    /// </summary>
    public class DicManagerProxy : IDisposable
    {
        private readonly Dictionary<string, string> dictionaries = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private FileStream openDictionary;

        /// <summary>
        /// Reads the list of installed dictionaries.
        /// </summary>
        public void GetDicList()
        {
            dictionaries.Clear();
            string folder = Path.Combine(PathUtil.PathToAbsolute("${SharedData}"), "TalretecDics");
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder, "*.dic"))
            {
                dictionaries[Path.GetFileNameWithoutExtension(file)] = file;
            }
        }

        /// <summary>
        /// The file of the dictionary named <paramref name="title"/>, empty when it is not installed.
        /// </summary>
        public string GetDicPath(string title)
        {
            string path;
            return title != null && dictionaries.TryGetValue(title, out path) ? path : string.Empty;
        }

        public bool OpenDIC(string path)
        {
            CloseDIC();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return false;
            }
            openDictionary = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            return true;
        }

        public void CloseDIC()
        {
            if (openDictionary != null)
            {
                openDictionary.Dispose();
                openDictionary = null;
            }
        }

        public void Dispose()
        {
            CloseDIC();
        }
    }
}
