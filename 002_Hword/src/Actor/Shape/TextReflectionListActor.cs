/*
 * Runs the chosen reflection preset through the inherited group-item handler, using the
 * kReflectionPreset action from TalretecActionSet.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextReflectionListActor : HwordSelectEditableActor
    {
        #region Override

        protected override bool OnRun(RunEventArgs args)
        {
            return base.OnRunGroupItem(args, (int)TalretecActionSet.kReflectionPreset);
        }

        #endregion
    }

}
