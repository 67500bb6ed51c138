/*
 * Shows the expert translation item and its separator together only when the translate manager
 * reports the expert payment flag. The item is enabled under the same loaded-frame and layout rule
 * as the other translate commands.
 */
namespace Hsl.Updater.Translate;

using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using Hsl;
using Hsl.Layout;

internal class TranslateExpertUpdater : HslUpdater
{
    protected override void OnVisible(Widget widget)
    {
        base.OnVisible(widget);

        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return;
        }

        // The separator is looked up within the widget's parent menu item, so an item without such
        // a parent keeps its current visibility.
        var helper = widget.Parent as MenuItemBase;
        if (helper == null)
        {
            return;
        }

        const string szSeperator = "IDC_TranslateExpertSeparator";
        const int paymentFlagExpert = 4;

        var widgetSeparator = helper.Find(szSeperator, true) as Widget;
        if (widgetSeparator == null)
        {
            return;
        }

        // The item and the separator are switched as a pair, so this method never leaves them in
        // different states.
        if (frame.FrameProxy
            .GetTranslateManager()
            .GetIsPaymentFlag(paymentFlagExpert))
        {
            widget.Visibility = AttrType.Visibility.Visible;
            widgetSeparator.Visibility = AttrType.Visibility.Visible;
        }
        else
        {
            widget.Visibility = AttrType.Visibility.Collapsed;
            widgetSeparator.Visibility = AttrType.Visibility.Collapsed;
        }
    }

    protected override bool OnIsEnabled()
    {
        if (!base.OnIsEnabled())
        {
            return false;
        }

        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return false;
        }

        if (!frame.IsLoaded)
        {
            return false;
        }

        if (frame.LayoutManager == null)
        {
            return false;
        }

        // Layouts other than WpMain, ExRecord and types 3 to 6 disable the item even while it is
        // shown.
        switch (frame.LayoutManager.GetActiveLayoutType())
        {
         case HslLayoutManager.LayoutTypeWpMain:
         case HslLayoutManager.LayoutTypeExRecord:
         case 3:
         case 4:
         case 5:
         case 6:
            {
                return true;
            }
        }

        return false;
    }
}
