/*
 * Holds the actors behind the animation option controls. Each reads the triggering control,
 * converts its value into an action id or a parameter set, and executes it on the current frame.
 * Several add the selected index to a base action id. Others map the index to an effect id and
 * send it with the change action, or build nested sets for the two animation colors. The rest
 * toggle the animation workspace panel or change an animation's trigger, start mode, duration,
 * delay or path rotation. Most return false early when there is no current frame or the sender is
 * not the expected control.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hsl.Define;
using System.Collections.Generic;

namespace Hsl.Actor.Animation
{
    internal class AnimationOptionDirectionListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var list = args.Sender as List;
            if (list == null || list.Id == null)
                return false;

            int selectedIndex = list.SelectedIndex;
            if (selectedIndex < 0)
                return false;

            // Action ids follow the list order from 36272. Example: index 2 runs 36274.
            int actionID = (36272 + selectedIndex);
            return frame.ExecuteAction(actionID);
        }
    }

    internal class AnimationOptionFontStyleListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var list = args.Sender as List;
            if (list == null || list.Id == null)
                return false;

            // Uses the newly added data value instead of SelectedIndex, and requires exactly one
            // added item. The item must be a boxed int, or the unboxing cast throws.
            if (args.AddedDatas.Count != 1)
                return false;

            int value = (int)args.AddedDatas[0];
            if (value < 0)
                return false;

            int actionID = (36272 + value);
            return frame.ExecuteAction(actionID);
        }
    }

    internal class AnimationOptionFontSizeListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var list = args.Sender as List;
            if (list == null || list.Id == null)
                return false;

            int selectedIndex = list.SelectedIndex;
            if (selectedIndex < 0)
                return false;

            // Uses the same base action id, 36272, as the direction list, so index n runs 36272 +
            // n.
            int actionID = (36272 + selectedIndex);
            return frame.ExecuteAction(actionID);
        }
    }

    internal class AnimationOpacityOptionPropertyListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var list = args.Sender as List;
            if (list == null || list.Id == null)
                return false;

            int selectedIndex = list.SelectedIndex;
            if (selectedIndex < 0)
                return false;

            // Uses its own base id. Example: index 1 runs 36289.
            int actionID = (36288 + selectedIndex);
            return frame.ExecuteAction(actionID);
        }
    }

    internal class AnimationOptionPathListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var list = args.Sender as List;
            if (list == null || list.Id == null)
                return false;

            int selectedIndex = list.SelectedIndex;
            if (selectedIndex < 0)
                return false;

            int actionID = 36264;

            // Reads the selected shape's animation properties. It returns false if that read
            // returns 0 or the set has no current effect id, disposing the set on both paths.
            var parameterSet = new TalretecParameterSet(12337);
            if (frame.GetSelectShapeAnimationProperty(parameterSet) == 0)
            {
                parameterSet.Dispose();

                return false;
            }

            if (parameterSet == null)
                return false;

            if (!parameterSet.ItemExist(28672))
            {
                parameterSet.Dispose();

                return false;
            }

            int animationEffectID = parameterSet.GetUInt(28672);

            // The current effect id selects a family of four path effects, and the selected index
            // picks one member of that family. Example: current 140 with index 0 becomes 123, and
            // with index 3 stays 140. An id outside the three families, or an index above 3,
            // leaves the id unchanged, and it is still sent.
            switch (animationEffectID)
            {
                case 133:
                case 140:
                case 123:
                case 138:
                    if (selectedIndex == 0)
                        animationEffectID = 123;
                    else if (selectedIndex == 1)
                        animationEffectID = 138;
                    else if (selectedIndex == 2)
                        animationEffectID = 133;
                    else if (selectedIndex == 3)
                        animationEffectID = 140;

                    break;
                case 129:
                case 141:
                case 124:
                case 134:
                    if (selectedIndex == 0)
                        animationEffectID = 124;
                    else if (selectedIndex == 1)
                        animationEffectID = 134;
                    else if (selectedIndex == 2)
                        animationEffectID = 129;
                    else if (selectedIndex == 3)
                        animationEffectID = 141;

                    break;
                case 122:
                case 125:
                case 127:
                case 139:
                    if (selectedIndex == 0)
                        animationEffectID = 122;
                    else if (selectedIndex == 1)
                        animationEffectID = 125;
                    else if (selectedIndex == 2)
                        animationEffectID = 139;
                    else if (selectedIndex == 3)
                        animationEffectID = 127;

                    break;
            }

            // The effect id is sent with the change-animation action 36264, with the same zero
            // flag the gallery uses.
            var pSet = new TalretecParameterSet(707);
            pSet.SetUInt(16384, 9, animationEffectID);
            pSet.SetUInt(16385, 6, 0);
            var result = frame.ExecuteSetAction(actionID, pSet);

            pSet.Dispose();
            pSet = null;

            return result;
        }
    }

    internal class AnimationOptionShapesListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            int actionId = 36264;
            int animationEffectId = 0;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var list = args.Sender as List;
            if (list == null || list.Id == null)
                return false;

            int selectIndex = list.SelectedIndex;
            if (selectIndex < 0)
                return false;

            // Indexes 0 to 9 map to shape effect ids. Any other index leaves the id at 0, and that
            // 0 is still sent with the action.
            switch (selectIndex)
            {
                case 0:
                    animationEffectId = 18;
                    break;

                case 1:
                    animationEffectId = 13;
                    break;

                case 2:
                    animationEffectId = 21;
                    break;

                case 3:
                    animationEffectId = 19;
                    break;

                case 4:
                    animationEffectId = 24;
                    break;

                case 5:
                    animationEffectId = 25;
                    break;

                case 6:
                    animationEffectId = 17;
                    break;

                case 7:
                    animationEffectId = 22;
                    break;

                case 8:
                    animationEffectId = 20;
                    break;

                case 9:
                    animationEffectId = 16;
                    break;

                default:
                    break;
            }

            var pSet = new TalretecParameterSet(707);
            pSet.SetUInt(16384, 9, animationEffectId);
            pSet.SetUInt(16385, 6, 0);
            var result = frame.ExecuteSetAction(actionId, pSet);

            pSet.Dispose();
            pSet = null;

            return result;
        }
    }

    internal class AnimationOptionRepeatListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            int actionId = 36264;
            int animationEffectId = 0;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var list = args.Sender as List;
            if (list == null || list.Id == null)
                return false;

            int selectIndex = list.SelectedIndex;
            if (selectIndex < 0)
                return false;

            // Index 0 maps to 101, 1 to 100 and 2 to 102. Any other index sends 0.
            if (selectIndex == 0)
            {
                animationEffectId = 101;
            }
            else if (selectIndex == 1)
            {
                animationEffectId = 100;
            }
            else if (selectIndex == 2)
            {
                animationEffectId = 102;
            }

            var pSet = new TalretecParameterSet(707);
            pSet.SetUInt(16384, 9, animationEffectId);
            pSet.SetUInt(16385, 6, 0);
            var result = frame.ExecuteSetAction(actionId, pSet);

            pSet.Dispose();
            pSet = null;

            return result;
        }
    }

    internal class AnimationFillColorListActor : HslColorPickerActor
    {
        public AnimationFillColorListActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
        {
        }

        /// <summary>
        /// Builds a property set whose animation subset carries the picked color under the first
        /// color key. The second color is copied over from the selected shape's current animation
        /// when present, so changing one color keeps the other. Returns null when there is no
        /// frame, the property read fails, the effect id is missing, the animation subset is
        /// missing, or the color cannot be converted.
        /// </summary>
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            var app = HslApp.Instance;

            var frame = app.Current;
            if (frame == null)
                return null;

            var pageSet = new TalretecParameterSet(12337);
            var animationSet = new TalretecParameterSet(12332);
            if (frame.GetSelectShapeAnimationProperty(pageSet) == 0)
            {
                pageSet.Dispose();
                return null;
            }

            if (pageSet == null)
                return null;

            if (!pageSet.ItemExist(28672))
            {
                pageSet.Dispose();

                return null;
            }

            animationSet = pageSet.GetItemSet(28676);
            if (animationSet == null)
                return null;

            var colorset = Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(colorInfo);
            if (colorset == null)
                return null;

            var setProp = new TalretecParameterSet(12337);
            var setAni = new TalretecParameterSet(12332);
            setAni.SetItemSet(16402, colorset);
            setProp.SetItemSet(28676, setAni);

            if (animationSet.ItemExist(16403))
                setAni.SetItemSet(16403, animationSet.GetItemSet(16403));

            return setProp;
        }
    }

    internal class AnimationFillColorSecondListActor : HslColorPickerActor
    {
        public AnimationFillColorSecondListActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
        {
        }

        /// <summary>
        /// Mirror of the first fill-color actor: the picked color goes under the second color key,
        /// and the existing first color is copied over when present. It returns null under the same
        /// conditions.
        /// </summary>
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            var app = HslApp.Instance;

            var frame = app.Current;
            if (frame == null)
                return null;

            var pageSet = new TalretecParameterSet(12337);
            var animationSet = new TalretecParameterSet(12332);
            if (frame.GetSelectShapeAnimationProperty(pageSet) == 0)
            {
                pageSet.Dispose();
                return null;
            }

            if (pageSet == null)
                return null;

            if (!pageSet.ItemExist(28672))
            {
                pageSet.Dispose();

                return null;
            }

            animationSet = pageSet.GetItemSet(28676);
            if (animationSet == null)
                return null;

            var colorset = Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(colorInfo);
            if (colorset == null)
                return null;

            var setProp = new TalretecParameterSet(12337);
            var setAni = new TalretecParameterSet(12332);
            var colorSetdummy = new TalretecParameterSet(12337);
            setAni.SetItemSet(16403, colorset);
            setProp.SetItemSet(28676, setAni);

            if (animationSet.ItemExist(16402))
                setAni.SetItemSet(16402, animationSet.GetItemSet(16402));

            return setProp;
        }
    }

    internal class AnimationOptionSequenceListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var list = args.Sender as List;
            if (list == null || list.Id == null)
                return false;

            int selectedIndex = list.SelectedIndex;
            if (selectedIndex < 0)
                return false;

            // Index 0, 1 or 2 runs 36283, 36284 or 36285. Any other index falls back to 36283.
            int actionID = 36283;

            if (selectedIndex == 0)
                actionID = 36283;
            else if (selectedIndex == 1)
                actionID = 36284;
            else if (selectedIndex == 2)
                actionID = 36285;

            return frame.ExecuteAction(actionID);
        }
    }

    internal class AnimationOptionRotationListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var list = args.Sender as List;
            if (list == null || list.Id == null)
                return false;

            int selectedIndex = list.SelectedIndex;
            if (selectedIndex < 0)
                return false;

            if (new TalretecParameterSet(12332) == null)
                return false;

            // Rotation actions begin two ids past the shared base 36272. Example: index 1 runs
            // 36272 + 1 + 2 = 36275.
            int actionID = 0;
            var option = 2;
            actionID = 36272 + selectedIndex + option;

            return frame.ExecuteAction(actionID);
        }
    }

    internal class AnimationWorkspaceCallActor : HslFrameActor
    {
        /// <summary>
        /// Toggles the animation workspace panel, 53258, after stopping any running preview. It
        /// returns false if the frame, workspace site, proxy or workspace manager is missing.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            var app = HslApp.Instance;

            var frame = app.Current;
            if (frame == null)
                return false;

            if (frame.WorkspaceSite == null)
                return false;

            if (frame.FrameProxy == null)
                return false;

            var workspaceManager = frame.FrameProxy.GetWorkspaceManager() as HslAppModule.HslWorkspaceManager;
            if (workspaceManager == null)
                return false;

            frame.StopPreviewShow();

            var isVisible = frame.WorkspaceSite.IsVisible(53258);

            // Before the panel is shown, the animator is told to pick up the shape selection if it
            // currently holds no selected items.
            if (isVisible == false)
            {
                var animator = new HslAppModule.HslWSAnimationBase(workspaceManager.GetAnimationBase());

                if (animator.GetSelectItems().Count == 0)
                    animator.UpdateShapeSelect();
            }

            // Passing the opposite of the current visibility hides a visible panel and shows a
            // hidden one.
            frame.WorkspaceSite.Show(53258, !isVisible);

            return true;
        }
    }

    internal class AnimationTriggerListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var list = args.Sender as List;
            if (list == null)
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            // The selected index is not checked for being negative. The shape id found at that
            // index on the page is sent as the new trigger, and it starts at 0 in case the call
            // sets nothing.
            int selectedIndex = list.SelectedIndex;

            int selectedCid = 0;

            frame.GetPageShapeIdAt(selectedIndex, ref selectedCid);

            var pSet = new TalretecParameterSet(12333);

            pSet.SetUInt(28682, 6, selectedCid);

            var success = frame.ExecuteSetAction(HslAID.HSLAID_ANIMATION_CHANGE_TRIGGER, pSet);

            pSet.Dispose();
            pSet = null;

            return success;
        }
    }

    internal class AnimationStartByStrComboActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var combo = args.Sender as Combo;
            if (combo == null)
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            frame.StopPreviewShow();

            int selectedIndex = combo.SelectedIndex;

            int selectedStartByNum = 0;

            // Combo positions 1 and 2 are stored as 2 and 1, so combo order differs from the
            // stored value. Position 0 and any other index store 0.
            switch (selectedIndex)
            {
                case 0:
                    selectedStartByNum = 0;
                    break;

                case 1:
                    selectedStartByNum = 2;
                    break;

                case 2:
                    selectedStartByNum = 1;
                    break;
            }

            var pSet = new TalretecParameterSet(12333);

            pSet.SetUInt(28672, 6, selectedStartByNum);

            var success = frame.ExecuteSetAction(HslAID.HSLAID_ANIMATION_CHANGE_START_BY, pSet);

            pSet.Dispose();
            pSet = null;

            return success;
        }
    }

    internal class CopyAnimationActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            // For a check-state command, ActionId is replaced with 34361 before it is executed.
            if (args.CommandType == CommandType.Done_IsCheck)
            {
                this.ActionId = 34361;
            }

            return frame.ExecuteAction(ActionId);
        }
    }

    internal class AnimationSpeedStrSpinActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var spin = args.Sender as Spin;
            if (spin == null)
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            frame.StopPreviewShow();

            double value = spin.Value;

            // The spin value is in seconds and is truncated to whole milliseconds. Example: 1.25
            // becomes 1250, and 0.0005 becomes 0.
            int selectedSeconds = (int)(value * 1000);

            var pSet = new TalretecParameterSet(12333);

            pSet.SetUInt(28676, 6, selectedSeconds);

            var success = frame.ExecuteSetAction(HslAID.HSLAID_ANIMATION_CHANGE_DURATION, pSet);

            pSet.Dispose();
            pSet = null;

            return success;
        }
    }

    internal class AnimationDelayStrSpinActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var spin = args.Sender as Spin;
            if (spin == null)
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            frame.StopPreviewShow();

            double value = spin.Value;

            // Same seconds-to-milliseconds truncation as the duration spin, but sent under the
            // delay key with the change-delay action.
            int selectedSeconds = (int)(value * 1000);

            var pSet = new TalretecParameterSet(12333);

            pSet.SetUInt(28673, 6, selectedSeconds);

            var success = frame.ExecuteSetAction(HslAID.HSLAID_ANIMATION_CHANGE_DELAY, pSet);

            pSet.Dispose();
            pSet = null;

            return success;
        }
    }

    internal class AnimationOptionPathRotationActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var checkable = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
            if (checkable == null)
                return false;

            var pSet = new TalretecParameterSet(12332);

            // A checked control sends 0; an unchecked or indeterminate (null) state sends 1. The
            // set is executed with this actor's own ActionId.
            pSet.SetUInt(28694, 6, checkable.IsChecked == true ? 0 : 1);

            var result = frame.ExecuteSetAction(ActionId, pSet);

            pSet.Dispose();
            pSet = null;

            return result;
        }
    }
}
