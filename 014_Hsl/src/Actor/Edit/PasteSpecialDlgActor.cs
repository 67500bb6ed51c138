/*
 * Shows a paste-special dialog listing clipboard formats and, on a confirmed choice, runs the
 * paste-special action with the chosen format and icon details.
 */
using Talretec.Controls;
using HslAppModule;
using UIAppModule;
using TalretecBaseModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Edit
{
    internal class PasteSpecialDlgActor : HslDlgActor
    {
        /// <summary>
        /// Every path returns 0, so the return value never tells the caller whether anything was
        /// pasted.
        /// </summary>
        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            // The dialog is created with the current frame's window handle, and the action is
            // created on HslApp.Instance.Current.
            PasteSpecialOLEDlg dlg = new PasteSpecialOLEDlg(HslApp.FrameManager.CurrentFrame.GetWindowHandle(true));
            TalretecAction queryAction = HslApp.Instance.Current.CreateAction(Hsl.Define.HslAID.HSLAID_PASTE_SPECIAL);

            // Because engineSet is passed by ref, the caller's set is replaced with this new one,
            // which the action's GetDefault then fills.
            engineSet = new TalretecParameterSet(0);
            queryAction.GetDefault(engineSet);

            string label = HslApp.StringManager.GetString("IDS_ClipbordFormat_HShowNative", false);
            // App-specific formats get their ids from HslClipboardFormat.GetClipboardFormat, while
            // others use ClipboardFormat constants or plain numbers, each paired with a label read
            // from the string table.
            dlg.AddFormat(HslClipboardFormat.GetClipboardFormat(HslAppModule.ClipboardFormatType.HnsFormat), 1, label, false, false);

            label = HslApp.StringManager.GetString("IDS_ClipbordFormat_MsObject", false);
            dlg.AddFormat(HslClipboardFormat.GetClipboardFormat(HslAppModule.ClipboardFormatType.OLEPackage), 1, label, false, false);


            // Both the embedded-object and link-source entries use "%s" as their label and pass
            // true for the fourth argument.
            dlg.AddFormat(ClipboardFormat.EmbeddedObject, 8, "%s", true, false);
            dlg.AddFormat(ClipboardFormat.LinkSource, 4, "%s", true, true);

            label = HslApp.StringManager.GetString("IDS_ClipbordFormat_MetaFile", false);
            // From here the plain integers are passed as format ids without lookup, each with its
            // own label and second argument.
            dlg.AddFormat(3, 32, label, false, false);

            label = HslApp.StringManager.GetString("IDS_ClipbordFormat_Dib", false);
            dlg.AddFormat(8, 1, label, false, false);

            label = HslApp.StringManager.GetString("IDS_ClipbordFormat_Bitmap", false);
            dlg.AddFormat(2, 16, label, false, false);


            label = HslApp.StringManager.GetString("IDS_ClipbordFormat_Text", false);
            dlg.AddFormat(1, 1, label, false, false);

            label = HslApp.StringManager.GetString("IDS_ClipbordFormat_Unicode", false);
            dlg.AddFormat(13, 1, label, false, false);

            label = HslApp.StringManager.GetString("IDS_ClipbordFormat_Tiff", false);
            dlg.AddFormat(6, 5, label, false, false);


            label = HslApp.StringManager.GetString("IDS_ClipbordFormat_Html", false);
            dlg.AddFormat(HslClipboardFormat.GetClipboardFormat(HslAppModule.ClipboardFormatType.HTMLFormat), 1, label, false, false);

            label = HslApp.StringManager.GetString("IDS_ClipbordFormat_MsObject", false);
            // This entry reuses the same label key as the OLE package entry above, but with a
            // different format and second argument.
            dlg.AddFormat(HslClipboardFormat.GetClipboardFormat(HslAppModule.ClipboardFormatType.DramezaOLEOtherFormat2), 5, label, false, false);

            label = HslApp.StringManager.GetString("IDS_ClipbordFormat_Png", false);
            dlg.AddFormat(HslClipboardFormat.GetClipboardFormat(HslAppModule.ClipboardFormatType.DramezaOLEOtherFormat3), 5, label, false, false);

            label = HslApp.StringManager.GetString("IDS_ClipbordFormat_Gif", false);
            dlg.AddFormat(HslClipboardFormat.GetClipboardFormat(HslAppModule.ClipboardFormatType.DramezaOLEOtherFormat4), 5, label, false, false);

            label = HslApp.StringManager.GetString("IDS_ClipbordFormat_Jpeg", false);
            dlg.AddFormat(HslClipboardFormat.GetClipboardFormat(HslAppModule.ClipboardFormatType.DramezaOLEOtherFormat5), 5, label, false, false);

            // The FileName entry uses a literal label instead of a localized string.
            dlg.AddFormat(HslClipboardFormat.GetClipboardFormat(HslAppModule.ClipboardFormatType.FileName), 5, "FileName", false, false);

            string title = HslApp.StringManager.GetString("IDS_PasteSpecial", false);
            // With a null or empty localized title, the dialog keeps whatever caption it already
            // has.
            if (!string.IsNullOrEmpty(title))
            {
                dlg.SetCaption(title);
            }
            
            // Comparing with true treats a cancelled or unset result alike: the action does not
            // run and only the cleanup below happens.
            if (dlg.ShowDialog() == true)
            {
                // A confirmed dialog with no selection skips the action, freeing both objects
                // before returning.
                if (dlg.SelectedOLEInfo == null)
                {
                    queryAction.Dispose();
                    dlg.Dispose();
                    return 0;
                }
                // The selection fields overwrite the defaults already in the set, and only then is
                // the action executed with the combined set.
                engineSet.SetUInt(28673, PropertyType.Bool, dlg.SelectedOLEInfo.SelectedType);
                engineSet.SetInt(28682, PropertyType.Integer, dlg.SelectedOLEInfo.ClipboardFormat);
                engineSet.SetInt(28676, PropertyType.Integer, dlg.SelectedOLEInfo.DrawAspect);

                engineSet.SetString(28677, dlg.SelectedOLEInfo.IconPath);

                engineSet.SetInt(28678, PropertyType.Integer, dlg.SelectedOLEInfo.IconMM);
                engineSet.SetInt(28679, PropertyType.Integer, dlg.SelectedOLEInfo.IconWidth);
                engineSet.SetInt(28680, PropertyType.Integer, dlg.SelectedOLEInfo.IconHeight);

                queryAction.Execute(engineSet);
            }

            // Reached after a cancel or after the action ran; both objects are disposed in either
            // case.
            queryAction.Dispose();
            dlg.Dispose();
            return 0;
        }
    }
}
