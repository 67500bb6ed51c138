/*
 * Shows the subscription widget only when the engine reports IsShowAdView, and copies that state
 * onto a sibling separator found by id in the widget's parent.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
using Talretec.Foundation;

using HslAppModule;


namespace Hsl.Updater.Tool
{
    class DramezaDocsSubscriptionUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            // Without a current frame, the visibility set by the base is left untouched and the
            // separator is not changed.
            if (widget == null || widget.Engine.FrameSite.CurrentFrame == null)
                return;

            if (widget.Engine.IsShowAdView)
                widget.Visibility = AttrType.Visibility.Visible;
            else
                widget.Visibility = AttrType.Visibility.Hidden;

            ITalretecView separator = widget.Parent.Find("IDC_DramezaDocsSubscriptionSeparator", false);
            if (separator != null)
            {
                separator.Visibility = widget.Visibility;
            }
        }
    }
}
