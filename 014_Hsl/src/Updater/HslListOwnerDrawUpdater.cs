using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;
using Hsl;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using HslAppModule;

namespace Hsl.Updater
{
    /// <summary>
    /// List OwnerDraw HslListOwnerDrawUpdater
    /// </summary>
    /// <remarks>
    /// List 리스트의 OwnerDraw용 업데이트 처리를 수행합니다.
    /// </remarks>
    abstract class HslListOwnerDrawUpdater : HslOwnerDrawUpdater
    {
        #region 함수

        /// <summary>
        /// OnUpdate() 함수를 재정의하여 추가 업데이트를 수행합니다.
        /// </summary>
        /// <param name="widget">업데이트를 수행할 컨트롤</param>
        /// <param name="flag">업데이트 플래그</param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            // Only List widgets are handled.
            List list = widget as List;
            if (list == null)
            {
                return;
            }

            HslFrame pkFrame = HslApp.Instance.Current;
            if (pkFrame == null)
            {
                return;
            }

            // 스레드 전환을 사용하면서 초기 개수가 달라질 수 있으면서, count 체크에 문제가 됩니다.
            // 업데이트전 Count 체크를 재정의할 수 있도록 합니다.
            this.OnCheckItemCount(list);

            // 내부 아이템이 없는 경우에는 초기화를 수행합니다.
            if (list.Count == 0)
            {
                this.OnInitList(list);

                int iItemCount = OnGetItemCount(list.Id);
                // Zero or negative counts add no items.
                for (int i = 0; i < iItemCount; i++)
                {
                    Data data = new Data();
                    data.Image = Image.CreateNullImage(HslApp.ControlEngine, ImageWidth, ImageHeight);
                    data.Image.Tag = new HslOwnerDrawingInfo(OnGetGroupIndex(list.Id), data, 0, widget); //OwnerDraw를 구분
                    data.Image.RequestSource += Image_RequestSource;
                    list.Add(data);
                }
            }
            else // 내부 아이템이 있으면, Reset 여부를 판단후 변경하는 항목만 다시 요청합니다.
            {
                int resetIndexCount = 0;
                ArrayList resetIndexs = new ArrayList();
                // resetIndexCount is the item's position, incremented on both paths so it always
                // matches the enumerated item.
                foreach (Data itemData in list.ItemsSource)
                {
                    int actionId = OnGetActionId();
                    int groupIndex = OnGetGroupIndex(list.Id);
                    int imageWidth = ImageWidth;
                    int imageHeight = ImageHeight;
                    // The reset check compares pixel sizes, while the images themselves are
                    // created with the unconverted sizes.
                    if (ApplyDPI)
                    {
                        imageWidth = (int)CoordinateUtil.DipToPixel(ImageWidth, true);
                        imageHeight = (int)CoordinateUtil.DipToPixel(ImageHeight, false);
                    }

                    // An item is kept only when the frame reports no reset and its image is still
                    // valid.
                    if (!pkFrame.IsResetOwnerDraw(actionId, groupIndex, resetIndexCount, imageWidth, imageHeight))
                    {
                        if (itemData.Image != null && itemData.Image.IsValid)
                        {
                            resetIndexCount++;
                            continue;
                        }
                    }
                    // Indices are collected and replaced after the loop, so the items source is
                    // not changed while it is enumerated.
                    resetIndexs.Add(resetIndexCount);
                    HslApp.ControlEngine.ImageManager.ResetOwnerDraw(actionId, groupIndex, resetIndexCount, list.ItemsSource.GetAt(resetIndexCount), new HslOwnerDrawingInfo(groupIndex, null, 0, widget), ImageWidth, ImageHeight, Image_RequestSource);
                    resetIndexCount++;

                    // STATUS_CREATED도 DispatcherOperation이 완료된 상황이 아니므로 Operation을 초기화 합니다.
                    // http://msdn.microsoft.com/ko-kr/library/ms608213.aspx, http://msdn.microsoft.com/ko-kr/library/ms598190.aspx
                    if (itemData.Image.DispatcherOperation != null && itemData.Image.DispatcherOperation.Status == System.Windows.Threading.DispatcherOperationStatus.Pending)
                    {
                        // STATUS_EXECUTING을 체크하면, 필요한 Execute 문이 업데이트 되지 않아 '검정사각형'으로 뜨기때문에, STATUS_CREATED만 체크합니다.
                        Image.ResetDispatcherOperation(itemData.Image);
                    }
                }

                // Each reset item either gets a fresh placeholder or is marked invalid and redrawn
                // in place, depending on IsOwnerDrawItemClear.
                foreach (int index in resetIndexs)
                {
                    Data itemData = list.ItemsSource.GetAt(index);
                    if (itemData != null)
                    {
                        if (IsOwnerDrawItemClear())
                        {
                            itemData.Image = Image.CreateNullImage(HslApp.ControlEngine, ImageWidth, ImageHeight);
                            itemData.Image.Tag = new HslOwnerDrawingInfo(OnGetGroupIndex(list.Id), itemData, 0, widget);
                            itemData.Image.RequestSource += Image_RequestSource;
                        }
                        else
                        {
                            itemData.Image.IsValid = false;
                            itemData.Image.Tag = new HslOwnerDrawingInfo(OnGetGroupIndex(list.Id), itemData, 0, widget);
                            this.ReOwnerDrawItem(itemData.Image.Tag as HslOwnerDrawingInfo);
                        }
                    }
                }
            }

            // Selection is set on every pass, after any items are rebuilt.
            list.SelectedIndex = OnGetSelectedIndex(list.Id);
        }

        /// <summary>
        /// 재 요청 이전 Item.Count를 체크하는 부분을 하위클래스에서 재정의 할 수 있도록 합니다.
        /// </summary>
        /// <param name="list">Check 할 list</param>
        protected virtual void OnCheckItemCount(List list)
        {
        }

        protected virtual void OnInitList(List list)
        {
            // Initialising an empty list clears any selection before items are added.
            list.SelectedIndex = -1;
        }

        /// <summary>
        /// 하위 클래스에서 required Item Count를 반환하도록 구현합니다.
        /// </summary>
        /// <param name="id">업데이트를 수행할 컨트롤의 Id</param>
        /// <returns>required Item Count</returns>
        protected abstract int OnGetItemCount(string id);

        /// <summary>
        /// 하위 클래스에서 OwnerDraw 사용을 위한 GroupIndex를 반환하도록 구현합니다.
        /// </summary>
        /// <param name="id">업데이트를 수행할 컨트롤의 Id</param>
        /// <returns>OwnerDraw 사용을 위한 GroupIndex</returns>
        protected abstract int OnGetGroupIndex(string id);

        /// <summary>
        /// 하위 클래스에서 OwnerDraw 사용 GroupInde에 대한 SelectedIndex를 반환하도록 구현합니다.
        /// </summary>
        /// <param name="id">업데이트를 수행할 컨트롤의 Id</param>
        /// <returns>OwnerDraw 사용 GroupInde에 대한 SelectedIndex</returns>
        protected abstract int OnGetSelectedIndex(string id);
        #endregion
    }
}
