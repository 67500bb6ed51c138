/*
 * Sets caption and description on the HelpToolTip attached to a widget's native element; with no
 * tooltip, or a tooltip of another type, nothing changes.
 */
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Util
{
    public sealed class HelpToolTipUtil
    {
        public static void SetHelpToolTip(Widget widget, string caption, string desc)
        {
            // GetNativeImpl must return a DependencyObject, or this cast throws.
            object toolTip = ToolTipService.GetToolTip((DependencyObject)widget.GetNativeImpl());
            if (toolTip == null)
            {
                return;
            }

            if ((toolTip is HelpToolTip) == false)
            {
                return;
            }

            (toolTip as HelpToolTip).Caption = caption;
            (toolTip as HelpToolTip).Description = desc;
        }
    }
}
