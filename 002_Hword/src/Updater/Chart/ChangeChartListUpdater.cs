/*
 * Works out which entry of a chart-type list is selected for a given category id. The id maps to a
 * category number from 0 to 5, and the UI helper reports the current chart as a (category, index)
 * pair. The index is returned only when that category matches, so only the list for the active
 * category shows a selection. Any other case returns -1.
 */
using System;
using System.Collections.Generic;

using Talretec.Controls.Widgets;
using Hword.Util;

namespace Hword.Updater.Chart
{
    /// <summary>
    /// 차트 종류 변경
    /// </summary>
    class ChangeChartListUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(String id)
        {
            HwordAppModule.HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
                return -1;

            int nFindCategory = -1;
            // Unknown ids return -1 at once, without asking the helper.
            switch(id)
            {
            case "IDC_HorizBarChart":
                nFindCategory = 0;
                break;
            case "IDC_VertBarChart":
                nFindCategory = 1;
                break;
            case "IDC_LineChart":
                nFindCategory = 2;
                break;
            case "IDC_PieChart":
                nFindCategory = 3;
                break;
            case "IDC_ScatterChart":
                nFindCategory = 4;
                break;
            case "IDC_EtcChart":
                nFindCategory = 5;
                break;
            default:
                return -1;
            }

            // Key is the category of the current chart and Value is its position in that
            // category's list. For example, "IDC_PieChart" gives category 3, so a pair (3, 5)
            // returns 5 and a pair (2, 5) returns -1.
            KeyValuePair<int, int> value = helper.GetChangeChartIndex(); 
            if (value.Key == nFindCategory)
            {
                return value.Value;
            }
            return -1;
        }
    }
}
