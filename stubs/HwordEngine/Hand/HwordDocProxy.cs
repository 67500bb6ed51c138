// Stand-in for the engine's document: path, title, modified and read-only state and its protection (applied, with its password) kept in memory; a save as text writes its paragraphs, as a document or template an Open XML package of them, as another type (a web page, a PDF too) the bytes of the file it was opened or made from (an empty file for a blank document); the document model itself is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace HwordAppModule
{
    public partial class HwordDocProxy
    {
        private static int untitledCount;
        private string filePath;
        /// <summary>
        /// The template a new untitled document was made from; its content is the document's.
        /// </summary>
        private string templatePath;
        /// <summary>
        /// Saves that write a copy and leave the document where it was: a block (0x0001), the
        /// HWP conversion's temporary file (0x0004), a temporary file (0x0020), a picture (0x1000).
        /// </summary>
        private const uint CopyOnlySaves = 0x1025;
        private string title;
        private bool modified;
        private HwordMarkerProxy marker;

        public HwordDocProxy(string path)
        {
            filePath = path ?? string.Empty;
            title = string.IsNullOrEmpty(filePath) ? "Document" + Interlocked.Increment(ref untitledCount) : Path.GetFileNameWithoutExtension(filePath);
        }

        internal static HwordDocProxy FromTemplate(string path)
        {
            HwordDocProxy doc = new HwordDocProxy(string.Empty);
            doc.templatePath = path;
            return doc;
        }

        public string GetFilePath()
        {
            return filePath;
        }

        public void SetFilePath(string path)
        {
            filePath = path ?? string.Empty;
        }

        /// <summary>
        /// Writes the document to path: as text (TXT) the document's paragraphs, a line each; as a
        /// document or template (DOCX, HWDT) an Open XML package of them (WritePackage); as any
        /// other type, which the stand-in can't make, the file the document was opened or made from
        /// is copied there, a document that never had a file is written empty. Unless the save
        /// only writes a copy, path becomes the document's own and the title follows it. False when the file cannot be written.
        /// </summary>
        public bool Save(string path, string fileType, uint saveAttr)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            string source = filePath.Length != 0 ? filePath : templatePath;
            try
            {
                if (fileType == "TXT")
                {
                    File.WriteAllLines(path, GetParagraphs());
                }
                else if (fileType == "DOCX" || fileType == "HWDT")
                {
                    WritePackage(path, source);
                }
                else if (!string.IsNullOrEmpty(source) && File.Exists(source))
                {
                    CopyFile(source, path);
                }
                else
                {
                    File.WriteAllBytes(path, new byte[0]);
                }
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
            catch (FileFormatException)
            {
                return false;
            }
            if ((saveAttr & CopyOnlySaves) == 0)
            {
                filePath = path;
                title = Path.GetFileNameWithoutExtension(path);
                modified = false;
            }
            return true;
        }

        /// <summary>
        /// Writes the document's paragraphs, a run each, as the body of the main part of an Open
        /// XML package at path: the package the document was opened or made from is copied there
        /// first (its other parts and its page setup stay), a text or blank document gets a new one.
        /// </summary>
        private void WritePackage(string path, string source)
        {
            IList<string> text = GetParagraphs();
            if (string.IsNullOrEmpty(source) || !File.Exists(source) || IsText(source))
            {
                File.Delete(path);
            }
            else
            {
                CopyFile(source, path);
            }
            using (Package package = Package.Open(path, FileMode.OpenOrCreate))
            {
                Uri uri = new Uri("/word/document.xml", UriKind.Relative);
                if (!package.PartExists(uri))
                {
                    package.CreatePart(uri, "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml");
                    package.CreateRelationship(uri, TargetMode.Internal, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument");
                }
                PackagePart part = package.GetPart(uri);
                XDocument main = new XDocument(new XElement(WordML + "document", new XAttribute(XNamespace.Xmlns + "w", WordML.NamespaceName), new XElement(WordML + "body")));
                using (Stream stream = part.GetStream())
                {
                    if (stream.Length != 0)
                    {
                        main = XDocument.Load(stream);
                    }
                }
                XElement body = main.Root.Element(WordML + "body");
                body.Elements().Where(e => e.Name != WordML + "sectPr").Remove();
                body.AddFirst(text.Select(p => new XElement(WordML + "p", new XElement(WordML + "r", new XElement(WordML + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), p)))));
                using (Stream stream = part.GetStream(FileMode.Create, FileAccess.Write))
                {
                    main.Save(stream);
                }
            }
        }

        /// <summary>
        /// Copies the file the document was opened or made from to path, unless it is that file.
        /// </summary>
        private static void CopyFile(string source, string path)
        {
            if (!string.Equals(Path.GetFullPath(source), Path.GetFullPath(path), StringComparison.OrdinalIgnoreCase))
            {
                File.Copy(source, path, true);
            }
        }

        /// <summary>
        /// Saves the document as a web page, written as Save writes it (no HTML is made); the page
        /// becomes the document's file.
        /// </summary>
        public bool SaveHtml(string path, int p1, int p2, bool isPerPage)
        {
            return Save(path, "HTML", 0);
        }

        /// <summary>
        /// Exports the document as a PDF, written as Save writes it (no PDF is made); the document
        /// keeps its own file and title.
        /// </summary>
        public bool SaveAsPdf(string path)
        {
            return Save(path, "PDF", CopyOnlySaves);
        }

        /// <summary>
        /// The file on this machine that the document was opened from or saved to; empty for a new
        /// document.
        /// </summary>
        public string GetLocalFilePath()
        {
            return filePath;
        }

        public string GetTitle()
        {
            return title;
        }

        public bool IsModified()
        {
            return modified;
        }

        public void SetModified(bool value)
        {
            modified = value;
        }

        public bool GetReadOnlyMode()
        {
            return filePath.Length != 0 && File.Exists(filePath) && (File.GetAttributes(filePath) & FileAttributes.ReadOnly) != 0;
        }

        /// <summary>
        /// DRM rights bits of the document; a document without DRM grants all (edit is bit 2).
        /// </summary>
        public int GetDRMAuthority()
        {
            return 0xFF;
        }

        public HwordMarkerProxy GetMarker()
        {
            if (marker == null)
            {
                marker = new HwordMarkerProxy { Document = this };
            }
            return marker;
        }

        public HwordViewProxy CreateView(IHwordAppViewSiteProxy site)
        {
            return new HwordViewProxy();
        }

        public bool Close()
        {
            marker = null;
            return true;
        }

        public void Print(string printerName, bool isDefaultSetting)
        {
        }

        public void ConvertBetweenFileAndJson(string path)
        {
        }
    }

    public partial class HwordMarkerProxy
    {
        private HwordStatusManagerProxy statusManager;
        private readonly TalretecParameterSetModule.TalretecParameterSet documentProtection = new TalretecParameterSetModule.TalretecParameterSet();

        /// <summary>
        /// The document's protection: whether it is applied and the password it was applied with
        /// (kept as given under the hash item: no hash is computed).
        /// </summary>
        public TalretecParameterSetModule.TalretecParameterSet GetDocumentProtection()
        {
            return documentProtection;
        }

        public void SetDocumentProtection(string password, string algorithmName, bool passwordInHash, bool apply)
        {
            documentProtection.SetInt(ProtectionParamID.PPID_BAPPLYDOCUMENTPROTECTION, apply ? 1 : 0);
            documentProtection.SetString(ProtectionParamID.PPID_STRPASSWORDHASH, password ?? string.Empty);
        }

        /// <summary>
        /// Lifts the protection when the password is the one it was applied with.
        /// </summary>
        public bool RelieveDocumentProtection(string password)
        {
            if (documentProtection.GetString(ProtectionParamID.PPID_STRPASSWORDHASH) != (password ?? string.Empty))
            {
                return false;
            }
            documentProtection.SetInt(ProtectionParamID.PPID_BAPPLYDOCUMENTPROTECTION, 0);
            return true;
        }

        /// <summary>
        /// The form field type at the selection (0 check box, 1 drop-down list, 2 text, as the
        /// Form Fields items tell them apart): the stand-in's documents hold no form fields, so none.
        /// </summary>
        public object GetFFDataType()
        {
            return -1;
        }

        /// <summary>
        /// The document's status (protection, document properties): one for the marker, so what
        /// is set on it stays.
        /// </summary>
        public HwordStatusManagerProxy GetStatusManagerProxy()
        {
            if (statusManager == null)
            {
                statusManager = new HwordStatusManagerProxy();
            }
            return statusManager;
        }
    }

    public partial class HwordDocPropertiesSetHandlerProxy
    {
        /// <summary>
        /// Whether text is hyphenated automatically (ParameterItemType.PI_DO_AUTO_HYPHENATION).
        /// </summary>
        internal const int AutoHyphenation = 0;

        private readonly TalretecParameterSetModule.TalretecParameterSet properties = new TalretecParameterSetModule.TalretecParameterSet();

        /// <summary>
        /// The document's properties: a new document's set is empty (no automatic hyphenation, no
        /// compatibility mode); the hyphenation actions set automatic hyphenation.
        /// </summary>
        public TalretecParameterSetModule.TalretecParameterSet GetDocPropertiesSet()
        {
            return properties;
        }
    }

    public partial class HwordStatusManagerProxy
    {
        private HwordDocPropertiesSetHandlerProxy docPropertiesSetHandler;

        public HwordDocPropertiesSetHandlerProxy GetDocPropertiesSetHandlerProxy()
        {
            if (docPropertiesSetHandler == null)
            {
                docPropertiesSetHandler = new HwordDocPropertiesSetHandlerProxy();
            }
            return docPropertiesSetHandler;
        }
    }

    public partial class HwordViewProxy
    {
        public bool HasFocus { get; private set; }

        public void SetFocus()
        {
            HasFocus = true;
        }

        public void OnSkinChange()
        {
        }
    }
}

namespace HwordAppModule
{
    /// <summary>
    /// What the engine's view calls back on the program's view (Hword.HwordAppView).
    /// </summary>
    public partial interface IHwordAppViewSiteProxy
    {
        HwordViewProxy GetViewProxy();
        HwordMarkerProxy GetMarkerProxy();
        void FocusViewHost();
    }
}
