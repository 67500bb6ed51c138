/*
 * A content control whose template grid, on left-button release, invokes the public Commanding
 * delegate with null sender and arguments. It also holds a caption, a hyperlink object and an
 * image whose reference count it manages: assigning a new image disposes the one it replaces and
 * increments the new one's RefCount. Dispose detaches the grid handler and, by setting Image to
 * null, disposes the current image as well.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Hyperlink的内部实现类
    /// </summary>
    [TemplatePart(Name = "PART_HyperlinkPanel", Type = typeof(Grid))]
    public class HyperlinkImpl : ContentControl, IEventLocker, IDisposable
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(HyperlinkImpl), new PropertyMetadata(null));
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(Image), typeof(HyperlinkImpl), new PropertyMetadata(null));

        private Grid partGrid;
        /// <summary>
        /// A public delegate field rather than an event, so code holding the control can assign or
        /// invoke it directly.
        /// </summary>
        public EventHandler Commanding;

        public string Caption
        {
            get
            {
                return (string)GetValue(CaptionProperty);
            }
            set
            {
                SetValue(CaptionProperty, value);
            }
        }

        public Image Image
        {
            get
            {
                return (Image)GetValue(ImageProperty);
            }
            set
            {
                // Assigning the same instance again does nothing, so its RefCount is not raised
                // twice; assigning null disposes the current image and stores nothing new.
                if (this.Image != value)
                {
                    if(this.Image != null)
                    {
                        this.Image.Dispose();
                    }
                    SetValue(ImageProperty, value);
                    if(value != null)
                    {
                        value.RefCount++;
                    }
                }
            }
        }

        public System.Windows.Documents.Hyperlink Hyperlink { get; set; }

        static HyperlinkImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HyperlinkImpl), new FrameworkPropertyMetadata(typeof(HyperlinkImpl)));
        }

        public HyperlinkImpl() : base()
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                if (partGrid != null)
                {
                    partGrid = null;
                }

                this.Image = null;
                this.Caption = null;

                if (this.Hyperlink != null)
                {
                    this.Hyperlink = null;
                }
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (partGrid != null)
            {
                partGrid.PreviewMouseLeftButtonUp -= partGrid_PreviewMouseLeftButtonUp;
            }
            Commanding.Dispose();
        }

        public bool IsEventLock { get; set; }

        /// <summary>
        /// Only stored and returned here; nothing else in this class reads it.
        /// </summary>
        Widgets.MeasureMode measureMode;
        public MeasureMode MeasureMode
        {
            get
            {
                return measureMode;
            }
            set
            {
                measureMode = value;
            }
        }
        public bool IsSupportDefaultWidth
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// True only when HorizontalAlignment is Stretch; Left, Center and Right all give false.
        /// </summary>
        public bool IsResizeable
        {
            get
            {
                if (this.HorizontalAlignment == HorizontalAlignment.Stretch)
                    return true;

                return false;
            }
        }
        #region 方法重写
        /// <summary>
        /// 重写父类的OnApplyTemplate方法
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template has no grid named PART_HyperlinkPanel, no handler is attached and
            // Commanding is never raised from the UI.
            partGrid = this.Template.FindName("PART_HyperlinkPanel", this) as Grid;
            if(partGrid != null)
            {
                partGrid.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(partGrid_PreviewMouseLeftButtonUp);
            }
        }

        /// <summary>
        /// Because the preview event tunnels through the grid on its way to its source, a release
        /// over any element inside the grid, such as the caption or image, also triggers it.
        /// </summary>
        private void partGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnCommanding();
        }

        private void OnCommanding()
        {
            // Nothing happens when no delegate is assigned.
            Commanding?.Invoke(null, null);
        }
        #endregion
    }
}
