/*
 * Adapts the shared contents download panel to this app: it sets the category URL both when the
 * panel initializes and when it loads, and marks the new-document list for refresh when the first
 * downloaded item is an HSHOW_FORM. OpenTemplate copies a downloaded file to a temp path and opens
 * that copy. Before opening, it closes the current frame's launcher unless the app is still
 * loading, and it shows the app frame only in that non-loading case.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace Hsl.Dlg
{
    public class HshowContentsDownloadPanel : ContentsDownloadPanel
    {
        public HshowContentsDownloadPanel( Engine engine ) : base( engine )
        {
        }

		/// <summary>
		/// The URL is set after base initialization, so the base panel's own setup runs before the
		/// category URL is applied.
		/// </summary>
		protected override void OninitPanel()
		{
			base.OninitPanel();

			// Contents Service의 URL 설정
            InitCaterotyUrl();
		}

        /// <summary>
        /// The URL is set again before base.OnLoaded, so the base load logic sees it.
        /// </summary>
        protected override void OnLoaded()
        {
            InitCaterotyUrl();
            base.OnLoaded();
        }

		/// <summary>
		/// Base handling runs first. Only the first item's category decides whether
		/// CommonNewDocument.NeedUpdate is set.
		/// </summary>
		override public void OnDownloadComplete(IList<DownloadInfo> items)
		{
			base.OnDownloadComplete(items);

            if ( items[ 0 ].category == "HSHOW_FORM" )
            {
                CommonNewDocument.NeedUpdate = true;
            }
        }

        public override void OpenTemplate( string savePath )
        {

            HslFrame appFrame = HslApp.Instance.Current;
            if( appFrame == null )
                return;

            FrameWindow currentFrame = HslApp.ControlEngine.FrameSite.CurrentFrame;

            if( HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.IsAppLoading == false 
                && currentFrame.Launcher != null )
                currentFrame.Launcher.Close();

            if( string.IsNullOrEmpty( savePath ) == false )
            {
                // The temp name keeps the source extension as returned by Path.GetExtension, so a
                // download ending in ".x" gets a temp copy ending in ".x".
                string tempDir = HslAppModule.HslBasePath.HslMakePathTemp( "~X", 0, Path.GetExtension( savePath ) );
                try
                {
                    // An IOException from the copy is caught and ignored, and the code still goes
                    // on to open the temp path.
                    File.Copy( savePath, tempDir );
                }
                catch( IOException )
                {

                }

                string templatePath = tempDir;
                if( string.IsNullOrEmpty( templatePath ) )
                    return;

                // 최초 떠있는 화면이 없을때 만 로딩화면 표시
                if ( HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.IsAppLoading == false )
                {
                    if( appFrame != null )
                        appFrame.ShowFrame( true );
                }

                // The temp copy is opened instead of the downloaded file itself.
                HslFileManager.Instance.OpenDocument( templatePath, true, false, false, true );
            }
        }
	}
}
