/*
 * Maps the selected index of a Tab sender to a text fill mode. Index 0 runs the TextFillEmpty
 * actor, 1 runs TextFillGlobalColor, 2 applies the stored gradient, and any other index returns
 * false.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextFillTabActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }
            Tab tab = args.Sender as Tab;
            if (tab == null)
            {
                return false;
            }
            // The active frame is used only in the gradient case.
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            switch (tab.SelectedIndex)
            {
                case 0:
                    {
                        return HwordApp.ActorManager.Run("TextFillEmpty", null);
                    }
                case 1:
                    {
                        return HwordApp.ActorManager.Run("TextFillGlobalColor", null);
                    }
                case 2:
                    {
                        return OnRunGradiantFill(frame);
                    }
                default:
                    break;
            }
            return false;
        }

        private bool OnRunGradiantFill(HwordFrame frame)
        {
            // The stored property is cast directly, so a value of another type throws. The set is
            // handed over as stored and is not disposed here.
            TalretecParameterSet set = (TalretecParameterSet)HwordApp.Instance.AppProperty.GetProperty(FrameProperty.PROPERTY_WORKSPACE_TEXT_FILL_GRADIENT);
            return frame.ExecuteSetAction((int)TalretecActionSet.kSetAttribute, set);
        }
    }

}
