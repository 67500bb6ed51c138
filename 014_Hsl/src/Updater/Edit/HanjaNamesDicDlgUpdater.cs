/*
 * Overrides only visibility. The framework's TalroTo option decides the final state after the base
 * OnVisible has run.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Edit
{
    class HanjaNamesDicDlgUpdater : HslUpdater
    {
        /// <summary>
        /// Same rule as ConvertHanjaDlgUpdater: hidden under TalroTo, otherwise visible.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            // Whatever visibility the base sets is always overwritten below. Only the base's other
            // effects, if any, remain.
            base.OnVisible(widget);

            if (widget.Engine.Framework.IsOption("TalroTo") == true)
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
                return;
            }

            widget.Visibility = AttrType.Visibility.Visible;
        }
    }
}
