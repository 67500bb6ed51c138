using Talretec.Controls.Native;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The launcher's "new document" panel: the program fills the document list (templates,
    /// themes) and opens the chosen one; the panel's open button picks a file from disk and hands
    /// it to OnOk_Open. NeedUpdate tells every panel to refill its list when it is shown next,
    /// e.g. after templates were downloaded.
    /// </summary>
    public class CommonNewDocument : LauncherPanel
    {
        /// <summary>
        /// Set when the documents the panels list have changed since they were filled.
        /// </summary>
        public static bool NeedUpdate { get; set; }

        /// <summary>
        /// The list of new documents in the panel layout (IDC_DocList).
        /// </summary>
        protected List docList;

        public CommonNewDocument(Talretec.Controls.Engine engine, string fileName)
            : base(engine, fileName)
        {
        }

        protected override void OninitPanel()
        {
            base.OninitPanel();

            docList = Find("IDC_DocList", true) as List;
            Button openButton = Find("IDC_OpenFile", true) as Button;
            if (openButton != null)
            {
                openButton.Commanding += (sender, e) => OpenFile();
            }
        }

        /// <summary>
        /// Opens the chosen file; the program does the opening.
        /// </summary>
        protected virtual void OnOk_Open(string filePath)
        {
        }

        private void OpenFile()
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.CheckFileExists = true;
            if (dialog.ShowDialog() == true && !string.IsNullOrEmpty(dialog.FileName))
            {
                OnOk_Open(dialog.FileName);
            }
        }
    }
}
