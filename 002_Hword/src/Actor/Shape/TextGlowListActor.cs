/*
 * Runs the selected glow preset through the inherited group-item handler with the kGlowPresetStyle
 * action.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextGlowListActor : HwordSelectEditableActor
    {
        #region Override

        protected override bool OnRun(RunEventArgs args)
        {
            return base.OnRunGroupItem(args, (int)TalretecActionSet.kGlowPresetStyle);
        }

        #endregion
    }
}
