/*
 * Builds a lookup from dialog and view file names to where their content lives: either a loose
 * file on disk or a resource inside a UxXml assembly. The constructor fills the map at once. Load
 * fixes the order of sources, LoadInternal picks an assembly or directories for each source, and
 * the two Merge overloads write entries so that a later source replaces an earlier one with the
 * same name. Callers then use GetItem and check Item.IsDll to choose between GetFullPath and
 * GetStream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using Talretec.Controls;
using Talretec.Controls.Manager;

namespace Talretec.Frame.Loader
{
    public sealed class DlgFileMap : IDisposable
    {
        private PathManager pathManager;

        /// <summary>
        /// Keyed by bare file name or resource key, using the default case-sensitive string
        /// comparer; entries are replaced as later sources load.
        /// </summary>
        private Dictionary<string, Item> collection;

        public Dictionary<string, Item> Collection
        {
            get
            {
                return collection;
            }
        }

        public DlgFileMap(PathManager pathManager)
        {
            this.pathManager = pathManager;
            this.collection = new Dictionary<string, Item>();
            // Loading runs inside the constructor, so the PathManager must already hold its
            // directories, app name, theme and culture.
            this.Load();
        }

        private bool disposed;
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// A second call returns at once. Disposing clears the map, so items fetched earlier stay
        /// usable but GetItem returns null afterwards.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed) return;

            if (disposing)
            {
                // 관리되는(managed) 리소스를 정리합니다.
                this.pathManager = null;
                this.collection.Clear();
            }

            this.disposed = true;
        }

        /// <summary>
        /// Holds one of two locations. IsDll tells which setter ran last, and only the matching
        /// getter returns meaningful data.
        /// </summary>
        public sealed class Item
        {
            public bool IsDll { get; private set; }

            public string GetFullPath()
            {
                return this.PathName;
            }

            public void SetFullPath(string pathName)
            {
                // Setting a file path clears IsDll, so a loose file can override a name first
                // found in an assembly.
                this.IsDll = false;
                this.PathName = pathName;
            }

            public Stream GetStream()
            {
                // The assembly is loaded on each call. Only exceptions from reading the resource
                // are caught below, not those from LoadFile itself.
                var assembly = Assembly.LoadFile(this.DllPathName);
                if (null == assembly)
                {
                    return null;
                }

                // Resources compiled into the assembly sit in the set named after the assembly
                // plus ".g", the same set that Merge(string) enumerates.
                var rm = new ResourceManager(assembly.GetName().Name + ".g", assembly);

                try
                {
                    return rm.GetStream(this.FileName);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            public void SetDllPath(string dllPathName, string fileName)
            {
                this.IsDll = true;
                this.DllPathName = dllPathName;
                this.FileName = fileName;
            }

            private string PathName { get; set; }
            private string DllPathName { get; set; }
            private string FileName { get; set; }
        }

        public Item GetItem(string fileName)
        {
            Item item = null;
            if (this.collection.TryGetValue(fileName, out item))
            {
                return item;
            }

            return null;
        }


        /// <summary>
        /// The order of calls sets precedence, because each later merge overwrites by name. Sources
        /// load as the default theme's Common, then the default theme's app, then, only for a
        /// different theme, that theme's Common and app. For example, with theme T unequal to the
        /// default, an app file in T replaces the same name from the default theme.
        /// </summary>
        private void Load()
        {
            this.LoadInternal(Talretec.Controls.Manager.PathManager.ExeDir + "Talretec.Office.UxXml.dll", Talretec.Controls.Manager.PathManager.DefaultUxXmlName, "Common");
            this.LoadInternal(Talretec.Controls.Manager.PathManager.ExeDir + this.pathManager.AppName + ".UxXml.dll", Talretec.Controls.Manager.PathManager.DefaultUxXmlName, this.pathManager.AppName);

            if (Talretec.Controls.Manager.PathManager.DefaultUxXmlName != this.pathManager.UxXmlName)
            {
                this.LoadInternal(Talretec.Controls.Manager.PathManager.ExeDir + "Talretec.Office.UxXml.dll", this.pathManager.UxXmlName, "Common");
                this.LoadInternal(Talretec.Controls.Manager.PathManager.ExeDir + this.pathManager.AppName + ".UxXml.dll", this.pathManager.UxXmlName, this.pathManager.AppName);
            }
        }

        private void LoadInternal(string dllPathName, string uxXmlThemeName, string appName)
        {
            string[] files = null;

            var dlgPath = this.pathManager.UxXmlDir + uxXmlThemeName + "\\" + appName + "\\Dlg";
            var viewPath = this.pathManager.UxXmlDir + uxXmlThemeName + "\\" + appName + "\\View";

            // An existing assembly takes the place of the plain Dlg and View folders. The culture
            // subfolders below are still merged, and they win over the assembly.
            if (File.Exists(dllPathName))
            {
                this.Merge(dllPathName);
            }
            else
            {
                if (Directory.Exists(dlgPath))
                {
                    files = Directory.GetFiles(dlgPath);
                    this.Merge(files);
                }
                if (Directory.Exists(viewPath))
                {
                    files = Directory.GetFiles(viewPath);
                    this.Merge(files);
                }
            }

            // Culture folders sit under each of Dlg and View, as UxXmlDir + theme\app\Dlg\ +
            // CultureName.
            dlgPath = dlgPath + "\\" + this.pathManager.CultureName;

            if (Directory.Exists(dlgPath))
            {
                files = Directory.GetFiles(dlgPath);
                this.Merge(files);
            }

            viewPath = viewPath + "\\" + this.pathManager.CultureName;

            if (Directory.Exists(viewPath))
            {
                files = Directory.GetFiles(viewPath);
                this.Merge(files);
            }
        }

        private void Merge(string[] paths)
        {
            // With an empty map, Add is used directly. A single directory cannot return two files
            // with the same name, so no keys clash here.
            if (this.collection.Count == 0)
            {
                foreach (var path in paths)
                {
                    var item = new Item();
                    item.SetFullPath(path);
                    this.collection.Add(Path.GetFileName(path), item);
                }
            }
            else
            {
                foreach (var path in paths)
                {
                    var name = Path.GetFileName(path);
                    if (this.collection.ContainsKey(name))
                    {
                        // An existing entry is repointed in place, so the same Item object now
                        // refers to the new file.
                        this.collection[name].SetFullPath(path);
                    }
                    else
                    {
                        var item = new Item();
                        item.SetFullPath(path);
                        this.collection.Add(name, item);
                    }
                }
            }
        }

        private void Merge(string dllPathName)
        {
            var assembly = Assembly.LoadFile(dllPathName);

            var rm = new ResourceManager(assembly.GetName().Name + ".g", assembly);
            // Uses the current culture with tryParents set, so a missing culture-specific set
            // falls back to parent and neutral resources.
            using (var rs = rm.GetResourceSet(System.Globalization.CultureInfo.CurrentCulture, true, true))
            {
                foreach (System.Collections.DictionaryEntry entry in rs)
                {
                    var name = entry.Key.ToString();

                    Item item = new Item();
                    item.SetDllPath(dllPathName, name);

                    if (this.collection.ContainsKey(name))
                    {
                        // Each entry gets a new assembly-backed Item, which replaces any
                        // directory-based entry with the same key.
                        collection[name] = item;
                    }
                    else
                    {
                        collection.Add(name, item);
                    }
                }
            }
        }
    }
}
