/*
 * Receives callbacks from the animation timeline list and forwards them to an HslWSAnimationBase,
 * requesting framework updates when the base reports a change. Selection callbacks gather item
 * indices, pass them to the base and refresh the order and delete buttons. Those buttons are
 * looked up by name under the list's parent and cached. The context menu path loads a show or hide
 * menu, places it beside the selected item's context button and records contextIndex, which the
 * Closed handler later uses to uncheck that button. Scroll callbacks move the list and its ruler
 * by a unit size read from workspace properties.
 */
using Talretec.Controls.Widgets;
using HslAppModule;
using System;
using System.Collections.Generic;
using System.Windows;
using Hsl.Controls.Widget;
using Hsl.Define;
using HslAnimationTimelineListItem = Lannelia.Controls.Widget.LanneliaAnimationTimelineListItem;

namespace Hsl.Updater.Workspace
{
    internal class AnimationTimelineNotifier : ITimeLineNotify
    {
        /// <summary>
        /// Several handlers return early when this is null.
        /// </summary>
        private HslAnimationTimelineList myList;
        private Button myOrderUpButton;
        private Button myOrderDownButton;
        private Button myDeleteButton;
        private HslWSAnimationBase myWSAnimationBase;
        /// <summary>
        /// Set in OpenContextMenu and read in contextMenu_Closed to find the item whose menu was
        /// open.
        /// </summary>
        private int contextIndex;

        internal HslWSAnimationBase AnimationBase
        {
            get { return myWSAnimationBase; }
            set { myWSAnimationBase = value; }
        }
        public AnimationTimelineNotifier(HslWSAnimationBase myBase, HslAnimationTimelineList list)
        {
            myWSAnimationBase = myBase;
            myList = list;
        }

        public void Notify_OnExpand(uint index, bool isExpand)
        {
            // The framework update runs only when the base reports a change and a current frame
            // exists, and it carries only the Workspace flag.
            if (myWSAnimationBase.Notify_OnExpand(index, isExpand))
            {
                if (HslApp.Instance.Current == null) return;
                HslApp.Framework.Update(HslUpdaterFlag.Workspace);
            }
        }
        public void Notify_ChangeStartEndTime(uint index, uint startTime, uint endTime, uint textDelay)
        {
            // A time change marks the list as changed and requests All, which sets every updater
            // bit.
            if (myWSAnimationBase.Notify_ChangeStartEndTime(index, startTime, endTime, textDelay))
            {
                if (myList == null) return;
                myList.IsChagedTime = true;
                if (HslApp.Instance.Current == null) return;
                HslApp.Framework.Update(HslUpdaterFlag.All);
            }
        }
        public void Notify_SelectItem()
        {
            if (myList == null) return;
            myList.IsItemSelected = true;
            List<int> selects = new List<int>();
            // Each selected item contributes the Index of its first timeline bar entry.
            foreach (HslAnimationTimelineListItem item in (myList.GetNativeImpl() as HslAnimationTimelineListImpl).SelectedItems)
            {
                selects.Add((int)item.TimeLineBarDatas[0].Index);
            }
            myWSAnimationBase.Notify_SelectItem(selects);
            UpdateButtonControls();
        }

        /// <summary>
        /// Unlike Notify_SelectItem, this sets the selection on the base directly and does not mark
        /// IsItemSelected.
        /// </summary>
        public void Notify_SelectItems(List<int> selects)
        {
            myWSAnimationBase.SetSelectItems(selects);
            UpdateButtonControls();
        }

        /// <summary>
        /// Returns quietly when the recorded item or its context toggle is missing.
        /// </summary>
        private void contextMenu_Closed(object sender, RoutedEventArgs e)
        {
            HslAnimationTimelineListItem item = myList.GetItem(contextIndex);
            if (item == null || item.timelineContext == null)
                return;

            item.timelineContext.IsChecked = false;
        }

        public void Notify_PopUp_Context()
        {
            Talretec.Controls.Views.ContextMenu contextMenu = null;
            // When timeline bars are shown, the hide menu is offered, and the show menu otherwise.
            if (myList.IsShowTimelinebar)
                contextMenu = HslApp.ContextMenuManager.Load("IDC_Workspace_HideTimelineMenu", true);
            else
                contextMenu = HslApp.ContextMenuManager.Load("IDC_Workspace_ShowTimelineMenu", true);
            
            if (contextMenu == null) return;

            // Removing the handler before adding it keeps it subscribed only once, even when the
            // same menu is shown repeatedly.
            contextMenu.Closed -= new RoutedEventHandler(contextMenu_Closed);
            contextMenu.Closed += new RoutedEventHandler(contextMenu_Closed);

            int index = myList.GetLastSelectedIndex();
            if (index != -1)
            {
                HslAnimationTimelineListItem item = myList.GetItem(index);
                if (item != null)
                {
                    HslTimeLineContextButtonImpl button = item.GetTimelineContextButton();
                    if (button != null)
                    {
                        // The placement rectangle covers the button's screen area, and the offsets
                        // are derived from its size. For a 20×16 button, HorizontalOffset is 25
                        // and VerticalOffset is 16.
                        Point point = new Point(0, 0);
                        point = button.PointToScreen(point);
                        System.Windows.Controls.ContextMenu menuImpl = (System.Windows.Controls.ContextMenu)contextMenu.GetImpl();
                        menuImpl.PlacementRectangle = new Rect(point, new Size(button.ActualWidth, button.ActualHeight));
                        menuImpl.Placement = System.Windows.Controls.Primitives.PlacementMode.Left;
                        menuImpl.HorizontalOffset = button.ActualWidth + 5;
                        menuImpl.VerticalOffset = button.ActualHeight;
                    }
                }
            }

            // The result of OpenContextMenu is ignored. Toggling IsOpen means a second pop-up
            // while the menu is open closes it.
            OpenContextMenu(contextMenu, myList, myList);
            contextMenu.IsOpen = !contextMenu.IsOpen;
        }
        /// <summary>
        /// Returns false only for a null menu. contextIndex is always overwritten, even with NONE,
        /// while the parent and the item's ContextMenu are set only when an item is selected.
        /// </summary>
        public bool OpenContextMenu(Talretec.Controls.Views.ContextMenu contextMenu, HslAnimationTimelineList list, Talretec.Controls.Widgets.Widget commandTarget)
        {
            if (contextMenu != null)
            {
                if (list != null)
                {
                    contextIndex = list.GetLastSelectedIndex();

                    if (contextIndex != HslAnimationTimelineList.NONE)
                    {
                        HslAnimationTimelineListItem item = list.GetItem(contextIndex);
                        contextMenu.Parent = list;
                        if (item != null)
                            item.ContextMenu = (System.Windows.Controls.ContextMenu)contextMenu.GetImpl();
                    }
                }

                if (commandTarget != null)
                    contextMenu.CommandTarget = commandTarget;

                return true;
            }

            return false;
        }

        /// <summary>
        /// 1 opens the effect dialog and 2 opens the timing dialog; any other value does nothing.
        /// </summary>
        public void Notify_PopUp_Dialog(uint index)
        {
            if (index == 1)
            {
                HslApp.ActorManager.Run("AnimationEffectConfigDlg", null);
            }
            else if (index == 2)
            {
                HslApp.ActorManager.Run("AnimationTimingConfigDlg", null);
            }
        }

        public void Notify_SetAbstractScroll(bool positive)
        {
            if (myList == null) return;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            // Only the normal, animation and translation layouts scroll; other layout types ignore
            // the request.
            int type = frame.LayoutManager.GetActiveLayoutType();
            switch (type)
            {
                case (int)HslDef.HslWS_NameType.HSL_WS_TYPE_NORMAL:
                case (int)HslDef.HslWS_NameType.HSL_WS_TYPE_ANIMATION:
                case (int)HslDef.HslWS_NameType.HSL_WS_TYPE_TRANSLATION:
                    {
                        // The ruler moves ten times the list's step. For example, a unit size of 8
                        // moves the list by 8 and the ruler by 80, in the direction chosen by
                        // positive.
                        double adjust = HslApp.Instance.WorkspaceProperty.GetProperty(HslDef.HslWorkspaceProperty.HSL_TIMELINE_SECONDS_UNITSIZE);
                        if (positive)
                        {
                            myList.UpdateAbstractScrollPos(adjust, true);
                            myList.GetRuler().UpdateAbstractScrollPos(10 * adjust, true);
                        }
                        else
                        {
                            myList.UpdateAbstractScrollPos(adjust, false);
                            myList.GetRuler().UpdateAbstractScrollPos(10 * adjust, false);
                        }
                    }
                    break;
            }
        }

        public void NotifyChangeOrder(List<int> sourceIndexs, int targetIndex)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;
            // The frame is checked before the base is asked, so no reorder happens without a
            // current frame. The workspace refresh also needs a WorkspaceSite.
            if (myWSAnimationBase.Notify_ChangeOrder(sourceIndexs, targetIndex))
            {
                if (frame.WorkspaceSite != null)
                {
                    frame.WorkspaceSite.UpdateAnimationWorkspace();
                }
            }
        }

        public void Notify_EndPreview()
        {
            myWSAnimationBase.Notify_EndPreview();
            // After a preview ends, the base's selection is applied back to the list.
            myList.SetSelectedIndex(myWSAnimationBase.GetSelectItems());
        }

        public void Notify_DeleteItem()
        {
            // Shares the cached field with UpdateButtonControls, so whichever runs first does the
            // lookup.
            if (myDeleteButton == null)
                myDeleteButton = this.myList.Parent.Find("AnimationWorkspaceRemoveButton", true) as Button;

            HslApp.ActorManager.Run(myDeleteButton, null);
        }

        /// <summary>
        /// A lookup is repeated while its result is null, so a button that is missing now can still
        /// be found later. Each button that is found is updated with the Workspace flag.
        /// </summary>
        private void UpdateButtonControls()
        {
            if (myOrderUpButton == null)
                myOrderUpButton = this.myList.Parent.Find("AnimationWorkspaceOrderUp", true) as Button;
            if (myOrderDownButton == null)
                myOrderDownButton = this.myList.Parent.Find("AnimationWorkspaceOrderDown", true) as Button;
            if (myDeleteButton == null)
                myDeleteButton = this.myList.Parent.Find("AnimationWorkspaceRemoveButton", true) as Button;

            if (myOrderUpButton != null) myOrderUpButton.Update(HslUpdaterFlag.Workspace);
            if (myOrderDownButton != null) myOrderDownButton.Update(HslUpdaterFlag.Workspace);
            if (myDeleteButton != null) myDeleteButton.Update(HslUpdaterFlag.Workspace);
        }
    }
}
