/*
 * Expand button that raises Restore on click, exposes an IsOutline dependency property and owns a
 * reference-counted arrow image. The ArrowImage setter takes care of that ownership, so Dispose
 * only has to clear the property. A disposed flag turns later Dispose calls into no-ops.
 */
using Talretec.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using static Hsl.Layout.HslLayoutExpandButton;

namespace Hsl.Layout
{
    /// <summary>
    /// HslLayoutExpandButton.xaml 的交互逻辑
    /// </summary>
    public partial class HslLayoutExpandButton : Button, IDisposable
    {
        public delegate void ExpandButtonClick(object sender, System.EventArgs e);
        /// <summary>
        /// 点击扩展按钮时触发--恢复该窗体到右侧停靠时的位置
        /// </summary>
        public event ExpandButtonClick Restore;

        public static readonly DependencyProperty IsOutlineProperty =
            DependencyProperty.Register("IsOutline", typeof(bool), typeof(HslLayoutExpandButton), new PropertyMetadata(false));

        public bool IsOutline
        {
            get { return (bool)GetValue(IsOutlineProperty); }
            set { SetValue(IsOutlineProperty, value); }
        }

        private Talretec.Controls.Image arrowImage;

        public HslLayoutExpandButton()
        {
            InitializeComponent();
            this.IsOutline = false;
            // Assigning through the property rather than the field makes the setter increment the
            // image's RefCount.
            this.ArrowImage = HslApp.ImageManager.GetImage("thumbnail_unfold_arrow.png");
        }

        /// <summary>
        /// 设置大纲视图
        /// </summary>
        public void SetOutline(bool isOutline)
        {
            IsOutline = isOutline;
        }

        public Talretec.Controls.Image ArrowImage
        {
            get
            {
                return this.arrowImage;
            }
            set
            {
                // Assigning the image already held does nothing, so its RefCount is not raised
                // twice.
                if (this.arrowImage != value)
                {
                    // The previous image is disposed before it is replaced, which balances the
                    // RefCount increment made when it was stored.
                    if (this.arrowImage != null)
                    {
                        this.arrowImage.Dispose();
                    }

                    this.arrowImage = value;

                    if (this.arrowImage != null)
                    {
                        this.arrowImage.RefCount++;
                    }
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Passes the button's original sender and routed arguments straight through to
            // Restore.
            Restore(sender, e);
        }

        private bool disposed;

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Setting null goes through the setter, which disposes the held image and stores
                // nothing new.
                this.ArrowImage = null;
            }

            this.disposed = true;
        }
    }
}
