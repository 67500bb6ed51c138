/*
 * Displays one animation entry as a list-box row in WPF: an optional link-target header, a group
 * expander, and a horizontal strip of timeline bars drawn by an HslTimeLineControl. The
 * constructor sizes TimeLineBarDatas from the entry's text delay and repeat count, storing only
 * the source entry in slot 0. OnApplyTemplate then looks up the named template parts and fills the
 * remaining slots with a delay bar and repeat bars derived from slot 0. It hands all bars to the
 * timeline control and configures the header, group, bar and context-button UI. Mouse handlers
 * drive a tooltip and cursor owned by the enclosing HslAnimationTimelineListImpl, and edits,
 * expansion and dialog requests are reported outward through Notifier.
 */
using Hsl.Controls.Widget;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Automation.Peers;

using Hsl.Controls.Util;
using Lannelia.Controls.Widget;
using Talretec.Controls;
using Talretec.Controls.Native;

namespace Lannelia.Controls.Widget
{
    public class LanneliaAnimationTimelineListItem : ListBoxItem, IDisposable
    {
        /// <summary>
        /// Fixed origin of the timeline's time axis: OnApplyTemplate assigns it as the control's
        /// StartDate, and Notify_OnMove measures bar times as offsets from it, so both must use
        /// this same value.
        /// </summary>
        private static readonly DateTime currentDate = new DateTime(2016, 1, 1, 0, 0, 0);

        /// <summary>
        /// Template parts stay null until OnApplyTemplate runs; scroll is first looked up as
        /// "FoundMe", and GetScroll falls back to "TimelineBarScroll" when that lookup found
        /// nothing.
        /// </summary>
        private ScrollViewer scroll = null;
        private HslTimeLineControl timelineControl = null;
        private StackPanel linkTargetPannel = null;
        private StackPanel groupPannel = null;
        private StackPanel timelineBorder = null;
        private Button groupButton = null;
        private System.Windows.Controls.Image arrowImage = null;
        private Grid listItemGrid = null;
        /// <summary>
        /// Filled from the "TimelineContextButton" template part; Dispose disposes it and clears
        /// it.
        /// </summary>
        public HslTimeLineContextButtonImpl timelineContext { get; set; }
        /// <summary>
        /// Slot 0 holds the source entry; when a text delay is present, slot 1 holds the delay bar,
        /// and the following slots hold the repeat bars, in time order.
        /// </summary>
        public TimeLineData[] TimeLineBarDatas { get; set; }
        public ITimeLineNotify Notifier { get; set; }
        /// <summary>
        /// Read only when OnApplyTemplate copies it into the timeline control, so SetSecondsScale
        /// on its own does not rescale bars that are already shown.
        /// </summary>
        public double UnitSize { get; set; }

        /// <summary>
        /// Cached so that OnCreateAutomationPeer returns the same peer on every call; Dispose drops
        /// it.
        /// </summary>
        private AutomationPeer automationPeer = null;

        /// <summary>
        /// One-shot request consumed by InitTimelineContext: when it is true as the template is
        /// applied, the context button is shown and the flag is reset to false.
        /// </summary>
        public bool isContextButtonShow = false;

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new LanneliaAnimationTimelineListItemAutomationPeer(this);
            }
            return automationPeer;
        }

        /// <summary>
        /// Both string properties default to null and carry no change callback, so they only supply
        /// values to whatever the template binds to them.
        /// </summary>
        public static readonly DependencyProperty NumberProperty =
            DependencyProperty.Register(
            "Number",
            typeof(string),
            typeof(LanneliaAnimationTimelineListItem),
            new PropertyMetadata(null));

        public string Number
        {
            get { return (string)GetValue(NumberProperty); }
            set { SetValue(NumberProperty, value); }
        }

        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register(
            "Caption",
            typeof(string),
            typeof(LanneliaAnimationTimelineListItem),
            new PropertyMetadata(null));

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public static readonly DependencyProperty StartByImageProperty =
            DependencyProperty.Register(
            "StartByImage",
            typeof(Talretec.Controls.Image),
            typeof(LanneliaAnimationTimelineListItem),
            new PropertyMetadata(null));

        /// <summary>
        /// The setter disposes the image it replaces and increments RefCount on the new one;
        /// assigning null therefore releases the current image. A WPF binding or a direct SetValue
        /// call bypasses this CLR setter and so skips the counting.
        /// </summary>
        public Talretec.Controls.Image StartByImage
        {
            get { return (Talretec.Controls.Image)GetValue(StartByImageProperty); }
            set
            {
                // Skipping an equal value keeps a reassignment of the same instance from disposing
                // it and then counting it a second time.
                if (StartByImage != value)
                {
                    if (StartByImage != null)
                    {
                        StartByImage.Dispose();
                    }

                    SetValue(StartByImageProperty, value);

                    if (value != null)
                    {
                        ++value.RefCount;
                    }
                }
            }
        }

        public static readonly DependencyProperty AnimationTypeImageProperty =
            DependencyProperty.Register(
            "AnimationTypeImage",
            typeof(Talretec.Controls.Image),
            typeof(LanneliaAnimationTimelineListItem),
            new PropertyMetadata(null));

        /// <summary>
        /// Same replace-and-count rule as StartByImage.
        /// </summary>
        public Talretec.Controls.Image AnimationTypeImage
        {
            get { return (Talretec.Controls.Image)GetValue(AnimationTypeImageProperty); }
            set
            {
                if (AnimationTypeImage != value)
                {
                    if (AnimationTypeImage != null)
                    {
                        AnimationTypeImage.Dispose();
                    }

                    SetValue(AnimationTypeImageProperty, value);

                    if (value != null)
                    {
                        ++value.RefCount;
                    }
                }
            }
        }

        public static readonly DependencyProperty TimelineBarImageProperty =
            DependencyProperty.Register(
            "TimelineBarImage",
            typeof(Talretec.Controls.Image),
            typeof(LanneliaAnimationTimelineListItem),
            new PropertyMetadata(null));

        /// <summary>
        /// Same replace-and-count rule as StartByImage.
        /// </summary>
        public Talretec.Controls.Image TimelineBarImage
        {
            get { return (Talretec.Controls.Image)GetValue(TimelineBarImageProperty); }
            set
            {
                if (TimelineBarImage != value)
                {
                    if (TimelineBarImage != null)
                    {
                        TimelineBarImage.Dispose();
                    }

                    SetValue(TimelineBarImageProperty, value);

                    if (value != null)
                    {
                        ++value.RefCount;
                    }
                }
            }
        }

        static LanneliaAnimationTimelineListItem()
        {
            // Makes WPF look up the theme style keyed by this type, which supplies the template
            // whose named parts OnApplyTemplate fetches.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(LanneliaAnimationTimelineListItem),
                new FrameworkPropertyMetadata(typeof(LanneliaAnimationTimelineListItem))
                );
        }

        /// <summary>
        /// Only allocates the bar array and stores the source entry in slot 0. Example:
        /// TextDelayType 1 with TextDelay 500 and RepeatCount 3 gives 1 + 1 + 2 = 4 slots, while
        /// RepeatCount 0 or 1 adds no repeat slots. OnApplyTemplate relies on this exact size when
        /// it fills the remaining slots.
        /// </summary>
        public LanneliaAnimationTimelineListItem(TimeLineData data, ITimeLineNotify notify)
        {
            uint total_item_count = 1;

            if (data.TextDelayType != 0 && data.TextDelay != 0)
            {
                ++total_item_count;
            }

            if (data.RepeatCount > 1)
            {
                total_item_count += (data.RepeatCount - 1);
            }

            TimeLineBarDatas = new TimeLineData[total_item_count];
            TimeLineBarDatas[0] = data;
            Notifier = notify;
        }
        
        private bool disposed = false;

        /// <summary>
        /// Only the managed path exists; there is no finalizer, so Dispose(false) is never called
        /// from this class itself.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls are no-ops, and OnMouseLeave checks the same flag to ignore events
            // after disposal.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                scroll = null;
                linkTargetPannel = null;
                groupPannel = null;
                groupButton = null;
                arrowImage = null;
                listItemGrid = null;

                TimeLineBarDatas = null;
                Notifier = null;

                // These assignments go through the property setters, so each currently held image
                // is disposed here.
                StartByImage = null;
                AnimationTypeImage = null;
                TimelineBarImage = null;

                if (this.timelineContext != null)
                {
                    this.timelineContext.Dispose();
                    this.timelineContext = null;
                }

                if (this.timelineControl != null)
                {
                    this.timelineControl.Dispose();
                    this.timelineControl = null;
                }

                this.automationPeer = null;
            }

            disposed = true;
        }

        /// <summary>
        /// Builds the bar list from slot 0. Example: slot 0 runs from 0 s to 2 s with TextDelay 500
        /// and RepeatCount 3, giving a 4-slot array. The delay bar fills slot 1 from 2.0 s to 2.5
        /// s. The loop then adds repeat 1 from 2.5 s to 5.0 s in slot 2 and repeat 2 from 5.0 s to
        /// 7.5 s in slot 3. StartTime and EndTime of slot 0 must have values whenever a delay or
        /// repeats apply, because their Value is read.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            scroll = this.GetTemplateChild("FoundMe") as ScrollViewer;
            timelineControl = this.GetTemplateChild("TimeLineControl") as HslTimeLineControl;
            timelineContext = this.GetTemplateChild("TimelineContextButton") as HslTimeLineContextButtonImpl;
            timelineBorder = this.GetTemplateChild("TimelineBorder") as StackPanel;
            linkTargetPannel = this.GetTemplateChild("LinkTargetPannel") as StackPanel;
            groupButton = this.GetTemplateChild("ExpanderButton") as Button;
            groupPannel = this.GetTemplateChild("ExpanderPannel") as StackPanel;
            arrowImage = this.GetTemplateChild("ArrowImage") as System.Windows.Controls.Image;
            listItemGrid = this.GetTemplateChild("ItemGrid") as Grid;

            if (scroll != null)
            {
                scroll.SizeChanged += new SizeChangedEventHandler(scroll_SizeChanged);
            }

            if (groupButton != null)
            {
                groupButton.Click += new RoutedEventHandler(OnExpand);
            }

            ObservableCollection<ITimeLineDataItem> TimeLineBars = new ObservableCollection<ITimeLineDataItem>();

            // The source bar is numbered 0; repeat bars are numbered from 1 upward by
            // repeat_count.
            TimeLineBarDatas[0].TimelineBarNumber = 0;
            TimeLineBars.Add(TimeLineBarDatas[0]);

            // A delay bar exists only when both the delay type and the delay length are nonzero,
            // which matches the extra slot counted in the constructor.
            bool now_delay_bar = (TimeLineBarDatas[0].TextDelayType != 0 && TimeLineBarDatas[0].TextDelay != 0) ? true : false;
            uint index = 0;
            uint total_index = 0;

            // total_index is the last slot the loop fills; with RepeatCount 0 or 1 it stays 0, so
            // no repeat bars are added.
            if (TimeLineBarDatas[0].RepeatCount > 0)
            {
                total_index = TimeLineBarDatas[0].RepeatCount - 1;
            }

            if (now_delay_bar)
            {
                // The delay bar starts where slot 0 ends and lasts TextDelay milliseconds; it
                // keeps slot 0's start as TextDelayStartTime and reuses number 0.
                TimeLineData delay_data = new TimeLineData();
                delay_data.StartTime = TimeLineBarDatas[0].EndTime;
                delay_data.EndTime = TimeLineBarDatas[0].EndTime.Value.AddMilliseconds(TimeLineBarDatas[0].TextDelay);
                delay_data.PresetClass = TimeLineBarDatas[0].PresetClass;
                delay_data.IsTextDelayControl = true;
                delay_data.TextDelayType = TimeLineBarDatas[0].TextDelayType;
                delay_data.TextDelayStartTime = TimeLineBarDatas[0].StartTime;
                delay_data.TimelineBarNumber = index;
                // Slot 0 also records where its delay ends.
                TimeLineBarDatas[index].TextDelayEndTime = delay_data.EndTime;

                TimeLineBarDatas[index + 1] = delay_data;
                TimeLineBars.Add(delay_data);
                // Raising total_index together with index shifts the repeat bars one slot to the
                // right, past the delay bar.
                ++index;
                ++total_index;
            }

            uint repeat_count = 1;
            while (index < total_index)
            {
                // Each repeat starts where the previous slot ends, so the bars sit back to back.
                TimeLineData lhs = TimeLineBarDatas[index];
                // Built from slot 0 through this constructor; the timing, number and text-delay
                // fields are then overwritten.
                TimeLineData rhs = new TimeLineData(TimeLineBarDatas[0]);
                                
                rhs.StartTime = lhs.EndTime.Value;
                // Duration of one repeat equals slot 0's duration.
                rhs.EndTime = rhs.StartTime.Value.Add(TimeLineBarDatas[0].EndTime.Value.Subtract(TimeLineBarDatas[0].StartTime.Value));

                if (now_delay_bar)
                {
                    // When a delay bar exists, its length (slot 1) is added to each repeat, so in
                    // the example each repeat covers 2.5 s.
                    rhs.EndTime = rhs.EndTime.Value.Add(TimeLineBarDatas[1].EndTime.Value.Subtract(TimeLineBarDatas[1].StartTime.Value));
                }

                rhs.TimelineBarNumber = repeat_count;
                // Repeat bars carry no text delay of their own.
                rhs.TextDelayEndTime = null;
                rhs.TextDelayType = 0;
                rhs.TextDelay = 0;

                TimeLineBarDatas[index + 1] = rhs;
                TimeLineBars.Add(rhs);

                ++index;
                ++repeat_count;
            }
            
            // The template must provide the "TimeLineControl" part, because it is used here
            // without a null check.
            timelineControl.StartDate = currentDate;
            timelineControl.Items = TimeLineBars;
            timelineControl.UnitSize = UnitSize;
          
            // These run after the bars are set up and read their state from slot 0.
            InitLinkTarget(TimeLineBarDatas[0].IsLinkTarget);
            InitGroupUI(TimeLineBarDatas[0].ItemUIState);
            InitTimelinebar(TimeLineBarDatas[0].IsShowTimelinebar);
            InitTimelineContext();
        }

        /// <summary>
        /// For a link target, the title comes from a string resource. The contents line reads ":
        /// contents" when LinkTargetName is empty, and ": name: contents" otherwise, with newlines
        /// in the contents turned into spaces. Without a link target the panel is collapsed to zero
        /// height.
        /// </summary>
        private void InitLinkTarget(bool IsLinkTarget)
        {
            if (IsLinkTarget)
            {
                string owner = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_StartOptionTitle");
                string object_name = null;

                if (string.IsNullOrEmpty(TimeLineBarDatas[0].Contents))
                {
                    object_name = string.Format(": {0}", TimeLineBarDatas[0].LinkTargetName);
                }

                if (string.IsNullOrEmpty(TimeLineBarDatas[0].LinkTargetName))
                {
                    // This if/else always assigns object_name, so its result is what the text
                    // block shows.
                    object_name = string.Format(": {0}", TimeLineBarDatas[0].LinkTargetContents.Replace("\n", " "));
                }
                else {
                    object_name = string.Format(": {0}: {1}", TimeLineBarDatas[0].LinkTargetName, TimeLineBarDatas[0].LinkTargetContents.Replace("\n", " ")); 
                }
                    
                TextBlock TxtBlockButtonTitle = this.GetTemplateChild("LinkTargetTextButtonTitle") as TextBlock;
                TextBlock TxtBlockButtonContents = this.GetTemplateChild("LinkTargetTextButtonContents") as TextBlock;

                // Text is written only when both text blocks exist in the template.
                if (TxtBlockButtonTitle != null && TxtBlockButtonContents != null)
                {
                    TxtBlockButtonTitle.Text = owner;
                    TxtBlockButtonContents.Text = object_name;
                }

                // Items with a nonzero Index get a 12-pixel top margin above the bar border.
                if (TimeLineBarDatas[0].Index != 0)
                {
                    timelineBorder.Margin = new Thickness(0, 12, 0, 0);
                }
            }
            else if (linkTargetPannel != null)
            {
                linkTargetPannel.Height = 0;
                linkTargetPannel.Visibility = Visibility.Collapsed;
                timelineBorder.Margin = new Thickness(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Collapses the group panel to zero height and hides the expander button.
        /// </summary>
        private void HideGroupPanel()
        {
            if ((groupPannel == null) && (groupButton == null))
            {
                return;
            }

            groupPannel.Height = 0;
            groupButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Styles the group border by ItemUIState. States 1 and 2 hide the expander: state 1 draws
        /// every edge but the bottom, and state 2 draws only the sides. States 3 and 4 keep the
        /// expander: state 3 draws every edge but the top with the fold arrow, and state 4 draws
        /// all four edges with the unfold arrow. State 0 and unknown values only hide the expander,
        /// and nothing runs when the template has no "ArrowImage".
        /// </summary>
        private void InitGroupUI(uint ItemUIState)
        {
            if (this.arrowImage == null)
            {
                return;
            }

            if (ItemUIState == 0)
            {
                HideGroupPanel();
            }
            else
            {
                Border groupBorder = this.GetTemplateChild("PART_GroupItem") as Border;

                switch (ItemUIState)
                {
                    case 1:
                        HideGroupPanel();
                        timelineBorder.Margin = new Thickness(0, 3, 0, 0);
                        groupBorder.CornerRadius = new CornerRadius(2, 2, 1, 1);
                        groupBorder.BorderThickness = new Thickness(1, 1, 1, 0);
                        groupBorder.BorderBrush = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineListGroup.Border.Default"];
                        break;

                    case 2:
                        HideGroupPanel();
                        groupBorder.BorderThickness = new Thickness(1, 0, 1, 0);
                        groupBorder.BorderBrush = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineListGroup.Border.Default"];
                        break;

                    // State 3 pairs the fold arrow with the hide-list tooltip, and OnExpand
                    // switches it to 4.
                    case 3:
                        arrowImage.Source = LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("hor_fold.png").Source;
                        timelineBorder.Margin = new Thickness(0, 0, 0, 1);
                        groupPannel.Margin = new Thickness(-1, 1, -1, 3);
                        groupBorder.CornerRadius = new CornerRadius(1, 1, 2, 2);
                        groupBorder.Margin = new Thickness(-2, -2, -2, 2);
                        groupBorder.BorderThickness = new Thickness(1, 0, 1, 1);
                        groupBorder.BorderBrush = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineListGroup.Border.Default"];
                        groupButton.ToolTip = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_HideGroupList");
                        break;

                    // State 4 pairs the unfold arrow with the show-list tooltip, and OnExpand
                    // switches it back to 3.
                    case 4:
                        arrowImage.Source = LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("hor_unfold.png").Source;
                        timelineBorder.Margin = new Thickness(0, 3, 0, 1);
                        groupPannel.Margin = new Thickness(-1, 1, -1, 3);
                        groupBorder.Margin = new Thickness(-2, -2, -2, 2);
                        groupBorder.CornerRadius = new CornerRadius(2, 2, 2, 2);
                        groupBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                        groupBorder.BorderBrush = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineListGroup.Border.Default"];
                        groupButton.ToolTip = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_ShowGroupList");
                        break;

                    default:
                        HideGroupPanel();
                        break;
                }
            }
        }

        /// <summary>
        /// When bars are hidden, column 3 takes all remaining width and column 4 shrinks to zero,
        /// so the item grid must have at least five columns.
        /// </summary>
        private void InitTimelinebar(Boolean IsShowTimelinebar)
        {
            if (!IsShowTimelinebar)
            {
                GetScroll().Visibility = Visibility.Collapsed;
                listItemGrid.ColumnDefinitions[3].Width = new GridLength(1, GridUnitType.Star);
                listItemGrid.ColumnDefinitions[4].Width = new GridLength(0, GridUnitType.Pixel);
            }
        }

        /// <summary>
        /// Shows the context button once when isContextButtonShow was set before the template
        /// applied, and clears the flag; otherwise the button is Hidden, which keeps its layout
        /// space.
        /// </summary>
        private void InitTimelineContext()
        {
            if (timelineContext != null)
            {
                if (isContextButtonShow)
                {
                    timelineContext.Visibility = Visibility.Visible;
                    isContextButtonShow = false;
                    return;
                }

                timelineContext.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Converts slot 0's times to offsets from currentDate, rounds them to tenths of a second
        /// and reports them in milliseconds. Example: a start of 1.234 s becomes 1.2 s and then
        /// 1200 ms. The text delay is taken from slot 1, the delay bar, and sent only when
        /// IsTextDelayChanged is true; otherwise 0 is sent.
        /// </summary>
        public void Notify_OnMove(bool IsTextDelayChanged)
        {
            TimeSpan StartDateDiff = TimeLineBarDatas[0].StartTime.Value - currentDate;
            TimeSpan EndDateDiff = TimeLineBarDatas[0].EndTime.Value - currentDate;

            // Math.Round with one digit uses the default midpoint-to-even rule.
            double startSecond = Math.Round(StartDateDiff.TotalSeconds, 1);
            double endSecond = Math.Round(EndDateDiff.TotalSeconds, 1);

            uint startMilisecond = (uint)(startSecond * 1000);
            uint endMilisecond = (uint)(endSecond * 1000);
            uint textDelayMilisecond = 0;

            if (IsTextDelayChanged)
            {
                textDelayMilisecond = TimeLineBarDatas[1].TextDelay;
            }

            // The host identifies the entry by slot 0's Index.
            Notifier.Notify_ChangeStartEndTime(TimeLineBarDatas[0].Index, startMilisecond, endMilisecond, textDelayMilisecond);
        }

        public void Notify_PopUp_Context()
        {
            Notifier.Notify_PopUp_Context();
        }

        public void Notify_PopUp_Dialog(uint id)
        {
            Notifier.Notify_PopUp_Dialog(id);
        }

        /// <summary>
        /// Finds the enclosing list that owns the shared tooltip and cursor; the as-cast yields
        /// null when no such ancestor is found.
        /// </summary>
        private HslAnimationTimelineListImpl GetTimelineList()
        {
            return HslSearchControl.GetParent(this, typeof(HslAnimationTimelineListImpl), true) as HslAnimationTimelineListImpl;
        }

        /// <summary>
        /// Lazy lookup: an already found part, such as "FoundMe" from OnApplyTemplate, takes
        /// priority over "TimelineBarScroll".
        /// </summary>
        public ScrollViewer GetScroll()
        {
            if (this.scroll == null)
            {
                this.scroll = this.GetTemplateChild("TimelineBarScroll") as ScrollViewer;
            }

            return this.scroll;

        }

        public HslTimeLineControl GetTimelineControl()
        {
            if (this.timelineControl == null)
            {
                this.timelineControl = this.GetTemplateChild("TimeLineControl") as HslTimeLineControl;
            }


            // A second miss forces a layout pass, which can apply the template, and then the
            // lookup is retried once.
            if (timelineControl == null)
            {
                this.UpdateLayout();
                this.timelineControl = this.GetTemplateChild("TimeLineControl") as HslTimeLineControl;
            }

            return this.timelineControl;
        }

        public HslTimeLineContextButtonImpl GetTimelineContextButton()
        {
            if (this.timelineContext == null)
            {
                this.timelineContext = this.GetTemplateChild("TimelineContextButton") as HslTimeLineContextButtonImpl;
            }

            return this.timelineContext;
        }

        public Grid GetListItemGrid()
        {
            if (this.listItemGrid == null)
            {
                this.listItemGrid = this.GetTemplateChild("ItemGrid") as Grid;
            }

            return this.listItemGrid;
        }

        /// <summary>
        /// Clamps the pointer's X into [0, ActualWidth - tooltipWidth] so the tooltip stays inside
        /// the item. Example: width 300 with tooltip 120 gives end 180, so X 250 returns 180 and X
        /// -5 returns 0. The end check runs last, so a tooltip wider than the item gives a negative
        /// end, and that value is returned.
        /// </summary>
        public double GetCurrentOffset(Point pt, double tooltipWidth)
        {
            double offset = 0.0;

            double start = 0.0;
            double end = this.ActualWidth - tooltipWidth;

            offset = pt.X;

            if (pt.X < start)
            {
                offset = start;
            }

            if (pt.X > end)
            {
                offset = end;
            }

            return offset;
        }

        /// <summary>
        /// Updates only the stored value; the timeline control receives it when OnApplyTemplate
        /// runs.
        /// </summary>
        public void SetSecondsScale(double size)
        {
            UnitSize = size;
        }

        public double GetSecondsScale()
        {
            return UnitSize;
        }

        /// <summary>
        /// Closes the shared tooltip and resets the cursor when the pointer leaves; nothing happens
        /// after disposal or when no list or tooltip is found.
        /// </summary>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            if (disposed)
            {
                return;
            }
            
            HslAnimationTimelineListImpl frame = GetTimelineList();

            if (frame == null)
            {
                return;
            }

            ExtendToolTip toolTip = frame.GetToolTip();

            if (toolTip == null)
            {
                return;
            }

            toolTip.IsOpen = false;

            if (frame != null)
            {
                frame.SetCursor(-1);
            }
        }

        /// <summary>
        /// Runs only while no mouse button is pressed and the list is not dragging. It builds the
        /// tooltip text, then converts the pointer into each part's coordinates and checks the
        /// regions in order: bars first, then the link panel, the expander and the visible context
        /// button. If none of these matched and the entry has no indefinite timing, the tooltip is
        /// opened.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if(e.LeftButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed || e.MiddleButton == MouseButtonState.Pressed)
            {
                return;
            }

            HslAnimationTimelineListImpl timelineList = GetTimelineList();
            if (timelineList == null)
            {
                return;
            }

            ExtendToolTip toolTip = timelineList.GetToolTip();
            if (toolTip == null)
            {
                return;
            }

            if (timelineList.CurrentMouseMoveStyle == MouseMoveStyle.Drag)
            {
                toolTip.IsOpen = false;
                return;
            }

            toolTip.PlacementTarget = this;

            // Text falls back to Name when Contents is empty. Group states 2 and 3, or an empty
            // Name, show only Contents; otherwise both are shown, with newlines in Contents turned
            // into spaces.
            string content;
            if (TimeLineBarDatas[0].Contents == null || TimeLineBarDatas[0].Contents.Length == 0)
            {
                content = string.Format("{0}\n{1}: {2}", TimeLineBarDatas[0].NodeString, TimeLineBarDatas[0].AnimationString, TimeLineBarDatas[0].Name);
            }
            else if (TimeLineBarDatas[0].ItemUIState == 2 || TimeLineBarDatas[0].ItemUIState == 3 || string.IsNullOrEmpty(TimeLineBarDatas[0].Name))
            {
                content = string.Format("{0}\n{1}: {2}", TimeLineBarDatas[0].NodeString, TimeLineBarDatas[0].AnimationString, TimeLineBarDatas[0].Contents.Replace("\n", " "));
            }
            else
            {
                content = string.Format("{0}\n{1}: {2}: {3}", TimeLineBarDatas[0].NodeString, TimeLineBarDatas[0].AnimationString, TimeLineBarDatas[0].Name, TimeLineBarDatas[0].Contents.Replace("\n", " "));
            };

            toolTip.Content = content;
            toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;

            // The measured width, capped at the tooltip's MaxWidth, feeds GetCurrentOffset so the
            // clamping accounts for the tooltip's size.
            double tooltipsWidth = this.MeasureString(content);

            if (tooltipsWidth > toolTip.MaxWidth)
            {
                tooltipsWidth = toolTip.MaxWidth;
            }

            toolTip.HorizontalOffset = this.GetCurrentOffset(e.GetPosition(this), tooltipsWidth);

            Point firstTimelineBarPoint = e.GetPosition(this.timelineControl.GetFirstTimeLineBar());
            Point linkTargetPannelPoint = e.GetPosition(this.linkTargetPannel);
            Point groupButtonPoint = e.GetPosition(this.groupButton);
            Point timelineContextPoint = e.GetPosition(this.timelineContext);

            // The bar region is the summed width of all bar controls plus a 2-pixel left margin,
            // between 4 pixels below the control's top and 5 pixels above its bottom.
            double itemBarWidth = 0.0;
            int count = this.timelineControl.GetTimeLineBarControlCount();
            for (int i = 0; i < count; i++)
            {
                itemBarWidth += timelineControl.GetTimeLineBarControlAt(i).Width;
            }

            double timelineControlHeight = this.timelineControl.ActualHeight;
            double linkTargetPannelWidth = this.linkTargetPannel.ActualWidth;
            double linkTargetPannelHeight = this.linkTargetPannel.ActualHeight;
            double groupButtonWidth = this.groupButton.ActualWidth;
            double groupButtonHeight = this.groupButton.ActualHeight;
            double timelineContextWidth = this.timelineContext.ActualWidth;
            double timelineContextHeight = this.timelineContext.ActualHeight;

            int timelineControlTop = 4;
            int timelineControlBottom = 5;
            int itemBarControlMarginLeft = 2;

            //Conner-Case: Timeline Timeline Bar Is Visibility Control
            if ((firstTimelineBarPoint.X >= 0) && (firstTimelineBarPoint.X <= (itemBarWidth + itemBarControlMarginLeft)) &&
                (firstTimelineBarPoint.Y >= timelineControlTop) && (firstTimelineBarPoint.Y <= timelineControlHeight - timelineControlBottom))
            {
                toolTip.IsOpen = false;
                return;
            }

            //Conner-Case: Link Target Panel vs Timeline Timeline Bar Control
            if ((linkTargetPannelPoint.X >= 0) && (linkTargetPannelPoint.X <= linkTargetPannelWidth) &&
                (linkTargetPannelPoint.Y >= 0) && (linkTargetPannelPoint.Y <= linkTargetPannelHeight))
            {
                toolTip.IsOpen = false;
                timelineList.SetCursor(-1);
                return;
            }

            //Conner-Case: Group Expander vs Timeline Timeline Bar Control
            if ((groupButtonPoint.X >= 0) && (groupButtonPoint.X <= groupButtonWidth) &&
                (groupButtonPoint.Y >= 0) && (groupButtonPoint.Y <= groupButtonHeight))
            {
                toolTip.IsOpen = false;
                timelineList.SetCursor(-1);
                return;
            }

            //Conner-Case: Context vs Timeline Timeline Bar Control
            if (timelineContext.IsVisible && ((timelineContextPoint.X >= 0) && (timelineContextPoint.X <= timelineContextWidth) &&
                (timelineContextPoint.Y >= 0) && (timelineContextPoint.Y <= timelineContextHeight)))
            {
                toolTip.IsOpen = false;
                timelineList.SetCursor(-1);
                return;
            }

            //Conner-Case: Repeat Infinity and Until Next Click or Duration Infinity
            if (TimeLineBarDatas[0].IsIndefiniteRepeatCount || TimeLineBarDatas[0].IsIndefiniteTime)
            {
                // Item Bar Area
                if ((firstTimelineBarPoint.X >= 0) &&
                    (firstTimelineBarPoint.Y >= timelineControlTop) && (firstTimelineBarPoint.Y <= timelineControlHeight - timelineControlBottom))
                {
                    toolTip.IsOpen = false;
                    return;
                }
            }
            else
            {
                toolTip.IsOpen = true;
                timelineList.SetCursor(-1);
            }
        }

        /// <summary>
        /// A double click asks the host for dialog 1 and marks the event handled, except when
        /// LayoutType 1 is combined with SlideType 2 or 3, where it does nothing. A single click
        /// only moves focus to the item.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                if (TimeLineBarDatas[0].LayoutType == 1)
                {
                    if ((TimeLineBarDatas[0].SlideType == 3) || (TimeLineBarDatas[0].SlideType == 2))
                    {
                        return;
                    }
                }

                this.Notify_PopUp_Dialog(1);
                e.Handled = true;
            }
            else
            {
                if (!this.IsFocused)
                {
                    this.Focus();
                }
            }
        }

        /// <summary>
        /// Right press focuses the item as a single left click does.
        /// </summary>
        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            if (!this.IsFocused)
            {
                this.Focus();
            }
        }

        /// <summary>
        /// Measures the text in device-independent units using this item's font settings; the brush
        /// does not affect the width.
        /// </summary>
        private double MeasureString(string candidate)
        {
            var formattedText = new FormattedText(candidate,
            System.Globalization.CultureInfo.CurrentUICulture,
            System.Windows.FlowDirection.LeftToRight,
            new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch),
            this.FontSize,
            Brushes.Black,
            CoordinateUtil.PixelsPerDip);

            return formattedText.Width;
        }

        /// <summary>
        /// Toggles ItemUIState between 4 and 3, swapping the arrow image and reporting true when
        /// moving to 3 and false when moving to 4. Any other state is left unchanged with no
        /// notification.
        /// </summary>
        public void OnExpand(object sender, RoutedEventArgs e)
        {
            if (TimeLineBarDatas[0].ItemUIState == 4)
            {
                TimeLineBarDatas[0].ItemUIState = 3;
                arrowImage.Source = LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("hor_fold.png").Source;
                Notifier.Notify_OnExpand(TimeLineBarDatas[0].Index, true);
            }
            else if (TimeLineBarDatas[0].ItemUIState == 3)
            {
                TimeLineBarDatas[0].ItemUIState = 4;
                arrowImage.Source = LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("hor_unfold.png").Source;
                Notifier.Notify_OnExpand(TimeLineBarDatas[0].Index, false);
            }
        }

        /// <summary>
        /// Each bar redraws its background for the new scroll viewport width; null entries are
        /// skipped.
        /// </summary>
        private void scroll_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            int count = this.timelineControl.GetTimeLineBarControlCount();

            for (int i = 0; i < count; i++)
            {
                HslTimeLineBarControl item = this.timelineControl.GetTimeLineBarControlAt(i);
                if (item != null)
                {
                    item.DrawBackground(true, false, e.NewSize.Width);
                }

            }
        }

    }
}
