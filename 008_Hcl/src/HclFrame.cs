using System;
using Talretec.Controls.Views;
using Hcl.Define;
using HclAppModule;

namespace Hcl
{
    /// <summary>
    /// One spreadsheet window: the framework's frame window, built from the program's frame
    /// description (UxXml\Drameza2016\HCell\HCell_frame.xml), and the engine's frame that holds
    /// the workbook it shows.
    /// </summary>
    public sealed class HclFrame : IHclFrameSiteCli
    {
        private bool activateOnShow = false;

        public HclFrame()
        {
            FrameProxy = HclApp.Instance.AppProxy.CreateNewFrame();
            FrameProxy.SetFrameSite(this);

            FrameWindow = HclApp.FrameManager.CreateFrame(new FrameEventHandler(FrameWindow_Closed));
            FrameWindow.AppTitle = HclApp.StringManager.GetString("IDS_AppTitle", false);
            FrameWindow.WindowMessageProc += FrameWindow_WindowMessageProc;
            FrameWindow.Loaded += FrameWindow_Loaded;
        }

        public FrameWindow FrameWindow { get; private set; }

        public HclFrameProxy FrameProxy { get; private set; }

        public string GetDocumentPath()
        {
            return FrameProxy.GetDocumentPath();
        }

        /// <summary>
        /// A new workbook in this frame; 0 when it was made. A workbook asked for by a second start
        /// of the program brings the window to the front when it is shown.
        /// </summary>
        public int NewDocument(bool isOpenFromOtherInstance)
        {
            activateOnShow = isOpenFromOtherInstance;
            return FrameProxy.NewDocument();
        }

        /// <summary>
        /// Opens the workbook at filePath in this frame (as a new workbook when it is a template);
        /// 0 when it was opened.
        /// </summary>
        public int OpenDocument(string filePath, bool asTemplate)
        {
            return FrameProxy.OpenDocument(filePath, asTemplate);
        }

        public void ShowFrame(bool isShow)
        {
            if (isShow == false)
            {
                FrameWindow.Hide();
                return;
            }

            FrameWindow.Show();
            if (activateOnShow)
                FrameWindow.Activate();
        }

        public bool IsWindowVisible()
        {
            return FrameWindow != null && FrameWindow.IsVisible();
        }

        public void OnIdle()
        {
            FrameProxy.OnIdle();
        }

        /// <summary>
        /// Closes the window; the workbook is dropped as the option says. The frame leaves the
        /// program when the window has closed (FrameWindow_Closed).
        /// </summary>
        public void CloseFrame(HclDef.FrameSaveOption saveOption)
        {
            FrameWindow.Close();
        }

        void IHclFrameSiteCli.CloseFrameWindow()
        {
            CloseFrame(HclDef.FrameSaveOption.NoSave);
        }

        /// <summary>
        /// The first start holds the frame mutex until its first window has loaded
        /// (HclAppMain.Main); a second start waits on it before it hands its command line over.
        /// </summary>
        private void FrameWindow_Loaded(object sender, EventArgs e)
        {
            FrameWindow.Loaded -= FrameWindow_Loaded;
            if (HclAppMain.FrameMutex != null)
            {
                HclAppMain.FrameMutex.ReleaseMutex();
                HclAppMain.FrameMutex.Dispose();
                HclAppMain.FrameMutex = null;
            }
        }

        private void FrameWindow_Closed(object sender, EventArgs e)
        {
            FrameWindow.WindowMessageProc -= FrameWindow_WindowMessageProc;
            HclApp.Instance.RemoveFrame(this);
            FrameProxy.Destroy();
        }

        /// <summary>
        /// A second start of the program posts UM_FILE_OPEN to this frame instead of opening its
        /// own window (HclAppMain.Run); the lParam is the key under which it left its command line.
        /// </summary>
        private void FrameWindow_WindowMessageProc(object sender, WindowMessageEventArgs e)
        {
            if (e.Msg != unchecked((int)HclAppMain.UM_FILE_OPEN))
                return;

            HclAppMain appMain = HclApp.Instance.AppMain;
            if (appMain == null)
                return;

            appMain.OpenFromOtherInstance(e.IParam.ToInt64());
            e.Handled = true;
        }
    }
}
