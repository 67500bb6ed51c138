// Stand-in for the spreadsheet engine's managed face (HclAppModule): the engine's application object; its frames and their workbooks are kept in memory.
using System;
using System.Collections.Generic;
using TalretecOfficeModule;

namespace HclAppModule
{
    public sealed class HclAppProxy : IDisposable
    {
        private readonly List<HclFrameProxy> frames = new List<HclFrameProxy>();
        private IOfficeFrameworkSiteCli framework;
        private IHclAppSiteCli site;
        private IHclSmartTagSiteCli smartTag;
        private string caption = string.Empty;
        private uint lastBookId;
        private bool disposed;

        /// <summary>
        /// Creates the native instance on the program's framework; the resource sites are the
        /// renderer's, which the stand-in does not have.
        /// </summary>
        public void CreateInstance(IOfficeFrameworkSiteCli framework, IShapeEngineResSiteCli shapeEngineResSite, IUIEngineResSiteCli uiEngineResSite,
            IEditorResSiteCli editorResSite, ITableResSiteCli tableResSite, IChartResSiteCli chartResSite, IDiagramEngineResSiteCli diagramEngineResSite)
        {
            this.framework = framework;
        }

        public bool IsValidNativeInstance()
        {
            return framework != null && !disposed;
        }

        public void SetSite(IHclAppSiteCli site)
        {
            this.site = site;
        }

        public void InitInstance(bool embedded, int automationMode)
        {
            IsEmbedded = embedded;
            AutomationMode = automationMode;
        }

        /// <summary>
        /// Finishes the start on the program's site: the engine takes the program's smart tag.
        /// </summary>
        public bool PostInitInstance()
        {
            if (IsValidNativeInstance() == false || site == null)
                return false;
            smartTag = site.CreateSmartTag();
            return true;
        }

        public bool IsEmbedded { get; private set; }

        public int AutomationMode { get; private set; }

        /// <summary>Whether the program is registered as the automation server (/regserver, /unregserver).</summary>
        public bool IsServerRegistered { get; private set; }

        public void RegisterServer(bool register)
        {
            IsServerRegistered = register;
        }

        /// <summary>
        /// The backups of workbooks left unsaved when the program last ended; the stand-in writes
        /// no backups, so there are none.
        /// </summary>
        public string[] GetAutoSaveFiles()
        {
            return new string[0];
        }

        /// <summary>The engine's work after the first frame shows; the stand-in has none.</summary>
        public void DelayInitialize()
        {
        }

        /// <summary>Background work between messages; the stand-in has none.</summary>
        public void OnIdle(int idleCount)
        {
        }

        /// <summary>Frees the engine's caches; the stand-in keeps none.</summary>
        public void ClearMemory()
        {
        }

        /// <summary>No document-rights module is installed here.</summary>
        public void RegisterDRMModule()
        {
        }

        /// <summary>The automation class objects; there is no COM server in the stand-in.</summary>
        public void RegisterClassObjects()
        {
        }

        /// <summary>The embedded document object; there is no OLE server in the stand-in.</summary>
        public void RegisterDocObject()
        {
        }

        public string GetCaption()
        {
            return caption;
        }

        public void SetCaption(string value)
        {
            caption = value ?? string.Empty;
        }

        /// <summary>The stand-in has no cell-range picker, so none is ever running.</summary>
        public bool IsRangePickerRunning()
        {
            return false;
        }

        /// <summary>
        /// The path of a document given as a web (VFS) address: its local working copy, or with
        /// toLocalPath false the address with its escapes decoded.
        /// </summary>
        public string DecodeVfsPath(string vfsPath, bool toLocalPath)
        {
            if (string.IsNullOrEmpty(vfsPath))
                return vfsPath;
            return toLocalPath ? VfsConnecterProxy.GetTempFilePath(vfsPath) : Uri.UnescapeDataString(vfsPath);
        }

        /// <summary>Automation may not make windows once the instance is gone.</summary>
        public bool CanCreateNewFrame()
        {
            return IsValidNativeInstance();
        }

        public HclFrameProxy CreateNewFrame()
        {
            HclFrameProxy frame = new HclFrameProxy(this);
            frames.Add(frame);
            return frame;
        }

        internal uint NextBookId()
        {
            return ++lastBookId;
        }

        internal void RemoveFrame(HclFrameProxy frame)
        {
            frames.Remove(frame);
        }

        /// <summary>
        /// Closes every frame's window through its site; true when none is left.
        /// </summary>
        public bool CloseAllFrames()
        {
            foreach (HclFrameProxy frame in frames.ToArray())
            {
                frame.CloseWindow();
            }
            return frames.Count == 0;
        }

        /// <summary>
        /// Fills the open workbooks, in the order their windows were made, as (name, book id);
        /// returns their count.
        /// </summary>
        public int GetBookList(List<KeyValuePair<string, uint>> books)
        {
            List<HclFrameProxy> open = GetBookFrames();
            foreach (HclFrameProxy frame in open)
            {
                books.Add(new KeyValuePair<string, uint>(frame.BookName, frame.BookId));
            }
            return open.Count;
        }

        /// <summary>
        /// Fills the sheet names of the workbook at bookIdx (as GetBookList orders them); returns
        /// their count, or -1 for an index with no workbook.
        /// </summary>
        public int GetSheetList(int bookIdx, List<string> sheets)
        {
            HclFrameProxy frame = GetBookFrame(bookIdx);
            if (frame == null)
                return -1;
            sheets.AddRange(frame.Sheets);
            return frame.Sheets.Count;
        }

        /// <summary>
        /// The index of the named sheet (case ignored) in the workbook at bookIdx, or -1.
        /// </summary>
        public int GetSheetIndex(int bookIdx, string sheetName)
        {
            HclFrameProxy frame = GetBookFrame(bookIdx);
            if (frame == null || sheetName == null)
                return -1;
            return frame.Sheets.FindIndex(name => string.Equals(name, sheetName, StringComparison.OrdinalIgnoreCase));
        }

        private List<HclFrameProxy> GetBookFrames()
        {
            return frames.FindAll(frame => frame.BookId != 0);
        }

        private HclFrameProxy GetBookFrame(int bookIdx)
        {
            List<HclFrameProxy> open = GetBookFrames();
            return bookIdx >= 0 && bookIdx < open.Count ? open[bookIdx] : null;
        }

        public void Dispose()
        {
            frames.Clear();
            site = null;
            smartTag = null;
            framework = null;
            disposed = true;
        }
    }
}
