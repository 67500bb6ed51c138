/*
 * Shows the file-open dialog and, when it is confirmed, writes every selected file name and the
 * read-only choice into the engine parameter set for the open step. Before returning 1 it closes
 * the current frame's launcher if one exists. It also clears the user catalog tied to the
 * IDC_UserCatalogLinear workspace element. A cancelled dialog or missing dialog info returns 0 and
 * leaves the set unchanged.
 */
using System;

using Talretec.Foundation.UI;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Hsl.Define;
using HslAppModule;
using Hsl.Dlg;
using Talretec.Controls.Views;
using TalretecParameterSetModule;

namespace Hsl.Actor.File
{
    class OpenDlgActor : HslDlgActor
    {
        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            HslFileDialogManager.HslFileDialogInfo fileDialogInfo = null;

            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.FileOpen,
                "", out fileDialogInfo, true, false, 0, null, null, null))
            {
                if (fileDialogInfo == null) return 0;

                // The array is sized to the selection count and filled in selection order, e.g.
                // two chosen files fill indices 0 and 1.
                TalretecParameterArray parray = new TalretecParameterArray(fileDialogInfo.FileNames.Length);
                int i = 0;
                foreach (string fileName in fileDialogInfo.FileNames)
                {
                    parray.SetString(i++, fileName);
                }
                engineSet.SetItemArray((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HWPParam_IDM_FILE_OPEN_List, parray);
                // ReadOnlyChecked is stored as a 4-byte unsigned value, 1 when ticked and 0
                // otherwise.
                engineSet.SetUInt((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HWPParam_m_nsReadOnly, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, fileDialogInfo.ReadOnlyChecked?1:0);
                if (HslApp.FrameManager.CurrentFrame.Launcher != null)
                {
                    HslApp.FrameManager.CurrentFrame.Launcher.Close();
                }
                HslFrame frame = HslApp.Instance.Current;
                Linear userCatalogLinear = HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;
                if (userCatalogLinear != null && frame != null)
                {
                    HslUIHelper uiHelper = frame.GetUIHelper();
                    if (uiHelper != null)
                    {
                        // The UI helper identifies the catalog by the linear element's hash code;
                        // the clear runs only when both the element and a current frame exist.
                        uiHelper.UserCatalogClear((int)userCatalogLinear.GetHashCode());
                    }
                }
                return 1;
            }

            return 0;
        }
    }
}
