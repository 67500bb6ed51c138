/*
 * Sets up the logarithmic base row, a Linear holding a check box, a label and a text box that are
 * found by their ids. The whole row is first disabled for 3D charts and for the chart type pair
 * with key 5 and value 4 to 6. Otherwise the base is read from the axis set inside the value major
 * grid line chart set, and each child is set from it. A widget that is not a Linear gets no change
 * past that point, but the sets are still disposed.
 */
using System.Collections.Generic;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    class LogBaseEnableUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
                return;
            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
                return;
            //暂且先算上3Dchart
            KeyValuePair<int, int> chartType = uiHelper.GetChangeChartIndex();
            // This is the same chart type rule as InverseOrderUpdater.OnIsEnabled, with the 3D
            // check folded in.
            bool isShow = uiHelper.Is3DChart() == false && (chartType.Key != 5 || chartType.Value < 4 || chartType.Value > 6);
            if (isShow == false)
            {
                widget.IsEnabled = isShow;
                return;
            }

            TalretecParameterSet chartSet = uiHelper.GetChartSet(ParameterType.ValueMajorGridLine);
            if (chartSet == null)
                return;
            if (!chartSet.ItemExist(40961))
            {
                chartSet.Dispose();
                chartSet = null;
                return;
            }
            TalretecParameterSet axisSet = chartSet.GetItemSet(40961);

            // An absent base reads as 0, which falls into the last branch of each test below: the
            // check box is unticked but enabled, and the edit box shows 10.
            double data = 0;
            if (axisSet.ItemExist(40973))
                data = axisSet.GetDouble(40973);

            Linear linear = widget as Linear;
            if (linear != null)
            {
                foreach (var child in linear.Children)
                {
                    if (child.Id == "IDC_LogBaseCheck")
                    {
                        var check = child as ITalretecCheckable;
                        if (check != null)
                        {
                            // Bases from 2 to 1000 inclusive count as in use. A value of -1 also
                            // disables the check box, so the option cannot be switched on. Any
                            // other value, such as 1 or 1001, leaves the box unticked but
                            // clickable.
                            if (data >= 2 && data <= 1000)
                            {
                                check.IsChecked = true;
                                check.IsEnabled = true;
                            }
                            else if (data == -1)
                            {
                                check.IsChecked = false;
                                check.IsEnabled = false;
                            }
                            else
                            {
                                check.IsChecked = false;
                                check.IsEnabled = true;
                            }
                        }
                    }
                    else if (child.Id == "IDC_LogBaseLabel")
                    {
                        var label = child as Label;
                        if (label != null)
                        {
                            // The label follows the 2 to 1000 range alone and has no special case
                            // for -1.
                            if (data >= 2 && data <= 1000)
                                label.IsEnabled = true;
                            else
                                label.IsEnabled = false;
                        }
                    }
                    else if (child.Id == "IDC_LogBaseEdit")
                    {
                        ITalretecTextEditable textEditable = child as ITalretecTextEditable;
                        if (textEditable != null)
                        {
                            // Out of range, the box is disabled and shows 10 instead of the stored
                            // value, so a stored 1 displays as 10.
                            if (data >= 2 && data <= 1000)
                            {
                                textEditable.IsEnabled = true;
                                textEditable.Text = data.ToString();
                            }
                            else
                            {
                                textEditable.IsEnabled = false;
                                textEditable.Text = "10";
                            }
                        }
                    }
                }
            }

            // Both sets are disposed after the loop whether or not any child matched an id.
            axisSet.Dispose();
            axisSet = null;
            chartSet.Dispose();
            chartSet = null;
        }
    }
}
