// Stand-in for the spreadsheet engine's managed face (HclAppModule): the engine's frame, holding the one workbook its window shows (in memory).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;

namespace HclAppModule
{
    public sealed class HclFrameProxy
    {
        /// <summary>OpenDocument and NewDocument: the workbook is open.</summary>
        public const int Succeeded = 0;
        /// <summary>OpenDocument: no file at the path.</summary>
        public const int FileNotFound = 2;
        /// <summary>NewDocument, OpenDocument: the frame already holds a workbook or was destroyed.</summary>
        public const int InvalidFrame = 3;
        /// <summary>OpenDocument: the file may not be read, or is an Office Open XML workbook by its extension that is no package or holds no workbook.</summary>
        public const int ReadFailed = 4;

        /// <summary>The extensions of Office Open XML workbooks and templates.</summary>
        private static readonly string[] OpenXmlExtensions = { ".xlsx", ".xlsm", ".xltx", ".xltm" };

        private readonly HclAppProxy app;
        private readonly HclMarker marker = new HclMarker();
        private IHclFrameSiteCli site;
        private string documentPath;
        private bool destroyed;

        internal HclFrameProxy(HclAppProxy app)
        {
            this.app = app;
            Sheets = new List<string>();
        }

        /// <summary>0 until the frame holds a workbook.</summary>
        internal uint BookId { get; private set; }

        internal string BookName { get; private set; }

        internal List<string> Sheets { get; private set; }

        public void SetFrameSite(IHclFrameSiteCli site)
        {
            this.site = site;
        }

        public HclMarker GetMarker()
        {
            return marker;
        }

        /// <summary>The file the workbook was opened from; null for a new or template-based workbook.</summary>
        public string GetDocumentPath()
        {
            return documentPath;
        }

        /// <summary>A new workbook "Book{n}" with one sheet.</summary>
        public int NewDocument()
        {
            if (destroyed || BookId != 0)
                return InvalidFrame;
            BookId = app.NextBookId();
            BookName = "Book" + BookId;
            Sheets.Add("Sheet1");
            return Succeeded;
        }

        /// <summary>
        /// Opens the workbook at path; as a template it becomes a new, untitled workbook with the
        /// template's sheets. The sheets of an Office Open XML workbook are read from the file;
        /// any other file shows as one sheet. A file that may not be read, and an Office Open XML
        /// workbook by its extension that is no package or holds no workbook, are not opened.
        /// </summary>
        public int OpenDocument(string path, bool asTemplate)
        {
            if (destroyed || BookId != 0)
                return InvalidFrame;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return FileNotFound;

            List<string> sheets;
            try
            {
                sheets = ReadSheetNames(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return ReadFailed;
            }
            if (sheets == null && Array.IndexOf(OpenXmlExtensions, Path.GetExtension(path).ToLowerInvariant()) >= 0)
                return ReadFailed;
            BookId = app.NextBookId();
            if (asTemplate)
            {
                BookName = "Book" + BookId;
            }
            else
            {
                BookName = Path.GetFileName(path);
                documentPath = path;
            }
            Sheets.AddRange(sheets != null && sheets.Count > 0 ? sheets : new List<string> { "Sheet1" });
            return Succeeded;
        }

        /// <summary>
        /// The sheet names of the workbook part of the package at path; null when the file is no
        /// package, holds no workbook part or that part is no XML.
        /// </summary>
        private static List<string> ReadSheetNames(string path)
        {
            List<string> sheets = new List<string>();
            try
            {
                using (ZipArchive zip = new ZipArchive(File.OpenRead(path), ZipArchiveMode.Read))
                {
                    ZipArchiveEntry entry = zip.GetEntry("xl/workbook.xml");
                    if (entry == null)
                        return null;
                    using (Stream stream = entry.Open())
                    {
                        foreach (XElement sheet in XDocument.Load(stream).Descendants())
                        {
                            if (sheet.Name.LocalName == "sheet" && sheet.Attribute("name") != null)
                                sheets.Add(sheet.Attribute("name").Value);
                        }
                    }
                }
            }
            catch (InvalidDataException)
            {
                // Not a zip package: a workbook format whose sheets the stand-in cannot read.
                return null;
            }
            catch (System.Xml.XmlException)
            {
                return null;
            }
            return sheets;
        }

        /// <summary>Background work between messages; the stand-in has none.</summary>
        public void OnIdle()
        {
        }

        /// <summary>
        /// Printing needs the engine's renderer, which the stand-in does not have: nothing is
        /// printed and false is returned.
        /// </summary>
        public bool PrintDocument(string printerName, string printerDriver, string printerPort)
        {
            return false;
        }

        internal void CloseWindow()
        {
            if (site != null)
                site.CloseFrameWindow();
            else
                Destroy();
        }

        /// <summary>The window is gone: the workbook closes and the engine forgets the frame.</summary>
        public void Destroy()
        {
            destroyed = true;
            site = null;
            app.RemoveFrame(this);
        }
    }
}
