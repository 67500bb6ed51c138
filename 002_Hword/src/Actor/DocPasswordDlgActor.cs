/*
 * Maps the document password dialog's open and modify passwords between dialog and engine ids. It
 * also seeds the dialog's confirm boxes and sets its check state and title before the dialog is
 * shown.
 */
using Talretec.Frame;

using TalretecParameterSetModule;
using Talretec.Office.Dlg;

namespace Hword.Actor
{
    class DocPasswordDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // The dialog side uses the password class id and the engine side the actor's SetId.
            // Both passwords are text items (TW) on both sides.
            ParameterSetConverter converter =
                new ParameterSetConverter((int)HwordDlgSetId.HIDP_HWP_CLASS_PASSWORD, SetId);

            converter.Add((int)HwordDlgSetId.HIDP_HWP_PASSWORD_PASSWORD_OPEN, (int)TalretecParameterInfo.TW, (int)HwordEngineSetId.HIDP_HWP_PASSWORD_PASSWORD_OPEN, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_PASSWORD_PASSWORD_MODIFY, (int)TalretecParameterInfo.TW, (int)HwordEngineSetId.HIDP_HWP_PASSWORD_PASSWORD_MODIFY, (int)TalretecParameterInfo.TW);

            // The confirm boxes open on the document's passwords, as the passwords do, so OK keeps
            // them unchanged and only a changed password is typed again.
            converter.Add((int)RWPasswordDlg.ItemId.IDC_RPasswordConfirm, (int)TalretecParameterInfo.TW, (int)HwordEngineSetId.HIDP_HWP_PASSWORD_PASSWORD_OPEN, (int)TalretecParameterInfo.TW, false, ParameterSetConverter.ConvertDir.ToDlg);
            converter.Add((int)RWPasswordDlg.ItemId.IDC_WPasswordConfirm, (int)TalretecParameterInfo.TW, (int)HwordEngineSetId.HIDP_HWP_PASSWORD_PASSWORD_MODIFY, (int)TalretecParameterInfo.TW, false, ParameterSetConverter.ConvertDir.ToDlg);

            return converter;
        }

        /// <summary>
        /// 更新参数集合。
        /// </summary>
        /// <param name="dlgSet">参数集合。</param>
        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            // 初始化数值
            if (string.IsNullOrEmpty(dlgSet.GetString((int)HwordDlgSetId.HIDP_HWP_PASSWORD_PASSWORD_OPEN)) == false &&
                string.IsNullOrEmpty(dlgSet.GetString((int)HwordDlgSetId.HIDP_HWP_PASSWORD_PASSWORD_MODIFY)) == false)
            {
                // The check item is set to selected only when both the open password and the
                // modify password are non-empty. If either one is null or empty, it is set to
                // unselected. For example, open "a" with an empty modify password gives
                // unselected.
                dlgSet.SetUInt((int)HwordDlgSetId.HIDP_HWP_PASSWORD_PASSWORD_CHECK, (int)TalretecParameterInfo.DW, (int)HwordDlgSetValue.HWORD_DLG_SET_VALUE_SEMLECTED);
            }
            else
            {
                dlgSet.SetUInt((int)HwordDlgSetId.HIDP_HWP_PASSWORD_PASSWORD_CHECK, (int)TalretecParameterInfo.DW, (int)HwordDlgSetValue.HWORD_DLG_SET_VALUE_UNSEMLECTED);
            }

            // The application name from the string manager is used as the dialog title.
            dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_PASSWORD_TITLE, HwordApp.StringManager.AppName);
        }
    }
}
