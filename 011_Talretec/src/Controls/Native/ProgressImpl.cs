/*
 * ProgressBar subclass that adds a Caption, a ContainerType and an IsStop flag as dependency
 * properties, plus the IEventLocker lock flag. The static constructor registers these properties
 * and points the default style key at this type, so a theme style keyed by ProgressImpl supplies
 * the look. Dispose clears Caption the first time it is called and does nothing on later calls.
 */
namespace Talretec.Controls.Native
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Talretec.Controls.Widgets;
    using System.Windows.Threading;

    /// <summary>
    /// ProgressImpl Class
    /// </summary>
    public sealed class ProgressImpl : System.Windows.Controls.ProgressBar, IDisposable
        , IEventLocker
    {
        #region Fields
        /// <summary>Caption Property</summary>
        public static readonly System.Windows.DependencyProperty CaptionProperty;

        /// <summary>
        /// ContainerType 속성
        /// </summary>
        public static readonly System.Windows.DependencyProperty ContainerTypeProperty;

        /// <summary>
        /// Store whether progress bar is stopped.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsStopProperty;
        #endregion

        #region Properties
        /// <summary>캡션 텍스트</summary>
        public string Caption
        {
            get { return (string)this.GetValue(CaptionProperty); }
            set { this.SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// ContainerType 속성
        /// </summary>
        public ContainerType ContainerType
        {
            get { return (ContainerType)this.GetValue(ContainerTypeProperty); }
            set { this.SetValue(ContainerTypeProperty, value); }

        }

        /// <summary>
        /// Registered with a default of false; this class itself only stores the value.
        /// </summary>
        public bool IsStop
        {
            get { return (bool)this.GetValue(IsStopProperty); }
            set { this.SetValue(IsStopProperty, value); }
        }
        #endregion
        
        #region Static constructor
        /// <summary>정적 생성자. ProgressImpl</summary>
        static ProgressImpl()
        {
            // Caption has no default and no change callback, and ContainerType defaults to None.
            CaptionProperty = DependencyProperty.Register(
                "Caption"
                , typeof(string)
                , typeof(ProgressImpl)
                , new PropertyMetadata((PropertyChangedCallback)null));

            ContainerTypeProperty = DependencyProperty.Register(
               "ContainerType",
               typeof(ContainerType),
               typeof(ProgressImpl),
               new PropertyMetadata(ContainerType.None));

            IsStopProperty = DependencyProperty.Register(
                "IsStop",
                typeof(bool),
                typeof(ProgressImpl),
               new PropertyMetadata(false));

            // Without this override the control would keep the ProgressBar default style instead
            // of one keyed by ProgressImpl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgressImpl), new FrameworkPropertyMetadata(typeof(ProgressImpl)));
        }
        #endregion

        #region [Method] Dispose/RefCount
        /// <summary>Dispose</summary>
        public void Dispose()
        {
            // This public method is the cleanup entry point for the IDisposable contract, and it
            // releases only the caption string.
            Dispose(true);
        }

        /// <summary>Dispose</summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed) return;

            if (disposing)
            {
                this.Caption = null;
            }

            // The flag is set whether or not disposing is true, so every call after the first is
            // ignored.
            this.disposed = true;
        }
        private bool disposed = false;
        #endregion

        #region Implement IEventLocker
        /// <summary>Event lock property</summary>
        public bool IsEventLock { get; set; }
        #endregion

        public ProgressImpl()
        {
        }
    }
}
