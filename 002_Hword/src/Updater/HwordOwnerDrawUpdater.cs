using Talretec.Controls;
using static Talretec.Controls.Framework;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using HwordAppModule;
using HwordDefine;

using Application = System.Windows.Application;
using Button = Talretec.Controls.Widgets.Button;
using Image = Talretec.Controls.Image;

namespace Hword.Updater
{
    /// <summary>
    /// Owner 드로우 업데이터를 위한 기본 업데이터
    /// </summary>
    internal abstract class HwordOwnerDrawUpdater : HwordUpdater
    {
        #region Internal classes

        /// <summary>
        /// Stored in an image's Tag so the redraw handler can find the group and item index of the
        /// list entry.
        /// </summary>
        public class HwordOwnerDrawingInfo : OwnerDrawingInfo
        {
            public HwordOwnerDrawingInfo(int groupIndex, Data data)
                : base(groupIndex, data)
            {
            }
        }
        #endregion Internal classes

        #region Protected
        /// <summary>
        /// Size of the owner-drawn image. When ApplyDPI is set, it is converted to pixels before
        /// drawing.
        /// </summary>
        protected int ImageWidth { get; set; }
        protected int ImageHeight { get; set; }
        protected bool ApplyDPI { get; set; }

        /// <summary>
        /// On update 호출로 UI 갱신한다.
        /// </summary>
        /// <param name="widget"></param>
        protected override void OnUpdate(Widget widget, int flag)
        {
        }

        /// <summary>
        /// OwnerDraw할 ActionId를 리턴한다.
        /// </summary>
        protected virtual int OnGetActionId()
        {
            return ActionID;
        }

        protected int ctrlID { get; set; }

        /// <summary>
        /// OwnerDraw될 대상을 세팅한다.
        /// </summary>
        protected virtual DispatcherPriority GetDispatcherPriority()
        {
            return System.Windows.Threading.DispatcherPriority.Background;
        }

        protected virtual bool IsOwnerDrawItemClear()
        {
            return false;
        }

        /// <summary>
        /// Raised when an image needs its bitmap. A Tag that is not HwordOwnerDrawingInfo throws on
        /// the cast.
        /// </summary>
        protected void Image_RequestSource(object sender, RoutedEventArgs e)
        {
            Image imageControl = sender as Image;

            if (imageControl == null || imageControl.Tag == null)
                return;

            HwordOwnerDrawingInfo drawingInfo = (HwordOwnerDrawingInfo)imageControl.Tag;

            if (drawingInfo == null)
                return;

            ReOwnerDrawItem(drawingInfo);
        }

        protected virtual void ReOwnerDrawItem(HwordOwnerDrawingInfo info)
        {
            // A redraw is already queued for this image, so no second one is scheduled.
            if (info.Data.Image.DispatcherOperation != null)
                return;

            info.Data.Image.DispatcherOperation = Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    if (info == null || info.Data == null)
                        return;

                    if (info.Data.Image != null && info.Data.Image.IsValid == false)
                    {
                        // The bitmap is fetched only while the image is marked invalid.
                        IntPtr image = OnGetDrawItem(info.GroupIndex, info.Data.DataSourceIndex);

                        if (image != IntPtr.Zero)
                        {
                            if (ApplyDPI)
                                info.Data.Image = Image.CreateFromHBitmap(HwordApp.ControlEngine, image, ImageWidth, ImageHeight);
                            else
                                info.Data.Image = Image.CreateFromHBitmap(HwordApp.ControlEngine, image);

                            HwordApp.ControlEngine.ImageManager.AddOwnerDraw(OnGetActionId(), info.GroupIndex, info.Data.DataSourceIndex, info.Data);
                            // The HBITMAP is deleted once it has been converted and registered, so
                            // the native handle is released here. Failed fetches return
                            // IntPtr.Zero and are never deleted.
                            NativeMethods.DeleteObject(image);
                        }
                    }

                    // The caption refreshes even when the image was still valid. A null caption
                    // keeps the old one; the default helper returns an empty string when no UI
                    // helper exists.
                    string sCaption = OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex);
                    if (sCaption != null)
                        info.Data.Caption = sCaption;

                }), GetDispatcherPriority());

            // Clearing the operation on abort or completion lets a later RequestSource schedule
            // the redraw again.
            info.Data.Image.DispatcherOperation.Aborted += (object operation, EventArgs args) =>
            {
                Image.ResetDispatcherOperation(info.Data.Image);
            };

            info.Data.Image.DispatcherOperation.Completed += (object operation, EventArgs args) =>
            {
                Image.ResetDispatcherOperation(info.Data.Image);
            };
        }

        /// <summary>
        /// OnwerDraw될 Item의 핸들을 얻는다.
        /// </summary>
        /// <param name="groupIndex"></param>
        /// <param name="itemIndex"></param>
        protected virtual IntPtr OnGetDrawItem(int groupIndex, int itemIndex)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return IntPtr.Zero;

            if (ApplyDPI)
                return activeFrame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, (int)CoordinateUtil.DipToPixel(ImageWidth, true), (int)CoordinateUtil.DipToPixel(ImageHeight, false), ctrlID);
            else
                return activeFrame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, ImageWidth, ImageHeight, ctrlID);
        }

        protected virtual string OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            HwordAppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return string.Empty;

            return uiHelper.GetItemName(OnGetActionId(), groupIndex, itemIndex);
        }

        #endregion Protected
    }
}
