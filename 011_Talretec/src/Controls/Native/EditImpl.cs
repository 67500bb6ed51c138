/*
 * Text editor control that records whether its text changed since the last commit and raises
 * Commanding when the user commits with Enter or by leaving the control. A text change sets a
 * dirty flag unless IsEventLock is on. OnCommanding then copies the text into OriginText, which
 * Escape restores, and raises Commanding only while the flag is set. Key handling in the preview
 * and normal phases keeps Home, End and the arrow keys acting as on one line when wrapping and
 * Return are off. MeasureOverride sizes stretched instances from MinWidth or DefaultWidth in the
 * dialog measure modes, and ScrollChanged events from the template's ScrollImpl host are forwarded
 * and unhooked on Dispose.
 */
namespace Talretec.Controls.Native
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Windows.Input;

    using Talretec.Controls.Views;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;
    using Talretec.Util;

    /// <summary>
    /// Edit Native Impl
    /// </summary>
    public sealed class EditImpl : EditImplBase, IDisposable
        , IEventLocker, IMeasureSupportable
        , IAutomationPeerImpl
    {
        #region Fields
        /// <summary>Inner content host</summary>
        private ScrollImpl partContentHost;

        /// <summary>Caption Property</summary>
        public static readonly System.Windows.DependencyProperty CaptionProperty;

        /// <summary>Empty Text Property</summary>
        public static readonly System.Windows.DependencyProperty EmptyTextProperty;

        /// <summary>
        /// ContainerType 속성
        /// </summary>
        public static readonly System.Windows.DependencyProperty ContainerTypeProperty;

        /// <summary>
        /// IsAlphanumeric 속성
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsAlphanumericProperty;

        /// <summary>수평 스크롤바를 Margin 속성</summary>
        public static readonly System.Windows.DependencyProperty HorizontalScrollBarMarginProperty;

        /// <summary>
        /// Set at the very end of Dispose, so any later call returns at once.
        /// </summary>
        private bool disposed;
        #endregion

        public bool IsAlphanumeric
        {
            get { return (bool)this.GetValue(IsAlphanumericProperty); }
            set { this.SetValue(IsAlphanumericProperty, value); }
        }

        /// <summary>
        /// Becomes true after a text change made while IsEventLock is off; OnCommanding clears it
        /// and raises Commanding only when it was true.
        /// </summary>
        private bool IsDirty { get; set; }

        public System.Windows.Thickness HorizontalScrollBarMargin
        {
            get { return (System.Windows.Thickness)this.GetValue(HorizontalScrollBarMarginProperty); }
            set { this.SetValue(HorizontalScrollBarMarginProperty, value); }
        }

        /// <summary>
        /// 현재 Text를 편집 중인 Line Index
        /// </summary>
        internal int CurrentLineIndex
        {
            get { return Math.Max(0, GetLineIndexFromCharacterIndex(CaretIndex)); }
        }

        /// <summary>
        /// 현재 Text를 편집 중인 Column Index
        /// </summary>
        internal int CurrentColIndex
        {
            get
            {
                // With no valid line index the column is reported as 0 instead of being measured
                // from a line start.
                if (GetLineIndexFromCharacterIndex(CaretIndex) == -1)
                {
                    return 0;
                }

                var firstCharacterIndex = GetCharacterIndexFromLineIndex(CurrentLineIndex);
                // The column is the caret offset from the first character of its line; caret 7 on
                // a line starting at character 5 gives column 2, and the clamp keeps the result
                // from going negative.
                return Math.Max(0, CaretIndex - firstCharacterIndex);
            }
        }

        #region Properties
        /// <summary>Caption</summary>
        public string Caption
        {
            get { return (string)this.GetValue(CaptionProperty); }
            set { this.SetValue(CaptionProperty, value); }
        }

        /// <summary>EmptyText</summary>
        public string EmptyText
        {
            get { return (string)this.GetValue(EmptyTextProperty); }
            set { this.SetValue(EmptyTextProperty, value); }
        }

        /// <summary>Text</summary>
        public string OriginText { get; set; }

        /// <summary>ContainerType</summary>
        public ContainerType ContainerType
        {
            get { return (ContainerType)this.GetValue(ContainerTypeProperty); }
            set { this.SetValue(ContainerTypeProperty, value); }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Raised by OnCommanding after Enter or after keyboard focus is lost, and only when the
        /// text changed since the last commit.
        /// </summary>
        public event EventHandler Commanding;

        /// <summary>
        /// Re-raised from the content host's scroll events, with the host rather than this control
        /// as sender.
        /// </summary>
        public event ScrollChangedEventHandler ScrollChanged;

        #endregion

        private AutomationPeer automationPeer;
        /// <summary>
        /// Builds the peer once and hands back the same instance on later calls; Dispose drops the
        /// cached reference.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
                automationPeer = new EditImplAutomationPeer(this);

            return automationPeer;
        }

        /// <summary>정적 생성자 Edit</summary>
        static EditImpl()
        {
            // Caption is registered with no default and no change callback, while EmptyText
            // defaults to an empty string and ContainerType to None.
            CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(EditImpl),
                new PropertyMetadata((PropertyChangedCallback)null));

            EmptyTextProperty = DependencyProperty.Register("EmptyText", typeof(string), typeof(EditImpl),
                new PropertyMetadata(""));

            ContainerTypeProperty = DependencyProperty.Register(
                "ContainerType",
                typeof(ContainerType),
                typeof(EditImpl),
                new PropertyMetadata(ContainerType.None));


            IsAlphanumericProperty = DependencyProperty.Register(
               "IsAlphanumeric",
               typeof(bool),
               typeof(EditImpl),
               new PropertyMetadata(false));

            HorizontalScrollBarMarginProperty = DependencyProperty.Register(
               "HorizontalScrollBarMargin",
               typeof(System.Windows.Thickness),
               typeof(EditImpl),
               new PropertyMetadata(new System.Windows.Thickness(0)));

            // Points the default style key at this type, so a theme style keyed by EditImpl
            // supplies the template, including PART_ContentHost.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EditImpl), new FrameworkPropertyMetadata(typeof(EditImpl)));
        }

        /// <summary>생성자.</summary>
        public EditImpl()
            : base()
        {
            this.IsDirty = false;
        }

        /// <summary>Dispose Method</summary>
        /// <param name="disposing">관리 리소스 여부</param>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;

            if (disposing)
            {
                // UnregisterEvent needs partContentHost still set to remove the ScrollChanged
                // handler, so it must run before the host is released.
                this.UnregisterEvent();

                if (this.partContentHost != null)
                {
                    this.partContentHost.Dispose();
                    this.partContentHost = null;
                }


                // Assigning Text here passes through OnTextChanged, which marks the control dirty
                // unless IsEventLock is set.
                this.Text = null;
                this.Caption = null;
                this.OriginText = null;
                this.EmptyText = null;
                this.DefaultWidth = null;
                this.automationPeer = null;
            }

            base.Dispose(disposing);

            this.disposed = true;
        }

        /// <summary>
        /// UnregisterEvent Mathod
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.partContentHost != null)
            {
                this.partContentHost.ScrollChanged -= partContentHost_ScrollChanged;
            }

            // ExtensionMethods.Dispose is applied to the delegate of both public events.
            ExtensionMethods.Dispose(this.Commanding);
            ExtensionMethods.Dispose(this.ScrollChanged);
        }

        #region Implement IEventLocker
        /// <summary>Event lock property</summary>
        public bool IsEventLock { get; set; }
        #endregion

        #region Implement IMeasureSupportable
        /// <summary>
        /// IMeasureSupportable.MeasureMode
        /// </summary>
        private MeasureMode measureMode;
        /// <summary>
        /// Selects the sizing rule used by MeasureOverride; only DialogMin and DialogDefault change
        /// the result.
        /// </summary>
        public MeasureMode MeasureMode
        {
            get { return this.measureMode; }
            set { this.measureMode = value; }
        }

        /// <summary>IMeasureSupportable.SupportDefaultWidth</summary>
        public bool IsSupportDefaultWidth { get { return true; } }

        /// <summary>
        /// Always false for this control, whereas LabelImpl can report true.
        /// </summary>
        public bool IsResizeable { get { return false; } }

        /// <summary>IMeasureSupportable.DefaultWidth</summary>
        public double? DefaultWidth { private get; set; }
        #endregion

        public string Mnemonic { get; set; }

        /// <summary>
        /// 템플릿이 적용될 때 호출됩니다.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The host is fetched as ScrollImpl; if the part is missing or has another type the
            // field stays null, and both scroll forwarding and the whole special-key block in
            // OnPreviewKeyDown are skipped.
            this.partContentHost = this.GetTemplateChild("PART_ContentHost") as ScrollImpl;

            if (this.partContentHost != null)
            {
                this.partContentHost.ScrollChanged += partContentHost_ScrollChanged;
            }
        }

        protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
        {
            // The base measurement always runs so its height is kept; only the width is replaced,
            // and only for stretched controls.
            var base_result = base.MeasureOverride(constraint);
            if (this.MeasureMode == MeasureMode.DialogMin)
            {
                if (this.HorizontalAlignment == HorizontalAlignment.Stretch)
                {
                    // DialogMin reports MinWidth as the desired width: MinWidth 60 with a base
                    // result of 140x22 gives 60x22.
                    return new Size(this.MinWidth, base_result.Height);
                }
                return base_result;
            }
            else if (this.MeasureMode == MeasureMode.DialogDefault)
            {
                if (this.HorizontalAlignment == HorizontalAlignment.Stretch)
                {
                    // DialogDefault uses DefaultWidth and falls back to MinWidth when it is unset;
                    // DefaultWidth 120 with a base result of 80x22 gives 120x22.
                    return new Size(DefaultWidth.HasValue ? DefaultWidth.Value : this.MinWidth, base_result.Height);
                }
                return base_result;
            }
            return base_result;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // Changes made while IsEventLock is true are not counted, so on their own they never
            // lead to Commanding.
            if (!this.IsEventLock)
            {
                this.IsDirty = true;
            }
        }
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);

            // Losing focus is a commit point just like Enter: OriginText is refreshed, and
            // Commanding fires if the text is dirty.
            this.OnCommanding(e);
        }
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            
            // Applies only when the editor is set up as single-line, its text still spans several
            // lines, and the content host exists; the preview phase runs before the TextBox's own
            // key handling.
            if (this.TextWrapping == TextWrapping.NoWrap && this.AcceptsReturn == false && this.partContentHost != null && this.LineCount > 1)
            {
                if (e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.PageDown || e.Key == Key.PageUp)
                {
                    // Vertical navigation keys are swallowed, so the caret cannot move to another
                    // line.
                    e.Handled = true;
                }

                if (KeyUtil.IsShiftPressed)
                {
                    if (e.Key == Key.Home)
                    {
                        // Shift+Home selects from the start up to the caret; caret 4 selects
                        // characters 0 to 3.
                        this.Select(0, this.CaretIndex);
                        this.ScrollToHome();
                        e.Handled = true;
                    }
                    else if (e.Key == Key.End)
                    {
                        // Shift+End selects from the caret to the end; with a text length of 10
                        // and caret 4, six characters starting at index 4 are selected.
                        this.Select(this.CaretIndex, this.Text.Length - this.CaretIndex);
                        this.partContentHost.ScrollToRightEnd();
                        e.Handled = true;
                    }
                }
                else
                {
                    if (e.Key == Key.Home)
                    {
                        // Plain Home and End are not marked handled, so the TextBox still
                        // processes the key after this caret move and scroll.
                        this.CaretIndex = 0;
                        this.ScrollToHome();
                    }
                    else if (e.Key == Key.End)
                    {
                        // The length check keeps CaretIndex from being set to -1 when the text is
                        // empty.
                        if (0 < this.Text.Length)
                        {
                            this.CaretIndex = this.Text.Length - 1;
                        }
                        this.partContentHost.ScrollToRightEnd();
                    }
                }
            }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);


            // Return is a commit key in every configuration, and Commanding is attempted after
            // either branch.
            if (e.Key == Key.Return)
            {
                if (this.TextWrapping == TextWrapping.NoWrap && this.AcceptsReturn == false)
                {
                    // In single-line mode the Text binding is pushed to its source before
                    // Commanding fires, so handlers see the updated source value.
                    var bindingExpression = this.GetBindingExpression(TextBox.TextProperty);

                    if (bindingExpression != null)
                    {
                        bindingExpression.UpdateSource();
                    }
                }
                else
                {
                    // In the other configurations the key is marked handled after the base class
                    // has processed it.
                    e.Handled = true;
                }

                this.OnCommanding(e);
            }

            if (e.Key == Key.Escape)
            {
                // Escape reverts to the text saved at the last commit and selects all of it; only
                // OnCommanding ever sets OriginText.
                this.Text = this.OriginText;
                this.SelectAll();
            }
            else if (e.Key == Key.Space && IsNumeric)
            {
                e.Handled = true;
            }
        }

        private void OnCommanding(EventArgs e)
        {
            // OriginText is refreshed on every commit, dirty or not, so Escape returns to the text
            // as it stood at the latest Enter or focus loss.
            this.OriginText = this.Text;

            if (this.IsDirty == false)
            {
                return;
            }

            // The flag is cleared before raising, so Enter followed by a focus loss with no edit
            // in between raises Commanding only once.
            this.IsDirty = false;

            // Copying the delegate to a local keeps the null check and the call working on the
            // same subscriber list.
            var handler = this.Commanding;
            if (handler != null)
                handler(this, e);
        }

        #region [Method] Event Handler

        private void partContentHost_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Forwards only when a subscriber exists, and passes on the original sender and
            // arguments.
            if (this.ScrollChanged != null)
            {
                this.ScrollChanged(sender, e);
            }
        }
        #endregion
    }
}
