/*
 * Page-border dialog actor: stamps dialog item 0 with 1, so ToEngineSet writes only PAGEBORDERSET.
 */
using Talretec.Foundation.UI;
using Hword.Dlg;
using Hword.Util;

namespace Hword.Actor.Format
{
    class PageBordersDlgActor : BorderBase
    {
        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            dlgSet.SetInt(0, 5, 1);
        }
    }
}
