/*
 * Runs the base visibility handling, then forces the control visible. It is hidden only when both
 * the "LightSize" and "TalroTo" options are set.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Master
{
    class InsertClipartPlaceholderUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            widget.Visibility = AttrType.Visibility.Show;

            Framework framework = widget.Engine.Framework;
            if (framework.IsOption("LightSize") && framework.IsOption("TalroTo"))
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
        }
    }
}
