/*
 * Downloads content within a panel. A finished HWORD_FORM download flags CommonNewDocument for
 * update, and a downloaded template is opened in a new frame after the active frame's launcher is
 * closed.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Office.Dlg;
using HwordAppModule;

namespace Hword.Dlg
{
    public class HwordContentsDownloadPanel : ContentsDownloadPanel
    {
        public HwordContentsDownloadPanel(Engine engine) : base(engine)
        {
        }

        protected override void OninitPanel()
        {
            base.OninitPanel();
            // InitCaterotyUrl runs both after panel init and before the base OnLoaded, so the
            // category URL is set again each time the panel loads.
            InitCaterotyUrl();
        }

        protected override void OnLoaded()
        {
            InitCaterotyUrl();
            base.OnLoaded();
        }

        public override void OnDownloadComplete(IList<DownloadInfo> items)
        {
            base.OnDownloadComplete(items);
            // Only the first downloaded item's category is checked.
            string category = items[0].category;
            if (category == "HWORD_FORM")
            {
                CommonNewDocument.NeedUpdate = true;
            }
        }

        public override void OpenTemplate(string savePath)
        {
            // With no active frame the template is not opened and the launcher stays open.
            HwordFrame pFrame = HwordFrameManager.Instance.ActiveFrame;
            if (pFrame == null)
            {
                return;
            }

            if (pFrame.FrameWindow != null)
            {
                // The launcher is closed even when savePath is empty, so nothing is opened
                // afterwards.
                pFrame.FrameWindow.Launcher.Close();
            }

            if (!string.IsNullOrEmpty(savePath))
            {
                HwordDefine.OpenAttr attr = HwordDefine.OpenAttr.TEMPLATEFILE_OPEN;
                // Opened with the template attribute in a new frame.
                pFrame.OpenDocument(savePath, HwordDefine.OpenType.OPEN_NEWFRAME, attr, false);
            }
        }
    }
}
