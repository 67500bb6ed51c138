using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the Zone widget: a captioned area whose body folds away. The header may
    /// carry an extra element (Favorite). Expanding asks the owner to load the body's content
    /// (RequestLoadChild); folding raises Collapsed.
    /// </summary>
    public sealed class ZoneImpl : Expander, IDisposable
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(ZoneImpl), new PropertyMetadata(null, OnCaptionChanged));

        public static readonly DependencyProperty FavoriteProperty =
            DependencyProperty.Register("Favorite", typeof(FrameworkElement), typeof(ZoneImpl), new PropertyMetadata(null));

        public static readonly DependencyProperty ContainerTypeProperty =
            DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(ZoneImpl), new PropertyMetadata(ContainerType.None));

        public static readonly DependencyProperty HeaderStyleProperty =
            DependencyProperty.Register("HeaderStyle", typeof(HeaderStyle), typeof(ZoneImpl), new PropertyMetadata(HeaderStyle.Bottom));

        private bool disposed;

        static ZoneImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZoneImpl), new FrameworkPropertyMetadata(typeof(ZoneImpl)));
        }

        public ZoneImpl(Engine engine)
        {
            this.Engine = engine;
            this.IsExpanded = true;
        }

        /// <summary>
        /// Raised when the body was folded.
        /// </summary>
        public new event EventHandler Collapsed;

        /// <summary>
        /// Raised when the body is about to show, so its content can be built.
        /// </summary>
        public event EventHandler RequestLoadChild;

        public Engine Engine { get; private set; }

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// Element shown in the header beside the caption.
        /// </summary>
        public FrameworkElement Favorite
        {
            get { return (FrameworkElement)GetValue(FavoriteProperty); }
            set { SetValue(FavoriteProperty, value); }
        }

        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        public HeaderStyle HeaderStyle
        {
            get { return (HeaderStyle)GetValue(HeaderStyleProperty); }
            set { SetValue(HeaderStyleProperty, value); }
        }

        /// <summary>
        /// Shows or folds the body.
        /// </summary>
        public void ExpandZone(bool expand)
        {
            this.IsExpanded = expand;
        }

        protected override void OnExpanded()
        {
            if (this.RequestLoadChild != null)
                this.RequestLoadChild(this, EventArgs.Empty);

            base.OnExpanded();
        }

        protected override void OnCollapsed()
        {
            base.OnCollapsed();
            if (this.Collapsed != null)
                this.Collapsed(this, EventArgs.Empty);
        }

        private static void OnCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ZoneImpl)d).Header = e.NewValue;
        }

        public void Dispose()
        {
            if (this.disposed)
                return;

            this.Collapsed = null;
            this.RequestLoadChild = null;
            this.Favorite = null;
            this.Content = null;
            this.Engine = null;
            this.disposed = true;
        }
    }
}
