/*
 * Applies a chosen text warping with kTextWarpingApply and selects the group index from the list
 * id.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextTransformListActor : HwordSelectEditableActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            // Only IDC_TextTransformWarpList gives group index 1; every other id, null included,
            // gives 0.
            if (id == "IDC_TextTransformWarpList")
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        protected override bool OnRun(RunEventArgs args)
        {
            return base.OnRunGroupItem(args, (int)TalretecTextActionSet.kTextWarpingApply);
        }


    }

}
