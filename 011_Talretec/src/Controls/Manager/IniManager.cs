/*
 * Every public member takes syncRoot, calls BeginRead so that the in-memory XmlDocument is
 * current, works on the app/group/element tree through GetGroup, FindElements and FindChild, and,
 * for a change, calls EndWrite, which writes the file at once unless a Lock is held or the manager
 * caches. Element and attribute names go through XmlConvert.EncodeLocalName, so any text can name
 * a node and lookups match what was written. A missing, unreadable or unparsable source gives an
 * empty document that has only the root, and settings then start over. The named mutex is shared
 * by every manager, in any process, whose path lowers to the same name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// XML settings file (option info, recent info, dialog info, theme info) addressed by
    /// application, group, element and attribute:
    /// &lt;TalretecIni&gt;&lt;app&gt;&lt;group&gt;&lt;element attr="value"/&gt;&lt;/group&gt;&lt;/app&gt;&lt;/TalretecIni&gt;.
    /// A group may hold a list of elements of the same name (recent files, workspace infos).
    ///
    /// A cached manager reads the file once and keeps changes in memory until Save. An uncached
    /// manager, or any call with dontUseCache set, reads the file before the call and writes it
    /// after a change. Lock and Unlock bracket several calls: the file is read once at Lock,
    /// written once at Unlock, and the named mutex of the file keeps other users out meanwhile.
    /// </summary>
    public sealed class IniManager : IDisposable
    {
        /// <summary>
        /// Root element that Load adds when the source is empty or missing; GetGroup hangs every
        /// app node under it.
        /// </summary>
        private const string RootName = "TalretecIni";
        /// <summary>
        /// Element name that AddString writes and GetStrings reads; its value is the inner text,
        /// not an attribute.
        /// </summary>
        private const string StringElementName = "String";
        /// <summary>
        /// Key attribute for the GetElement(app, group, element, id) overload.
        /// </summary>
        private const string IdAttributeName = "Id";

        private readonly string filePath;
        private readonly string resourceName;
        /// <summary>
        /// Set only by the resource constructor; OpenRead uses it to find the assembly that holds
        /// the settings.
        /// </summary>
        private readonly Engine engine;
        private readonly bool isCache;
        private readonly bool isReadOnly;
        /// <summary>
        /// Keeps callers in this process from interleaving on the document; the mutex does the same
        /// for other processes.
        /// </summary>
        private readonly object syncRoot = new object();
        private XmlDocument document;
        /// <summary>
        /// False until the first Load, so the first call of any kind always reads the source.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Set by every EndWrite, cleared by Load and by a successful Write; Unlock reads it to
        /// decide whether to write.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// Nesting depth of Lock; while it is above zero, BeginRead does not reload and EndWrite
        /// does not write.
        /// </summary>
        private int lockCount;
        private Mutex mutex;
        private bool disposed;

        /// <summary>
        /// Set to true when a settings file could not be read and was started again empty. The
        /// first frame reads it once to tell the user, and sets it back to null.
        /// </summary>
        public static bool? HasBeenReset { get; set; }

        /// <summary>
        /// The mutex is created without being owned, and nothing is read until the first call.
        /// </summary>
        public IniManager(string filePath, bool isCache = false)
        {
            this.filePath = filePath;
            this.isCache = isCache;
            this.mutex = new Mutex(false, GetMutexName(filePath));
        }

        /// <summary>
        /// Read-only settings shipped inside the common UxXml assembly: filePath is its pack URI
        /// and resourceName the name of the embedded resource.
        /// </summary>
        public IniManager(Engine engine, string filePath, string resourceName, bool isCache)
        {
            this.engine = engine;
            this.filePath = filePath;
            this.resourceName = resourceName;
            this.isCache = isCache;
            // Write and Save refuse a read-only manager, so its changes stay in memory only.
            this.isReadOnly = true;
            this.mutex = new Mutex(false, GetMutexName(filePath));
        }

        public string FilePath
        {
            get { return this.filePath; }
        }

        /// <summary>
        /// True when this manager caches and the file has been read into memory.
        /// </summary>
        public bool IsCachedCompleted
        {
            get { return this.isCache && this.isLoaded; }
        }

        #region Lock

        public void Lock()
        {
            // Only the outermost Lock waits for the mutex and reads; a nested Lock only raises the
            // count.
            if (this.lockCount == 0)
            {
                try
                {
                    // An abandoned mutex still passes to the caller, so a process that died
                    // holding it does not block this one.
                    this.mutex.WaitOne();
                }
                catch (AbandonedMutexException)
                {
                }

                // A cached manager that is already loaded keeps its memory copy; any other reads
                // the file again so that changes from other processes are seen.
                if (!this.isCache || !this.isLoaded)
                    Load();
            }

            this.lockCount++;
        }

        public void Unlock()
        {
            // An Unlock without a matching Lock is ignored rather than driving the count below
            // zero.
            if (this.lockCount == 0)
                return;

            this.lockCount--;
            if (this.lockCount == 0)
            {
                // A cached manager does not write here; its changes wait for Save. A Mutex belongs
                // to the thread that acquired it, so the outermost Lock and Unlock must run on the
                // same thread.
                if (!this.isCache && this.isDirty)
                    Write();

                this.mutex.ReleaseMutex();
            }
        }

        #endregion

        #region Values

        public string GetValue(string app, string group, string element, string attr, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                // Only the first element of that name is read; a missing app, group or element
                // gives null.
                XmlElement node = FindElements(app, group, element, false).Count > 0 ? FindElements(app, group, element, false)[0] : null;
                return GetAttribute(node, attr);
            }
        }

        /// <summary>
        /// Attribute of the index-th element of a list.
        /// </summary>
        public string GetValue(string app, string group, string element, int index, string attr, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                List<XmlElement> nodes = FindElements(app, group, element, false);
                // An out-of-range index gives null instead of throwing.
                if (index < 0 || index >= nodes.Count)
                    return null;

                return GetAttribute(nodes[index], attr);
            }
        }

        public void SetValue(string app, string group, string element, string attr, string value, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                // App and group are created as needed. Only the first element of that name is
                // updated, so on a list the later elements keep their values.
                XmlElement groupNode = GetGroup(app, group, true);
                XmlElement node = FindChild(groupNode, element);
                if (node == null)
                    node = (XmlElement)groupNode.AppendChild(this.document.CreateElement(EncodeName(element)));

                // Null is stored as an empty string, so GetValue afterwards returns "" and not
                // null.
                node.SetAttribute(EncodeName(attr), value ?? string.Empty);
                EndWrite(dontUseCache);
            }
        }

        public void RemoveAttr(string app, string group, string element, string[] attrs, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                // The attributes are removed from every element of that name, not only the first.
                foreach (XmlElement node in FindElements(app, group, element, false))
                {
                    foreach (string attr in attrs)
                        node.RemoveAttribute(EncodeName(attr));
                }

                EndWrite(dontUseCache);
            }
        }

        #endregion

        #region Elements

        public int GetElementCount(string app, string group, string element, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                // 0 when the app or group does not exist.
                return FindElements(app, group, element, false).Count;
            }
        }

        /// <summary>
        /// The index-th element of a list as XML, or null.
        /// </summary>
        public string GetElement(string app, string group, string element, int index, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                List<XmlElement> nodes = FindElements(app, group, element, false);
                if (index < 0 || index >= nodes.Count)
                    return null;

                // OuterXml holds the element with all its attributes and children.
                return nodes[index].OuterXml;
            }
        }

        /// <summary>
        /// The element of a list whose Id attribute is id, as XML, or null.
        /// </summary>
        public string GetElement(string app, string group, string element, string id)
        {
            return GetElement(app, group, element, IdAttributeName, id);
        }

        /// <summary>
        /// The element of a list whose attribute attrName is attrValue, as XML, or null.
        /// </summary>
        public string GetElement(string app, string group, string element, string attrName, string attrValue, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                foreach (XmlElement node in FindElements(app, group, element, false))
                {
                    // XmlElement.GetAttribute gives "" for a missing attribute, so an attrValue of
                    // "" matches elements that lack the attribute.
                    if (node.GetAttribute(EncodeName(attrName)) == attrValue)
                        return node.OuterXml;
                }

                return null;
            }
        }

        /// <summary>
        /// The first element of that name, as XML, or null when there is none.
        /// </summary>
        public string GetElement(string app, string group, string element, bool dontUseCache)
        {
            return GetElement(app, group, element, 0, dontUseCache);
        }

        public List<string> GetElements(string app, string group, string element, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                List<string> result = new List<string>();
                foreach (XmlElement node in FindElements(app, group, element, false))
                    result.Add(node.OuterXml);

                return result;
            }
        }

        /// <summary>
        /// Adds an empty element (a marker such as a "don't ask again" key).
        /// </summary>
        public void AddElement(string app, string group, string element, bool dontUseCache = false)
        {
            // With empty arrays the attribute loop in AddData sets nothing. A new element is
            // appended on every call, even when one already exists.
            AddData(app, group, element, new string[0], new string[0], dontUseCache);
        }

        /// <summary>
        /// Appends one element with the given attributes to a list.
        /// </summary>
        public void AddData(string app, string group, string element, string[] attributeNames, string[] attributeValues, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                XmlElement groupNode = GetGroup(app, group, true);
                // Always appends and never replaces. The loop stops at the shorter array: with 3
                // names and 2 values, only the first two attributes are set.
                XmlElement node = (XmlElement)groupNode.AppendChild(this.document.CreateElement(EncodeName(element)));
                for (int i = 0; i < attributeNames.Length && i < attributeValues.Length; i++)
                    node.SetAttribute(EncodeName(attributeNames[i]), attributeValues[i] ?? string.Empty);

                EndWrite(dontUseCache);
            }
        }

        /// <summary>
        /// Appends an element given as XML text to a group.
        /// </summary>
        public void AddData(string app, string group, string xml, bool dontUseCache = false)
        {
            AddDatas(app, group, new List<string> { xml }, dontUseCache);
        }

        public void AddDatas(string app, string group, List<string> xmls, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                XmlElement groupNode = GetGroup(app, group, true);
                foreach (string xml in xmls)
                {
                    // Null and empty entries are skipped. Each text is parsed in this document's
                    // context, and every node of the fragment is appended to the group.
                    if (string.IsNullOrEmpty(xml))
                        continue;

                    XmlDocumentFragment fragment = this.document.CreateDocumentFragment();
                    fragment.InnerXml = xml;
                    groupNode.AppendChild(fragment);
                }

                EndWrite(dontUseCache);
            }
        }

        /// <summary>
        /// Sets one attribute of the list element whose keyAttr equals keyValue.
        /// </summary>
        public void ModifyElement(string app, string group, string element, string keyAttr, string keyValue, string attr, string value, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                foreach (XmlElement node in FindElements(app, group, element, false))
                {
                    // Every matching element is changed, not only the first; when none matches,
                    // nothing is created.
                    if (node.GetAttribute(EncodeName(keyAttr)) == keyValue)
                        node.SetAttribute(EncodeName(attr), value ?? string.Empty);
                }

                EndWrite(dontUseCache);
            }
        }

        /// <summary>
        /// Removes the list elements whose attribute attrName equals attrValue.
        /// </summary>
        public void RemoveElement(string app, string group, string element, string attrName, string attrValue, bool dontUseCache = false)
        {
            // The single key becomes one-element arrays for the general overload.
            RemoveElement(app, group, element, new[] { attrName }, new[] { attrValue }, dontUseCache);
        }

        /// <summary>
        /// Removes the list elements whose attributes all equal the given values.
        /// </summary>
        public void RemoveElement(string app, string group, string element, string[] attributeNames, string[] attributeValues, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                // FindElements returns its own list, so removing nodes from the tree inside this
                // loop does not disturb the iteration.
                foreach (XmlElement node in FindElements(app, group, element, false))
                {
                    bool match = true;
                    // With empty arrays the loop never runs and every element of that name is
                    // removed. A missing attribute compares as "".
                    for (int i = 0; i < attributeNames.Length && i < attributeValues.Length; i++)
                    {
                        if (node.GetAttribute(EncodeName(attributeNames[i])) != attributeValues[i])
                        {
                            match = false;
                            break;
                        }
                    }

                    if (match)
                        node.ParentNode.RemoveChild(node);
                }

                EndWrite(dontUseCache);
            }
        }

        /// <summary>
        /// Removes every element of that name from the group; an empty name clears the group.
        /// </summary>
        public void Clear(string app, string group, string element, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                // allWhenEmpty is true only here, so only Clear lets an empty element name select
                // every child element of the group.
                foreach (XmlElement node in FindElements(app, group, element, true))
                    node.ParentNode.RemoveChild(node);

                EndWrite(dontUseCache);
            }
        }

        /// <summary>
        /// Appends a text entry to a group (search history and the like).
        /// </summary>
        public void AddString(string app, string group, string value, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                XmlElement groupNode = GetGroup(app, group, true);
                // Stored as inner text, so XML escapes the value, and entries keep the order in
                // which they were added.
                XmlElement node = (XmlElement)groupNode.AppendChild(this.document.CreateElement(StringElementName));
                node.InnerText = value ?? string.Empty;
                EndWrite(dontUseCache);
            }
        }

        public List<string> GetStrings(string app, string group, bool dontUseCache = false)
        {
            lock (this.syncRoot)
            {
                BeginRead(dontUseCache);
                List<string> result = new List<string>();
                // Only String elements are collected, in document order; other elements of the
                // group are skipped.
                foreach (XmlElement node in FindElements(app, group, StringElementName, false))
                    result.Add(node.InnerText);

                return result;
            }
        }

        #endregion

        #region File

        /// <summary>
        /// Writes the settings to the file. The whole file is written; app names the section the
        /// caller changed.
        /// </summary>
        public bool Save(string app)
        {
            lock (this.syncRoot)
            {
                if (this.isReadOnly)
                    return false;

                // Nothing was ever read, so nothing can have changed; the existing file is left as
                // it is.
                if (!this.isLoaded)
                    return true;

                // Inside a Lock the mutex is already held, so it is neither waited for nor
                // released here.
                bool ownsMutex = this.lockCount == 0;
                if (ownsMutex)
                {
                    try
                    {
                        this.mutex.WaitOne();
                    }
                    catch (AbandonedMutexException)
                    {
                    }
                }

                try
                {
                    // The whole document is written whether or not isDirty is set.
                    return Write();
                }
                finally
                {
                    if (ownsMutex)
                        this.mutex.ReleaseMutex();
                }
            }
        }

        private void BeginRead(bool dontUseCache)
        {
            // Reads again when nothing is loaded yet, or, outside a Lock, when the manager does
            // not cache or the caller asks to bypass the cache. For a cached manager, a call with
            // dontUseCache reloads the file and discards changes made in memory but not yet saved.
            if (!this.isLoaded || (this.lockCount == 0 && (!this.isCache || dontUseCache)))
                Load();
        }

        private void EndWrite(bool dontUseCache)
        {
            // Marked dirty even when a write follows at once; a successful Write clears the mark.
            this.isDirty = true;
            // Mirrors the reload rule in BeginRead. A cached call without dontUseCache keeps the
            // change in memory until Save; inside a Lock the change waits for Unlock.
            if (this.lockCount == 0 && (!this.isCache || dontUseCache))
                Write();
        }

        private void Load()
        {
            // Each load builds a new document and replaces the old one whole, so unsaved memory
            // changes are lost.
            XmlDocument doc = new XmlDocument();
            try
            {
                using (Stream stream = OpenRead())
                {
                    // A null stream (no file, or no assembly) leaves the document empty, and the
                    // root is added below.
                    if (stream != null)
                        doc.Load(stream);
                }
            }
            catch (XmlException)
            {
                // A damaged file starts again empty, and the next write replaces it.
                doc = new XmlDocument();
                // Only a parse failure raises HasBeenReset; an IOException also starts empty but
                // leaves the flag alone.
                HasBeenReset = true;
            }
            catch (IOException)
            {
                doc = new XmlDocument();
            }

            // GetGroup relies on DocumentElement being present, so an empty or failed load still
            // gets a root.
            if (doc.DocumentElement == null)
                doc.AppendChild(doc.CreateElement(RootName));

            this.document = doc;
            this.isLoaded = true;
            this.isDirty = false;
        }

        private Stream OpenRead()
        {
            if (this.resourceName != null)
            {
                // Without an engine, a PathManager or the assembly file, the resource settings
                // load as empty.
                if (this.engine == null || this.engine.PathManager == null || !File.Exists(this.engine.PathManager.CommonUxXmlAssemblyPath))
                    return null;

                // The assembly is located and its resource stream opened again on every Load.
                Assembly assembly = Assembly.LoadFrom(this.engine.PathManager.CommonUxXmlAssemblyPath);
                return assembly.GetManifestResourceStream(this.resourceName);
            }

            if (string.IsNullOrEmpty(this.filePath) || !File.Exists(this.filePath))
                return null;

            // FileShare.ReadWrite lets this read proceed while another process has the file open
            // for writing.
            return new FileStream(this.filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        private bool Write()
        {
            if (this.isReadOnly || this.document == null || string.IsNullOrEmpty(this.filePath))
                return false;

            try
            {
                string folder = Path.GetDirectoryName(this.filePath);
                // A missing folder is created, so the first save under a fresh profile path
                // succeeds.
                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
                // XmlWriter.Create on a path replaces the whole file with the indented document.
                using (XmlWriter writer = XmlWriter.Create(this.filePath, settings))
                    this.document.Save(writer);

                // isDirty is cleared only on success; after an IO or access failure it stays set
                // and false is returned.
                this.isDirty = false;
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        #endregion

        #region Tree

        private XmlElement GetGroup(string app, string group, bool create)
        {
            // When create is false, a missing app or group gives null, which FindElements treats
            // as an empty list.
            XmlElement appNode = FindChild(this.document.DocumentElement, app);
            if (appNode == null)
            {
                if (!create)
                    return null;

                appNode = (XmlElement)this.document.DocumentElement.AppendChild(this.document.CreateElement(EncodeName(app)));
            }

            XmlElement groupNode = FindChild(appNode, group);
            if (groupNode == null && create)
                groupNode = (XmlElement)appNode.AppendChild(this.document.CreateElement(EncodeName(group)));

            return groupNode;
        }

        private List<XmlElement> FindElements(string app, string group, string element, bool allWhenEmpty)
        {
            List<XmlElement> result = new List<XmlElement>();
            XmlElement groupNode = GetGroup(app, group, false);
            if (groupNode == null)
                return result;

            // An empty element name becomes null, which matches an element only when allWhenEmpty
            // is set.
            string name = string.IsNullOrEmpty(element) ? null : EncodeName(element);
            foreach (XmlNode child in groupNode.ChildNodes)
            {
                XmlElement childElement = child as XmlElement;
                if (childElement == null)
                    continue;

                // Element names are never null, so without allWhenEmpty an empty name matches
                // nothing.
                if ((name == null && allWhenEmpty) || childElement.Name == name)
                    result.Add(childElement);
            }

            return result;
        }

        private static XmlElement FindChild(XmlElement parent, string name)
        {
            if (parent == null || string.IsNullOrEmpty(name))
                return null;

            // Compares encoded names so that lookups match what was written: "Recent File" is
            // stored and searched as "Recent_x0020_File".
            string encoded = EncodeName(name);
            foreach (XmlNode child in parent.ChildNodes)
            {
                if (child is XmlElement && child.Name == encoded)
                    return (XmlElement)child;
            }

            return null;
        }

        private static string GetAttribute(XmlElement node, string attr)
        {
            if (node == null)
                return null;

            // The attribute indexer gives null for a missing attribute, so GetValue returns null,
            // unlike the "" of XmlElement.GetAttribute.
            XmlAttribute attribute = node.Attributes[EncodeName(attr)];
            return attribute != null ? attribute.Value : null;
        }

        private static string EncodeName(string name)
        {
            return XmlConvert.EncodeLocalName(name ?? string.Empty);
        }

        private static string GetMutexName(string path)
        {
            // Case-folded so that paths differing only in case share one mutex. Separators and
            // spaces become underscores because a backslash in a mutex name is read as a namespace
            // prefix: "C:\Data\opt.xml" gives "TalretecIni_c__data_opt.xml".
            string name = (path ?? string.Empty).ToLowerInvariant();
            foreach (char c in new[] { '\\', '/', ':', ' ' })
                name = name.Replace(c, '_');

            return "TalretecIni_" + name;
        }

        #endregion

        /// <summary>
        /// Disposing neither writes nor releases a held lock; call Save first, because a cached
        /// manager's unsaved changes are dropped. A second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.disposed)
                return;

            if (this.mutex != null)
            {
                this.mutex.Dispose();
                this.mutex = null;
            }

            this.document = null;
            this.disposed = true;
        }
    }
}
