/*
 * Runs a chosen shadow preset with kShadowPresetStyle and picks the group index from the list id.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextShadowListActor : HwordSelectEditableActor
    {
        #region Override

        protected override int OnGetGroupIndex(string id)
        {
            // IDC_OuterShadow maps to group index 0 and IDC_InnerShadow to 1. Any other id, null
            // included, maps to 2.
            if (id == "IDC_OuterShadow")
            {
                return 0;
            }
            else if (id == "IDC_InnerShadow")
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }

        protected override bool OnRun(RunEventArgs args)
        {
            return base.OnRunGroupItem(args, (int)TalretecActionSet.kShadowPresetStyle);
        }

        #endregion
    }

}
