/*
 * Keeps the controls of a chart axis and series settings panel in step with the current chart.
 * Each updater fetches a parameter set through the frame's UI helper and reads stored numeric
 * values from it. It turns them into a list index, text, a number, an enabled flag or a
 * visibility, and applies that to the widget it is given. Select-style updaters only return an
 * index from OnGetSelectedIndex or a flag from OnIsEnabled and leave applying it to their base
 * class; the others write onto the widget themselves in OnUpdate or OnVisible. Many of them branch
 * on whether the chart is 3-D, disabling or collapsing axis controls and shrinking the
 * label-position list. The classes keep no fields, so each call reads a fresh set and disposes the
 * sets and sub-sets it fetched once their values are taken.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using sq = global::TalretecOfficeModule;

namespace Hword.Updater.Chart
{
    /// <summary>
    /// 位置(线条刻度线标签)
    /// </summary>
    internal class AxisLabelPositionUpdater : HwordSelectEditableUpdater
    {
        /// <summary>
        /// The order of these names matches the four combo entries added in OnUpdate: next to axis,
        /// high, low, none.
        /// </summary>
        private enum Position { AxisLabelNext, AxisLabelHigh, AxisLabelLow, None}

        /// <summary>
        /// Rebuilds the combo on every call: it clears the list, adds four localized entries, and
        /// trims the list to two entries for a 3-D chart. It then calls the base update, so the
        /// selection from OnGetSelectedIndex is applied to the finished list.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
                return;
            // Only a Combo is filled; any other widget type returns here without the base update
            // being called.
            Combo handle = widget as Combo;
            if (null == handle)
                return;

            //清除列表
            if (handle.Count > 0)
            {
                // Clearing first keeps repeated updates from appending a second set of the same
                // four entries.
                handle.Clear();
            }
            //初始化列表
            handle.Add(new Data(HwordApp.StringManager.GetString("IDS_AxisLabelNext", false)));
            handle.Add(new Data(HwordApp.StringManager.GetString("IDS_AxisLabelHigh", false)));
            handle.Add(new Data(HwordApp.StringManager.GetString("IDS_AxisLabelLow", false)));
            handle.Add(new Data(HwordApp.StringManager.GetString("IDS_None", false)));

            // Without a UI helper the full four-entry list stays in place, but the base update is
            // skipped.
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;
            if (UIHelper.Is3DChart())
            {
                int index = -1;
                // Entries are found by their localized text, and -1 means the text is not present.
                // After "high" at index 1 is removed, "low" shifts from 2 to 1, so it is looked up
                // again instead of reusing an index; the 3-D list ends as next-to-axis (0) and
                // none (1).
                index = handle.GetItemIndex(HwordApp.StringManager.GetString("IDS_AxisLabelHigh", false));
                if (index != -1)
                {
                    handle.RemoveAt(index);
                }
                index = handle.GetItemIndex(HwordApp.StringManager.GetString("IDS_AxisLabelLow", false));
                if (index != -1)
                {
                    handle.RemoveAt(index);
                }
            }

            // The base update always receives flag 0, whatever flag this method was called with.
            base.OnUpdate(widget, 0);
        }

        /// <summary>
        /// Takes the stored label position from the axis parameter set. It searches for the first
        /// present sub-set among 40966, 40967 and 40968, then reads sub-set 40961 inside it and
        /// value 40968 inside that. The value defaults to 0 when any level is missing, and -1 is
        /// returned without a helper or axis set.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return -1;
            TalretecParameterSetModule.TalretecParameterSet wPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.AxisParameterSet, -1, -1);
            if (null == wPs)
                return -1;
            int pos = 0;
            // Because of the else-if chain, only the first of the three sub-sets found is read,
            // even if more are present.
            if (wPs.ItemExist(40966))
            {
                TalretecParameterSetModule.TalretecParameterSet wItemSet = wPs.GetItemSet(40966);
                if (wItemSet.ItemExist(40961))
                {
                    TalretecParameterSetModule.TalretecParameterSet wLabelSet = wItemSet.GetItemSet(40961);
                    if (wLabelSet.ItemExist(40968))
                    {
                        // The unsigned value is cast to int and used directly as an index into the
                        // four-entry 2-D list.
                        pos = (int)wLabelSet.GetUInt(40968);
                    }
                    // The innermost sub-set is disposed before its parent item set, and the outer
                    // set only after pos has been read.
                    wLabelSet.Dispose();
                    wLabelSet = null;
                }
                wItemSet.Dispose();
                wItemSet = null;
            }
            else if (wPs.ItemExist(40967))
            {
                TalretecParameterSetModule.TalretecParameterSet wItemSet = wPs.GetItemSet(40967);
                if (wItemSet.ItemExist(40961))
                {
                    TalretecParameterSetModule.TalretecParameterSet wLabelSet = wItemSet.GetItemSet(40961);
                    if (wLabelSet.ItemExist(40968))
                    {
                        pos = (int)wLabelSet.GetUInt(40968);
                    }
                    wLabelSet.Dispose();
                    wLabelSet = null;
                }
                wItemSet.Dispose();
                wItemSet = null;
            }
            else if (wPs.ItemExist(40968))
            {
                TalretecParameterSetModule.TalretecParameterSet wItemSet = wPs.GetItemSet(40968);
                if (wItemSet.ItemExist(40961))
                {
                    TalretecParameterSetModule.TalretecParameterSet wLabelSet = wItemSet.GetItemSet(40961);
                    if (wLabelSet.ItemExist(40968))
                    {
                        pos = (int)wLabelSet.GetUInt(40968);
                    }
                    wLabelSet.Dispose();
                    wLabelSet = null;
                }
                wItemSet.Dispose();
                wItemSet = null;
            }
            wPs.Dispose();
            wPs = null;
            // In 3-D the list has only two entries, so a stored 3 (none, fourth in the 2-D list)
            // becomes index 1, the position of none there; 0 stays 0, and any other value passes
            // through unchanged.
            if (UIHelper.Is3DChart())
            {
                if (pos == 0)
                {
                    pos = 0;
                }
                else if (pos == 3)
                {
                    pos = 1;
                }
            }
            return pos;
        }
    }

    /// <summary>
    /// 设定刻度线间隔
    /// </summary>
    internal class IntervalBetweenTickMarksUpdater : HwordUpdater
    {
        /// <summary>
        /// Shows the tick-mark interval, value 40963 of the interval-scales set, as decimal text.
        /// The widget keeps its old text when the set or the value is missing, or when the widget
        /// is not text-editable.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
                return;
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;
            TalretecParameterSetModule.TalretecParameterSet wPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.IntervalScales, -1, -1);
            if (null == wPs)
                return;
            // The set is disposed on this early return as well as at the end.
            if (!wPs.ItemExist(40963))
            {
                wPs.Dispose();
                wPs = null;
                return;
            }
            int interval = (int)wPs.GetUInt(40963);
            ITalretecTextEditable handle = widget as ITalretecTextEditable;
            if (null != handle)
            {
                handle.Text = interval.ToString();
            }
            wPs.Dispose();
            wPs = null;
        }
    }

    /// <summary>
    /// 设定刻度线标签间隔
    /// </summary>
    internal class IntervalBetweenLablesUpdater : HwordSelectEditableUpdater
    {
        /// <summary>
        /// Picks between two options from value 40965 of the interval-scales set. It returns 0 when
        /// the value is absent or equals 1 and 1 for anything else; for example, 40965 = 3 gives 1.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return -1;
            TalretecParameterSetModule.TalretecParameterSet wPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.IntervalScales, -1, -1);
            if (null == wPs)
                return -1;
            // Defaulting to 0 makes a missing 40965 select the first option, the same result as a
            // stored 1.
            int pos = 0;
            if (wPs.ItemExist(40965))
            {
                int tickposunit = (int)wPs.GetUInt(40965);
                if (tickposunit != 1)
                {
                    pos = 1;
                }
            }
            wPs.Dispose();
            wPs = null;
            return pos;
        }
    }

    /// <summary>
    /// 设定间隔单位
    /// </summary>
    internal class SpecifyIntervalUnitUpdater : HwordUpdater
    {
        /// <summary>
        /// Fills the interval-unit box with value 40964 (0 when absent). It enables the box only
        /// when 40965 is present and not 1, which is exactly when IntervalBetweenLablesUpdater
        /// selects its second option.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
                return;
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;
            TalretecParameterSetModule.TalretecParameterSet wPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.IntervalScales, -1, -1);
            if (null == wPs)
                return;
            // Starts disabled, so a missing 40965 leaves the box disabled, matching the first
            // option chosen in that case.
            bool isEnabled = false;
            if (wPs.ItemExist(40965))
            {
                int tickposunit = (int)wPs.GetUInt(40965);
                if (tickposunit != 1)
                {
                    isEnabled = true;
                }
            }
            int count = 0;
            if (wPs.ItemExist(40964))
            {
                count = (int)wPs.GetUInt(40964);
            }

            // Enabled state and text are both applied only to text-editable widgets; others are
            // left unchanged.
            ITalretecTextEditable handle = widget as ITalretecTextEditable;
            if (null != handle)
            {
                handle.IsEnabled = isEnabled;
                handle.Text = count.ToString();
            }
            wPs.Dispose();
            wPs = null;
        }
    }

    /// <summary>
    /// 距轴
    /// </summary>
    internal class DistanceFromAxisUpdater : HwordUpdater
    {
        /// <summary>
        /// Shows value 40966 of the interval-scales set as text and disables the widget for 3-D
        /// charts. When 40966 is missing the method returns before touching either text or enabled
        /// state.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
                return;
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;
            TalretecParameterSetModule.TalretecParameterSet wPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.IntervalScales, -1, -1);
            if (null == wPs)
                return;
            if (!wPs.ItemExist(40966))
            {
                wPs.Dispose();
                wPs = null;
                return;
            }

            // The unsigned value is cast to int before being turned into text.
            int xsubdis = (int)wPs.GetUInt(40966);

            // Text is written only to text-editable widgets, while the following enabled flag is
            // set on any widget through a cast to View.
            ITalretecTextEditable handle = widget as ITalretecTextEditable;
            if (null != handle)
            {
                handle.Text = xsubdis.ToString();
            }

            ((Talretec.Controls.Views.View)widget).IsEnabled = !UIHelper.Is3DChart();

            wPs.Dispose();
            wPs = null;
        }
    }

    /// <summary>
    /// 轴类型选项组
    /// </summary>
    class AxisTypesGroupUpdater : HwordUpdater
    {
        /// <summary>
        /// Disables the axis-type group for 3-D charts and enables it otherwise. Without a UI
        /// helper the enabled state is left as it was.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;
            ((Talretec.Controls.Views.View)widget).IsEnabled = !UIHelper.Is3DChart();
        }
    }

    /// <summary>
    /// 轴交叉选项组
    /// </summary>
    class AxisCrossesGroupUpdater : HwordUpdater
    {
        /// <summary>
        /// Same rule as the axis-type group: the axis-crosses group is enabled only when the chart
        /// is not 3-D.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;
            ((Talretec.Controls.Views.View)widget).IsEnabled = !UIHelper.Is3DChart();
        }
    }

    /// <summary>
    /// 轴位置
    /// </summary>
    class AxisPositionGroupUpdater : HwordUpdater
    {
        /// <summary>
        /// Works on visibility rather than enabled state: the axis-position group is collapsed for
        /// 3-D charts and visible otherwise. Without a UI helper its visibility is left as it was.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;
            if (UIHelper.Is3DChart())
                ((Talretec.Controls.Views.View)widget).Visibility = AttrType.Visibility.Collapsed;
            else
                ((Talretec.Controls.Views.View)widget).Visibility = AttrType.Visibility.Visible;
        }
    }

    /// <summary>
    /// 分类轴选项组
    /// </summary>
    class CategoryAxisGroupUpdater : HwordUpdater
    {
        /// <summary>
        /// Shows or hides the category-axis group from the interval-scales set, falling back to the
        /// axis set when interval scales are unavailable.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            if (null == widget)
                return;
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;
            TalretecParameterSetModule.TalretecParameterSet wPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.IntervalScales, -1, -1);
            // Without interval scales, the group is hidden only when the axis set holds a 40968
            // sub-set; otherwise the visibility is left as it was, also when there is no axis
            // set.
            if (null == wPs)
            {
                TalretecParameterSetModule.TalretecParameterSet tempPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.AxisParameterSet, -1, -1);
                if (null == tempPs)
                    return;
                if (tempPs.ItemExist(40968))
                {
                    ((Talretec.Controls.Views.View)widget).Visibility = AttrType.Visibility.Collapsed;
                }
                tempPs.Dispose();
                tempPs = null;
                return;
            }
            // With interval scales present, the group is visible only when that set holds 40967
            // and its 40979 value is not 7. For example, 40979 = 7 collapses it, and a missing
            // 40967 collapses it whatever 40979 holds.
            if (wPs.ItemExist(40967))
            {
                bool catAxis = false;
                if (null != wPs && wPs.ItemExist(40979))
                {
                    // A missing 40979 leaves catAxis false, so the group stays visible as long as
                    // 40967 is present.
                    catAxis = wPs.GetUInt(40979) == 7;
                }
                if (catAxis)
                {
                    ((Talretec.Controls.Views.View)widget).Visibility = AttrType.Visibility.Collapsed;
                }
                else
                {
                    ((Talretec.Controls.Views.View)widget).Visibility = AttrType.Visibility.Visible;
                }
            }
            else
            {
                ((Talretec.Controls.Views.View)widget).Visibility = AttrType.Visibility.Collapsed;
            }
            wPs.Dispose();
            wPs = null;
        }
    }

    /// <summary>
    /// Shows the date-axis group exactly when the axis parameter set holds sub-set 40968 and
    /// collapses it otherwise. The 40968 test is the same one that hides the category-axis group in
    /// its fallback path.
    /// </summary>
    class DateAxisGroupUpdater : HwordUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (null == widget)
                return;
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;
            TalretecParameterSetModule.TalretecParameterSet wTSPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.AxisParameterSet, -1, -1);
            // Without an axis parameter set the visibility is left as it was.
            if (null == wTSPs)
                return;
            if (wTSPs.ItemExist(40968))
            {
                ((Talretec.Controls.Views.View)widget).Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                ((Talretec.Controls.Views.View)widget).Visibility = AttrType.Visibility.Collapsed;
            }
            wTSPs.Dispose();
            wTSPs = null;
        }
    }

    /// <summary>
    /// 设定轴类型
    /// </summary>
    class AxisTypesUpdater : HwordSelectEditableUpdater
    {
        /// <summary>
        /// A forced update is routed to the base OnUpdate with flag -1, not to the base
        /// ForcedUpdate.
        /// </summary>
        protected override void ForcedUpdate(Widget widget)
        {
            base.OnUpdate(widget, -1);
        }


        /// <summary>
        /// Returns false when there is no UI helper, so the list is also disabled in that case, not
        /// only for 3-D charts.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return false;
            return !UIHelper.Is3DChart();
        }

        /// <summary>
        /// Maps the axis set's stored type to a list index, defaulting to 0 when nothing matches.
        /// From sub-set 40967, value 40962 maps 0 to 1, 1 to 0 and 2 to 2, and any other value
        /// leaves 0. From sub-set 40968, value 40974 maps 1 to 0 and anything else to 2. Sub-set
        /// 40967 wins when both are present.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return -1;
            TalretecParameterSetModule.TalretecParameterSet wPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.AxisParameterSet, -1, -1);
            if (null == wPs)
                return -1;
            int pos = 0;
            // For example, 40962 = 0 selects index 1 and 40962 = 1 selects index 0, so the first
            // two list positions are the stored values swapped.
            if (wPs.ItemExist(40967))
            {
                TalretecParameterSetModule.TalretecParameterSet wItemSet = wPs.GetItemSet(40967);
                if (wItemSet.ItemExist(40962))
                {
                    int index = wItemSet.GetInt(40962);
                    if (index == 0)
                    {
                        pos = 1;
                    }
                    else if (index == 1)
                    {
                        pos = 0;
                    }
                    else if (index == 2)
                    {
                        pos = 2;
                    }
                }
                wItemSet.Dispose();
                wItemSet = null;
            }
            else if (wPs.ItemExist(40968))
            {
                TalretecParameterSetModule.TalretecParameterSet wItemSet = wPs.GetItemSet(40968);

                // A present 40974 with any value other than 1, such as 0 or 5, selects index 2;
                // only a missing 40974 keeps index 0.
                if (wItemSet.ItemExist(40974))
                {
                    int index = wItemSet.GetInt(40974);
                    if (index == 1)
                    {
                        pos = 0;
                    }
                    else
                    {
                        pos = 2;
                    }
                }
                wItemSet.Dispose();
                wItemSet = null;
            }

            wPs.Dispose();
            wPs = null;

            return pos;
        }
    }

    /// <summary>
    /// 设定轴位置
    /// </summary>
    class AxisPositionUpdater : HwordSelectEditableUpdater
    {
        /// <summary>
        /// Reads the axis position from sub-set 40967 (value 40967) or sub-set 40968 (value 40973)
        /// and inverts it into a two-entry index. Zero, including a missing value, gives 1, and any
        /// non-zero value gives 0. For example, stored 2 selects index 0.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return -1;
            TalretecParameterSetModule.TalretecParameterSet wPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.AxisParameterSet, -1, -1);
            if (null == wPs)
                return -1;
            int pos = 0;
            if (wPs.ItemExist(40967))
            {
                TalretecParameterSetModule.TalretecParameterSet wItemSet = wPs.GetItemSet(40967);
                if (wItemSet.ItemExist(40967))
                {
                    pos = wItemSet.GetInt(40967);
                }
                wItemSet.Dispose();
                wItemSet = null;
            }
            else if (wPs.ItemExist(40968))
            {
                TalretecParameterSetModule.TalretecParameterSet wItemSet = wPs.GetItemSet(40968);
                if (wItemSet.ItemExist(40973))
                {
                    pos = wItemSet.GetInt(40973);
                }
                wItemSet.Dispose();
                wItemSet = null;
            }
            wPs.Dispose();
            wPs = null;

            if (pos != 0)
                pos = 0;
            else
                pos = 1;
            return pos;
        }
    }

    /// <summary>
    /// 分类轴设定横坐标轴交叉于
    /// </summary>
    class AxisCrossesCategoryUpdater : HwordSelectEditableUpdater
    {
        /// <summary>
        /// Picks the crossing option from sub-set 40961 of the interval-scales set. Value 40969
        /// maps 0 to 0 and 1 to 2, and the mere presence of 40970 then overrides this with 1. When
        /// neither key applies the result is -1.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return -1;
            TalretecParameterSetModule.TalretecParameterSet wPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.IntervalScales, -1, -1);
            if (null == wPs)
                return -1;
            // A missing 40961 sub-set returns -1 before any sub-set is fetched.
            if (!wPs.ItemExist(40961))
                return -1;
            TalretecParameterSetModule.TalretecParameterSet wItemSet = wPs.GetItemSet(40961);
            int pos = -1;
            if (wItemSet.ItemExist(40969))
            {
                int xpointposition = (int)wItemSet.GetUInt(40969);
                if (xpointposition == 0)
                {
                    pos = 0;
                }
                else if (xpointposition == 1)
                {
                    pos = 2;
                }
            }
            // This test runs after the 40969 mapping, so a present 40970 always wins; for example,
            // 40969 = 0 together with 40970 still gives 1.
            if (wItemSet.ItemExist(40970))
            {
                pos = 1;
            }
            wItemSet.Dispose();
            wItemSet = null;
            wPs.Dispose();
            wPs = null;
            return pos;
        }

        /// <summary>
        /// Same rule as AxisTypesUpdater: false without a UI helper or for a 3-D chart.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return false;
            return !UIHelper.Is3DChart();
        }
    }

    /// <summary>
    /// 设定横坐标轴交叉于
    /// </summary>
    class AxisCrossesCategoryAtUpdater : HwordUpdater
    {
        /// <summary>
        /// Fills the crossing-value box from sub-set 40961 of the interval-scales set. The box is
        /// disabled when 40969 is 0 or 1, the two options the crossing list maps to indexes 0 and
        /// 2. The value comes from 40970 as a double and is clamped up to at least 1.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
                return;
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;
            TalretecParameterSetModule.TalretecParameterSet wPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.IntervalScales, -1, -1);
            if (null == wPs)
                return;
            if (!wPs.ItemExist(40961))
                return;
            TalretecParameterSetModule.TalretecParameterSet wItemSet = wPs.GetItemSet(40961);
            // The box starts enabled, so a missing 40969 or any other value keeps it editable.
            bool isEnabled = true;
            if (wItemSet.ItemExist(40969))
            {
                int xpointposition = (int)wItemSet.GetUInt(40969);
                if (xpointposition == 0 ||
                    xpointposition == 1)
                {
                    isEnabled = false;
                }
            }
            double value = 1.0;
            if (wItemSet.ItemExist(40970))
            {
                value = wItemSet.GetDouble(40970);
            }
            // Both a missing value and small ones end as 1; for example, 0.5 or -3 is shown as
            // "1". The text uses the double's default formatting for the current culture.
            if (value < 1)
                value = 1;
            ITalretecTextEditable handle = widget as ITalretecTextEditable;
            if (null != handle)
            {
                handle.IsEnabled = isEnabled;
                handle.Text = value.ToString();
            }
            wItemSet.Dispose();
            wItemSet = null;
            wPs.Dispose();
            wPs = null;
        }
    }

    /// <summary>
    /// 设定横坐标轴交叉于
    /// </summary>
    class AxisCrossesDateUpdater : HwordSelectEditableUpdater
    {
        /// <summary>
        /// Same mapping as AxisCrossesCategoryUpdater (40969: 0 to 0, 1 to 2; a present 40970
        /// forces 1; otherwise -1), but it reads the date-interval-scales set. This class defines
        /// no OnIsEnabled override.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return -1;
            TalretecParameterSetModule.TalretecParameterSet wPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.DateIntervalScales, -1, -1);
            if (null == wPs)
                return -1;
            if (!wPs.ItemExist(40961))
                return -1;
            TalretecParameterSetModule.TalretecParameterSet wItemSet = wPs.GetItemSet(40961);
            int pos = -1;
            if (wItemSet.ItemExist(40969))
            {
                int xpointposition = (int)wItemSet.GetUInt(40969);
                if (xpointposition == 0)
                {
                    pos = 0;
                }
                else if (xpointposition == 1)
                {
                    pos = 2;
                }
            }
            if (wItemSet.ItemExist(40970))
            {
                pos = 1;
            }
            wItemSet.Dispose();
            wItemSet = null;
            wPs.Dispose();
            wPs = null;
            return pos;
        }
    }

    /// <summary>
    /// 设定横坐标轴交叉于
    /// </summary>
    class AxisCrossesDateAtUpdater : HwordUpdater
    {
        /// <summary>
        /// Fills the date crossing box: it is disabled when 40969 in sub-set 40961 is 0 or 1, like
        /// the category box. The text, however, is read as a string from the outer date set rather
        /// than from the sub-set.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
                return;
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;
            TalretecParameterSetModule.TalretecParameterSet wPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.DateIntervalScales, -1, -1);
            if (null == wPs)
                return;
            if (!wPs.ItemExist(40961))
                return;
            TalretecParameterSetModule.TalretecParameterSet wItemSet = wPs.GetItemSet(40961);
            bool isEnabled = true;
            if (wItemSet.ItemExist(40969))
            {
                int xpointposition = (int)wItemSet.GetUInt(40969);
                if (xpointposition == 0 ||
                    xpointposition == 1)
                {
                    isEnabled = false;
                }
            }
            // Value 40972 is preferred over 40970, and the text becomes an empty string when
            // neither exists; no clamping is applied to date text.
            string value = "";
            if (wPs.ItemExist(40972))
            {
                value = wPs.GetString(40972);
            }
            else if (wPs.ItemExist(40970))
            {
                value = wPs.GetString(40970);
            }

            ITalretecTextEditable handle = widget as ITalretecTextEditable;
            if (null != handle)
            {
                handle.IsEnabled = isEnabled;
                handle.Text = value;
            }
            wItemSet.Dispose();
            wItemSet = null;
            wPs.Dispose();
            wPs = null;
        }
    }

    /// <summary>
    /// 系列选项组
    /// </summary>
    class SeriesOptionGroupUpdater : HwordUpdater
    {
        /// <summary>
        /// Hides the series-option group only when chart value 40979 equals 9; a missing 40979
        /// leaves it visible.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            if (null == widget)
                return;
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;
            TalretecParameterSetModule.TalretecParameterSet chartPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.ChartParameterSet, -1, -1);
            if (null == chartPs)
                return;
            bool isVisible = true;
            int charttype = -1;
            if (chartPs.ItemExist(40979))
            {
                charttype = chartPs.GetInt(40979);
                if (charttype == 9)
                {
                    isVisible = false;
                }
            }
            if (isVisible)
            {
                ((Talretec.Controls.Views.View)widget).Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                ((Talretec.Controls.Views.View)widget).Visibility = AttrType.Visibility.Collapsed;
            }
            chartPs.Dispose();
            chartPs = null;
        }
    }

    /// <summary>
    /// 标记选项组
    /// </summary>
    class MarkerOptionGroupUpdater : HwordUpdater
    {
        /// <summary>
        /// Shows the marker-option group only for chart value 40979 of 5, 7, 8 or 9, and collapses
        /// it otherwise, also when 40979 is missing. For 9, this group is visible while the
        /// series-option group is collapsed.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            if (null == widget)
                return;
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;
            TalretecParameterSetModule.TalretecParameterSet chartPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.ChartParameterSet, -1, -1);
            if (null == chartPs)
                return;
            bool isVisible = false;
            int charttype = -1;
            if (chartPs.ItemExist(40979))
            {
                charttype = chartPs.GetInt(40979);
                if(charttype == 5 ||
                    charttype == 7 ||
                    charttype == 8 ||
                    charttype == 9)
                {
                    isVisible = true;
                }
            }
            if (isVisible)
            {
                ((Talretec.Controls.Views.View)widget).Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                ((Talretec.Controls.Views.View)widget).Visibility = AttrType.Visibility.Collapsed;
            }
            chartPs.Dispose();
            chartPs = null;
        }
    }

    /// <summary>
    /// 标记类型
    /// </summary>
    class MarkerTypesUpdater : HwordSelectEditableUpdater
    {
        /// <summary>
        /// Maps the marker type, value 40961 of sub-set 40983 in the chart set, to a three-entry
        /// index: 11 gives 0, 10 gives 1, and any other or missing type gives 2.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return -1;
            TalretecParameterSetModule.TalretecParameterSet dataSeriesPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.ChartParameterSet, -1, -1);
            if (null == dataSeriesPs)
                return -1;
            int pos = 2;
            if (dataSeriesPs.ItemExist(40983))
            {
                TalretecParameterSetModule.TalretecParameterSet wItemSet = dataSeriesPs.GetItemSet(40983);
                if (wItemSet.ItemExist(40961))
                {
                    int markertype = (int)wItemSet.GetUInt(40961);
                    if (markertype == 11)
                        pos = 0;
                    else if (markertype == 10)
                        pos = 1;

                }
                wItemSet.Dispose();
                wItemSet = null;
            }
            dataSeriesPs.Dispose();
            dataSeriesPs = null;
            return pos;
        }
    }

    /// <summary>
    /// 标记格式
    /// </summary>
    class MarkerFormatUpdater : HwordUpdater
    {
        /// <summary>
        /// Sets the marker-format list from the same marker type. Types 10 and 11, which the type
        /// list maps to its first two entries, disable the list and select index 0. Any other type
        /// enables the list and uses the type itself as the index; for example, type 3 selects
        /// index 3, and a missing type selects 0.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
                return;
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;

            TalretecParameterSetModule.TalretecParameterSet dataSeriesPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.ChartParameterSet, -1, -1);
            if (null == dataSeriesPs)
                return;
            int markertype = 0;
            if (dataSeriesPs.ItemExist(40983))
            {
                TalretecParameterSetModule.TalretecParameterSet wItemSet = dataSeriesPs.GetItemSet(40983);
                if (wItemSet.ItemExist(40961))
                {
                    markertype = (int)wItemSet.GetUInt(40961);
                }
                wItemSet.Dispose();
                wItemSet = null;
            }
            // Only select-editable widgets are changed; the set is still disposed afterwards.
            ITalretecSelectEditable handle = widget as ITalretecSelectEditable;
            if (null != handle)
            {
                if (markertype == 10 ||
                    markertype == 11)
                {
                    handle.IsEnabled = false;
                    handle.SelectedIndex = 0;
                }
                else
                {
                    handle.IsEnabled = true;
                    handle.SelectedIndex = (int)markertype;
                }
            }
            dataSeriesPs.Dispose();
            dataSeriesPs = null;
        }
    }

    /// <summary>
    /// 标记尺寸
    /// </summary>
    class MarkerSizeUpdater : HwordUpdater
    {
        /// <summary>
        /// Sets the marker-size number from value 40962 of sub-set 40983, or 0 when missing. For
        /// marker types 10 and 11 the field is disabled and shows a fixed 7 instead of the stored
        /// size.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
                return;
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;

            TalretecParameterSetModule.TalretecParameterSet dataSeriesPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.ChartParameterSet, -1, -1);
            if (null == dataSeriesPs)
                return;
            // Both values default to 0, so a missing sub-set leaves the field enabled with value
            // 0.
            int markerscale = 0;
            int markertype = 0;
            if (dataSeriesPs.ItemExist(40983))
            {
                TalretecParameterSetModule.TalretecParameterSet wItemSet = dataSeriesPs.GetItemSet(40983);
                if (wItemSet.ItemExist(40962))
                {
                    markerscale = (int)wItemSet.GetUInt(40962);
                }
                if (wItemSet.ItemExist(40961))
                {
                    markertype = (int)wItemSet.GetUInt(40961);
                }
                wItemSet.Dispose();
                wItemSet = null;
            }
            ITalretecNumberEditable handle = widget as ITalretecNumberEditable;
            if (null != handle)
            {
                if (markertype == 10 ||
                    markertype == 11)
                {
                    handle.IsEnabled = false;
                    handle.Value = 7;
                }
                else
                {
                    handle.IsEnabled = true;
                    handle.Value = markerscale;
                }
            }
            dataSeriesPs.Dispose();
            dataSeriesPs = null;
        }
    }

    /// <summary>
    /// Enables or disables all children of a Linear container together: they are disabled for
    /// marker types 10 and 11 and enabled for any other or missing type. Widgets that are not
    /// Linear are left unchanged.
    /// </summary>
    class MarkerTypesEnableUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
                return;
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;

            TalretecParameterSetModule.TalretecParameterSet dataSeriesPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.ChartParameterSet, -1, -1);
            if (null == dataSeriesPs)
                return;
            bool enable = true;
            if (dataSeriesPs.ItemExist(40983))
            {
                TalretecParameterSetModule.TalretecParameterSet wItemSet = dataSeriesPs.GetItemSet(40983);
                if (wItemSet.ItemExist(40961))
                {
                    int markertype = (int)wItemSet.GetUInt(40961);
                    if (markertype == 10 ||
                        markertype == 11)
                    {
                        enable = false;
                    }

                }
                wItemSet.Dispose();
                wItemSet = null;
            }
            Linear linear = widget as Linear;
            if (null != linear)
            {
                // Each child is cast to View to reach its enabled flag.
                foreach (Widget child in linear.Children)
                {
                    ((Talretec.Controls.Views.View)child).IsEnabled = enable;
                }
            }
            dataSeriesPs.Dispose();
            dataSeriesPs = null;
        }
    }

#region PlotSeriesOnGroupUpdater
    /// <summary>
    /// 绘制系列于
    /// </summary>
    class PlotSeriesOnGroupUpdater : HwordUpdater
    {
        /// <summary>
        /// Shows the plot-series-on group for chart value 40979 of 0, 1, 2, 5, 8 or 9 and collapses
        /// it otherwise. The enabled state then goes through up to two rules, with the chart-type
        /// rule applied last.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            if (null == widget)
                return;
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return;
            TalretecParameterSetModule.TalretecParameterSet chartPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.ChartParameterSet, -1, -1);
            if (null == chartPs)
                return;
            bool isVisible = false;
            bool xy = false;
            int charttype = -1;
            if (chartPs.ItemExist(40979))
            {
                charttype = chartPs.GetInt(40979);
                if (charttype == 0 ||
                    charttype == 1 ||
                    charttype == 2 ||
                    charttype == 5 ||
                    charttype == 8 ||
                    charttype == 9)
                {
                    isVisible = true;
                    xy = charttype == 9;
                }
            }
            if (isVisible)
            {
                ((Talretec.Controls.Views.View)widget).Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                ((Talretec.Controls.Views.View)widget).Visibility = AttrType.Visibility.Collapsed;
            }
            // A present 40985 of 0 disables the group, and a missing 40985 enables it. A present
            // non-zero value leaves the enabled state as it was; for example, type 0 with 40985 =
            // 1 changes nothing.
            if (chartPs.ItemExist(40985))
            {
                if (chartPs.GetInt(40985) == 0)
                {
                    ((Talretec.Controls.Views.View)widget).IsEnabled = false;
                }
            }
            else
            {
                ((Talretec.Controls.Views.View)widget).IsEnabled = true;
            }
            // Chart type 9 disables the group after the 40985 rule, so type 9 with 40985 = 1 ends
            // visible but disabled.
            if (xy)
            {
                ((Talretec.Controls.Views.View)widget).IsEnabled = false;
            }
            chartPs.Dispose();
            chartPs = null;
        }
    }
    /// <summary>
    /// 绘制
    /// </summary>
    class PlotSeriesOnUpdater : HwordSelectEditableUpdater
    {
        /// <summary>
        /// Maps chart value 40984 to a two-entry index by inversion: 0 or a missing value selects
        /// 1, and any other value selects 0; for example, 40984 = 2 selects index 0.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HwordAppModule.HwordUIHelper UIHelper = HwordFrame.GetUIHelper();
            if (null == UIHelper)
                return -1;
            TalretecParameterSetModule.TalretecParameterSet chartPs = UIHelper.GetParameterSet(HwordAppModule.ParameterType.ChartParameterSet, -1, -1);
            if (null == chartPs)
                return -1;
            int pos = 0;
            if (chartPs.ItemExist(40984))
            {
                pos = chartPs.GetInt(40984);
            }
            chartPs.Dispose();
            chartPs = null;
            if (pos == 0)
            {
                pos = 1;
            }
            else
            {
                pos = 0;
            }
            return pos;
        }
    }
#endregion
}
