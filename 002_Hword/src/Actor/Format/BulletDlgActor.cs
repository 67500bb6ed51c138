/*
 * Connects the bullet dialog to the engine. A table-driven ParameterSetConverter translates
 * between the dialog's parameter set and the engine set SetId, and OnInit hooks two dialog events
 * to this actor. ToEngineSet is answered through that converter. ShowFontDialog runs the FontDlg
 * command on the font set held under dialog item 4 and writes the result back into the same set.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hword.Dlg;
using Hword.Util;

namespace Hword.Actor.Format
{
    /// <summary>
    /// 项目符号
    /// </summary>
    internal class BulletDlgActor : HwordDlgActor
    {
        #region IWordDlgContainer members

        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Every entry is registered for both directions, IntoDlg and OutFromDlg, so the same
            // table fills the dialog and reads it back.
            Talretec.Office.Dlg.ParameterSetConverter converter = new Talretec.Office.Dlg.ParameterSetConverter(0, SetId);

            converter.Add(1, 1, 513, 1, false,
                        Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.IntoDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.OutFromDlg);

            converter.Add(0, 5, 514, 5, false,
                        Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.IntoDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.OutFromDlg);

            converter.Add(2, 1, 515, 1, false,
                        Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.IntoDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.OutFromDlg);

            converter.Add(3, 5, 516, 5, false,
                        Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.IntoDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.OutFromDlg);

            converter.Add(4, 32768, 517, 32768, false,
                        Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.IntoDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.OutFromDlg);

            return converter;
        }

        protected override bool OnInit(HwordCommand command)
        {
            // The base result is returned as is; the two event hookups run whatever it is.
            bool rt = base.OnInit(command);

            ((BulletDlg)Dlg).ToEngineSet += new System.Func<TalretecParameterSet, TalretecParameterSet>(ToEngineSet);
            ((BulletDlg)Dlg).ShowFontDialog += new BulletDlg.ShowDialogDelegator(ShowFontDialog);
            return rt;
        }

        #endregion

        private TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            // With no converter created, the dialog's ToEngineSet event gets null.
            if (ParameterSetConverter != null)
                return ParameterSetConverter.ToEngineSet(dlgSet);
            return null;
        }

        /// <summary>
        /// 调用字体对话框
        /// </summary>
        /// <param name="dlgSet"></param>
        /// <returns></returns>
        private bool ShowFontDialog(ref TalretecParameterSet dlgSet)
        {
            HwordCommand hwordCommand = (HwordCommand)HwordApp.CommandManager.GetCommand("FontDlg");
            TalretecParameterSet fontDlgInputSet;
            // The font set already held under item 4 is reused; without one, a fresh set with id 1
            // is passed to the font dialog.
            if (dlgSet.ItemExist(4))
            {
                fontDlgInputSet = dlgSet.GetItemSet(4);
            }
            else
            {
                fontDlgInputSet = new TalretecParameterSet(1);//创建一个默认的参数集
            }

            TalretecParameterSet fontDlgOutputSet = HwordParameterSetUtil.ShowDialog(hwordCommand, fontDlgInputSet);
            // A null result leaves dlgSet untouched and returns false; otherwise the returned set
            // is stored under item 4 and the local reference is then disposed.
            if (fontDlgOutputSet != null)
            {
                dlgSet.SetItemSet(4, fontDlgOutputSet);
                fontDlgOutputSet.Dispose();
                fontDlgOutputSet = null;
                return true;
            }
            return false;
        }

    }
}
