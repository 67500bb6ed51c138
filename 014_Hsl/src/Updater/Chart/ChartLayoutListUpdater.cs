/*
 * Drives an owner-drawn list of chart layouts with 68 by 50 images, taking the item count and
 * group index from the current frame's helper. Before items are checked, the list is cleared
 * whenever the frame reports an owner-draw reset for this action and group. No layout is ever
 * reported as selected. The list is disabled when IsVtChart is true or the chart has no series.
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
    class ChartLayoutListUpdater : HslListOwnerDrawUpdater
    {
        public ChartLayoutListUpdater()
        {
            ImageWidth = 68;
            ImageHeight = 50;
        }

        protected override void OnCheckItemCount(Talretec.Controls.Widgets.List list)
        {
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return;

            // The reset query is keyed by the action id and the current layout group index, with
            // the remaining arguments 0.
            if (frame.IsResetOwnerDraw(OnGetActionId(), OnGetGroupIndex(list.Id), 0, 0, 0))
                list.Clear();
        }

        protected override void OnInitList(List list)
        {
            // Only the base initialisation runs here; unlike the series colour list, RowCount is
            // not set.
            base.OnInitList(list);
        }

        /// <summary>
        /// Returns 0 items when no frame or helper is available.
        /// </summary>
        protected override int OnGetItemCount(string id)
        {
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return 0;
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return 0;

            return uiHelper.GetChartLayoutCount();
        }

        /// <summary>
        /// The group index also forms part of the reset key in OnCheckItemCount, and defaults to 0
        /// without a frame or helper.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return 0;
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return 0;

            return uiHelper.GetChartLayoutGroupIndex();
        }

        protected override int OnGetSelectedIndex(string id)
        {
            // Always -1, so no layout index is reported as selected.
            return -1;
        }

        /// <summary>
        /// A missing frame or helper also disables the list.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return false;
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return false;

            if (uiHelper.IsVtChart())
                return false;

            if (uiHelper.GetChartSeriesCount() == 0)
                return false;

            return true;
        }
    }
}
