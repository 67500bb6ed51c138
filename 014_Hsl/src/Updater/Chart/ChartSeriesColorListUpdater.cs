/*
 * Drives two owner-drawn colour lists of 173 by 25 images, told apart by widget id. IDC_MixColor
 * has 4 items in group 0, and IDC_SingleColor has 12 in group 1. The helper reports the current
 * series colour as a group plus an index, and each list shows that index as selected only when the
 * group matches its own. Both lists are disabled when IsVtChart is true or the chart has no
 * series.
 */
using System.Collections.Generic;
using System.Windows.Threading;
using HslAppModule;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Microsoft.Win32;

namespace Hsl.Updater.Chart
{
    class ChartSeriesColorListUpdater : HslListOwnerDrawUpdater
    {
        public ChartSeriesColorListUpdater()
        {
            ImageWidth = 173;
            ImageHeight = 25;
        }

        protected override void OnCheckItemCount(Talretec.Controls.Widgets.List list)
        {
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return;
            // The reset query passes group 0 whichever list is being checked.
            if (frame.IsResetOwnerDraw(OnGetActionId(), 0, 0, 0, 0))
                list.Clear();
        }

        protected override void OnInitList(List list)
        {
            base.OnInitList(list);
            // RowCount is set to the item count: 4 for the mix list, 12 for the single list, 0 for
            // any other id.
            list.RowCount = OnGetItemCount(list.Id);
        }

        protected override int OnGetItemCount(string id)
        {
            // Without a current document, no list gets items.
            if (HslApp.Instance.Current == null) return 0;
            if (id == "IDC_MixColor")
                return 4;
            else if (id == "IDC_SingleColor")
                return 12;

            return 0;
        }

        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_MixColor")
                return 0;
            else if (id == "IDC_SingleColor")
                return 1;

            // Unknown ids fall into group 0, the same group as IDC_MixColor.
            return 0;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return -1;
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            // Both values start at -1 and are filled by the helper through ref.
            int outIndex = -1;
            int iIx      = -1;

            // A false return or a group mismatch yields -1. For example, outIndex 1 and iIx 5
            // select item 5 in IDC_SingleColor and nothing in IDC_MixColor.
            if (uiHelper.GetChartSeriesColorIndex(ref outIndex, ref iIx) == true)
            {
                int index = OnGetGroupIndex(id);
                if (outIndex == index)
                    return iIx;
            }

            return -1;
        }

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
