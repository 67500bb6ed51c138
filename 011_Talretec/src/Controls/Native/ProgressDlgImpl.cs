/*
 * A borderless progress dialog window with a message, a progress value and optional Cancel and OK
 * buttons. The constructor takes its owner from DialogImpl.FindOwner, shares that owner's
 * resources, and copies font and flow direction from the engine's frame site. With delayed
 * showing, the window starts minimized and a one-second DispatcherTimer restores it once, unless
 * Cancel or OK stops the timer first. OnApplyTemplate wires the close, Cancel and OK parts. The
 * close button, Cancel, Escape and Alt+F4 all lead to OnCancel, which raises Canceled, while OK
 * raises Oked. The dialog never closes itself, so subscribers decide what happens next.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// UIʾĶԻ(view/native)
    /// </summary>
    [TemplatePart(Name = "PART_Close", Type = typeof(TitleButtonImpl))]
    [TemplatePart(Name = "PART_Cancel", Type = typeof(ButtonImpl))]
    [TemplatePart(Name = "PART_Ok", Type = typeof(ButtonImpl))]
    sealed class ProgressDlgImpl : Window, IDisposable
    {
        #region Field...
        /// <summary>
        /// The three template parts stay null until OnApplyTemplate fills them, and Dispose and
        /// UnregisterEvent null-check each one.
        /// </summary>
        private TitleButtonImpl partClose = null;
        private DialogButtonImpl partCancel = null;
        private DialogButtonImpl partOk = null;

        //delayShowTimer
        private System.Windows.Threading.DispatcherTimer delayShowTimer = null;
        #endregion

        #region Property...
        /// <summary>
        /// ȡDZۺǿпʾĶԻ
        /// </summary>
        /// <returns>& #10;ѡԻĶԻ.& #10;</returns>
        public Engine Engine { get; private set; }

        //
        // PropName: Message
        // PropType: System.String
        //
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(ProgressDlgImpl), new PropertyMetadata(null));
        /// <summary>
        /// The message text to display. It is cleared on Dispose and not otherwise read by this
        /// class.
        /// </summary>
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        //
        // PropName: Value
        // PropType: System.Double
        //
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(ProgressDlgImpl), new PropertyMetadata(0.0));
        /// <summary>
        /// The progress value, default 0.0. This class neither clamps nor reads it, so its range is
        /// up to the template and the caller.
        /// </summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        //
        // PropName: HasCancel
        // PropType: System.Boolean
        //
        public static readonly DependencyProperty HasCancelProperty = DependencyProperty.Register("HasCancel", typeof(bool), typeof(ProgressDlgImpl), new PropertyMetadata(false));
        /// <summary>
        /// Defaults to false. This class never reads it, so whether Cancel appears depends on the
        /// style template.
        /// </summary>
        public bool HasCancel
        {
            get { return (bool)GetValue(HasCancelProperty); }
            set { SetValue(HasCancelProperty, value); }
        }

        //
        // PropName: HasOk
        // PropType: System.Boolean
        //
        public static readonly DependencyProperty HasOkProperty = DependencyProperty.Register("HasOk", typeof(bool), typeof(ProgressDlgImpl), new PropertyMetadata(false));
        /// <summary>
        /// Defaults to false. Like HasCancel, it is not read in this class.
        /// </summary>
        public bool HasOk
        {
            get { return (bool)GetValue(HasOkProperty); }
            set { SetValue(HasOkProperty, value); }
        }

        //
        // PropName: IsEnabledOk
        // PropType: System.Boolean
        //
        public static readonly DependencyProperty IsEnabledOkProperty = DependencyProperty.Register("IsEnabledOk", typeof(bool), typeof(ProgressDlgImpl), new PropertyMetadata(true));
        /// <summary>
        /// Defaults to true, so the OK button starts enabled wherever the template binds it.
        /// </summary>
        public bool IsEnabledOk
        {
            get { return (bool)GetValue(IsEnabledOkProperty); }
            set { SetValue(IsEnabledOkProperty, value); }
        }
        #endregion

        #region Event...
        /// <summary>
        /// ȫȡ˲ʱ
        /// </summary>
        public event RoutedEventHandler Canceled;

        /// <summary>
        /// ڰǿʱ
        /// </summary>
        public event RoutedEventHandler Oked;
        #endregion

        #region Constructors/Destructor...
        /// <summary>
        /// ProgressDlgImplͨ幹캯
        /// </summary>
        static ProgressDlgImpl()
        {
            // Points the default style key at this type so the theme style supplying the PART_
            // elements is applied.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgressDlgImpl), new FrameworkPropertyMetadata(typeof(ProgressDlgImpl)));
        }
        /// <summary>
        /// engine and engine.FrameSite are dereferenced here, so both must be non-null.
        /// </summary>
        public ProgressDlgImpl(Engine engine, bool isDelayShow)
        {
            this.Engine = engine;

            this.WindowStyle = WindowStyle.None;
            // Sharing the owner's resources lets resource lookups made by the owner also resolve
            // inside this window.
            this.Owner = DialogImpl.FindOwner();
            if (this.Owner != null) this.Resources = this.Owner.Resources;
            
            if (engine.FrameSite.CurrentFontFamily != null) this.FontFamily = engine.FrameSite.CurrentFontFamily;
            // The flow direction follows the frame site, so an RTL layout mirrors the whole
            // dialog.
            this.FlowDirection = engine.FrameSite.IsRtlLayout ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;

            // The dialog stays minimized for the first second. If Cancel or OK runs within that
            // second, the timer is stopped and the window is never restored.
            if (isDelayShow)
            {
                this.WindowState = WindowState.Minimized;
                this.delayShowTimer = new System.Windows.Threading.DispatcherTimer();
                // The TimeSpan arguments are days, hours, minutes and seconds, so this interval is
                // exactly one second.
                this.delayShowTimer.Interval = new TimeSpan(0, 0, 0, 1);
                this.delayShowTimer.Tick += new EventHandler(this.delayShowTimer_Tick);
                this.delayShowTimer.Start();
            }
        }
        #endregion

        #region Method...
        /// <summary>
        /// A public entry that performs the managed cleanup once.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;
        /// <summary>
        /// Repeated calls are no-ops after the first. Events are unregistered before the parts are
        /// disposed and nulled, because UnregisterEvent needs the part references.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                //ע
                this.UnregisterEvent();

                // Dropping the engine means OnApplyTemplate must not run after Dispose, since it
                // reads Engine.StringManager.
                this.Engine = null;
                if (this.partClose != null)
                {
                    this.partClose.Dispose();
                    this.partClose = null;
                }
                if (this.partCancel != null)
                {
                    this.partCancel.Dispose();
                    this.partCancel = null;
                }
                if (this.partOk != null)
                {
                    this.partOk.Dispose();
                    this.partOk = null;
                }

                //ͷԴ
                if (this.delayShowTimer != null)
                {
                    // A running DispatcherTimer keeps raising Tick, so it is stopped before the
                    // reference is dropped.
                    this.delayShowTimer.Stop();
                    this.delayShowTimer = null;
                }

                // Clearing Message releases the bound text.
                this.Message = null;
            }
            disposed = true;
        }

        /// <summary>
        /// ע¼
        /// </summary>
        private void UnregisterEvent()
        {
            // Each removal builds a new delegate on the same method and target, which equals the
            // one added in OnApplyTemplate, so the handler is actually detached.
            if (this.partClose != null)
            {
                this.partClose.Click -= new RoutedEventHandler(this.partClose_Click);
            }
            if (this.partCancel != null)
            {
                this.partCancel.Commanding -= new EventHandler(this.partCancel_Commanding);
            }
            if (this.partOk != null)
            {
                this.partOk.Commanding -= new EventHandler(this.partOk_Commanding);
            }

            // Detaches the timer handler if the timer still exists. It is normally already null
            // after a tick, cancel, OK or close.
            if (this.delayShowTimer != null)
            {
                this.delayShowTimer.Tick -= new EventHandler(this.delayShowTimer_Tick);
            }

            // Hands the Canceled and Oked subscriber lists to ExtensionMethods.Dispose.
            ExtensionMethods.Dispose(this.Canceled);
            ExtensionMethods.Dispose(this.Oked);
        }
        #endregion

        #region Event Handler...
        //DialogeImpltemplate
        protected override void OnSourceInitialized(EventArgs e)
        {
            // OnSourceInitialized runs once the native window exists, so the window size is known
            // when it is centred.
            base.OnSourceInitialized(e);

            // Centres the window through CoordinateUtil.
            CoordinateUtil.MoveToCenter(this);
        }

        //override OnApplyTemplate
        public override void OnApplyTemplate()
        {
            //.NetһصõPART_
            base.OnApplyTemplate();

            //close button
            this.partClose = this.GetTemplateChild("PART_Close") as TitleButtonImpl;
            // Parts are looked up by the names declared in the TemplatePart attributes, so the
            // template must supply them with matching types.
            this.partClose.Click += new RoutedEventHandler(this.partClose_Click);
            //cancel button
            this.partCancel = this.GetTemplateChild("PART_Cancel") as DialogButtonImpl;
            // Both dialog buttons get the same setup: a caption from the engine's string table,
            // which is also used as the rendered caption, no image, a visible caption and a
            // border.
            this.partCancel.ContainerType = ContainerType.DialogButton;
            this.partCancel.Commanding += new EventHandler(this.partCancel_Commanding);
            // Loads the Cancel caption from the string table under the key IDS_Cancel, so the text
            // follows the engine's localisation.
            this.partCancel.Caption = this.Engine.StringManager.GetString("IDS_Cancel", false);
            this.partCancel.RenderCaption = this.partCancel.Caption;
            this.partCancel.ImageVisibility = Visibility.Collapsed;
            this.partCancel.CaptionVisibility = Visibility.Visible;
            this.partCancel.BorderVisibility = true;

            //ok button
            this.partOk = this.GetTemplateChild("PART_Ok") as DialogButtonImpl;
            this.partOk.ContainerType = ContainerType.DialogButton;
            this.partOk.Commanding += new EventHandler(this.partOk_Commanding);
            // Loads the OK caption under IDS_Ok, mirroring the Cancel setup.
            this.partOk.Caption = this.Engine.StringManager.GetString("IDS_Ok", false);
            this.partOk.RenderCaption = this.partOk.Caption;
            this.partOk.ImageVisibility = Visibility.Collapsed;
            this.partOk.CaptionVisibility = Visibility.Visible;
            this.partOk.BorderVisibility = true;
        }

        //override̳еOnPreviewKeyDown
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // Escape and Alt+F4 both map to OnCancel. For Alt+F4, GetRealKey resolves the key, and
            // Handled stays false so the key keeps routing.
            if (e.Key == Key.Escape)
            {
                this.OnCancel();
                e.Handled = false;//ำΪfalseڶiDialog.ModalݹصeHanlder,ShowΪֹ
            }
            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt && ExtensionMethods.GetRealKey(e) == Key.F4)
            {
                //Ըܵ
                OnCancel();
                e.Handled = false;//ำΪfalseڶiDialog.Modalݹصeѡα
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // The timer is stopped on close so that a later Tick cannot restore a window that is
            // already closed.
            base.OnClosed(e);

            //رؼʱͷԴ
            if (this.delayShowTimer != null)
            {
                this.delayShowTimer.Stop();
                this.delayShowTimer = null;
            }

            // Focus goes back to the owner when there is one.
            if (this.Owner != null)
            {
                // Calling Focus on the owner returns keyboard focus to it once this dialog is
                // gone.
                this.Owner.Focus();
            }
        }

        //close butotn
        private void partClose_Click(object sender, RoutedEventArgs e)
        {
            // The title bar close button is treated exactly like Cancel.
            this.OnCancel();
        }

        //cancel button
        private void partCancel_Commanding(object sender, EventArgs e)
        {
            // Cancel is raised through the button's Commanding event rather than Click.
            this.OnCancel();
        }

        //ok button
        private void partOk_Commanding(object sender, EventArgs e)
        {
            // OK is raised through the button's Commanding event, like Cancel.
            this.OnOk();
        }


        /// <summary>
        /// Stops any pending delayed show and raises Canceled with null event args. The window
        /// stays open unless a handler closes it.
        /// </summary>
        private void OnCancel()
        {
            //ͷԴ
            if (this.delayShowTimer != null)
            {
                this.delayShowTimer.Stop();
                this.delayShowTimer = null;
            }

            //ûûȡ¼,ûᴫݵԾ鲻GUI㣡֪ԭ
            RoutedEventHandler handler = this.Canceled;
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot leave a null delegate.
            if (handler != null) handler(this, null);
        }

        /// <summary>
        /// Stops any pending delayed show, then raises Oked with null args. Like OnCancel, it
        /// leaves closing to the handlers.
        /// </summary>
        private void OnOk()
        {
            //ͷԴ
            if (this.delayShowTimer != null)
            {
                this.delayShowTimer.Stop();
                this.delayShowTimer = null;
            }

            RoutedEventHandler handler = this.Oked;
            if (handler != null) handler(this, null);
        }

        /// <summary>
        /// Fires at most once. It restores Normal only if the window is still minimized, so any
        /// other state is left alone, then stops and drops the timer.
        /// </summary>
        private void delayShowTimer_Tick(object sender, EventArgs e)
        {
            if (this.delayShowTimer != null)
            {
                if (this.WindowState == WindowState.Minimized)
                {
                    this.WindowState = WindowState.Normal;
                }
                this.delayShowTimer.Stop();
                this.delayShowTimer = null;
            }
        }
        #endregion
    }
}
