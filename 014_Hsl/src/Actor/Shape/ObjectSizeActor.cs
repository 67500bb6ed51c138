/*
 * Actors that change an object's width and height ratios. The spin actors turn a percentage into a
 * fraction, one button resets both ratios to 1, and four preset buttons scale the current ratios.
 * A checkbox toggles the relative-to-original-size flag. ObjectSetRatioActor does all of the
 * preset work, and each subclass supplies only the factor through GetRatio. Before sending
 * anything, the preset path reads the current ratios from the UI helper and checks them against
 * the Max of the workspace spins.
 */
using System;
using System.Windows;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using TalretecParameterSetModule;

namespace Hsl.Actor.Shape
{
    class ShapeWidthRatioActor : HslNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet parameterSet = new TalretecParameterSet(this.SetId);
            // The spin shows a percentage: 100 becomes 1.0 and 50 becomes 0.5.
            parameterSet.SetFloat((int)ObjectPropertyParam.Id.WidthRatio, (int)ObjectPropertyParam.Level.Position,
                                  Convert.ToSingle(value / 100.0));
            return parameterSet;
        }

    }

    class ShapeHeightRatioActor : HslNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet parameterSet = new TalretecParameterSet(this.SetId);
            parameterSet.SetFloat((int)ObjectPropertyParam.Id.HeightRatio, (int)ObjectPropertyParam.Level.Position,
                                  Convert.ToSingle(value / 100.0));
            return parameterSet;
        }
    }


    class PictureSetOriginSizeActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
                return false;

            var btn = args.Sender as Button;
            if (null == btn)
                return false;

            HslFrame hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return false;

            var pSet = new TalretecParameterSet(this.SetId);
            // Both ratios go back to 1, meaning 100 percent, in a single action.
            pSet.SetFloat((int)ObjectPropertyParam.Id.WidthRatio, (int)ObjectPropertyParam.Level.Position, 1);
            pSet.SetFloat((int)ObjectPropertyParam.Id.HeightRatio, (int)ObjectPropertyParam.Level.Position, 1);
            bool ret = hslFrame.ExecuteSetAction(this.ActionId, pSet);
            pSet.Dispose();
            pSet = null;

            return ret;
        }

    }

    abstract class ObjectSetRatioActor : HslFrameActor
    {
        /// <summary>
        /// These are value ids passed to the UI helper's GetValue.
        /// </summary>
        private const int WidthRatioValueId = 45535;
        private const int HeightRatioValueId = 45536;

        protected abstract float GetRatio();

        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
                return false;

            var btn = args.Sender as Button;
            if (null == btn)
                return false;

            HslFrame hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return false;

            var helper = hslFrame.GetUIHelper();
            if (null == helper)
                return false;

            // Each result is a pair: Key reports whether the read succeeded and Value holds the
            // ratio as a percentage.
            var width = helper.GetValue(WidthRatioValueId);
            var height = helper.GetValue(HeightRatioValueId);

            // If either read fails, the action does not run at all.
            if (!width.Key || !height.Key)
                return false;

            var fw = hslFrame.FrameWindow;
            if (null == fw || null == fw.WorkspaceManager)
                return false;

            // The spins are used only for their Max limits. If the object-property workspace is
            // not open, the preset does nothing and returns false.
            WorkspaceItem workspaceItem = fw.WorkspaceManager.Find("IDC_ObjectProperty", false) as WorkspaceItem;
            if (null == workspaceItem)
                return false;

            var portWidthRatio = ((Talretec.Controls.Views.View)workspaceItem).Find("IDC_ObjectWidthRatio", true) as Spin;
            if (null == portWidthRatio)
                return false;

            var portHeightRatio = ((Talretec.Controls.Views.View)workspaceItem).Find("IDC_ObjectHeightRatio", true) as Spin;
            if (null == portHeightRatio)
                return false;

            // For example, a width of 300 with ratio 2 gives 600. If that is above the width
            // spin's Max, the whole action is abandoned and neither dimension changes.
            if (width.Value * GetRatio() > portWidthRatio.Max || height.Value * GetRatio() > portHeightRatio.Max)
            {
                return false;
            }

            var pSet = new TalretecParameterSet(this.SetId);
            // When the object is shrinking, a dimension whose current value is below 1.0 is left
            // out of the set. The 1.5 and 2.0 factors always write both dimensions. For example,
            // width 80 with ratio 0.5 sends 80 / 100 × 0.5 = 0.4.
            if (width.Value >= 1.0 || GetRatio() >= 1.5F)
                pSet.SetFloat((int)ObjectPropertyParam.Id.WidthRatio, (int)ObjectPropertyParam.Level.Position, width.Value / 100.0F * GetRatio());
            if (height.Value >= 1.0 || GetRatio() >= 1.5F)
                pSet.SetFloat((int)ObjectPropertyParam.Id.HeightRatio, (int)ObjectPropertyParam.Level.Position, height.Value / 100.0F * GetRatio());

            // If both dimensions were skipped, an empty set still goes to the action.
            bool ret = hslFrame.ExecuteSetAction(this.ActionId, pSet);
            pSet.Dispose();
            pSet = null;

            return ret;
        }
    }

    class ObjectSetHalfSizeActor : ObjectSetRatioActor
    {
        protected override float GetRatio()
        {
            return 0.5F;
        }
    }

    class ObjectSetTwoThirdSizeActor : ObjectSetRatioActor
    {
        protected override float GetRatio()
        {
            return 0.666F;
        }
    }

    class ObjectSetOneHalfSizeActor : ObjectSetRatioActor
    {
        protected override float GetRatio()
        {
            return 1.5F;
        }
    }

    class ObjectSetDoubleSizeActor : ObjectSetRatioActor
    {
        protected override float GetRatio()
        {
            return 2.0F;
        }
    }

    class RelativeOriginalSizeActor : HslFrameActor
    {
        /// <summary>
        /// This level value is passed as it stands, where the other calls use an
        /// ObjectPropertyParam.Level member.
        /// </summary>
        private const int RelativeOriginalSizeLevel = 6;

        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
                return false;

            var check = args.Sender as Check;
            if (null == check)
                return false;

            HslFrame hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return false;

            var pSet = new TalretecParameterSet(this.SetId);
            // The checked state is sent as 1 or 0; IsChecked is a nullable bool and is read
            // through Value.
            pSet.SetUInt((int)ObjectPropertyParam.Id.IsRelativeOriginalSize, RelativeOriginalSizeLevel, check.IsChecked.Value ? 1U : 0);
            bool ret = hslFrame.ExecuteSetAction(this.ActionId, pSet);
            pSet.Dispose();
            pSet = null;

            return ret;
        }

    }

}
