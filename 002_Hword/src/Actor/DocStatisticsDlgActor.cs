/*
 * Reuses the document properties actor unchanged and differs only in setting TOTAL_SATISTICS to 2
 * after the base has reset it to 0.
 */
using System.Windows;

using Talretec.Controls;

using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Actor
{
    class DocStatisticsDlgActor : DocInfoDlgActor
    {
        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            base.OnUpdateDlgSet(dlgSet);

            // This must follow the base call, which always writes 0 to this item.
            dlgSet.SetInt((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_TOTAL_SATISTICS, (int)TalretecParameterInfo.WI, 2);
        }
    }
}
