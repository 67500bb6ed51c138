using System.Collections.Generic;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Dialog showing the asset store page SpecificUrl in its web browser widget; the program
    /// reacts to finished downloads in OnDownloadComplete.
    /// </summary>
    public class ContentsDownloadDlg : ParameterSetDlg
    {
        public string SpecificUrl { get; set; }

        public ContentsDownloadDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_contents_download_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            ContentsDownloadPanel.Navigate(Find("IDC_ContentsBrowser", true) as WebBrowserCtrl, SpecificUrl);
        }

        public virtual void OnDownloadComplete(IList<DownloadInfo> items)
        {
        }
    }
}
