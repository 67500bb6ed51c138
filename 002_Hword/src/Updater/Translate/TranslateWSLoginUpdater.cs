/*
 * Sets the login widget to Visibility.ONLY on every visibility refresh, whatever the frame or
 * translation state.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using static Talretec.Controls.Data;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation;

namespace Hword.Updater.Translate
{
    class TranslateWSLoginUpdater : HwordUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            widget.Visibility = AttrType.Visibility.ONLY;
        }
    }
}
