using HclAppModule;
using Hcl.Define;

namespace Hcl
{
    /// <summary>
    /// Opens, creates and prints the spreadsheet's workbooks for the shell commands
    /// (HclApp.ProcessShellCommand), each in a frame of its own.
    /// </summary>
    public sealed class HclFileManager
    {
        private static HclFileManager s_Instance = null;

        public static HclFileManager Instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = new HclFileManager();
                return s_Instance;
            }
        }

        private HclFileManager()
        {
        }

        /// <summary>
        /// Opens each file in a frame of its own; one that is open already only comes to the front,
        /// and one that cannot be opened is reported and skipped. False only without an engine.
        /// </summary>
        public bool OpenDocumentByShell(string[] filePaths)
        {
            return OpenDocuments(filePaths, false);
        }

        /// <summary>
        /// Opens each template as a new, untitled workbook, as OpenDocumentByShell does.
        /// </summary>
        public bool OpenDocumentByShellForTemplete(string[] filePaths)
        {
            return OpenDocuments(filePaths, true);
        }

        private bool OpenDocuments(string[] filePaths, bool asTemplate)
        {
            if (HclApp.Instance.AppProxy == null)
                return false;

            foreach (string filePath in filePaths)
            {
                if (OpenDocument(null, filePath, asTemplate) == false)
                    HclApp.Framework.WarningMessageUsingKey("IDS_FileReadError");
            }
            return true;
        }

        /// <summary>
        /// Opens the file in the given frame, or in a new one when frame is null; a file that is
        /// open already (not as a template) only brings its frame to the front. The window is shown
        /// once the workbook is open; a new frame whose file cannot be opened is closed again.
        /// </summary>
        public bool OpenDocument(HclFrame frame, string filePath, bool asTemplate)
        {
            if (asTemplate == false)
            {
                HclFrame openFrame = HclApp.Instance.GetFrame(filePath);
                if (openFrame != null)
                {
                    openFrame.FrameWindow.Activate();
                    return true;
                }
            }

            bool isNewFrame = frame == null;
            if (isNewFrame)
            {
                frame = HclApp.Instance.CreateFrame();
                if (frame == null)
                    return false;
            }

            if (frame.OpenDocument(filePath, asTemplate) != HclFrameProxy.Succeeded)
            {
                if (isNewFrame)
                    frame.CloseFrame(HclDef.FrameSaveOption.NoSave);
                return false;
            }

            frame.ShowFrame(true);
            return true;
        }

        /// <summary>
        /// A new workbook in the frame made last (HclApp.CreateFrame); the window is shown unless
        /// the program runs for automation. A frame whose workbook cannot be made is closed again.
        /// </summary>
        public bool NewDocument(HclDef.FrameMode frameMode, bool isOpenFromOtherInstance)
        {
            int count = HclApp.Instance.GetFrameCount();
            if (count == 0)
                return false;

            HclFrame frame = HclApp.Instance.GetAt(count - 1);
            if (frame.NewDocument(isOpenFromOtherInstance) != HclFrameProxy.Succeeded)
            {
                frame.CloseFrame(HclDef.FrameSaveOption.NoSave);
                return false;
            }

            if (frameMode != HclDef.FrameMode.Automated)
                frame.ShowFrame(true);
            return true;
        }

        /// <summary>
        /// Prints the file from a hidden frame to the given printer (the default printer when
        /// printerName is null); the caller closes the frames afterwards.
        /// </summary>
        public bool PrintDocFromShell(string filePath, string printerName, string printerDriver, string printerPort)
        {
            HclFrame frame = HclApp.Instance.CreateFrame();
            if (frame == null)
                return false;

            if (frame.OpenDocument(filePath, false) != HclFrameProxy.Succeeded)
                return false;

            return frame.FrameProxy.PrintDocument(printerName, printerDriver, printerPort);
        }

        /// <summary>
        /// Reopens the backups the engine kept of workbooks that were not saved when the program
        /// last ended; an embedded start recovers none.
        /// </summary>
        public void LoadAutoSaveFiles(bool isEmbedded)
        {
            if (isEmbedded)
                return;

            foreach (string filePath in HclApp.Instance.AppProxy.GetAutoSaveFiles())
                OpenDocument(null, filePath, false);
        }
    }
}
