/*
 * Fills widget images by owner drawing. Each item's Image carries an HslOwnerDrawingInfo in its
 * Tag, and when the image raises RequestSource, Image_RequestSource passes that info to
 * ReOwnerDrawItem. ReOwnerDrawItem queues UpdateItem on the application dispatcher. UpdateItem
 * asks the frame for a bitmap for the action, group and item index, swaps it into the data,
 * registers the data with the image manager and copies the caption. The image's
 * DispatcherOperation serves as a per-image guard: while it is set, no second request is queued.
 * Subclasses supply sizes, ApplyDPI and the virtual hooks.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;
using Hsl;
using System;
using System.Windows;
using System.Windows.Threading;
using HslAppModule;

namespace Hsl.Updater
{
    /// <summary>
    /// OwnerDraw를 사용하는 Widget들의 기본 Updater
    /// HslWidgetsManager에서 CreationCompleted 이후 Optins.FastLoading이 설정되어있지 않으면 
    /// OwnerDraw Image의 경우 UpdateTimer의 Tick마다 호출됨.
    /// </summary>
    /// <remarks>
    /// CreationCompleted 이후 Widgets.xml에 ActionID 속성에 의해 호출됩니다.
    /// OwnerDraw가 표시되는 Widget의 경우 CreationCompleted 이후 ResetOwnerDraw(재요청)가 호출됩니다.
    /// 그 외의 경우 ResetOwnerDraw가 호출 됩니다.
    /// </remarks>
    abstract class HslOwnerDrawUpdater : HslUpdater
    {
        /// <summary>
        /// Image sizes are in device-independent units when ApplyDPI is set and are converted with
        /// DipToPixel before reaching the frame; they stay 0 until a subclass assigns them.
        /// </summary>
        protected int ImageWidth
        {
            get;
            set;
        }

        protected int ImageHeight
        {
            get;
            set;
        }

        protected bool ApplyDPI
        {
            get;
            set;
        }

        public HslOwnerDrawUpdater()
        {
            // With ApplyDPI false, the sizes go to the frame unconverted and CreateFromHBitmap is
            // called without a size.
            ApplyDPI = false;
        }

        /// <summary>
        /// OnUpdate() 함수를 재정의하여 추가 업데이트를 수행합니다.
        /// </summary>
        /// <param name="widget">업데이트를 수행할 컨트롤</param>
        /// <param name="flag">업데이트 플래그</param>
        protected override void OnUpdate(Widget widget, int flag)
        {
        }

        /// <summary>
        /// The default is the ActionId that the base Update copies from the widget's HslCommand;
        /// the same id is used for the frame request and for ImageManager registration.
        /// </summary>
        protected virtual int OnGetActionId()
        {
            return ActionId;
        }

        protected virtual DispatcherPriority GetDispatcherPriority()
        {
            // Background priority makes queued drawing wait behind higher-priority dispatcher
            // work.
            return DispatcherPriority.Background;
        }

        protected virtual bool IsOwnerDrawItemClear()
        {
            // The list updater reads this: true replaces a reset item's image with a new null
            // image, while false marks the existing image invalid and redraws it at once.
            return true;
        }

        protected virtual bool IsCheckVisibleWidget()
        {
            // When true, UpdateItem skips items whose owner widget is not visible.
            return true;
        }

        protected void Image_RequestSource(object sender, RoutedEventArgs e)
        {
            Image image = sender as Image;

            if (image == null || image.Tag == null)
            {
                return;
            }

            // The Tag is set to an HslOwnerDrawingInfo when the image is created; the direct cast
            // relies on that.
            HslOwnerDrawingInfo info = (HslOwnerDrawingInfo)image.Tag;
            if (info == null)
            {
                return;
            }

            ReOwnerDrawItem(info);
        }

        /// <summary>
        /// OwnerDrawImage에 대한 Data를 Update합니다.
        /// Image.RequestSource => ReOwnerDrawItem => BeginInvoke => UdateItem ...
        /// </summary>
        /// <param name="info">업데이트할 OwnerDraw 정보</param>
        protected void ReOwnerDrawItem(HslOwnerDrawingInfo info)
        {
            if (info.Data.Image == null)
            {
                return;
            }

            // An operation still in progress means a draw is already queued, so repeated
            // RequestSource events do not queue duplicate work.
            if (info.Data.Image.DispatcherOperation != null)
            {
                return;
            }

            // BeginInvoke returns immediately, and UpdateItem runs later on the dispatcher thread.
            info.Data.Image.DispatcherOperation = Application.Current.Dispatcher.BeginInvoke(GetDispatcherPriority(), new UpdateItemDelegate(UpdateItem), info);
            // Both Aborted and Completed clear the operation, so a later request for this image
            // can queue again.
            info.Data.Image.DispatcherOperation.Aborted += (object sender, EventArgs args) =>
                {
                    Image.ResetDispatcherOperation(info.Data.Image);
                };
            info.Data.Image.DispatcherOperation.Completed += (object sender, EventArgs args) =>
            {
                Image.ResetDispatcherOperation(info.Data.Image);
            };

        }

        /// <summary>
        /// OwnerDrawImage에 대한 Data를 구합니다.
        /// </summary>
        /// <param name="groupIndex">그룹 인덱스</param>
        /// <param name="itemIndex">항목 인덱스</param>
        /// <param name="etcInfo">추가 정보</param>
        protected virtual IntPtr OnGetDrawItem(int groupIndex, int itemIndex, int etcInfo = 0)
        {
            HslFrame pkFrame = HslApp.Instance.Current;
            if (pkFrame == null)
            {
                return IntPtr.Zero;
            }

            if (ApplyDPI)
            {
                return pkFrame.GetOwnerDrawItem(this.OnGetActionId(), groupIndex, itemIndex, (int)CoordinateUtil.DipToPixel(ImageWidth, true), (int)CoordinateUtil.DipToPixel(ImageHeight, false), true, etcInfo);
            }
            else
            {
                // IntPtr.Zero is returned when there is no frame; UpdateItem then keeps the
                // existing image.
                return pkFrame.GetOwnerDrawItem(this.OnGetActionId(), groupIndex, itemIndex, ImageWidth, ImageHeight, true, etcInfo);
            }
        }

        protected virtual string OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            HslFrame pkFrame = HslApp.Instance.Current;
            if (pkFrame == null)
            {
                return null;
            }

            // A null caption leaves Data.Caption unchanged in UpdateItem.
            return pkFrame.GetOwnerDrawItemCaption(this.OnGetActionId(), groupIndex, itemIndex);
        }

        public class HslOwnerDrawingInfo : OwnerDrawingInfo
        {
            public int HashCode
            {
                get;
                private set;
            }

            public Widget OwnerWidget
            {
                get;
                private set;
            }

            /// <summary>
            /// The hashCode is later passed to OnGetDrawItem as etcInfo; the list updater passes 0.
            /// </summary>
            public HslOwnerDrawingInfo(int groupIndex, Data data, int hashCode = 0, Widget widget = null)
                : base(groupIndex, data)
            {
                HashCode = hashCode;
                OwnerWidget = widget;
            }
        }

        private delegate void UpdateItemDelegate(HslOwnerDrawingInfo info);
        private void UpdateItem(HslOwnerDrawingInfo info)
        {
            if (info == null || info.Data == null)
            {
                return;
            }
            // A skipped item stays invalid, and once its operation completes the guard is cleared,
            // so a later RequestSource can retry it.
            if (this.IsCheckVisibleWidget() && info.OwnerWidget != null && !info.OwnerWidget.IsVisible)
            {
                // 보이지 않는 컨트롤은 업데이트 하지 않음.
                return;
            }

            // Only invalid images are redrawn; a valid image gets only the caption refresh below.
            if (info.Data.Image != null && !info.Data.Image.IsValid)
            {
                IntPtr hBitmap = OnGetDrawItem(info.GroupIndex, info.Data.DataSourceIndex, info.HashCode);
                if (hBitmap != IntPtr.Zero)
                {
                    if (ApplyDPI)
                    {
                        info.Data.Image = Image.CreateFromHBitmap(HslApp.ControlEngine, hBitmap, ImageWidth, ImageHeight);
                    }
                    else
                    {
                        info.Data.Image = Image.CreateFromHBitmap(HslApp.ControlEngine, hBitmap);
                    }

                }
                // The data is registered even when no bitmap came back, in which case its previous
                // image is kept.
                HslApp.ControlEngine.ImageManager.AddOwnerDraw(this.OnGetActionId(), info.GroupIndex, info.Data.DataSourceIndex, info.Data);
            }

            // The caption is fetched twice from the frame, once to test for null and once to
            // assign.
            if (this.OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex) != null)
            {
                info.Data.Caption = this.OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex);
            }
        }
    }
}
