// Stand-in for the engine's web-document connector (TalretecOfficeModule): maps a web document to its local working copy.
using System;
using System.IO;

namespace TalretecOfficeModule
{
    public static class VfsConnecterProxy
    {
        /// <summary>
        /// The local file that holds the working copy of the web document at
        /// <paramref name="webPath"/>: the document's file name in the Vfs temporary folder.
        /// </summary>
        public static string GetTempFilePath(string webPath)
        {
            if (string.IsNullOrEmpty(webPath))
            {
                return webPath;
            }
            string name = webPath;
            int slash = Math.Max(name.LastIndexOf('/'), name.LastIndexOf('\\'));
            if (slash >= 0)
            {
                name = name.Substring(slash + 1);
            }
            int query = name.IndexOf('?');
            if (query >= 0)
            {
                name = name.Substring(0, query);
            }
            return Path.Combine(Path.Combine(Path.GetTempPath(), "Vfs"), Uri.UnescapeDataString(name));
        }
    }
}
