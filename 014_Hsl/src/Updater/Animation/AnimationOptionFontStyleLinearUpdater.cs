/*
 * Shows the font style Linear panel only when the selected animation's nested set under item 28676
 * has item 28672 equal to 2. Like the font name updater, it collapses the panel and flags the
 * popup first, so any missing item leaves the panel hidden.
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
    class AnimationOptionFontStyleLinearUpdater : HslUpdater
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

            linear.Visibility = AttrType.Visibility.Collapsed;
            AnimationOptionDirectionLinearUpdater.UpdatePopupMeasure(linear);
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


            // Both the top-level 28672 item and the nested set under 28676 must be present before
            // the nested value is checked.
            if (!paraSet.ItemExist(28672))
            {
                paraSet.Dispose();
                return;
            }

            paraSet.GetUInt(28672);
            if (!paraSet.ItemExist(28676))
            {
                paraSet.Dispose();
                return;
            }

            TalretecParameterSet itemSet = paraSet.GetItemSet(28676);
            if (itemSet == null)
            {
                paraSet.Dispose();
                return;
            }

            // Value 1 belongs to the font name panel, so this panel and that one never show
            // together.
            if (itemSet.ItemExist(28672) && itemSet.GetUInt(28672) == 2)
            {
                linear.Visibility = AttrType.Visibility.Visible;
            }

            paraSet.Dispose();
        }
    }
}
