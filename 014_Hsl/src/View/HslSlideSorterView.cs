/*
 * Turns the shared thumbnail view into a slide sorter: items wrap in a grid, a horizontal insert
 * bar marks drop positions, and selection is enabled. The updater renders with the slide-sorter
 * page type. Zoom and sorter behaviour are switched on through the base-class overrides, and
 * PageUp/PageDown scroll the control by a page.
 */
namespace Hsl.View
{
    using System.Windows;
    using System.Windows.Input;

    using Hsl.Controls.Widget;
    using Hsl.Controls.ViewModel;
    using HslAppModule;
    using System.Windows.Threading;
using HslThumbnailViewCtrl = Lannelia.Controls.Widget.LanneliaThumbnailViewCtrl;

    /// <summary>
    /// 幻灯片浏览器
    /// </summary>
    class HslSlideSorterView : HslThumbnailView
    {
        public HslSlideSorterView(HslFrameProxy frame, int viewStyle, IHslThumbnailViewSite notifyView)
            : base(frame, viewStyle, notifyView)
        {
            View.ThumbnailItemStyle = HslThumbnailViewCtrl.ItemStyle.Wrap;
            View.InsertBarType = HslThumbnailViewCtrl.InsertBarStyle.Horizontal;
            View.IsSupportSelection = true;

            UpdateThumbnail.PageType = HslUpdateThumbnail.ThumbnailPageType.SlideSorter;
        }

        protected override bool IsUseZoom()
        {
            return true;
        }

        protected override bool IsSorter()
        {
            return true;
        }

        /// <summary>
        /// Returns true when the key is handled here as page scrolling; any other key returns false
        /// so the base class handles it.
        /// </summary>
        protected override bool PreExecuteKeyEvent(KeyEventArgs e)
        {
            if (e.Key == Key.PageUp/*page up*/)
            {
                View.ScrollPage(true);
            }
            else if (e.Key == Key.PageDown/*page down*/)
            {
                View.ScrollPage(false); 
            }
            else
            {
                return false;
            }

            return true;
        }

    }
}
