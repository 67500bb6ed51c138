/*
 * Runs picture-to-text recognition for a command. The command name goes to the OCR manager with
 * the Document conversion type. The run fails if the command or its name is null, or if
 * recognition reports failure.
 */
using System;
using Talretec.Controls;
using Talretec.Office.Dlg;

namespace Hword.Actor
{
    using HwpDlg = global::Hword.Dlg;



    internal class ImportCharactersFromPictureDlgActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null || args.Command == null || args.Command.Name == null)
                return false;

            if (OcrManager.Instance.ExcuteHocr(HwordApp.ControlEngine, OcrConversionSettingsDlg.Type.Document,
                args.Command.Name) == false)
            {
                return false;
            }
            return true;
        }
    }
}
