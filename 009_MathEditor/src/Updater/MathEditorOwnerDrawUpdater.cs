/*
 * Holds the drawing side shared by owner-drawn updaters: image size and DPI settings, the
 * OwnerDrawingInfo tag that links an image to its group and data, and a deferred redraw. A
 * RequestSource event or a direct ReOwnerDrawItem call queues one dispatcher operation per image.
 * When that operation runs, the frame supplies a bitmap handle and a caption, and both are written
 * into the item's Data. Subclasses can change the action id, dispatcher priority and
 * clear-or-redraw policy by overriding the virtual hooks.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Windows;
using System.Windows.Threading;

namespace MathEditor.Updater
{
    /// <summary>
    /// Math编辑器所有的Owndraw类型的Udater的父类
    /// </summary>
    internal abstract class MathEditorOwnerDrawUpdater : MathEditorUpdater
    {
        /// <summary>
        /// These sizes are in device-independent units when ApplyDPI is set, and OnGetDrawItem
        /// converts them to pixels only for the request to the frame.
        /// </summary>
        protected int ImageWidth { get; set; }
        protected int ImageHeight { get; set; }
        protected bool ApplyDPI { get; set; }

        /// <summary>
        /// Kept in Image.Tag, and Image_RequestSource casts the tag back to this type, so a tag of
        /// another type throws InvalidCastException.
        /// </summary>
        public class OwnerDrawingInfo
        {
            public int GroupIndex { get; private set; }
            public Data Data { get; private set; }

            public OwnerDrawingInfo(int groupIndex, Data data)
            {
                GroupIndex = groupIndex;
                Data = data;
            }
        }

        /// <summary>
        /// Empty here; MathEditorListOwnerDrawUpdater supplies the list behaviour.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
        }

        protected virtual int OnGetActionId()
        {
            return ActionID;
        }

        protected virtual DispatcherPriority GetDispatcherPriority()
        {
            return DispatcherPriority.Render;
        }

        /// <returns>true：刷新时统一为空图片，false：直接刷新图片</returns>
        protected virtual bool IsOwnerDrawItemClear()
        {
            return true;
        }

        protected void Image_RequestSource(Object sender, RoutedEventArgs e)
        {
            Image image = sender as Image;
            if (image == null || null == image.Tag)
            {
                return;
            }
            OwnerDrawingInfo  info = (OwnerDrawingInfo)image.Tag;
            if (info == null)
            {
                return;
            }

            ReOwnerDrawItem(info);
        }

        protected void ReOwnerDrawItem(OwnerDrawingInfo info)
        {
            // A pending operation means a redraw is already queued, so repeated requests are
            // dropped until it completes or aborts.
            if (null != info.Data.Image.DispatcherOperation)
                return;

            // Drawing is deferred to the application dispatcher at GetDispatcherPriority, which is
            // Render unless overridden.
            info.Data.Image.DispatcherOperation = System.Windows.Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                    {
                        if (info == null || null == info.Data) { return; }

                        // An image that became valid before the callback ran is not redrawn,
                        // though its caption is still refreshed.
                        if (info.Data.Image != null && !info.Data.Image.IsValid)
                        {
                            IntPtr ptr = OnGetDrawItem(info.GroupIndex, info.Data.DataSourceIndex);
                            // A zero handle keeps the current image.
                            if (ptr != IntPtr.Zero)
                            {
                                // With ApplyDPI the new image is created at ImageWidth by
                                // ImageHeight, the same size as the placeholder; otherwise no size
                                // is passed.
                                if (ApplyDPI)
                                {
                                    info.Data.Image = Talretec.Controls.Image.CreateFromHBitmap(
                                        MathEditorApp.Instance.Engine.ControlEngine,
                                        ptr,
                                        ImageWidth,
                                        ImageHeight); 
                                }
                                else
                                {
                                    info.Data.Image = Talretec.Controls.Image.CreateFromHBitmap(
                                        MathEditorApp.Instance.Engine.ControlEngine,
                                        ptr);                                
                                }
                            }
                        }
                        
                        string caption = OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex);
                        if (caption != null)
                        {
                            info.Data.Caption = OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex);
                        }

                    }), GetDispatcherPriority());

            // Both handlers clear the operation so that a later RequestSource can queue again.
            // They read info.Data.Image when they fire, which may be the image created in the
            // callback.
            info.Data.Image.DispatcherOperation.Aborted += (operation, args) => { Image.ResetDispatcherOperation(info.Data.Image); };
            info.Data.Image.DispatcherOperation.Completed += (operation, args) => { Image.ResetDispatcherOperation(info.Data.Image); };
        }

        protected virtual IntPtr OnGetDrawItem(int groupIndex, int itemIndex)
        {
            var frame = MathEditorApp.Instance.Frame;
            if (frame == null)
                return IntPtr.Zero;
            if (ApplyDPI)
            {
                return frame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, (int)CoordinateUtil.DipToPixel(ImageWidth, true), (int)CoordinateUtil.DipToPixel(ImageHeight, false));
            }
            else
            {
                return frame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, ImageWidth, ImageHeight);
            }
        }

        protected virtual string OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            var frame = MathEditorApp.Instance.Frame;
            // Returns null without a frame, which leaves the caption unchanged.
            if (frame == null)
                return null;
            return frame.GetOwnerDrawItemCaption(OnGetActionId(), groupIndex, itemIndex);
        }
    }
}
