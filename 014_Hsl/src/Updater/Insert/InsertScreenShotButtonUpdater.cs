/*
 * Hides the screenshot button while the "DisableScreenshot" framework option is set and shows it
 * otherwise. IsVisible holds the test and OnVisible applies it.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Insert
{
    class InsertScreenShotButtonUpdater : HslUpdater, IOptionalVisibility
    {
        public bool IsVisible(Widget widget)
        {
            if (HslApp.Framework.IsOption("DisableScreenshot")) //화면캡처 HWP옵션
                return false;

            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            if (!IsVisible(widget))//화면캡처 HWP옵션
            {
                widget.Visibility = AttrType.Visibility.Hide;

                // Returning here keeps the Show assignment below from undoing the hide.
                return;
            }

            widget.Visibility = AttrType.Visibility.Show;
        }
    }
}
