/*
 * Runs the Open command. It shows the open-file dialog starting in the current document's folder
 * and opens each chosen file in the active frame. If the dialog is not accepted, it asks the
 * framework to update and returns false.
 */
using System;
using System.IO;

using Talretec.Controls;

using Talretec.Frame;

namespace Hword.Actor
{
    class OpenDlgActor : HwordFrameActor
    {
        #region 重载方法

        /// <summary>
        /// 当执行此 Actor 的时候执行
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = null;
            frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;
            HwordAppModule.HwordDocProxy doc = frame.Document;
            string path = string.Empty;

            // Unlike the JSON conversion dialog, this also requires the file to exist, so a
            // document whose file has been moved or deleted opens the dialog with no start folder.
            if (doc != null && doc.GetFilePath().Length > 0 && File.Exists(doc.GetFilePath()))
            {
                path = Path.GetDirectoryName(doc.GetFilePath());
            }

            HwordFileDialogManager.HwordFileDialogInfo info = null;
            bool result = false;
            if (HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.FileOpen, path, "", out info, frame.GetWindowHandle()))
            {
                if (info != null)
                {
                    foreach (string file in info.FileNames)
                    {
                        int fileType = 0;

                        // The open type is read from the engine site property again for each file,
                        // then cast to OpenType. If the property call leaves it untouched, the
                        // value stays 0.
                        HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordAppModule.TalretecSiteProperty.TALRETEC_SITE_PROPERITY_OPENATTR_TYPE, ref fileType);

                        HwordFrameManager.Instance.ActiveFrame.OpenDocument(file, (HwordDefine.OpenType)(fileType), HwordDefine.OpenAttr.DOCUMENT_OPEN, false);
                    }
                }
                // An accepted dialog counts as success even when info is null and nothing was
                // opened.
                result = true;
            }

            // 如果没有打开文件
            if (result == false)
            {
                // Reached only when the dialog was cancelled or failed. The update is sent with
                // flag value 4.
                HwordApp.Framework.Update(1 << 2);
            }

            return result;
        }
        #endregion
    }
}
