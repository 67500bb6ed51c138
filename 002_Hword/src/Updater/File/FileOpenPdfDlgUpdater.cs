/*
 * Each OnVisible pass collapses the widget without reading any document or selection state.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hword.Updater.File
{
    internal class FileOpenPdfDlgUpdater : HwordUpdater
    {
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            widget.Visibility = AttrType.Visibility.Collapsed;
        }
    }
}
