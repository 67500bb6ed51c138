/*
 * Draws the ruby text preview inside the ruby text dialog. The dialog assigns Set with the
 * converted set from each preview update and then calls InvalidateVisual. OnRender passes that set
 * and the widget's pixel size to HwordApp.Marker.DrawRubyTextPreview, converts the returned GDI
 * bitmap into a WPF image and draws it over Bounds. The widget owns whichever set it holds:
 * assigning a new one or disposing the widget releases it.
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
    /// 拼音预览类，继承自OwnerDrawWidget
    /// </summary>
    public sealed class RubyTextPreview : OwnerDrawWidget
    {
        private TalretecParameterSet set = null;               // 保存/反应调整后的段落或文本属性:底层后由计算引擎维护空间
        private Pen basePen;                              // 画笔
        private Rect rectBounds;                          // 绘图区域  
        private bool disposed;                            // 是否Dispose

        /// <summary>
        /// The previous set is disposed before the new one is stored, so every set from the
        /// dialog's earlier draws is released here.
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

        public int activeMargin { get; set; }

        public RubyTextPreview(Engine engine) : base(engine)
        {
            Set = null;
            basePen = new Pen(new SolidColorBrush(System.Windows.Media.Color.FromRgb(175, 175, 175)), 1);
            rectBounds = new Rect(0, 0, 0, 0);
        }

        /// <summary>
        /// Dispose回调函数。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns at once, so nothing is released twice.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Set may still be null if the dialog never drew a preview.
                set?.Dispose();
                set = null;
            }
            // 释放由继承父类管理的对象
            base.Dispose(disposing);
            disposed = true;
        }

        protected override void OnRender(DrawingContext dc)
        {
            // The size is converted to pixels for the bitmap request, while DrawImage uses Bounds
            // in device-independent units, so the picture is scaled to fit the widget.
            rectBounds.Width = CoordinateUtil.DipToPixel(Bounds.Width, true);
            rectBounds.Height = CoordinateUtil.DipToPixel(Bounds.Height, false);
            IntPtr bmp = HwordApp.Marker.DrawRubyTextPreview(Set, (int)rectBounds.Width, (int)rectBounds.Height);
            BitmapSource bmps = Imaging.CreateBitmapSourceFromHBitmap(bmp, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            // The GDI bitmap handle is deleted once it has been converted, so each render leaves
            // no handle behind.
            NativeMethods.DeleteObject(bmp);
            dc.DrawImage(bmps, Bounds);
        }
    }
}
