/*
 * Reuses every step of ConfigDlgActor and, after the base has filled the dialog set, sets dialog
 * item 44 to 4 with PIF_Init_Select.
 */
using Hword.Dlg;
using Talretec.Controls;
using TalretecParameterSetModule;

namespace Hword.Actor.Tool
{
    class ParagraphForbiddenConfigDlgActor : ConfigDlgActor 
    {
        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            base.OnUpdateDlgSet(dlgSet);
            dlgSet.SetInt(44
                , (int)PI_Flags.PIF_Init_Select
                , 4);
        }
    }
}
