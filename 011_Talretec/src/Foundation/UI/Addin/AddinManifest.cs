using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml;
using Talretec.Frame;
using Talretec.Frame.UxXml;

namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// One host application named in an add-in manifest, with the lowest version it needs.
    /// </summary>
    public sealed class Host
    {
        public Host(string name, string version)
        {
            Name = name;
            Version = version;
        }

        public string Name { get; private set; }

        public string Version { get; private set; }
    }

    /// <summary>
    /// Author of an add-in as the manifest gives it, already localized.
    /// </summary>
    public sealed class AddinAuthor
    {
        public AddinAuthor(string name, string url, string mailTo)
        {
            Name = name;
            Url = url;
            MailTo = mailTo;
        }

        public string Name { get; private set; }

        public string Url { get; private set; }

        public string MailTo { get; private set; }
    }

    /// <summary>
    /// What an add-in's manifest.xml declares (filled by AddinManifestLoader), plus the folder under
    /// the add-in root that holds it (DirName, set by AddinManager). FrameOverrides keeps the UxXml
    /// the add-in adds to the frame: its context menu entries, workspace items, dialogs and menus,
    /// each node tagged with the add-in id.
    /// </summary>
    public sealed class AddinManifest
    {
        /// <summary>
        /// Name of the file with the manifest in each add-in folder.
        /// </summary>
        public const string FileName = "manifest.xml";

        /// <summary>
        /// Name of a web add-in's string dictionary, under Resource\&lt;culture&gt;\ in its folder
        /// (the same place a DLL add-in keeps it among its resources).
        /// </summary>
        public const string StringResourceFileName = "strings.xaml";

        private FrameEngine FrameEngine { get; set; }

        public AddinManifest(FrameEngine frameEngine)
        {
            FrameEngine = frameEngine;
            Hosts = new List<Host>();
            References = new List<string>();
            Icons = new Dictionary<string, Controls.Image>();
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public string Desc { get; set; }

        public string Version { get; set; }

        public string InterfaceVersion { get; set; }

        public string DefaultLocale { get; set; }

        public AddinType Type { get; set; }

        /// <summary>
        /// File name of a DLL add-in's main assembly, relative to its folder.
        /// </summary>
        public string EntryAssembly { get; set; }

        /// <summary>
        /// Further assemblies of a DLL add-in, relative to its folder.
        /// </summary>
        public List<string> References { get; private set; }

        public List<Host> Hosts { get; private set; }

        public AddinAuthor Author { get; set; }

        /// <summary>
        /// Icons by their size attribute ("16", "32", …).
        /// </summary>
        public Dictionary<string, Controls.Image> Icons { get; private set; }

        public PermissionType Permissions { get; set; }

        /// <summary>
        /// Whether the host must restart before the add-in takes effect.
        /// </summary>
        public bool Restart { get; set; }

        public XmlNode FrameOverrides { get; set; }

        /// <summary>
        /// Name of the add-in's folder under PathManager.AddinRootDir.
        /// </summary>
        public string DirName { get; set; }

        /// <summary>
        /// Full path of the add-in's folder.
        /// </summary>
        public string GetDirPath()
        {
            return string.Format("{0}\\{1}", FrameEngine.ControlEngine.PathManager.AddinRootDir, DirName);
        }

        public string GetEntryAssemblyPath()
        {
            if (string.IsNullOrEmpty(EntryAssembly))
                return null;

            return string.Format("{0}\\{1}", GetDirPath(), EntryAssembly);
        }

        /// <summary>
        /// The icon of the given size, or null when the manifest has none of that size.
        /// </summary>
        public Controls.Image GetIcon(string size)
        {
            Controls.Image icon;
            if (size != null && Icons.TryGetValue(size, out icon))
                return icon;

            return null;
        }

        /// <summary>
        /// The override node named nodeName with the given id, anywhere under FrameOverrides, or
        /// null.
        /// </summary>
        public XmlNode GetOverrideNode(string nodeName, string id)
        {
            if (FrameOverrides == null || string.IsNullOrEmpty(nodeName) || string.IsNullOrEmpty(id))
                return null;

            foreach (XmlNode node in GetOverrideNodes(nodeName))
            {
                if (node.Attributes[AttributeName.Id] != null && node.Attributes[AttributeName.Id].Value == id)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Every override node named nodeName, in document order.
        /// </summary>
        public List<XmlNode> GetOverrideNodes(string nodeName)
        {
            var result = new List<XmlNode>();
            if (FrameOverrides == null)
                return result;

            foreach (XmlNode node in FrameOverrides.SelectNodes(".//" + nodeName))
                result.Add(node);
            return result;
        }

        public XmlNode GetContextMenuNode(string id)
        {
            return GetOverrideNode(ElementName.ContextMenu, id);
        }

        /// <summary>
        /// The source attribute of the override node named nodeName with the given id: the file,
        /// resource or URL that holds its UxXml or page.
        /// </summary>
        public string GetSourceAttrValue(string nodeName, string id)
        {
            XmlNode node = GetOverrideNode(nodeName, id);
            if (node == null || node.Attributes[AttributeName.Source] == null)
                return null;

            return node.Attributes[AttributeName.Source].Value;
        }

        /// <summary>
        /// A web add-in's strings for the culture, from Resource\&lt;culture&gt;\strings.xaml in its
        /// folder, falling back to its default locale. Null when neither file is there.
        /// </summary>
        public ResourceDictionary GetResource(string cultureName)
        {
            foreach (string culture in new[] { cultureName, DefaultLocale })
            {
                if (string.IsNullOrEmpty(culture))
                    continue;

                string path = string.Format("{0}\\Resource\\{1}\\{2}", GetDirPath(), culture, StringResourceFileName);
                if (File.Exists(path))
                    return new ResourceDictionary { Source = new Uri(Path.GetFullPath(path)) };
            }
            return null;
        }
    }
}
