/*
 * Reuses the font dialog actor, but after the base fills the dialog set it writes 1 into
 * SearchInWay over the 0 that the base wrote.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

using Hword.Dlg;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 专业字符对话框对应的Actor
    /// </summary>
    internal class FontDetailsDlgActor : FontDlgActor
    {
        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            base.OnUpdateDlgSet(dlgSet);
            dlgSet.SetInt((int)FormatDlg.Id.SearchInWay, 4, 1);
        }
    }
}
