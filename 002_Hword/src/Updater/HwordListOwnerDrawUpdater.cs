using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Threading;
using HwordDefine;
using HwordAppModule;
using TalretecParameterSetModule;

using Application = System.Windows.Application;
using Button = Talretec.Controls.Widgets.Button;
using Image = Talretec.Controls.Image;

namespace Hword.Updater
{
    /// <summary>
    /// 리스트 컨트롤을 OwnerDraw할때 필요한 업데이터 클래스
    /// </summary>
    internal abstract class HwordListOwnerDrawUpdater : HwordOwnerDrawUpdater
    {
        #region UpdateRegulator

        /// <summary>
        /// On update 호출로 UI 갱신한다.
        /// </summary>
        /// <param name="widget">및 갱신 상태를 나타내는 플래그자</param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Brings the list to the current item count, sets enabling, refreshes stale images and
            // then syncs the selection.
            if (widget == null)
                return;

            List list = widget as List;
            if (list == null)
                return;

            OnInit(widget);

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            OnCheckItemCount(list);
            // The helper hook is consulted only when the document-level checks pass.
            list.IsEnabled = PreEnabled(null);

            if (list.IsEnabled == true)
                list.IsEnabled = OnIsEnable();

            // An empty list is filled with placeholder images, which are drawn lazily through
            // RequestSource.
            if (list.Count == 0)
            {
                OnInitList(list);
                for (int i = 0; i < OnGetItemCount(list.Id); ++i)
                {
                    Data data = new Data();
                    data.Image = Image.CreateNullImage(HwordApp.ControlEngine, ImageWidth, ImageHeight);
                    data.Image.Tag = new HwordOwnerDrawingInfo(OnGetGroupIndex(list.Id), data);
                    data.Image.RequestSource += Image_RequestSource;
                    list.Add(data);
                }
            }
            else
            {
                int index = 0;
                ArrayList arrBinding = new ArrayList();
                int actionId = OnGetActionId();
                int groupIndex = OnGetGroupIndex(list.Id);

                // When the frame reports a reset for this action and group, every item is redrawn,
                // not only invalid ones.
                bool resetOwnerDraw = frame.IsResetOwnerDraw(actionId, groupIndex, 0, ctrlID);

                foreach (Data data in list.ItemsSource)
                {
                    if (data.Image.IsValid && resetOwnerDraw == false)
                    {
                        index++;
                        continue;
                    }

                    // Indexes are collected first and the items changed in a second pass, so the
                    // enumerated source is not modified during the foreach.
                    arrBinding.Add(index);
                    index++;

                    // A pending draw for an item about to be redrawn is reset, so ReOwnerDrawItem
                    // can queue a fresh one.
                    if (data.Image != null && data.Image.DispatcherOperation != null && data.Image.DispatcherOperation.Status == DispatcherOperationStatus.Pending)
                        Image.ResetDispatcherOperation(data.Image);
                }

                foreach (var elm in arrBinding)
                {
                    Data data = list.ItemsSource.GetAt((int)elm);
                    if (data == null)
                        continue;

                    if (IsOwnerDrawItemClear())
                    {
                        data.Image = Image.CreateNullImage(HwordApp.ControlEngine, ImageWidth, ImageHeight);
                        data.Image.Tag = new HwordOwnerDrawingInfo(OnGetGroupIndex(list.Id), data);
                        data.Image.RequestSource += Image_RequestSource;
                    }
                    else
                    {
                        data.Image.IsValid = false;
                        data.Image.Tag = new HwordOwnerDrawingInfo(OnGetGroupIndex(list.Id), data);

                        ReOwnerDrawItem(data.Image.Tag as HwordOwnerDrawingInfo);
                    }
                }
            }

            int nSelectedIndex = OnGetSelectedIndex(list.Id);
            if (list.SelectedIndex != nSelectedIndex)
                list.SelectedIndex = nSelectedIndex;
        }

        protected virtual void OnInit(Widget widget)
        {
        }

        protected virtual void OnCheckItemCount(List list)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return;
            HwordUIHelper uiHelper = activeFrame.FrameProxy.GetUIHelper();
            if (uiHelper == null)
                return;

            int itemCount = 0;
            itemCount = OnGetItemCount(list.Id);

            // A count of -1 means unknown and leaves the list untouched. Otherwise items are
            // trimmed from the end or placeholders are appended.
            if (itemCount == -1)
                return;
            else if (list.Count > itemCount)
            {
                int count = list.Count;
                for (int i = 0; i < count - itemCount; ++i)
                    list.RemoveAt(list.Count - 1);
            }
            else if (list.Count < itemCount)
            {
                int count = list.Count;
                for (int i = 0; i < itemCount - count; ++i)
                {
                    Data data = new Data();
                    data.Image = Image.CreateNullImage(HwordApp.ControlEngine, ImageWidth, ImageHeight);
                    data.Image.Tag = new HwordOwnerDrawingInfo(OnGetGroupIndex(list.Id), data);
                    data.Image.RequestSource += Image_RequestSource;
                    list.Add(data);
                }
            }
        }

        protected virtual void OnInitList(List list)
        {
            list.SelectedIndex = -1;
        }

        /// <summary>
        /// 실행될 OwnerDrawing의 개수를 리턴한다.
        /// </summary>
        /// <returns></returns>
        protected virtual int OnGetItemCount(string id)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return 0;

            HwordUIHelper uiHelper = activeFrame.FrameProxy.GetUIHelper();
            if (uiHelper == null)
                return 0;

            int itemCount = 0;

            // The recent-files list takes its count from a subclass hook instead of the UI helper.
            if (id == "IDC_Recent")
                itemCount = OnGetRecentItemCount();
            else
                itemCount = uiHelper.GetItemCount(ActionID, 0);

            return itemCount;
        }

        protected virtual int OnGetRecentItemCount()
        {
            return 0;
        }

        /// <summary>
        /// OwnerDrawing될 Item이 있는 그룹의 인덱스를 리턴한다.
        /// </summary>
        /// <returns></returns>
        protected virtual int OnGetGroupIndex(string id)
        {
            return 0;
        }

        protected virtual int OnGetSelectedIndex(string id)
        {
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            if (id == "IDC_Recent")
                return -1;

            return uiHelper.GetSelectedItemIndex(ActionID, 0);
        }

        /// 실행 가능 여부를 리턴한다.
        protected virtual bool OnIsEnable()
        {
            // If the action manager does not handle the action, the list is treated as enabled.
            bool bEnable = false;
            bool bChecked = false;

            if (HwordFrameManager.Instance.ActiveFrame.Marker == null)
                return false;

            if (HwordActionManager.GetInstance().UpdateAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), HwordFrameManager.Instance.ActiveFrame.Document, ActionID, ref bEnable, ref bChecked))
                return bEnable;

            return true;
        }
        #endregion UpdateRegulator
    }
}
