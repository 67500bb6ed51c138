/*
 * Selects the entry in the data-label separator list that matches the stored separator string.
 * Five known strings map to list indexes 0 to 4, so the list's item order must match this table.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HslAppModule;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Hsl.Updater.Chart
{
    class SeperateSymbolUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null) return;
            HslFrame frm = HslApp.Instance.Current;
            if (frm == null) return;
            HslUIHelper helper = frm.GetUIHelper();
            if (helper == null) return;

            ITalretecSelectEditable sel = widget as ITalretecSelectEditable;
            if (sel == null) return;

            TalretecParameterSetModule.TalretecParameterSet parameter = helper.GetChartSet(ParameterType.ParameterChartDataLabel);
            if (parameter == null) return;

            // Stays 0, the comma entry, when the separator item is absent or the stored string
            // matches none of the five known strings, such as a custom separator.
            int nIndex = 0;
            if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SEPERATOR))
            {
                var strSep = parameter.GetString((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SEPERATOR);
                // Matches are exact, including the trailing space. A stored ";" with no space
                // selects 0, not 1.
                if (strSep == ", ")
                {
                    nIndex = 0;
                }
                else if (strSep == "; ")
                {
                    nIndex = 1;
                }
                else if (strSep == ". ")
                {
                    nIndex = 2;
                }
                else if (strSep == "\n")
                {
                    nIndex = 3;
                }
                else if (strSep == " ")
                {
                    nIndex = 4;
                }
            }

            // Assigned on every path past the set lookup, so an absent separator resets the
            // selection to the comma entry.
            sel.SelectedIndex = nIndex;
            
            parameter.Dispose();
            parameter = null;
        }
    }
}
