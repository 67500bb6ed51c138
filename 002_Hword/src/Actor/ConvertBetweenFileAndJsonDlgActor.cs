/*
 * Lets the user pick one or more files in a dialog and passes each one, in the order the dialog
 * returns them, to the active frame's conversion between a file and JSON. It returns true only
 * when the dialog is accepted and gives back a result.
 */
using System;
using System.IO;

using Talretec.Controls;

using Talretec.Frame;

namespace Hword.Actor
{
    class ConvertBetweenFileAndJsonDlgActor : HwordFrameActor
    {
        #region 重载方法

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = null;
            frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;
            HwordAppModule.HwordDocProxy doc = frame.Document;
            string path = string.Empty;

            // The dialog opens in the folder of the current document. The path only has to be
            // non-empty, not present on disk, so an unsaved document leaves the start folder
            // empty.
            if (doc != null && doc.GetFilePath().Length > 0 )
            {
                path = Path.GetDirectoryName(doc.GetFilePath());
            }

            HwordFileDialogManager.HwordFileDialogInfo info = null;
            if (HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.FileConvertBetweenFileAndJson, path, "", out info, frame.GetWindowHandle()))
            {
                if (info == null)
                    return false;

                foreach (string file in info.FileNames)
                {
                    HwordFrameManager.Instance.ActiveFrame.ConvertBetweenFileAndJson(file);
                }
                return true;
            }

            return false;
        }
        #endregion
    }
}
