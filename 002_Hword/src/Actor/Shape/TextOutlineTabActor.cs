/*
 * Maps the selected index of a Tab sender to an outline mode. Index 0 runs the TextOutlineEmpty
 * actor, 1 runs TextOutlineFillGlobalColor, 2 builds and runs a gradient outline set, and any
 * other index returns false.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextOutlineTabActor : HwordFrameActor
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
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            switch (tab.SelectedIndex)
            {
                case 0:
                    return HwordApp.ActorManager.Run("TextOutlineEmpty", null);
                case 1:
                    return HwordApp.ActorManager.Run("TextOutlineFillGlobalColor", null);
                case 2:
                    return OnRunGradiantFill(frame);
                default:
                    break;
            }
            return false;
        }

        private bool OnRunGradiantFill(HwordFrame frame)
        {
            // Unlike the fill tab, this case builds the gradient set here instead of reading a
            // stored property. A gradient-fill child holding a solid-dash, single-compound item
            // goes under kFill of a line-style set.
            TalretecParameterSet set = new TalretecParameterSet((int)TalretecActionSet.kSetObjLineStyle);
            TalretecParameterSet fillSet = new TalretecParameterSet((int)TalretecFillItemID.kGradientFillType);
            fillSet.SetUInt((int)TalretecLineStyleItemID.kCustomDash, (int)TalretecPenDashType.kPenDashTypeSolid, (int)TalretecCompoundFlags.kCompoundLineSingle);
            set.SetItemSet((int)TalretecShapeItemID.kFill, fillSet);
            bool isExecute = frame.ExecuteSetAction((int)TalretecShapeActionSet.kShapeOulineFill, set);
            // Both sets are disposed after ExecuteSetAction returns, the outer set first.
            set.Dispose();
            set = null;
            fillSet.Dispose();
            fillSet = null;
            return isExecute;
        }
    }


}
