/*
 * Updaters for animation widgets. Each reads the current frame's selected-shape animation state
 * and writes it into a list, combo, spin or button. Several read a parameter set that
 * GetSelectShapeAnimationProperty fills with nested item sets. The empty subclasses take the base
 * updater's behavior unchanged. Index mappings are fixed: rotation degrees 90, 180, 360 and 720
 * map to 0 through 3, start types map to 0 through 2, and other values give -1. Durations and
 * delays arrive in milliseconds and are shown in seconds.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Updater;

using Talretec.Controls.Views;
using TalretecParameterSetModule;
using Hsl.Define;

namespace Hsl.Updater.Animation
{
    /// <summary>
    /// Selects the rotation amount in a list from the selected shape's own animation.
    /// </summary>
    class AnimationOptionRotationListUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            List list = widget as List;
            if (list == null || list.Id == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            // The set is filled by the frame call below. A zero result means nothing usable was
            // returned, and the set is released at once.
            TalretecParameterSet paraSet = new TalretecParameterSet((int)FrameType.FrameAddon);  //addonServer auto release
            int ret = frame.GetSelectShapeAnimationProperty(paraSet);
            if (paraSet == null)
                return;

            if (ret == 0)
            {
                paraSet.Dispose();
                return;
            }
            // The shape's own animation is stored as a nested set under property_animation_own.
            // Type and rotation are read from that nested set, not from the outer one.
            int ownAni = (int)HslFrame.HslAnimationPropertyID.property_animation_own;
            if (!paraSet.ItemExist(ownAni))
            {
                paraSet.Dispose();
                return;
            }
            TalretecParameterSet ani = paraSet.GetItemSet(ownAni);
            if (ani == null)
            {
                paraSet.Dispose();
                return;
            }
            int idOfType = (int)HslFrame.HslAnimationPropertyID.property_animation_type;
            // If the type item is missing, the list keeps its previous selection. Only the paths
            // below assign one.
            if (ani.ItemExist(idOfType))
            {
                int itemType = (int)ani.GetUInt(idOfType);
                int index = -1;
                // Only rotation animations get a real index. Any other type keeps -1, which clears
                // the list selection.
                if (itemType == (int)HslFrame.HslItemAnimationType.item_animation_rotation)
                {
                    int idOfRotation = (int)HslFrame.HslAnimationPropertyID.property_animation_rotation;
                    if (ani.ItemExist(idOfRotation))
                    {
                        int degree = ani.GetInt(idOfRotation);
                        // The sign is dropped, so both directions map to the same entry. For
                        // example, -180 becomes 180 and selects index 1, while 270 matches no case
                        // and leaves -1.
                        if (degree < 0)
                        {
                            degree *= -1;
                        }
                        switch (degree)
                        {
                            case 90: index = 0; break;
                            case 180: index = 1; break;
                            case 360: index = 2; break;
                            case 720: index = 3; break;
                            default: break;
                        }
                    }
                }
                list.SelectedIndex = index;
            }
            // The outer set is disposed on every path that reaches a frame result, including this
            // normal end.
            paraSet.Dispose();
        }
    }

    class AnimationChangeAppearEtcDlgUpdater : HslUpdater
    {
    }

    class AnimationChangeEmphasisEtcDlgUpdater : HslUpdater
    {
    }

    class AnimationChangeFinishEtcDlgUpdater : HslUpdater
    {
    }

    class AnimationChangeMovepathEtcDlgUpdater : HslUpdater
    {
    }

    class AnimationAppearEtcDlgUpdater : HslUpdater
    {
    }

    class AnimationEmphasisEtcDlgUpdater : HslUpdater
    {
    }

    class AnimationFinishEtcDlgUpdater : HslUpdater
    {
    }

    class AnimationMovepathEtcDlgUpdater : HslUpdater
    {
    }

    /// <summary>
    /// Maps the start type of the selected animation to combo positions: itype_ani_click gives 0,
    /// itype_ani_before gives 1 and itype_ani_after gives 2. Any other value gives -1 and clears
    /// the selection.
    /// </summary>
    class AnimationStartByStrComboUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            Combo combo = widget as Combo;
            if (combo == null)
                return;

            int ret = frame.GetSelectShapeAnimationStartBy();
            int index = -1;
            switch (ret)
            {
                case (int)iStartType.itype_ani_click:
                    index = 0;
                    break;
                case (int)iStartType.itype_ani_before:
                    index = 1;
                    break;
                case (int)iStartType.itype_ani_after:
                    index = 2;
                    break;
                default:
                    break;
            }
            
            combo.SelectedIndex = index;
        }
    }
    class AnimationSpeedStrSpinUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Spin duration = widget as Spin;
            if (null == duration)
                return;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            int value = frame.GetSelectShapeAnimationDuration();
            // A -1 result puts the spin in its don't-care state instead of showing a number.
            if (-1 == value)
            {
                duration.IsDontCare = true;
            }
            else
            {
                // Milliseconds are converted to seconds and clamped to the range 0.01 to 59. For
                // example, 2500 becomes 2.5, 0 becomes 0.01 and 75000 becomes 59.
                double duration_second = value / 1000f;
                
                if (duration_second < 0.01)
                {
                    duration_second = 0.01;
                }
                else if (duration_second > 59.00)
                {
                    duration_second = 59.0;
                }
                duration.IsDontCare = false;
                duration.Value = duration_second;
            }
        }
        protected override bool IsDisableUpdate()
        {
            return true;
        }
        protected override bool OnIsEnabled()
        {
            // The spin is enabled only if the base check passes and a current frame reports speed
            // support. With no frame it is disabled.
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsAnimationSpeedSupport();
        }
    }
    
    class AnimationDelayStrSpinUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Spin delay = widget as Spin;
            if (null == delay)
                return;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            int value = frame.GetSelectShapeAnimationDelay();
            if (-1 == value)
            {
                delay.IsDontCare = true;
            }
            else
            {
                // Unlike duration, the delay is not clamped. For example, 1500 shows 1.5 and 90000
                // shows 90.
                double delay_second = value / 1000f;
                delay.IsDontCare = false;
                delay.Value = delay_second;
            }
        }
        protected override bool IsDisableUpdate()
        {
            return true;
        }
    }

    class AnimationWorkspaceCallUpdater : HslUpdater
    {
    }

    class AnimationTriggerButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            // Enabled only when there is a current frame on which the animation action is enabled.
            return frame.IsEnabledAction((int)FrameType.FrameAnimation, true);
        }

        protected override string GetDRMCommandName()
        {
            return "AnimationTriggerButton";
        }
    }

    class AnimationTriggerListUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            List list = widget as List;
            if (list == null)
                return;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            // The list is rebuilt on every update. Only shapes whose name lookup succeeds are
            // added, so a failed lookup shifts later names up by one position.
            list.Clear();
            /// Add Shape Name
            int nShapes = frame.GetPageShapeCount();
            for (int i = 0; i < nShapes; i++)
            {
                string shapeName = "";
                if (frame.GetPageShapeNameAt(i, ref shapeName))
                {
                    // Add Item
                    list.Add(new Data(shapeName));
                }
            }
            /// Select Shape Name
            TalretecParameterSet paraSet = new TalretecParameterSet((int)FrameType.FrameAddon);   //addonServer auto release.
            int ret = frame.GetSelectShapeAnimationProperty(paraSet);
            // The trigger shape's object id comes from the nested all-event set and is mapped to a
            // page index. Without it, the selection falls through to -1 below.
            if (ret != 0 && paraSet != null)
            {
                int eventID = (int)HslFrame.HslAnimationPropertyID.property_animation_all_event;
                if (paraSet.ItemExist(eventID))
                {
                    TalretecParameterSet eventInfo = paraSet.GetItemSet(eventID);
                    int objectIDId = (int)HslFrame.HslAnimationPropertyID.property_animation_objectID;
                    if (eventInfo.ItemExist(objectIDId))
                    {
                        // The index stays 0 unless GetPageShapeIndexById writes it, which selects
                        // the first entry.
                        int index = 0;
                        int objId = (int)eventInfo.GetUInt(objectIDId);
                        frame.GetPageShapeIndexById(objId, ref index);
                        list.SelectedIndex = index;
                        paraSet.Dispose();
                        return;
                    }
                }
            }
            list.SelectedIndex = -1;
            paraSet.Dispose();
        }
    }
    
    class CopyAnimationUpdater : HslCheckableUpdater
    {
    }

    class CloseAnimationPathUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            if (frame.FrameProxy == null)
                return;

            if (widget == null)
                return;

            Button menuItem = widget as Button;
            if (menuItem == null)
                return;

            // The IDS_OpenPathSegment caption is used when the add-on reports a closed path, and
            // IDS_ClosePathSegment otherwise.
            if (frame.FrameProxy.IsClosePathAnimationAddOn())
            {
                menuItem.Caption = HslApp.StringManager.GetString("IDS_OpenPathSegment", false);
            }
            else
            {
                menuItem.Caption = HslApp.StringManager.GetString("IDS_ClosePathSegment", false);
            }
        }
    }

   
    class AnimationOptionPathRotationUpdater : HslCheckableUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            if (frame.FrameProxy == null)
                return;

            TalretecParameterSet paraSet = new TalretecParameterSet((int)FrameType.FrameAddon);

            int ret = frame.GetSelectShapeAnimationProperty(paraSet);
            if (paraSet == null)
                return;
            if (!(widget is Button menuItem))
            {
                return;
            }
            // The item is hidden first, so every early return below leaves it collapsed. It
            // becomes visible only when the motion path is of rotation type.
            menuItem.Visibility = AttrType.Visibility.Collapsed;
            if (ret == 0)
            {
                paraSet.Dispose();
                return;
            }

            int propertyType = (int)HslFrame.HslAnimationPropertyID.property_animation_type;
            // The motion path type is read only after the outer set is confirmed to contain an
            // animation type item.
            if (!paraSet.ItemExist(propertyType))
            {
                paraSet.Dispose();
                return;
            }

            uint motionType = (uint)paraSet.GetUInt((int)HslFrame.HslAnimationPropertyID.property_animation_motion_path_type);
            if (motionType != (int)HslFrame.HslMotionPathType.path_type_rotation)
            {
                paraSet.Dispose();
                return;
            }
            menuItem.Visibility = AttrType.Visibility.Visible;
        }
    }
}
