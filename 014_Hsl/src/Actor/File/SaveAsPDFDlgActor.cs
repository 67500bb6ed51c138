/*
 * Picks the target path for a PDF export and writes it back into the engine set's user file path.
 * When the preset path contains the Netffice server URL and a Netffice session is found by drive
 * URL, a Netffice save dialog is used, prefilled with the document name changed to a .pdf
 * extension. If no session is found, or the path is not a Netffice one, the standard PDF save
 * dialog opens with the preset path and the communicating flag. That dialog can also request
 * opening the PDF after saving. The result is 1 only after a nonempty path has been stored,
 * otherwise 0.
 */
using System;
using System.Linq;
using System.Text;
using Talretec.Office.Dlg;
using Hsl.Dlg;

using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;

using Talretec.Foundation.UI;
using Hsl.Define;
using HslAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.File
{
    class SaveAsPDFDlgActor : HslDlgActor
    {
        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            // Both values keep these defaults, an empty path and not communicating, when the
            // engine set is null or lacks the item.
            string sEngine = "";
            bool isCommunication = false;
            if (engineSet != null)
            {
                if (engineSet.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsUserFilePath))
                {
                    sEngine = engineSet.GetString((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsUserFilePath);
                }
                if (engineSet.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bFileIsCommunicating))
                {
                    isCommunication = (engineSet.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bFileIsCommunicating) != 0);
                }
            }

            if (!string.IsNullOrEmpty(sEngine) && sEngine.Contains(HslApp.PathManager.NetfficeServerUrl  ))
            {
                NetfficeUtilProxy util = new NetfficeUtilProxy();
                if (!util.IsUsable())
                    return 0;
                if (!util.InitProtocolModule())
                    return 0;

                // An unusable proxy or failed init ends the popup with 0, but a missing session
                // falls through to the local PDF dialog below.
                if (util.FindSessionByNetfficeDriveUrl())
                {
                    string result = OpenNetfficeFileDialog();

                    if (string.IsNullOrEmpty(result))
                        return 0;
                    engineSet.SetString((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsUserFilePath, result);
                    return 1;
                }
            }

            HslFileDialogManager.HslFileDialogInfo fileDialogInfo = null;
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.SavePdf,
                sEngine, out fileDialogInfo, false, isCommunication, 0, null, null, null))
            {
                if (fileDialogInfo == null)
                    return 0;
                if (string.IsNullOrEmpty(fileDialogInfo.FileName))
                    return 0;
                engineSet.SetString((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsUserFilePath, fileDialogInfo.FileName);
                // The open-after-save flag is only ever set to 1 here and never written as 0, so
                // any earlier value in the set stays when the option is off.
                if (fileDialogInfo.SavePDFAndOpen)
                {
                    engineSet.SetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nsSavePDFAndOpen, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, 1);
                }
                return 1;
            }

            return 0;
        }

        private string OpenNetfficeFileDialog()
        {
            // 문서에 해당하는 Frame을 찾는다.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return "";

            string strExistingFilePath = frame.GetDocumentPath();

            string fileName;

            // A saved document contributes its file name and an unsaved one its title.
            // ChangeExtension then replaces or adds the extension, e.g. report.old becomes
            // report.pdf and a title with no dot gets .pdf appended.
            if (strExistingFilePath != null && strExistingFilePath != "")
            {
                fileName = System.IO.Path.GetFileName(strExistingFilePath);
            }
            else
            {
                fileName = frame.GetDocumentTitle();
            }

            fileName = System.IO.Path.ChangeExtension(fileName, ".pdf");
            
            NetfficeFileDlg dlg = new NetfficeFileDlg(HslApp.ControlEngine, CommonNetfficeFileDlg.NetfficeDlgType.netfficefile_type_save);

            if (!dlg.IsUsable())
                return "";

            string filter = HslApp.ControlEngine.StringManager.GetString("IDS_SavePdfFilter");
            dlg.AddFilter(filter);

            dlg.SetDefaultFileName(fileName);

            if (dlg.ShowDialog() == true)
            {
                return dlg.GetPathName();
            }

            // An empty string stands for no frame, an unusable dialog or a cancelled dialog, and
            // the caller turns it into 0.
            return "";
        }        
    }
    

}
