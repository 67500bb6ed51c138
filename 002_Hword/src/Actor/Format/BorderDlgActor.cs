/*
 * Border dialog actor: stamps dialog item 0 with 0, so ToEngineSet writes PARASET and shading.
 */
using Talretec.Foundation.UI;
using Hword.Dlg;
using Hword.Util;

namespace Hword.Actor.Format
{
    class BorderDlgActor : BorderBase
    {
        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            dlgSet.SetInt(0, 5, 0);
        }
    }
}
