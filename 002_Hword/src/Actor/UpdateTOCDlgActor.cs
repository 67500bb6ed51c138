/*
 * Updates an existing table of contents. Without a valid TOC it warns and stops, and when the
 * marker's bookmark check sets both flags it updates directly without a dialog. Otherwise the
 * dialog's page-number-only choice is written to the engine set as 1 or 0.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Talretec.Controls;

namespace Hword.Actor
{
    class UpdateTOCDlgActor : HwordDlgActor
    {
        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            if (!HwordApp.Marker.IsValidTOC())
            {
                string title = HwordApp.ControlEngine.StringManager.AppName;
                string message = HwordApp.ControlEngine.StringManager.GetFormatString("IDS_TOC_NO_TOC_ENTRY_MSG", ContainerType.Dialog);

                HwordApp.Framework.WarningMessage(message, title);

                return 0;
            }

            bool result1 = false;
            bool result2 = false;

            // Both flags start false and are filled by the marker; the direct update needs both to
            // be true.
            HwordApp.Marker.CheckBookmarkInTOC(ref result1, ref result2);

            if (result1)
            {
                if (result2)
                {
                    // Returning 0 after UpdateTOC(false) skips the dialog entirely.
                    HwordApp.Marker.UpdateTOC(false);
                    return 0;
                }
            }

            return base.OnPopup(ref engineSet);
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter((int)ParameterSetId.HPID_COMMON_START,
                SetId);
            converter.Add(0, 9,
                (int)ParameterSetId.HPID_COMMON_CONTENTS, 9, false, ParameterSetConverter.ConvertDir.TO_DIC);

            return converter;
        }

        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            // The cast expects Dlg to be an UpdateTOCDlg. A true IsPageNumberOnly stores 1 in
            // HPID_COMMON_CONTENTS, and false stores 0.
            var dlg = (Hword.Dlg.UpdateTOCDlg)this.Dlg;
            var dlgValue = dlg.IsPageNumberOnly ? 1 : 0;
            engineSet.SetInt((int)ParameterSetId.HPID_COMMON_CONTENTS, (int)ParameterSetId.HPID_DATA_TYPE_INT, dlgValue);
        }
    }
}
