using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Edit
{
    class ConvertHanjaDlgUpdater : HslUpdater
    {
        /// <summary>
        /// The base visibility runs first and is then overridden: hidden under TalroTo, otherwise
        /// visible.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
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
