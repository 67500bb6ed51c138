/*
 * Shows the direction option Linear panel only when the selected animation's nested option set has
 * an Option equal to the direction or rotate option. OnUpdate collapses the panel first and then
 * walks the parameter set, so any missing item leads to an early return that leaves it collapsed.
 * UpdatePopupMeasure is shared with the font name and font style updaters.
 */
using Hsl.Define;
using Hsl.Util;
using Talretec.Controls;
using Talretec.Controls.Native;
using TalretecParameterSetModule;
using System.Windows;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Animation
{
    class AnimationOptionDirectionLinearUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            Linear linear = widget as Linear;
            if (linear == null)
            {
                return;
            }

            HslFrame current = HslApp.Instance.Current;
            if (current == null)
            {
                return;
            }

            // Collapsing and flagging the popup for a new measure before any check means every
            // early return leaves the panel hidden and the popup sized for that.
            linear.Visibility = AttrType.Visibility.Collapsed;
            UpdatePopupMeasure(linear);
            TalretecParameterSet paraSet = new TalretecParameterSet(12337);
            int selectShapeAnimationProperty = current.GetSelectShapeAnimationProperty(paraSet);
            if (paraSet == null)
            {
                return;
            }

            if (selectShapeAnimationProperty == 0)
            {
                paraSet.Dispose();
                return;
            }

            if (!paraSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))
            {
                paraSet.Dispose();
                return;
            }

            int effectId = paraSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);
            if (!paraSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))
            {
                paraSet.Dispose();
                return;
            }

            TalretecParameterSet itemSet = paraSet.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);
            if (itemSet == null)
            {
                paraSet.Dispose();
                return;
            }

            if (itemSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))
            {
                int itemId = itemSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);
                if (itemId == (int)HslAnimationDef.HslDirectionOption.eDirection_Option || itemId == (int)HslAnimationDef.HslDirectionOption.eDirection_RotateOption)
                {
                    linear.Visibility = AttrType.Visibility.Visible;
                }
            }

            paraSet.Dispose();
        }

        /// <summary>
        /// Flags the enclosing PopupBorder, if any, so it measures again after a visibility change.
        /// The explicit cast requires the widget's native implementation to be a DependencyObject;
        /// otherwise it throws InvalidCastException.
        /// </summary>
        public static void UpdatePopupMeasure(Widget widget)
        {
            PopupBorder popupBorder = Talretec.Controls.Util.FindParent<PopupBorder>((DependencyObject)widget.GetNativeImpl());
            if (popupBorder != null)
            {
                popupBorder.IsClearedForMeasure = true;
            }
        }
    }
}
