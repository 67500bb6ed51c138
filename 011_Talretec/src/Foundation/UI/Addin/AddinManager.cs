using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Threading;
using System.Xml;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Frame;
using Talretec.Frame.UxXml;

namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// Finds the add-ins installed under PathManager.AddinRootDir (one folder each, holding a
    /// manifest.xml), keeps an adapter for each by its id, and joins what their FrameOverrides add
    /// to the frame: context menu entries, workspace items, dialogs and the add-in menu. DLL add-ins
    /// start as it loads them. FrameEngine creates it unless the "DisableAddin" option is set.
    /// </summary>
    public sealed class AddinManager : IDisposable
    {
        private FrameEngine FrameEngine { get; set; }

        private AddinManifestLoader manifestLoader;
        private bool disposed;

        public AddinManager(FrameEngine frameEngine)
        {
            FrameEngine = frameEngine;
            AddinAdapters = new Dictionary<string, AddinAdapter>();
            MoveIndexList = new List<int>();
            manifestLoader = new AddinManifestLoader(frameEngine);

            LoadAddins();
        }

        /// <summary>
        /// Adapters by add-in id.
        /// </summary>
        public Dictionary<string, AddinAdapter> AddinAdapters { get; private set; }

        /// <summary>
        /// Indices, in the context menu ContextMenuLoader built last, of the entries that add-ins
        /// appended at its end. ContextMenuManager moves those entries to the bottom.
        /// </summary>
        public List<int> MoveIndexList { get; private set; }

        /// <summary>
        /// Reads every add-in folder. A folder without a manifest, with a manifest the loader
        /// rejects, or with an id already taken is skipped.
        /// </summary>
        private void LoadAddins()
        {
            string rootDir = FrameEngine.ControlEngine.PathManager.AddinRootDir;
            if (string.IsNullOrEmpty(rootDir) || !Directory.Exists(rootDir))
                return;

            string[] dirs = Directory.GetDirectories(rootDir);
            Array.Sort(dirs, StringComparer.OrdinalIgnoreCase);
            foreach (string dir in dirs)
            {
                string manifestPath = Path.Combine(dir, AddinManifest.FileName);
                if (!File.Exists(manifestPath))
                    continue;

                AddinManifest manifest = manifestLoader.Load(manifestPath);
                if (manifest == null || AddinAdapters.ContainsKey(manifest.Id))
                    continue;

                manifest.DirName = Path.GetFileName(dir);
                AddinAdapters.Add(manifest.Id, CreateAdapter(manifest));
            }

            // A DLL add-in starts with the program: its entry assembly is loaded and its main
            // class's OnStartup runs.
            foreach (AddinAdapter adapter in AddinAdapters.Values)
            {
                DllAddinAdapter dllAdapter = adapter as DllAddinAdapter;
                if (dllAdapter != null)
                    dllAdapter.Startup();
            }
        }

        private AddinAdapter CreateAdapter(AddinManifest manifest)
        {
            if (manifest.Type == AddinType.Dll)
                return new DllAddinAdapter(FrameEngine, manifest);

            return new WebAddinAdapter(FrameEngine, manifest);
        }

        /// <summary>
        /// The ContextMenu override nodes of every add-in for the menu id, in add-in order, or null
        /// when no add-in adds to that menu.
        /// </summary>
        public List<XmlNode> GetContextMenuNodes(string menuId)
        {
            if (disposed || string.IsNullOrEmpty(menuId))
                return null;

            List<XmlNode> result = null;
            foreach (AddinAdapter adapter in AddinAdapters.Values)
            {
                foreach (XmlNode node in adapter.Manifest.GetOverrideNodes(ElementName.ContextMenu))
                {
                    if (node.Attributes[AttributeName.Id] == null || node.Attributes[AttributeName.Id].Value != menuId)
                        continue;

                    if (result == null)
                        result = new List<XmlNode>();
                    result.Add(node);
                }
            }
            return result;
        }

        /// <summary>
        /// Gives the add-in menu button (the AddinMenus element of the frame) the entries of every
        /// add-in's AddinMenus override, to be built when the menu first opens. A menu that already
        /// holds its entries is left alone; with no entries at all it is hidden.
        /// </summary>
        public void AddAddinMenus(Button menu)
        {
            if (disposed || menu == null)
                return;

            if (menu.Children.Count > 0 || !string.IsNullOrEmpty(menu.XmlText))
                return;

            StringBuilder items = new StringBuilder();
            foreach (AddinAdapter adapter in AddinAdapters.Values)
            {
                foreach (XmlNode node in adapter.Manifest.GetOverrideNodes(ElementName.AddinMenus))
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (!Frame.Loader.Loader.IsIgnoringNode(child))
                            items.Append(child.OuterXml);
                    }
                }
            }

            if (items.Length == 0)
            {
                menu.Visibility = AttrType.Visibility.Collapsed;
                return;
            }

            menu.Visibility = AttrType.Visibility.Visible;
            manifestLoader.SetAddinMenusXmlText(menu, string.Format("<{0}>{1}</{0}>", ElementName.AddinMenus, items));
        }

        /// <summary>
        /// Adds the workspace items of every add-in to the frame once the frame is idle, so loading
        /// them does not hold up the frame's first paint.
        /// </summary>
        public void LoadOverridesAsync(FrameWindow frame)
        {
            if (disposed || frame == null || AddinAdapters.Count == 0)
                return;

            frame.Dispatcher.BeginInvoke((Action)(() => LoadOverrides(frame)), DispatcherPriority.Background);
        }

        private void LoadOverrides(FrameWindow frame)
        {
            if (disposed || frame.WorkspaceManager == null)
                return;

            foreach (AddinAdapter adapter in AddinAdapters.Values)
            {
                foreach (XmlNode node in adapter.Manifest.GetOverrideNodes(ElementName.WorkspaceItem))
                {
                    if (node.Attributes[AttributeName.Id] == null)
                        continue;

                    WorkspaceItem item = adapter.GetWorkspaceItem(frame, node.Attributes[AttributeName.Id].Value);
                    if (item != null)
                        frame.WorkspaceManager.AddWorkspaceItem(item);
                }
            }
        }

        /// <summary>
        /// The visibility of an add-in's workspace item in the frame; Collapsed when the add-in or
        /// the item is unknown.
        /// </summary>
        public AttrType.Visibility GetWorkspaceItemVisibility(string addinId, FrameWindow frame, string id)
        {
            WorkspaceItem item = GetWorkspaceItem(addinId, frame, id);
            if (item == null)
                return AttrType.Visibility.Collapsed;

            return item.Visibility;
        }

        /// <summary>
        /// Opens (Visible) or closes (any other value) an add-in's workspace item in the frame.
        /// </summary>
        public void SetWorkspaceItemVisibility(string addinId, FrameWindow frame, string id, AttrType.Visibility visibility)
        {
            WorkspaceItem item = GetWorkspaceItem(addinId, frame, id);
            if (item == null || frame.WorkspaceManager == null)
                return;

            frame.WorkspaceManager.AddWorkspaceItem(item);
            if (visibility == AttrType.Visibility.Visible)
                frame.WorkspaceManager.OpenWorkspaceItem(item);
            else
                frame.WorkspaceManager.CloseWorkspaceItem(item);
        }

        private WorkspaceItem GetWorkspaceItem(string addinId, FrameWindow frame, string id)
        {
            AddinAdapter adapter;
            if (disposed || frame == null || string.IsNullOrEmpty(addinId) || !AddinAdapters.TryGetValue(addinId, out adapter))
                return null;

            return adapter.GetWorkspaceItem(frame, id);
        }

        /// <summary>
        /// A new instance of an add-in's dialog, or null when the add-in or the dialog is unknown.
        /// </summary>
        public ITalretecDialog GetDialog(string addinId, string id)
        {
            AddinAdapter adapter;
            if (disposed || string.IsNullOrEmpty(addinId) || !AddinAdapters.TryGetValue(addinId, out adapter))
                return null;

            return adapter.GetDialog(id);
        }

        public void Dispose()
        {
            if (disposed)
                return;

            foreach (AddinAdapter adapter in AddinAdapters.Values)
                adapter.Dispose();
            AddinAdapters.Clear();
            MoveIndexList.Clear();
            manifestLoader = null;
            FrameEngine = null;
            disposed = true;
        }
    }
}
