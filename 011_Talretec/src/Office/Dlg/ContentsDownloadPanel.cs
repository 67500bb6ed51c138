using System;
using System.Collections.Generic;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The launcher's asset store panel: shows the store page SpecificUrl (by default the
    /// templates of the program) in its web browser widget. Downloaded templates are opened with
    /// OpenTemplate; the program reacts to finished downloads in OnDownloadComplete.
    /// </summary>
    public class ContentsDownloadPanel : LauncherPanel
    {
        public string SpecificUrl { get; set; }

        public ContentsDownloadPanel(Talretec.Controls.Engine engine)
            : base(engine, "common_contents_download_panel.xml")
        {
        }

        /// <summary>
        /// Points the panel at the store's template categories unless a page was set already.
        /// </summary>
        protected void InitCaterotyUrl()
        {
            if (string.IsNullOrEmpty(SpecificUrl))
            {
                SpecificUrl = DramezaAssetWrapper.GetCategoryUrl(Engine, Engine.PathManager.AppName);
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            Navigate(Find("IDC_ContentsBrowser", true) as WebBrowserCtrl, SpecificUrl);
        }

        public virtual void OnDownloadComplete(IList<DownloadInfo> items)
        {
        }

        /// <summary>
        /// Opens a downloaded template; the program does the opening.
        /// </summary>
        public virtual void OpenTemplate(string savePath)
        {
        }

        internal static void Navigate(WebBrowserCtrl browser, string url)
        {
            Uri uri;
            if (browser != null && !string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                browser.Navigate(uri.AbsoluteUri);
            }
        }
    }
}
