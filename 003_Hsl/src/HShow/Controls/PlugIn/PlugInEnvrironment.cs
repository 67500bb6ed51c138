/*
 * Keeps the list of installed plug-in assembly paths in memory and stores it as one string array
 * under a per-user registry key. LoadInstallPlugIn replaces the list with the stored value,
 * dropping empty and repeated entries. RemovePlugIn only edits the list in memory, so a removal
 * lasts only if Save is called afterwards. IsExist checks a plug-in name against the file names of
 * the listed paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Talretec.Controls;

namespace HShow.Controls.PlugIn
{
    /// <summary>
    /// The installed plug-ins: the paths of their assemblies, kept per user under the plug-in key
    /// that PlugInUtil.CheckRegistry reads.
    /// </summary>
    public class PlugInEnvrironment
    {
        private const string PlugInKey = "SOFTWARE\\TALRETEC\\HShow\\10.0\\PlugIn";
        private const string PathListValue = "PlugInPathList";

        public List<string> m_PlugInPathList = new List<string>();

        public void LoadInstallPlugIn()
        {
            // The list is cleared first, so a missing key or value leaves it empty rather than
            // stale.
            m_PlugInPathList.Clear();
            Registry registry = new Registry(PlugInKey, false, Registry.RootKeyType.CurrentUser);
            if (registry.IsValid() == false)
                return;
            // A stored value that is not a string array becomes null through the as cast, and the
            // list stays empty.
            string[] paths = registry.GetValue(PathListValue, new string[0]) as string[];
            registry.Close();
            if (paths == null)
                return;
            foreach (string path in paths)
            {
                // List.Contains compares exactly, so two paths that differ only in letter case are
                // both kept.
                if (!string.IsNullOrEmpty(path) && !m_PlugInPathList.Contains(path))
                    m_PlugInPathList.Add(path);
            }
        }

        public void RemovePlugIn(string path)
        {
            m_PlugInPathList.Remove(path);
        }

        public void Save()
        {
            Registry registry = new Registry(PlugInKey, true, Registry.RootKeyType.CurrentUser);
            if (registry.IsValid() == false)
                return;
            // The whole stored value is replaced by the current list; if the key cannot be opened
            // for writing, nothing is saved and no error is raised.
            registry.SetValue(PathListValue, m_PlugInPathList.ToArray());
            registry.Close();
        }

        /// <summary>
        /// A plug-in is installed when one of the listed assemblies carries its name.
        /// </summary>
        public bool IsExist(string name)
        {
            foreach (string path in m_PlugInPathList)
            {
                // The match ignores folder, extension and case, so a path ending in "Foo.dll"
                // matches the name "foo".
                if (string.Equals(Path.GetFileNameWithoutExtension(path), name, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
