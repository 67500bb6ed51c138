/*
 * Actors for the animation workspace. They move the selected animation up or down, remove timeline
 * items, toggle timeline visibility, start a preview or run a fixed action while one is running,
 * and double or halve the timeline's seconds unit size. Order and preview actors reach the
 * animation base through the current frame's workspace manager and wrap it in a new
 * HslWSAnimationBase for each call. Timeline actors locate the HslAnimationTimelineList from the
 * sender's grandparent, either by finding the child "TimeLine_ME" or by checking its type, and
 * cache it in a field for later runs. Seconds-size changes are clamped to the HslAnimationDef
 * limits.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hsl.Actor.Workspace;
using Hsl.Controls.Widget;
using Hsl.Define;
using static Hsl.Define.HslDef;
using HslAppModule;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using HslAnimationTimelineListItem = Lannelia.Controls.Widget.LanneliaAnimationTimelineListItem;

namespace Hsl.Actor.Workspace
{
    class InsertWSAnimationListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (HslApp.Instance.Current == null)
                return false;
            Talretec.Controls.Widgets.List list = args.Sender as Talretec.Controls.Widgets.List;
            if (list == null || list.Id == null)
                return false;

            return false;
        }
    }

    /// <summary>
    /// Shared by the up and down actors. The IsUp value fixed by each constructor is passed to
    /// Notify_ChangeOrder.
    /// </summary>
    class AnimationWorkspaceOrderBaseActor : HslFrameActor
    {
        protected bool IsUp { get; private set; }
        public AnimationWorkspaceOrderBaseActor(bool isUp)
        {
            this.IsUp = isUp;
        }
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var wsManager = frame.FrameProxy.GetWorkspaceManager();
            if (wsManager == null)
                return false;

            // With no animation base, nothing is reordered and no update is requested, but the run
            // still returns true.
            if (wsManager.GetAnimationBase() != null)
            {
                new HslWSAnimationBase(wsManager.GetAnimationBase()).Notify_ChangeOrder(this.IsUp);
                
                HslApp.Framework.Update(-1);
            }


            return true;
        }
    }

    class AnimationWorkspaceOrderUpActor : AnimationWorkspaceOrderBaseActor
    {
        public AnimationWorkspaceOrderUpActor() : base(true) { }
    }

    class AnimationWorkspaceOrderDownActor : AnimationWorkspaceOrderBaseActor
    {
        public AnimationWorkspaceOrderDownActor() : base(false) { }
    }

    /// <summary>
    /// Shared removal logic. Subclasses find and cache the timeline list before calling RemoveItem.
    /// </summary>
    class AnimationWorkspaceRemoveBase : HslFrameActor
    {
        /// <summary>
        /// Cached per actor instance. Once set, later runs reuse it without looking at the sender
        /// again.
        /// </summary>
        protected HslAnimationTimelineList timelineList = null;

        /// <summary>
        /// Runs the fixed remove action on the frame. It then records in AfterDragIndexs the index
        /// to reselect after removal, or clears that list when everything was removed.
        /// </summary>
        protected bool RemoveItem()
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            if (this.timelineList == null)
                return false;

            // The counts are read before the action runs, so they describe the list as it was
            // before removal.
            int itemCount = timelineList.GetCount();
            int startedIndex = timelineList.GetTopSelectIndex();

            int selectedItemsCount = timelineList.GetSelectedItemsCount();

            int actionId = 0;
            actionId = 34349;

            // The action's result is returned on every path below, whatever happens to
            // AfterDragIndexs.
            bool res = frame.ExecuteAction(actionId);

            // When every item was selected, AfterDragIndexs is cleared and nothing is queued for
            // reselection.
            if (selectedItemsCount == itemCount)
            {
                timelineList.AfterDragIndexs.Clear();
                return res;
            }

            // Example: with 5 items and 2 selected from index 1, 1 < 5 - 2 = 3, so index 1 is
            // added. If the selection starts at index 3 (the last two items), the test fails and
            // nothing is added.
            if ((startedIndex >= 0) && (startedIndex < itemCount - selectedItemsCount))
            {
                timelineList.AfterDragIndexs.Add(startedIndex);
            }

            return res;
        }
    }

    class AnimationWorkspaceRemoveButtonActor : AnimationWorkspaceRemoveBase
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // The list is searched by name anywhere under the sender's grandparent, and the result
            // is cast directly to HslAnimationTimelineList.
            if (this.timelineList == null)
                if (args.Sender != null && args.Sender.Parent != null && args.Sender.Parent.Parent != null)
                {
                    var timeline = args.Sender.Parent.Parent.Find("TimeLine_ME", true);
                    if (timeline != null)
                        this.timelineList = (HslAnimationTimelineList)timeline;
                }

            return RemoveItem();
        }
    }
    class AnimationWorkspaceRemoveItemActor : AnimationWorkspaceRemoveBase
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Unlike the button actor, this one requires the grandparent itself to be the timeline
            // list. Any other sender leaves the cache null, and RemoveItem returns false.
            if (this.timelineList == null)
                if (args.Sender != null && args.Sender.Parent != null && args.Sender.Parent.Parent != null && args.Sender.Parent.Parent is HslAnimationTimelineList)
                {
                    this.timelineList = args.Sender.Parent.Parent as HslAnimationTimelineList;
                }

            return RemoveItem();
        }
    }

    /// <summary>
    /// The show and hide actors derive from this class without changes, so each one toggles
    /// visibility rather than forcing a particular state.
    /// </summary>
    class AnimationWorkspaceToggleTimelineBaseActor : HslFrameActor
    {
        private HslAnimationTimelineList timelineList = null;
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var wsManager = frame.FrameProxy.GetWorkspaceManager();
            if (wsManager == null)
                return false;

            if (this.timelineList == null)
                if (args.Sender != null && args.Sender.Parent != null && args.Sender.Parent.Parent != null && args.Sender.Parent.Parent is HslAnimationTimelineList)
                {
                    this.timelineList = args.Sender.Parent.Parent as HslAnimationTimelineList;
                }

            if (this.timelineList == null)
                return false;

            this.timelineList.ToggleTimelineVisible();

            return true;
        }
    }

    class AnimationWorkspaceHideTimelineActor : AnimationWorkspaceToggleTimelineBaseActor { }

    class AnimationWorkspaceShowTimelineActor : AnimationWorkspaceToggleTimelineBaseActor { }

    class AnimationWorkspaceRunPreviewActor : HslFrameActor
    {
        private HslAnimationTimelineList timelineList = null;

        /// <summary>
        /// Collects, from the native list's selected items, the index of each item's first timeline
        /// bar. It then marks the preview as running and asks the animation base to preview those
        /// indexes.
        /// </summary>
        private bool OnRunPreview()
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var wsManager = frame.FrameProxy.GetWorkspaceManager();
            if (wsManager == null)
                return false;

            if (wsManager.GetAnimationBase() != null)
            {
                List<int> selectedIndexList = new List<int>();

                // The selection is read from the native implementation cast to ListBox. Each
                // selected item contributes TimeLineBarDatas[0].Index, in SelectedItems order.
                foreach (HslAnimationTimelineListItem timeline in ((System.Windows.Controls.ListBox)(this.timelineList.GetNativeImpl() as HslAnimationTimelineListImpl)).SelectedItems)
                {
                    selectedIndexList.Add((int)timeline.TimeLineBarDatas[0].Index);
                }

                if (this.timelineList != null)
                    this.timelineList.IsAnimationPreviewRun = true;

                return new HslWSAnimationBase(wsManager.GetAnimationBase()).Notify_RunPreview(selectedIndexList);
            }

            return false;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            if (this.timelineList == null)
                if (args.Sender != null && args.Sender.Parent != null && args.Sender.Parent.Parent != null)
                {
                    var timeline = args.Sender.Parent.Parent.Find("TimeLine_ME", true);
                    if (timeline != null)
                        this.timelineList = (HslAnimationTimelineList)timeline;
                }

            if (this.timelineList == null)
                return false;

            // A pending play-button press is consumed here: the flag is cleared and the run ends
            // with true without starting or affecting a preview.
            if (timelineList.IsPlayButtonPressed == true)
            {
                timelineList.IsPlayButtonPressed = false;

                return true;
            }

            bool result = false;

            // While a preview is marked as running, the fixed action id is executed instead.
            // Otherwise a new preview is started through OnRunPreview.
            if (this.timelineList.IsAnimationPreviewRun == true)
            {
                int actionId = 0;
                actionId = 53470;

                result = frame.ExecuteAction(actionId);
            }
            else
            {
                result = OnRunPreview();
            }
            
            return result;
        }
    }

    class AnimationWorkspaceSecondsIncreaseActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Example: a unit size of 40 becomes 80. If 80 exceeds TimeLineSecondsUnitSizeMax, the
            // maximum is stored instead.
            double getSecondsUnitSize = HslApp.Instance.WorkspaceProperty.GetProperty(HslWorkspaceProperty.HSL_TIMELINE_SECONDS_UNITSIZE);
            getSecondsUnitSize *= 2;

            if (getSecondsUnitSize > HslAnimationDef.TimeLineSecondsUnitSizeMax)
            {
                getSecondsUnitSize = HslAnimationDef.TimeLineSecondsUnitSizeMax;
            }

            // The property is written before the frame check, so it changes even when there is no
            // current frame and false is returned.
            HslApp.Instance.WorkspaceProperty.SetProperty(HslWorkspaceProperty.HSL_TIMELINE_SECONDS_UNITSIZE, getSecondsUnitSize);

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return true;
        }

        protected override void OnUpdate()
        {
            HslApp.Framework.Update(2048);
        }
    }

    class AnimationWorkspaceSecondsDecreaseActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            double getSecondsUnitSize = HslApp.Instance.WorkspaceProperty.GetProperty(HslWorkspaceProperty.HSL_TIMELINE_SECONDS_UNITSIZE);
            // Halving mirrors the increase actor and clamps at TimeLineSecondsUnitSizeMin. For
            // example, 10 becomes 5 unless the minimum is larger.
            getSecondsUnitSize /= 2;

            if (getSecondsUnitSize < HslAnimationDef.TimeLineSecondsUnitSizeMin)
            {
                getSecondsUnitSize = HslAnimationDef.TimeLineSecondsUnitSizeMin;
            }

            HslApp.Instance.WorkspaceProperty.SetProperty(HslWorkspaceProperty.HSL_TIMELINE_SECONDS_UNITSIZE, getSecondsUnitSize);

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return true;
        }

        protected override void OnUpdate()
        {
            HslApp.Framework.Update(2048);
        }
    }
}
