/*
 * Drives an owner-drawn chart style list of 70 by 55 images with ApplyDPI set. It takes the count
 * and the selected index from the current frame's helper, with a single group 0.
 * GetDispatcherPriority returns ContextIdle, a WPF priority below input and rendering. When
 * IsVtChart is true, the visibility pass clears the list's items instead of changing its
 * visibility.
 */
using System.Collections.Generic;
using System.Windows.Threading;
using HslAppModule;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hsl.Updater.Chart
{
    class ChartStyleListUpdater : HslListOwnerDrawUpdater
    {
        public ChartStyleListUpdater()
        {
            ImageWidth = 70;
            ImageHeight = 55;
            ApplyDPI = true;
        }

        protected override DispatcherPriority GetDispatcherPriority()
        {
            return DispatcherPriority.ContextIdle;
        }

        protected override void OnCheckItemCount(Talretec.Controls.Widgets.List list)
        {
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return;

            // The reset is keyed by the action id only, with every other argument 0.
            if (frame.IsResetOwnerDraw(OnGetActionId(), 0, 0, 0, 0))
                list.Clear();
        }

        protected override int OnGetItemCount(string id)
        {
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return 0;
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return 0;

            // Without a frame or helper the count is 0.
            return uiHelper.GetChartStyleCount();
        }

        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return -1;
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            // The helper's style index is returned unchanged, and -1 is returned when the frame or
            // helper is missing.
            return uiHelper.GetChartStyleIndex();
        }

        protected override void OnVisible(Widget widget)
        {
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return;
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            // Such a chart gets an empty list. Otherwise this override sets no visibility at all.
            if (uiHelper.IsVtChart())
            {
                List list = widget as List;
                if (list == null) return;
                list.Clear();
            }
        }

        /// <summary>
        /// Returns false, in contrast to the base class's own choice.
        /// </summary>
        protected override bool IsCheckVisibleWidget() => false;
    }
}
