/*
 * Draws the preview for the paragraph dialog. The widget holds a parameter set. On each render it
 * passes that set and its own size in pixels to HwordApp.Marker.DrawPreviewParagraph, turns the
 * returned GDI bitmap into a WPF image and draws it over its bounds. Assigning Set disposes the
 * set held before, so the widget owns each set handed to it until it is replaced or disposed.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using HwordAppModule;
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Hword.Dlg
{
    /// <summary>
    /// 段落对话框Preview。
    /// (1) 缩进和间距预览； 
    /// </summary>
    public sealed class ParaDlgPreview : OwnerDrawWidget
    {
        private TalretecParameterSet set = null;               // 保存/反应调整后的段落或文本属性:底层后由计算引擎维护空间
        private Pen basePen;                              // 画笔
        private Rect rectBounds;                          // 绘图区域  
        private bool disposed;                            // 是否Dispose

        /// <summary>
        /// Replacing the set disposes the old one first, so a caller must not keep using a set
        /// after handing it over or after assigning a new one.
        /// </summary>
        public TalretecParameterSet Set { get => set; set 
            {
                if (set != null)
                {
                    set.Dispose();
                    set = null;
                }
                set = value;
            } 
        }

        public ParaDlgPreview(Engine engine) : base(engine)
        {
            Set = null;
            basePen = new Pen(new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0)), 1);
            rectBounds = new Rect(0, 0, 0, 0);
        }

        /// <summary>
        /// Dispose回调函数。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so the set and the base resources are released
            // only once.
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                // Set may never have been assigned, in which case there is nothing to release.
                set?.Dispose();
                set = null;
            }
            // 释放由继承父类管理的对象
            base.Dispose(disposing);
            disposed = true;

        }

        protected override void OnRender(DrawingContext dc)
        {
            // The bitmap is requested at pixel size, with each axis converted by DipToPixel.
            // DrawImage below uses Bounds in device-independent units, so the image is fitted to
            // the widget at any DPI scale.
            rectBounds.Width = CoordinateUtil.DipToPixel(Bounds.Width, true);
            rectBounds.Height = CoordinateUtil.DipToPixel(Bounds.Height, false);
            var set = Set;

            IntPtr bmp = HwordApp.Marker.DrawPreviewParagraph(set, (int)rectBounds.Width, (int)rectBounds.Height);
            BitmapSource bmps = Imaging.CreateBitmapSourceFromHBitmap(bmp, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            // The GDI handle is deleted as soon as it has been converted, so repeated renders do
            // not pile up bitmap handles.
            NativeMethods.DeleteObject(bmp);
            dc.DrawImage(bmps, Bounds);
        }

    }
}
