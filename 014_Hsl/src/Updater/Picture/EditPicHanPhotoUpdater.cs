/*
 * Hides its control on every visibility pass without calling the base OnVisible; a null widget is
 * ignored.
 */
using Talretec.Foundation.Interface;
using Talretec.Foundation;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls;
using Talretec.Util;

namespace Hsl.Updater.Picture
{
    class EditPicHanPhotoUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (null == widget)
                return;

            widget.Visibility = AttrType.Visibility.Hide;
        }
    }
}
