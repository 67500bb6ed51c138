/*
 * Rebuilds the animation timeline list widget from the workspace's animation data, one row per
 * animation, with a step number, a start-mode icon, an effect-type icon, a caption and timing
 * bars. OnUpdate finds or creates the shared animation base and notifier, handles selection-only
 * and scale-only updates early, then walks the animations in order. Rows are replaced only where
 * their data changed, and rows left over at the end are removed. The private helpers map a preset
 * class, animation id, node type or command type to images and localized strings for each row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Commands;
using Talretec.Foundation.Interface;
using HslAppModule;
using Hsl.Controls.Widget;
using Hsl.Define;
using static Hsl.Define.HslDef;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static Hsl.Define.HslAnimationDef;
using HslTimeNodePresetClassType = Hsl.Controls.Widget.HslTimeNodePresetClassType;
using HslAnimationTimelineListItem = Lannelia.Controls.Widget.LanneliaAnimationTimelineListItem;
using Talretec.Presenter;

namespace Hsl.Updater.Workspace
{
    class AnimationTimelineListUpdater : HslUpdater
    {
        public uint Top { get; set; }
        /*애니메이션 이미지 리스트*/
        private const string	Imglst_AppearName			= "sm_animation_appear.png";
        private const string	Imglst_AppearBothName		= "sm_animation_appear_both.png";
        private const string	Imglst_ImposingName			= "sm_animation_imposing.png";
        private const string	Imglst_ImposingBothName		= "sm_animation_imposing_both.png";
        private const string	Imglst_ImposingTextName		= "sm_animation_imposing_text.png";
        private const string	Imglst_DisappearName		= "sm_animation_disappear.png";
        private const string	Imglst_DisappearBothName	= "sm_animation_disappear_both.png";
        private const string	Imglst_CustomName			= "workspace_anim_custom.png";
        private const string	Img_StartByClick			= "sm_mouse.xaml";
        private const string	Img_StartBySerial			= "sm_animationspeed.xaml";
        private const string	Img_StartByConcurrent		= "sm_empty.png";
        private const string	Img_MultimediaPlay			= "sm_multimediaplay.png";
        private const string	Img_MultimediaPause			= "sm_multimediapause.png";
        private const string	Img_MultimediaStop			= "sm_multimediastop.png";
        /// <summary>
        /// Size in pixels of the cell that GetAnimationImage crops out of each effect-type image,
        /// so every type icon is 16 by 16.
        /// </summary>
        private readonly int TypeItemWidth = 16;
        private readonly int TypeItemHeight = 16;

        /// <summary>
        /// Values are compared against the ItemUIState number each animation item reports, to tell
        /// where a row sits inside an expanded or folded group.
        /// </summary>
        private enum AnimationItemUIState
        {
            None = 0,
            Top = 1,
            Middle = 2,
            ExtendedBottom = 3,
            FoldedBottom = 4
        }

        private enum AnimationToolBarGroup
        {
            AnimationToolbarNoneGroup = 0,
            AnimationToolbarApperGroup = 1,
            AnimationToolbarEmphasisGroup = 2,
            AnimationToolbarFinishGroup = 3,
            AnimationToolbarMovePathGroup = 4,
            AnimationToolbarGroupCount = 5
        };

        /// <summary>
        /// Enabled only when the base updater allows it and the active layout is the animation
        /// grid, the animation workspace or the VSTO animation layout.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame current = HslApp.Instance.Current;
            if (current == null)
                return false;

            int toolTab = current.LayoutManager.GetActiveLayoutType();
            switch (toolTab)
            {
                case (int)AnimationLayout.Type.Grid:
                case (int)AnimationLayout.Type.Workspace:
                case (int)VSTOLayout.Type.Animation:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Order matters here: links (ruler, notifier, update site, play button) are set up first,
        /// then a selection-only or scale-only update returns early, and only then are the rows
        /// rebuilt, trimmed and reselected.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HslAnimationTimelineList timeline = widget as HslAnimationTimelineList;
            if (timeline == null)
                return;

            ITalretecView parent = widget.Parent;
            if (parent == null)
                return;

            // The ruler is looked up by name among the parent's descendants only once; after
            // SetRuler the timeline keeps it, and later passes, including the scroll restore at
            // the end, read it from there.
            HslAnimationTimelineRuler ruler = timeline.GetRuler();
            if (ruler == null)
            {
                ruler = parent.Find("TimeLine_Ruler", true) as HslAnimationTimelineRuler;
                if (ruler != null) timeline.SetRuler(ruler);
            }

            HslFrame current = HslApp.Instance.Current;
            if (current == null)
                return;

            if (current.FrameProxy == null)
                return;

            var workspaceManager = current.FrameProxy.GetWorkspaceManager();
            if (workspaceManager == null)
                return;

            var layoutManager = current.LayoutManager;
            if (layoutManager == null)
                return;

            int activeLayout = layoutManager.GetActiveLayoutType();

            var notifier = timeline.GetNotifier();

            HslWSAnimationBase wsAnimbBase = null;
            // The animation base is taken from the timeline's own notifier when one exists, so
            // every pass works on the same base object; otherwise a new one is built around the
            // workspace manager's animation base.
            AnimationTimelineNotifier animNotifier = notifier as AnimationTimelineNotifier;
            if (animNotifier != null)
            {
                wsAnimbBase = animNotifier.AnimationBase;
            }
            else
            {
                wsAnimbBase = new HslWSAnimationBase(workspaceManager.GetAnimationBase());
            }
            if (wsAnimbBase == null) return;
            
            wsAnimbBase.Clean();
            // The notifier is created and attached only when the timeline has none, which is what
            // lets the next pass reuse its AnimationBase instead of building a new one.
            if (notifier == null)
            {
                notifier = new AnimationTimelineNotifier(wsAnimbBase, timeline);
                timeline.SetNotifier(notifier);
            }

            // The control site is attached once; later passes keep the one already set.
            if (timeline.GetUpdateSite() == null)
            {
                AnimationTimelineCtrlSite TimelimeCtrlSite = new AnimationTimelineCtrlSite();
                timeline.SetUpdateSite(TimelimeCtrlSite);
            }
            if (timeline.GetPlayButton() == null)
            {
                var AnimationWorkspacePlay = parent.Find("AnimationWorkspacePlay", true) as Talretec.Controls.Widgets.Button;
                timeline.SetPlayButton(AnimationWorkspacePlay); // Slide 재생 버튼에서 Slide재생과 리스트의 재생이 겹칠 경우에 재생버튼을 정상화 보여주기 문제를 해결하기 위해
            }

            // A selection-only update copies the selection between list and animation base and
            // returns without rebuilding any rows.
            if (flag == (int)WSUF.WSUF_SELECT)
            {
                // When the selection started in the list itself, the flag is cleared and nothing
                // is pushed back, so the list's own selection is not overwritten by the shape
                // selection.
                if (timeline.IsItemSelected)
                {
                    timeline.IsItemSelected = false;
                    return;
                }
                List<int> selectItem = wsAnimbBase.GetShapeSelect();
                timeline.SetSelectedIndex(selectItem);
                wsAnimbBase.SetSelectItems(selectItem);
                return;
            }

            //시간설정의 값을 표시한다.
            double workspaceProperty = HslApp.Instance.WorkspaceProperty.GetProperty(HslWorkspaceProperty.HSL_TIMELINE_SECONDS_UNITSIZE);
            double timelineScale = timeline.GetSecondsScale();
            // A scale of 0 means the timeline has no scale yet and falls through to the full
            // rebuild, where each row gets the scale. A non-zero scale that differs from the
            // workspace setting is applied to the whole timeline, and the pass returns without
            // rebuilding rows.
            if (timelineScale != 0 && timelineScale != workspaceProperty)
            {
                timeline.SetSecondsScale(workspaceProperty);
                timeline.UpdateSecondsScale();
                return;
            }
            // The preview flag is only ever switched on here; while it is set, rows are built in
            // preview form and the selection is cleared at the end.
            if (wsAnimbBase.IsPlayPreviewing() && !timeline.IsAnimationPreviewRun)
            {
                timeline.IsAnimationPreviewRun = true;
            }

            bool isChanged = false;
            bool isTopExtendedBottom = false;
            // number is the step label shown on a row, progressNumber counts click steps,
            // skipValue counts animations that returned no item info, and subItemCount counts
            // extra rows added by preview text splits. Together the last two map an animation
            // index to a row index.
            int number = 0;
            int progressNumber = 0;
            int skipValue = 0;
            int itemCount = timeline.GetCount();

            int itemCount2 = wsAnimbBase.GetAnimationCount();
            uint subItemCount = 0;
            // Trailing rows beyond the animation count are dropped first by removing at the same
            // index repeatedly. For example, 5 rows and 3 animations remove index 3 twice, leaving
            // 3 rows.
            while (itemCount > itemCount2)
            {
                timeline.RemoveAt(itemCount2);
                itemCount--;
            }
            uint i = 0;
            for (; i < itemCount2; i++)
            {
                AnimItemDataType item = new AnimItemDataType();
                // Only items whose info could be read produce a row; the else branch at the end of
                // the loop handles the rest.
                if (wsAnimbBase.GetItemInfo(i, item))
                {
                    // A link target starts a new numbered section, so both counters reset. During
                    // preview, the loop stops at the first link target after index 0, so only the
                    // animations before it are shown.
                    if (item.IsLinkTarget)
                    {
                        if (timeline.IsAnimationPreviewRun && i != 0)
                        {
                            break;
                        }
                        number = 0;
                        progressNumber = 0;
                    }

                    string numberStr = "";
                    // Each on-click item raises the step number and gets it as its label. Example:
                    // on-click, with-current, on-click at indexes 0 to 2 get labels "1", "" and
                    // "2", and progressNumber goes 0, 0, 1.
                    if (item.NodeType == (uint)HslTimeNodeType.eTimeNodeType_OnClick)
                    {
                        number++;
                        if (i != 0 || progressNumber != 0)
                        {
                            progressNumber++;
                        }
                        numberStr = Convert.ToString(number);
                    }
                    else
                    {
                        // A non-click first item is labeled with the current number, 0, unless it
                        // is a link target, which starts counting at 1. Later non-click items get
                        // an empty label unless they open a link-target section.
                        if (i == 0)
                        {
                            if (item.IsLinkTarget)
                            {
                                progressNumber = 0;
                                number = 1;
                                numberStr = Convert.ToString(number);
                            }
                            else
                            {
                                numberStr = Convert.ToString(number);
                            }
                        }
                        else if (item.IsLinkTarget && number == 0)
                        {
                            progressNumber = 0;
                            number = 1;
                            numberStr = Convert.ToString(number);
                        }
                    }

                    double lineWidth1 = 0;
                    double item_Duration = 0;
                    // For the normal icon type, the item's EndTime is treated as a duration, so
                    // the bar ends at StartTime + EndTime. For example, start 500 and end 1000
                    // give a bar ending at 1500 ms. Media pause and play items keep width and
                    // duration at 0.
                    ButtonIconType iconType = ConvertButtonIconType(item.PresetClass, (int)item.PresetID);
                    if (iconType == ButtonIconType.normal)
                    {
                        lineWidth1 = item.StartTime + item.EndTime;
                        item_Duration = item.EndTime;
                    }
                    // Fixed base instant; millisecond offsets are added to it so start, end and
                    // limit positions can be carried as DateTime values.
                    DateTime zero = new DateTime(2016, 1, 1, 0, 0, 0);
                    TimeLineData timelineData = new TimeLineData
                    {
                        TimenodeID = item.TimenodeID,
                        Index = i,
                        ListIndex = number,
                        ProgressIndex = progressNumber,
                        PresetClass = item.PresetClass,
                        AnimationID = item.AnimationID,
                        NodeType = item.NodeType,
                        IsIndefiniteTime = item.IsIndefiniteTime,
                        StartTime = zero.AddMilliseconds(item.StartTime),
                        EndTime = zero.AddMilliseconds(lineWidth1),
                        Name = item.Name,
                        Contents = item.Contents,
                        IsLinkTarget = item.IsLinkTarget,
                        LinkTargetName = item.LinkTargetName,
                        LinkTargetContents = item.LinkTargetContents,
                        IsNextClick = item.IsNextClick,
                        IsNextSlide = item.IsNextSlide,
                        IsIndefiniteRepeatCount = item.IsIndefiniteRepeatCount,
                        RepeatCount = item.RepeatCount,
                        ItemUIState = item.ItemUIState,
                        GroupID = (int)item.GroupID,
                        BtnIconType = iconType,
                        NodeString = GetNodeString(item.NodeType),
                        TextDelayType = item.TextDelayType,
                        TextDelay = item.TextDelay,
                        TextIsAbsoluteDelay = item.TextIsAbsoluteDelay,
                        IsShowTimelinebar = (timeline.IsAnimationPreviewRun) ? true : timeline.IsShowTimelinebar,
                        IsTextDelayControl = false,
                        SlideType = item.SlideType,
                        LayoutType = (uint)activeLayout,
                        IsAfterLastGroup = false
                    };

                    // Items marked None that follow a Top item are shown as Middle until any other
                    // state ends the group. Example: Top, None, None, ExtendedBottom, None becomes
                    // Top, Middle, Middle, ExtendedBottom, None.
                    switch ((AnimationItemUIState)item.ItemUIState)
                    {
                        case AnimationItemUIState.None:
                            if (isTopExtendedBottom)
                            {
                                timelineData.ItemUIState = (int)(AnimationItemUIState.Middle);
                            }
                            break;
                        case AnimationItemUIState.Top:
                            isTopExtendedBottom = true;
                            break;
                        default:
                            isTopExtendedBottom = false;
                            break;
                    }
                    // Drag limits are set only when the source value is positive; otherwise the
                    // row keeps TimeLineData's own value.
                    if (item.MinLinePos > 0)
                    {
                        timelineData.MinLinePos = zero.AddMilliseconds(item.MinLinePos);
                    }
                    if (item.MaxLinePos > 0)
                    {
                        timelineData.MaxLinePos = zero.AddMilliseconds(item.MaxLinePos);
                    }
                    // An empty result from the lookup tables means no matching entry, so the
                    // localized name is either taken from the table's string id or falls back to
                    // the user-defined string.
                    string animtaionString = GetAnimationString(item.PresetClass, item.AnimationID);
                    if (animtaionString != "")
                    {
                        timelineData.AnimationString = HslApp.StringManager.GetString(animtaionString);
                    }
                    else if (item.PresetClass == 5) //User Define AnimTaion.
                    {
                        timelineData.AnimationString = HslApp.StringManager.GetString("IDS_AnimationUserDef");
                    }

                    // Row index = animation index - skipped items + extra preview rows. Example: i
                    // = 4 with one skipped item and one earlier split gives row 4.
                    int timelineIndex = (int)i - skipValue + (int)subItemCount;
                    // The data currently stored at that row is used below to decide between a full
                    // rebuild, a caption-only refresh or an enable-only refresh.
                    TimeLineData timelineItem = timeline.GetItemData(timelineIndex); // 선택영역 넣어주기

                    // In preview, an item with a text delay is split into two rows: the effect
                    // itself without text delay, then a serial row for the delayed text.
                    if (timeline.IsAnimationPreviewRun && timelineData.TextDelayType > 0)
                    {
                        // Effect length is duration times repeat count. Example: start 500,
                        // duration 1000 and repeat 2 give 2000, so the first row's maximum is 2500
                        // and the second row runs from 2500 to 3500.
                        double item_LineWidth = item_Duration * item.RepeatCount;
                        uint tempTextDelayType = timelineData.TextDelayType;
                        uint tempTextDelay = timelineData.TextDelay;
                        timelineData.TextDelayType = 0;
                        timelineData.TextDelay = 0;
                        timelineData.MaxLinePos = zero.AddMilliseconds(item.StartTime + item_LineWidth);

                        HslAnimationTimelineListItem animationItemControl1 = new HslAnimationTimelineListItem(timelineData, notifier);
                        animationItemControl1.Number = numberStr;
                        animationItemControl1.StartByImage = GetStartByImage((int)item.NodeType);
                        Image animatinTypeImage = GetAnimationImage(item.PresetClass, item.AnimationID,item.CommandType);
                        animationItemControl1.AnimationTypeImage = animatinTypeImage; 
                        animationItemControl1.Caption = item.Name;
                        animationItemControl1.SetSecondsScale(workspaceProperty);
                        animationItemControl1.IsEnabled = item.IsEnable;

                        // RemoveAt returning true means a row existed at that index and is
                        // replaced in place; otherwise the new row is appended.
                        if (timeline.RemoveAt(timelineIndex))
                            timeline.InsertItem(timelineIndex, animationItemControl1);
                        else
                            timeline.AddItem(animationItemControl1);
                        // The second row goes in the next slot; subItemCount below keeps every
                        // later row shifted by one.
                        timelineIndex++;

                        // The second row copies the first row's data but restores the text delay,
                        // uses the serial start string, and is pinned to start right after the
                        // effect with no upper drag limit.
                        HslAnimationTimelineListItem animationItemControl2 = new HslAnimationTimelineListItem(new TimeLineData(timelineData)
                        {
                            NodeString = GetNodeString(1),  //index1 = SerialNodeType
                            TextDelayType = tempTextDelayType,
                            TextDelay = tempTextDelay,
                            MinLinePos = zero.AddMilliseconds(item.StartTime + item_LineWidth),
                            MaxLinePos = null,
                            StartTime = zero.AddMilliseconds(item.StartTime + item_LineWidth),
                            EndTime = zero.AddMilliseconds(item.StartTime + item_LineWidth + item_Duration),
                        }, notifier);

                        animationItemControl2.StartByImage = GetStartByImage(1);
                        animationItemControl2.AnimationTypeImage = animatinTypeImage;
                        animationItemControl2.Caption = item.Contents;
                        animationItemControl2.SetSecondsScale(workspaceProperty);
                        animationItemControl2.IsEnabled = item.IsEnable;

                        if (timeline.RemoveAt(timelineIndex))
                            timeline.InsertItem(timelineIndex, animationItemControl2);
                        else
                            timeline.AddItem(animationItemControl2);

                        // Each split adds one row beyond the animation count, which the index
                        // formula and the final trim both account for.
                        subItemCount++;
                        isChanged = true;
                    }
                    else
                    {
                        // Rows in the middle or expanded bottom of a group, or with no name, show
                        // only their contents; other rows show "Name: Contents".
                        bool collaped = timelineData.ItemUIState == (int)(AnimationItemUIState.Middle) || timelineData.ItemUIState == (int)(AnimationItemUIState.ExtendedBottom) || string.IsNullOrEmpty(timelineData.Name);
                        // When the new data differs from what the row holds, as decided by
                        // TimeLineData's != operator, the row control is rebuilt and the list is
                        // marked changed.
                        if (timelineData != timelineItem)
                        {
                            HslAnimationTimelineListItem animationItemControl = new HslAnimationTimelineListItem(timelineData, notifier);
                            animationItemControl.Number = numberStr;
                            animationItemControl.StartByImage = GetStartByImage((int)item.NodeType);
                            Image animatinTypeImage = GetAnimationImage(item.PresetClass, item.AnimationID, item.CommandType);
                            animationItemControl.AnimationTypeImage = animatinTypeImage;
                            string caption;
                            // Empty or null contents fall back to the item name. Newlines in
                            // contents become spaces so the caption stays on one line.
                            if (item.Contents == null || item.Contents.Length == 0)
                            {
                                caption = item.Name;
                            }
                            else
                            {
                                if (collaped)
                                {
                                    caption = item.Contents.Replace("\n", " ");
                                }
                                else
                                {
                                    caption = String.Format("{0}: {1}", item.Name, item.Contents.Replace("\n", " "));
                                }
                            }
                            animationItemControl.Caption = caption;
                            animationItemControl.SetSecondsScale(workspaceProperty);
                            animationItemControl.IsEnabled = item.IsEnable;

                            if (timeline.RemoveAt(timelineIndex))
                                timeline.InsertItem(timelineIndex, animationItemControl);
                            else
                                timeline.AddItem(animationItemControl);
                            isChanged = true;                            
                        }
                        else if (timelineData.Contents != timelineItem.Contents)
                        {
                            // When only the contents changed, the existing control is updated in
                            // place (caption and first bar's contents) without marking the list
                            // changed.
                            HslAnimationTimelineListItem animationItemControl = timeline.GetItem(timelineIndex);
                            if (animationItemControl != null)
                            {
                                string caption;
                                if (timelineData.Contents == null || timelineData.Contents.Length == 0)
                                {
                                    caption = timelineData.Name;
                                }
                                else
                                {
                                    if (collaped)
                                    {
                                        caption = timelineData.Contents.Replace("\n", " ");
                                    }
                                    else
                                    {
                                        caption = String.Format("{0}: {1}", timelineData.Name, timelineData.Contents.Replace("\n", " "));
                                    }
                                }
                                animationItemControl.Caption = caption;
                                animationItemControl.TimeLineBarDatas[0].Contents = timelineData.Contents;
                            }
                        }
                        else
                        {
                            // Otherwise only the enabled state is refreshed, so a row that did not
                            // change keeps its control and selection.
                            HslAnimationTimelineListItem animationItemControl = timeline.GetItem(timelineIndex);
                            if (animationItemControl != null)
                            {
                                animationItemControl.IsEnabled = item.IsEnable;
                            }
                        }
                    }
                }
                else
                {
                    // An item whose info could not be read still advances the click count and is
                    // skipped in the row index. A skipped on-click item also uses up a step
                    // number, so later labels stay in sequence.
                    progressNumber++;
                    skipValue++;
                    if (wsAnimbBase.IsSkipItem(i) && wsAnimbBase.GetItemNodeType(i) == (uint)HslTimeNodeType.eTimeNodeType_OnClick)
                    {
                        number++;
                    }
                }
            }

            // i is the last animation index visited (the count, or the break index in preview).
            // Adjusting it the same way as the row index gives the number of rows that should
            // exist.
            i = i - (uint)skipValue + subItemCount;
            itemCount = timeline.GetCount();

            // Rows past that count are removed, which in preview also drops the rows after the
            // first later link target.
            while (itemCount > i)
            {
                timeline.RemoveAt((int)i);
                itemCount--;
                isChanged = true;
            }

            // In preview the selection is cleared through the event-locked call; otherwise it is
            // restored only when rows actually changed.
            if (timeline.IsAnimationPreviewRun)
            {
                timeline.SetSelectedIndexByEventLock(-1);
            }
            else
            {
                if (isChanged)
                {
                    // Indices saved after a drag take priority over the base's selection and are
                    // used once, then cleared.
                    if (timeline.AfterDragIndexs.Count > 0)
                    {
                        timeline.SetSelectedIndex(timeline.AfterDragIndexs);
                        timeline.AfterDragIndexs.Clear();
                    }
                    else
                    {
                        List<int> selectItem = wsAnimbBase.GetSelectItems();
                        timeline.SetSelectedIndex(selectItem);
                        // After a time change, the ruler's current horizontal offset is reapplied
                        // to the list so the rebuilt rows line up with the ruler.
                        if (timeline.IsChagedTime)
                        {
                            double scrollOffset = timeline.GetRuler().GetRulerScroll().HorizontalOffset;
                            timeline.UpdateScrollPosByOffset(scrollOffset);
                            timeline.IsChagedTime = false;
                        }
                    }
                    // Any change to the rows also triggers a framework-wide update so other
                    // widgets can refresh.
                    HslApp.Framework.Update(-1);                 
                }
            }
        }
        /// <summary>
        /// On-click maps to the click image and click-after to the serial image; with-current and
        /// any other value map to the concurrent image.
        /// </summary>
        private Image GetStartByImage(int itemIndex)
        {
            switch (itemIndex)
            {
                case (int)HslTimeNodeType.eTimeNodeType_OnClick:
                    return HslApp.ImageManager.GetImage(Img_StartByClick);
                case (int)HslTimeNodeType.eTimeNodeType_ClickAfter:
                    return HslApp.ImageManager.GetImage(Img_StartBySerial);

                case (int)HslTimeNodeType.eTimeNodeType_WithCurrent:
                    return HslApp.ImageManager.GetImage(Img_StartByConcurrent);
                default:
                    return HslApp.ImageManager.GetImage(Img_StartByConcurrent);
            }
        }

        /// <summary>
        /// Entrance, exit, emphasis and path effects, and any other class, use the normal icon.
        /// Only media-call items get pause (preset 1) or play (preset 2) icons, and media calls
        /// with other preset ids fall back to normal.
        /// </summary>
        private ButtonIconType ConvertButtonIconType(uint presetClass, int presetId)
        {
            switch ((HslTimeNodePresetClassType)presetClass)
            {
                case HslTimeNodePresetClassType.eTimeNodePresetClassType_Entr:
                case HslTimeNodePresetClassType.eTimeNodePresetClassType_Exit:
                case HslTimeNodePresetClassType.eTimeNodePresetClassType_Emph:
                case HslTimeNodePresetClassType.eTimeNodePresetClassType_Path:
                    return ButtonIconType.normal;
                case HslTimeNodePresetClassType.eTimeNodePresetClassType_Mediacall:
                    switch (presetId)
                    {
                        case 1:
                            return ButtonIconType.media_pause;
                        case 2:
                            return ButtonIconType.media_play;
                    }
                    break;
            }

            return ButtonIconType.normal;
        }

        /// <summary>
        /// Picks an image file by preset class and animation id, then returns a 16-by-16 crop of
        /// it. A missing image or a source that is not a bitmap gives a 16-by-16 null image
        /// instead.
        /// </summary>
        private Image GetAnimationImage(uint presetClass, uint AnimationID, int commandType)
        {
            int idx = 0;
            Talretec.Controls.Image animationTypeImage = null;
            switch ((HslTimeNodePresetClassType)presetClass)
            {
                case HslTimeNodePresetClassType.eTimeNodePresetClassType_Entr:
                    {
                        // Ids in this entrance range get the "both" variant of the image; the exit
                        // case below checks the same range.
                        if (AnimationID >= (uint)HslEntrType.eEntrType_CenterRevolve2 && AnimationID <= (uint)HslEntrType.eEntrType_Funnel3)
                        {
                            animationTypeImage = HslApp.ImageManager.GetImage(Imglst_AppearBothName);
                        }
                        else
                        {
                            animationTypeImage = HslApp.ImageManager.GetImage(Imglst_AppearName);
                        }
                    }
                    break;
                case HslTimeNodePresetClassType.eTimeNodePresetClassType_Exit:
                    {
                        if (AnimationID >= (uint)HslEntrType.eEntrType_CenterRevolve2 && AnimationID <= (uint)HslEntrType.eEntrType_Funnel3)
                        {
                            animationTypeImage = HslApp.ImageManager.GetImage(Imglst_DisappearBothName);
                        }
                        else
                        {
                            animationTypeImage = HslApp.ImageManager.GetImage(Imglst_DisappearName);
                        }
                    }
                    break;
                case HslTimeNodePresetClassType.eTimeNodePresetClassType_Emph:
                    // Emphasis ids are grouped into a text image set, a combined "both" set, and
                    // the plain emphasis image for every other id.
                    switch (AnimationID)
                    {
                        case (uint)HslEmphasisType.eEmphasisType_Complementary2Color2:
                        case (uint)HslEmphasisType.eEmphasisType_Transparency:   // 투명도
                        case (uint)HslEmphasisType.eEmphasisType_Grow:           // 키우기/줄이기
                        case (uint)HslEmphasisType.eEmphasisType_HorizontalLine: // 가로로 늘리기
                        case (uint)HslEmphasisType.eEmphasisType_VerticalLine:   // 세로로 늘리기
                        case (uint)HslEmphasisType.eEmphasisType_Rotation:       // 회전
                        case (uint)HslEmphasisType.eEmphasisType_Rainbow:         // 글꼴 색
                        case (uint)HslEmphasisType.eEmphasisType_RainbowLine:     // 테두리 색
                            {
                                animationTypeImage = HslApp.ImageManager.GetImage(Imglst_ImposingTextName);
                            }
                            break;

                        case (uint)HslEmphasisType.eEmphasisType_TransparencyLine:      // 투명도+선
                        case (uint)HslEmphasisType.eEmphasisType_GrowLine:              // 키우기/줄이기+선
                        case (uint)HslEmphasisType.eEmphasisType_HorizentalFillLine:    // 가로로 늘리기+채우기/선
                        case (uint)HslEmphasisType.eEmphasisType_VerticalFillLine:      // 세로로 늘리기+채우기/선
                        case (uint)HslEmphasisType.eEmphasisType_RotationLine:           // 회전+반복/선
                            {
                                animationTypeImage = HslApp.ImageManager.GetImage(Imglst_ImposingBothName);
                            }
                            break;
                        default:
                            {
                                animationTypeImage = HslApp.ImageManager.GetImage(Imglst_ImposingName);
                            }
                            break;
                    }
                    break;
                case HslTimeNodePresetClassType.eTimeNodePresetClassType_Path:
                    {
                        // Path effects take the image named in the move-path mapping table, with
                        // an "sm_" prefix; an id with no entry leaves the image null and leads to
                        // the null-image fallback.
                        for (int i = 0; i < HslAnimationDef.s_MovePathGroupCount; ++i)
                        {
                            if (HslAnimationDef.s_MovePathGroupMappingTable[i].AnimationId == AnimationID)
                            {
                                string s = "sm_" + HslAnimationDef.s_MovePathGroupMappingTable[i].ImageFileName;
                                animationTypeImage = HslApp.ImageManager.GetImage(s);
                                break;
                            }
                        }
                    }
                    break;
                case HslTimeNodePresetClassType.eTimeNodePresetClassType_Verb:
                    {
                        animationTypeImage = HslApp.ImageManager.GetImage(Imglst_CustomName);
                    }
                    break;
                case HslTimeNodePresetClassType.eTimeNodePresetClassType_Mediacall:
                    // Media-call images are returned directly, without the crop below; a command
                    // type outside play, pause and stop falls through to the null-image fallback.
                    switch (commandType)
                    {
                        case (int)HslCommandType.eCommandType_Play:
                            return animationTypeImage = HslApp.ImageManager.GetImage(Img_MultimediaPlay);
                        case (int)HslCommandType.eCommandType_Pause:
                            return animationTypeImage = HslApp.ImageManager.GetImage(Img_MultimediaPause);
                        case (int)HslCommandType.eCommandType_Stop:
                            return animationTypeImage = HslApp.ImageManager.GetImage(Img_MultimediaStop);
                    }
                    break;
            }

            if (animationTypeImage == null)
                return Image.CreateNullImage(HslApp.ControlEngine, 16, 16);
            System.Windows.Media.Imaging.BitmapSource sourceImage = animationTypeImage.Source as System.Windows.Media.Imaging.BitmapSource;
            if (sourceImage == null)
                return Image.CreateNullImage(HslApp.ControlEngine, 16, 16);
            // Crops the cell at x = idx * 16 (the left-most cell for idx 0) and wraps the pixels
            // in a new control image.
            System.Windows.Media.Imaging.BitmapSource imageSource = Talretec.Presenter.PixelsUtil.PixelsToBitmapSource(Talretec.Presenter.PixelsUtil.BitmapSourceToPixels(sourceImage, new System.Windows.Int32Rect((idx * TypeItemWidth), 0, TypeItemWidth, TypeItemHeight)));
            Talretec.Controls.Image itemImageThumb = new Talretec.Controls.Image(HslApp.ControlEngine, imageSource, null);
            return itemImageThumb;
        }

        /// <summary>
        /// Click-after and with-current get their own strings; every other node type, including
        /// on-click, gets the click string.
        /// </summary>
        private string GetNodeString(uint NodeType)
        {
            string nodeString = "";
            switch (NodeType)
            {
                case (uint)HslTimeNodeType.eTimeNodeType_ClickAfter:
                    nodeString = HslApp.StringManager.GetString("IDS_AnimationStartBySerial");
                    break;
                case (uint)HslTimeNodeType.eTimeNodeType_WithCurrent:
                    nodeString = HslApp.StringManager.GetString("IDS_AnimationStartByConcurrent");
                    break;
                default:
                    nodeString = HslApp.StringManager.GetString("IDS_AnimationStartByClick");
                    break;
            }
            return nodeString;
        }

        /// <summary>
        /// Searches the mapping table for the preset class and returns the matching string-resource
        /// id. No match, or a class without a table, returns an empty string, which the caller
        /// treats as not found.
        /// </summary>
        private string GetAnimationString(uint presetClass, uint animationID)
        {
            if (presetClass == (uint)HslTimeNodePresetClassType.eTimeNodePresetClassType_Entr)
            {
                for (int i = 0; i < HslAnimationDef.s_ApperGroupCount; i++)
                {
                    if (HslAnimationDef.s_ApperGroupMappingTable[i].AnimationId == animationID)
                    {
                        return HslAnimationDef.s_ApperGroupMappingTable[i].StringRes;
                    }
                }
            }
            else if (presetClass == (uint)HslTimeNodePresetClassType.eTimeNodePresetClassType_Emph)
            {
                for (int i = 0; i < HslAnimationDef.s_EmphasisGroupCount; i++)
                {
                    if (HslAnimationDef.s_EmphasisGroupMappingTable[i].AnimationId == animationID)
                    {
                        return HslAnimationDef.s_EmphasisGroupMappingTable[i].StringRes;
                    }
                }
            }
            else if (presetClass == (uint)HslTimeNodePresetClassType.eTimeNodePresetClassType_Exit)
            {
                for (int i = 0; i < HslAnimationDef.s_FinishGroupCount; i++)
                {
                    if (HslAnimationDef.s_FinishGroupMappingTable[i].AnimationId == animationID)
                    {
                        return HslAnimationDef.s_FinishGroupMappingTable[i].StringRes;
                    }
                }
            }
            else if (presetClass == (uint)HslTimeNodePresetClassType.eTimeNodePresetClassType_Path)
            {
                for (int i = 0; i < HslAnimationDef.s_MovePathGroupCount; i++)
                {
                    if (HslAnimationDef.s_MovePathGroupMappingTable[i].AnimationId == animationID)
                    {
                        return HslAnimationDef.s_MovePathGroupMappingTable[i].StringRes;
                    }
                }
            }

            return "";
        }

        private Image GetThumbImage(int itemIndex)
        {
            DrawingVisual visual = new DrawingVisual();
            RenderTargetBitmap bmp = null;
            using (DrawingContext dc = visual.RenderOpen())
            {
                Rect drawRect = new Rect(0, 0, 15, 15);
                DrawRect(dc, Color.FromArgb(255, (byte)180, (byte)180, (byte)180), drawRect);

                bmp = new RenderTargetBitmap(400, 16, 96, 96, PixelFormats.Default);
                bmp.Render(visual);
                return new Talretec.Controls.Image(HslApp.ControlEngine, bmp, null);
            }
        }
        private void DrawRect(
            System.Windows.Media.DrawingContext dc,
            Color brushColor,
            Rect rect)
        {
            Pen pen = new Pen(Brushes.Black, 1);

            // 바닥색 처리
            Brush backgroundBrush = new System.Windows.Media.SolidColorBrush(brushColor);
            dc.DrawRectangle(backgroundBrush, pen, rect);
        }
    }
}
