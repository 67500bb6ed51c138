/*
 * Opens a download dialog when a web browser is installed. It then copies the saved file to a new
 * temp path with the same extension and opens that copy as a document. Nothing is opened when the
 * dialog leaves savePath empty.
 */
using System;
using System.IO;

using Talretec.Foundation.Interface;
using Hsl.Define;
using Talretec.Office.Util;
using Hsl.Dlg;
using Talretec.Controls;
using HslAppModule;

namespace Hsl.Actor.Tool
{
    class DramezaAssetDlgActor : Hsl.Actor.HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Without a browser the actor fails before any dialog appears.
            if (false == DramezaAssetWrapper.IsInstalledWebBrowser())
            {
                return false;
            }

            HshowContentsDownloadDlg dlg = new HshowContentsDownloadDlg(HslApp.ControlEngine);
            dlg.ShowDialog();

            if (false == String.IsNullOrEmpty(dlg.savePath))
            {
                // The temp name takes the prefix ~X and the downloaded file's extension, so a
                // .pptx download yields a .pptx temp file.
                string target = HslAppModule.HslBasePath.HslMakePathTemp("~X", 0u, Path.GetExtension(dlg.savePath));

                try
                {
                    // File.Copy does not overwrite, so an existing target raises IOException.
                    System.IO.File.Copy(dlg.savePath, target);
                }
                catch (IOException)
                {
                    // 파일이 이미 존재하면 그대로 사용함.
                }

                // 다운로드한 파일을 에디터에 추가함.
                var path = target;

                if (String.IsNullOrEmpty(path))
                {
                    return false;
                }
                else
                {
                    HslFileManager.Instance.OpenDocument(path, true, false, false, true);
                }
            }

            return true;
        }
    }
}
