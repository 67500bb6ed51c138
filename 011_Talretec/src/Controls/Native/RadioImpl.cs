/*
 * Wraps a templated inner radio button and passes its Checked and Unchecked events on to
 * subscribers of this control. OnApplyTemplate finds the inner button, hooks its events and copies
 * TabIndex and the mnemonic into it, and the Mnemonic setter keeps the two in step afterwards.
 * When AutoSubPanelEnabled is set, checking enables the sub panel and unchecking disables it
 * before the events go out. The explicit ITalretecAAToggleButton members expose the inner button,
 * the sub panel and SubCount through that interface. Dispose unhooks the inner button and clears
 * every reference and subscriber.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the Radio widget: a RadioButtonImpl named "RadioButtonImpl" in the
    /// template, with an optional sub panel of widgets that belongs to the choice. Like CheckImpl,
    /// focus given to this control goes on to the inner button.
    /// </summary>
    public sealed class RadioImpl : ContentControl, IDisposable, IEventLocker, ITalretecAAToggleButton, IAutomationPeerImpl
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(RadioImpl), new PropertyMetadata(null));
        public static readonly DependencyProperty CaptionVisibilityProperty = DependencyProperty.Register("CaptionVisibility", typeof(Visibility), typeof(RadioImpl), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty IsGroupStyleProperty = DependencyProperty.Register("IsGroupStyle", typeof(bool), typeof(RadioImpl), new PropertyMetadata(false));
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(RadioImpl), new PropertyMetadata(false));
        public static readonly DependencyProperty SubPanelProperty = DependencyProperty.Register("SubPanel", typeof(FrameworkElement), typeof(RadioImpl), null);
        /// <summary>
        /// When true, the sub panel's IsEnabled follows the inner button's checked state; see
        /// RadioButton_Checked and RadioButton_Unchecked.
        /// </summary>
        public static readonly DependencyProperty AutoSubPanelEnabledProperty = DependencyProperty.Register("AutoSubPanelEnabled", typeof(bool), typeof(RadioImpl), new PropertyMetadata(false));
        public static readonly DependencyProperty SubCountProperty = DependencyProperty.Register("SubCount", typeof(int), typeof(RadioImpl), new PropertyMetadata(0));
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(Image), typeof(RadioImpl), new PropertyMetadata(null));
        public static readonly DependencyProperty GroupNameProperty = DependencyProperty.Register("GroupName", typeof(string), typeof(RadioImpl), new PropertyMetadata(null));
        public static readonly DependencyProperty RadioStyleProperty = DependencyProperty.Register("RadioStyle", typeof(RadioStyle), typeof(RadioImpl), new PropertyMetadata(RadioStyle.None));

        /// <summary>
        /// Starts as an empty string, not null, so the first template copies an empty mnemonic into
        /// the inner button.
        /// </summary>
        private string mnemonic = string.Empty;
        private AutomationPeer automationPeer;
        private bool disposed;

        static RadioImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadioImpl), new FrameworkPropertyMetadata(typeof(RadioImpl)));
        }

        /// <summary>
        /// The owning widget, which Dispose clears.
        /// </summary>
        public RadioImpl(Radio owner)
        {
            this.Owner = owner;
        }

        public Radio Owner { get; private set; }

        /// <summary>
        /// Raised with the inner button as sender when the choice is checked.
        /// </summary>
        public event RoutedEventHandler Checked;

        public event RoutedEventHandler Unchecked;

        /// <summary>
        /// Null until the template is applied, when the template has no RadioButtonImpl named
        /// "RadioButtonImpl", and after Dispose.
        /// </summary>
        public RadioButtonImpl InnerRadioButton { get; private set; }

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public Visibility CaptionVisibility
        {
            get { return (Visibility)GetValue(CaptionVisibilityProperty); }
            set { SetValue(CaptionVisibilityProperty, value); }
        }

        public bool IsGroupStyle
        {
            get { return (bool)GetValue(IsGroupStyleProperty); }
            set { SetValue(IsGroupStyleProperty, value); }
        }

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public FrameworkElement SubPanel
        {
            get { return (FrameworkElement)GetValue(SubPanelProperty); }
            set { SetValue(SubPanelProperty, value); }
        }

        public bool AutoSubPanelEnabled
        {
            get { return (bool)GetValue(AutoSubPanelEnabledProperty); }
            set { SetValue(AutoSubPanelEnabledProperty, value); }
        }

        public int SubCount
        {
            get { return (int)GetValue(SubCountProperty); }
            set { SetValue(SubCountProperty, value); }
        }

        public Image Image
        {
            get { return (Image)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public string GroupName
        {
            get { return (string)GetValue(GroupNameProperty); }
            set { SetValue(GroupNameProperty, value); }
        }

        public RadioStyle RadioStyle
        {
            get { return (RadioStyle)GetValue(RadioStyleProperty); }
            set { SetValue(RadioStyleProperty, value); }
        }

        public bool IsEventLock { get; set; }

        public string Mnemonic
        {
            get { return this.mnemonic; }
            set
            {
                // Before the template exists only the field is set, and OnApplyTemplate copies it
                // over later, so the order of setting and templating does not matter.
                if (this.InnerRadioButton != null)
                    this.InnerRadioButton.Mnemonic = value;

                this.mnemonic = value;
            }
        }

        /// <summary>
        /// Null before the template is applied.
        /// </summary>
        ToggleButton ITalretecAAToggleButton.ToggleButton { get { return this.InnerRadioButton; } }

        FrameworkElement ITalretecAAToggleButton.SubPanel { get { return this.SubPanel; } }

        int ITalretecAAToggleButton.SubCount { get { return this.SubCount; } }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A re-applied template would leave the old inner button subscribed unless it is
            // unhooked here first.
            if (this.InnerRadioButton != null)
            {
                this.InnerRadioButton.Checked -= RadioButton_Checked;
                this.InnerRadioButton.Unchecked -= RadioButton_Unchecked;
            }

            this.InnerRadioButton = GetTemplateChild("RadioButtonImpl") as RadioButtonImpl;
            if (this.InnerRadioButton != null)
            {
                this.InnerRadioButton.Checked += RadioButton_Checked;
                this.InnerRadioButton.Unchecked += RadioButton_Unchecked;
                // The inner button takes this control's TabIndex because focus lands on it rather
                // than on the wrapper; the value is copied only when the template is applied.
                this.InnerRadioButton.TabIndex = this.TabIndex;
                this.InnerRadioButton.Mnemonic = this.mnemonic;
            }
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // Moves on only focus given to this control itself; focus that bubbled up from the
            // inner button, or already sits on it, is left alone, so the call does not repeat
            // itself.
            if (e.OriginalSource == this && this.InnerRadioButton != null && !this.InnerRadioButton.IsFocused)
                this.InnerRadioButton.Focus();
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // The sub panel is enabled before Checked subscribers run, so they already see it
            // enabled.
            if (this.AutoSubPanelEnabled && this.SubPanel != null)
                this.SubPanel.IsEnabled = true;

            // Copied to a local so the null test and the call use the same delegate list.
            RoutedEventHandler handler = this.Checked;
            if (handler != null)
                handler(sender, e);
        }

        private void RadioButton_Unchecked(object sender, RoutedEventArgs e)
        {
            // Mirrors RadioButton_Checked: the sub panel is disabled before Unchecked subscribers
            // run.
            if (this.AutoSubPanelEnabled && this.SubPanel != null)
                this.SubPanel.IsEnabled = false;

            RoutedEventHandler handler = this.Unchecked;
            if (handler != null)
                handler(sender, e);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Created on the first request and cached for later ones.
            if (this.automationPeer == null)
                this.automationPeer = new ToggleImplAutomationPeer(this);

            return this.automationPeer;
        }

        public void Dispose()
        {
            if (this.disposed)
                return;

            // Unhooked before the reference goes, so the inner button no longer calls into this
            // control.
            if (this.InnerRadioButton != null)
            {
                this.InnerRadioButton.Checked -= RadioButton_Checked;
                this.InnerRadioButton.Unchecked -= RadioButton_Unchecked;
                this.InnerRadioButton = null;
            }

            // Setting the events to null drops every outside subscriber at once.
            this.Checked = null;
            this.Unchecked = null;
            this.Image = null;
            this.SubPanel = null;
            this.Content = null;
            this.Owner = null;
            this.automationPeer = null;
            // Set last, so later calls return at the guard.
            this.disposed = true;
        }
    }
}
