/*
 * ButtonImpl is a menu-item-based button whose behavior depends on two properties. ButtonStyle
 * selects the layout and how clicks reach the command, and ContainerType selects the focus,
 * tooltip, keyboard and mouse-enter rules for the host it sits in. The static constructor
 * registers its dependency properties and theme style key. OnApplyTemplate looks up the image,
 * caption and popup parts, records the popup's template offsets, and hooks caption and
 * floating-button events, which Dispose later unhooks. When the submenu opens, OnPropertyChanged
 * calls UpdateSubmenuPosition; for resizable submenus it computes screen offsets that keep the
 * popup inside the working area, shrinking the popup or flipping it above when needed.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Util;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// OnApplyTemplate and the PartCaption getter look up the template parts by these names. A
    /// template that lacks one leaves the matching reference null.
    /// </summary>
    [TemplatePart(Name = "PART_Image", Type = typeof(ImageImpl))]
    [TemplatePart(Name = "PART_Caption", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "Popup", Type = typeof(Popup))]
    public class ButtonImpl : MenuItemBaseImpl, Views.IAutomationPeerImpl
    {
        /// <summary>
        /// Cached caption element, filled lazily by the PartCaption getter and cleared on Dispose.
        /// UnregisterEvent reads this field directly, so teardown triggers no template lookup.
        /// </summary>
        protected FrameworkElement partCaption = null;
        /// <summary>
        /// Horizontal and vertical offsets that the template gave the popup, captured in
        /// OnApplyTemplate. UpdateSubmenuPosition overwrites the popup's own offsets with screen
        /// coordinates, so it adds these saved values to the anchor position instead of reading
        /// them back from the popup.
        /// </summary>
        private double originHorizontalOffset;
        private double originVerticalOffset;

        public static readonly DependencyProperty ButtonStyleProperty;
        public static readonly DependencyProperty ContainerTypeProperty;

        /// <summary>
        /// Holds the resize type until the popup border exists. OnApplyTemplate copies it to the
        /// border, and from then on the SubmenuResizeType getter reads the border's value.
        /// </summary>
        ResizeType submenuResizeType = ResizeType.None;

        public static readonly DependencyProperty ImageSourceProperty;
        public static readonly DependencyProperty CaptionVisibilityProperty;
        public static readonly DependencyProperty ImageVisibilityProperty;
        public static readonly DependencyProperty ShortcutProperty;
        public static readonly DependencyProperty IsContentEnabledProperty;
        public static readonly DependencyProperty IsExpanderEnabledProperty;
        public static readonly DependencyProperty IsDontCareProperty;
        public static readonly DependencyProperty IsSubmenuReverseProperty;
        public static readonly DependencyProperty IsFloatingPopupProperty;
        public static readonly DependencyProperty BorderVisibilityProperty;
        public static readonly DependencyProperty IsElipsisProperty;
        public static readonly DependencyProperty IsSmallImageProperty;

        public static readonly DependencyProperty ContentAlignmentProperty;

        /// <summary>
        /// Created once by OnCreateAutomationPeer and returned again on later calls.
        /// </summary>
        AutomationPeer automationPeer;
        bool disposed = false;

        public ImageImpl PartImage { get; set; }
        /// <summary>
        /// Only OnKeyDown reads this, to reach its dialog manager when Return is pressed in a
        /// Dialog container, so it must be set before that path runs.
        /// </summary>
        public Engine Engine { protected get; set; }
        /// <summary>
        /// Before the template is applied the lookup returns null. Because null is not cached, the
        /// getter tries the lookup again on each call until the part is found.
        /// </summary>
        public FrameworkElement PartCaption
        {
            get
            {
                if (partCaption == null)
                {
                    partCaption = GetTemplateChild("PART_Caption") as FrameworkElement;
                }

                return partCaption;
            }
            set
            {
                partCaption = value;
            }
        }

        Popup PartPopup { get; set; }

        public ButtonStyle ButtonStyle
        {
            get { return (ButtonStyle)GetValue(ButtonStyleProperty); }
            set { SetValue(ButtonStyleProperty, value); }
        }

        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        public ResizeType SubmenuResizeType
        {
            get
            {
                if (PartPopupBorder != null)
                    return PartPopupBorder.ResizeType;
                return submenuResizeType;
            }
            // Besides storing the value, the setter switches a Bottom-placed popup to
            // AbsolutePoint through ResetPlacementMode. UpdateSubmenuPosition requires
            // AbsolutePoint before it moves the popup.
            set
            {
                submenuResizeType = value;

                if (PartPopupBorder != null)
                {
                    PartPopupBorder.ResizeType = value;
                    ResetPlacementMode();
                }
            }
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        /// <summary>
        /// Null means the value was never set. The checks in this class compare against Collapsed,
        /// so null counts as visible.
        /// </summary>
        public Visibility? CaptionVisibility
        {
            get { return (Visibility?)GetValue(CaptionVisibilityProperty); }
            set { SetValue(CaptionVisibilityProperty, value); }
        }

        public Visibility ImageVisibility
        {
            get { return (Visibility)GetValue(ImageVisibilityProperty); }
            set { SetValue(ImageVisibilityProperty, value); }
        }

        public string Shortcut
        {
            get { return (string)GetValue(ShortcutProperty); }
            set { SetValue(ShortcutProperty, value); }
        }

        public override bool IsContentEnabled
        {
            get { return (bool)GetValue(IsContentEnabledProperty); }
            set
            {
                SetValue(IsContentEnabledProperty, value);
            }
        }

        public override bool IsExpanderEnabled
        {
            get { return (bool)GetValue(IsExpanderEnabledProperty); }
            // The setter also drives IsEnabled. For a two-part button the whole control is
            // disabled only when content and expander are both off; for example, IsContentEnabled
            // true and value false leaves IsEnabled true. Otherwise IsEnabled mirrors value.
            // Changing IsContentEnabled later does not rerun this, so set it first. Bindings and
            // styles write the dependency property directly and skip this logic.
            set
            {
               
                if (OnIsTwoPart())
                {
                    if(!this.IsContentEnabled && !value)
                   {
                       this.IsEnabled = false;
                   }
                    else
                    {
                        this.IsEnabled = true;
                    }
                }
                else
                    this.IsEnabled = value;

                SetValue(IsExpanderEnabledProperty, value);
            }
        }

        public bool IsDontCare
        {
            get { return (bool)GetValue(IsDontCareProperty); }
            set { SetValue(IsDontCareProperty, value); }
        }

        public bool IsSubmenuReverse
        {
            get { return (bool)GetValue(IsSubmenuReverseProperty); }
            set { SetValue(IsSubmenuReverseProperty, value); }
        }

        public bool IsFloatingPopup
        {
            get { return (bool)GetValue(IsFloatingPopupProperty); }
            set { SetValue(IsFloatingPopupProperty, value); }
        }

        public bool? BorderVisibility
        {
            get { return (bool?)GetValue(BorderVisibilityProperty); }
            set { SetValue(BorderVisibilityProperty, value); }
        }

        public bool IsElipsis
        {
            get { return (bool)GetValue(IsElipsisProperty); }
            set { SetValue(IsElipsisProperty, value); }
        }

        public bool IsGroup { get; set; }

        public bool IsSmallImage
        {
            get { return (bool)GetValue(IsSmallImageProperty); }
            set { SetValue(IsSmallImageProperty, value); }
        }

        /// <summary>
        /// The getter returns black when Foreground is null and otherwise expects a
        /// SolidColorBrush. The setter replaces Foreground with a new solid brush of the given
        /// color.
        /// </summary>
        public System.Windows.Media.Color FontColor
        {
            get
            {
                if (Foreground == null)
                {
                    return System.Windows.Media.Colors.Black;
                }
                return ((SolidColorBrush)Foreground).Color;
            }
            set
            {
                Foreground = new SolidColorBrush(value);
            }
        }

        /// <summary>
        /// Only read in OnKeyDown: when a toggle is also in a dialog whose default button is
        /// enabled, Return skips the base handling entirely.
        /// </summary>
        public bool IsToggle { get; set; }

        public HorizontalAlignment ContentAlignment
        {
            get { return (HorizontalAlignment)GetValue(ContentAlignmentProperty); }
            set { SetValue(ContentAlignmentProperty, value); }
        }

        /// <summary>
        /// Raised with null event args when the popup border's floating button is clicked.
        /// </summary>
        public event EventHandler RequestFloatingPopup;

        /// <summary>
        /// Registers the dependency properties with their defaults: Normal style, Submenu
        /// container, enabled content and expander, visible image, Stretch alignment, and null or
        /// false for the rest. The DefaultStyleKey override makes the theme style keyed by
        /// ButtonImpl apply to this type.
        /// </summary>
        static ButtonImpl()
        {
            ButtonStyleProperty = DependencyProperty.Register("ButtonStyle", typeof(ButtonStyle), typeof(ButtonImpl),
          new PropertyMetadata(Native.ButtonStyle.Normal));

            ContainerTypeProperty = DependencyProperty.Register("ContainerType", typeof(ContainerType),
                typeof(ButtonImpl), new PropertyMetadata(Controls.ContainerType.Submenu));

            ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(ButtonImpl),
          new PropertyMetadata(null));

            CaptionVisibilityProperty = DependencyProperty.Register("CaptionVisibility", typeof(Visibility?), typeof(ButtonImpl),
          new PropertyMetadata(null));

            ImageVisibilityProperty = DependencyProperty.Register("ImageVisibility", typeof(Visibility), typeof(ButtonImpl),
                new PropertyMetadata(Visibility.Visible));

            ShortcutProperty = DependencyProperty.Register("Shortcut", typeof(string), typeof(ButtonImpl),
            new PropertyMetadata(null));

            IsContentEnabledProperty = DependencyProperty.Register("IsContentEnabled", typeof(bool), typeof(ButtonImpl),
                new PropertyMetadata(true));

            IsExpanderEnabledProperty = DependencyProperty.Register("IsExpanderEnabled", typeof(bool), typeof(ButtonImpl),
                new PropertyMetadata(true));

            IsDontCareProperty = DependencyProperty.Register("IsDontCare", typeof(bool), typeof(ButtonImpl),
                new PropertyMetadata(false));

            IsSubmenuReverseProperty = DependencyProperty.Register("IsSubmenuReverse", typeof(bool), typeof(MenuItemBaseImpl),
                new PropertyMetadata(false));

            IsFloatingPopupProperty = DependencyProperty.Register("IsFloatingPopup", typeof(bool), typeof(ButtonImpl),
                new PropertyMetadata(false));

            BorderVisibilityProperty = DependencyProperty.Register("BorderVisibility", typeof(bool?), typeof(ButtonImpl), new PropertyMetadata(null));

            IsElipsisProperty = DependencyProperty.Register("IsElipsis", typeof(bool), typeof(ButtonImpl), new PropertyMetadata(false));

            IsSmallImageProperty = DependencyProperty.Register("IsSmallImage", typeof(bool), typeof(ButtonImpl), new PropertyMetadata(false));

            ContentAlignmentProperty = DependencyProperty.Register("ContentAlignment", typeof(HorizontalAlignment),
                typeof(ButtonImpl), new PropertyMetadata(HorizontalAlignment.Stretch));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ButtonImpl), new FrameworkPropertyMetadata(typeof(ButtonImpl)));

            // IsSubmenuOpen is re-registered to bind two-way by default, so bindings on it push
            // open and close changes back to the source. It keeps MenuItem's default value; the
            // change callback is merged in from MenuItem, so the built-in open and close logic
            // still runs, once.
            var metadata = MenuItem.IsSubmenuOpenProperty.GetMetadata(typeof(System.Windows.Controls.MenuItem)) as FrameworkPropertyMetadata;
            MenuItem.IsSubmenuOpenProperty.OverrideMetadata(typeof(ButtonImpl), new FrameworkPropertyMetadata(metadata.DefaultValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        }

        /// <summary>
        /// The IsTabStop value from before a submenu opened in a non-Submenu container, restored
        /// when that submenu closes.
        /// </summary>
        bool oldIsTabStop = true;

        public ButtonImpl()
        {
           

            // Both handlers clear IsDontCare, so any change of check state ends the don't-care
            // state.
            this.Checked += new RoutedEventHandler(ButtonImpl_Checked);
            this.Unchecked += new RoutedEventHandler(ButtonImpl_Unchecked);
        }

        void ButtonImpl_Unchecked(object sender, RoutedEventArgs e)
        {
            IsDontCare = false;
        }

        void ButtonImpl_Checked(object sender, RoutedEventArgs e)
        {
            IsDontCare = false;
        }

        /// <summary>
        /// The disposed flag turns a second call into a no-op. Managed cleanup runs only when
        /// disposing is true: handlers are removed, the image part is disposed, reference-type
        /// properties are set to null and a disposable tooltip is disposed. The base is disposed
        /// before the flag is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                if (PartImage != null)
                {
                    PartImage.Dispose();
                    PartImage = null;
                }
                partCaption = null;
                PartPopup = null;
                ImageSource = null;
                CaptionVisibility = null;
                Shortcut = null;
                BorderVisibility = null;
                if (this.ToolTip != null)
                {
                    if (this.ToolTip is IDisposable)
                    {
                        (this.ToolTip as IDisposable).Dispose();
                    }

                    this.ToolTip = null;
                }

                automationPeer = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Removing handlers with new delegate instances works because delegates compare equal when
        /// their target and method match.
        /// </summary>
        void UnregisterEvent()
        {
            this.Checked -= new RoutedEventHandler(ButtonImpl_Checked);
            this.Unchecked -= new RoutedEventHandler(ButtonImpl_Unchecked);

            if (PartPopupBorder != null)
            {
                PartPopupBorder.FloatingButtonClick -= new MouseButtonEventHandler(partPopupBorder_FloatingButtonClick);
            }

            if (partCaption != null)
            {
                partCaption.MouseLeftButtonDown -= new MouseButtonEventHandler(ButtonImpl_MouseLeftButtonDown);
                partCaption.MouseLeftButtonUp -= new MouseButtonEventHandler(ButtonImpl_MouseLeftButtonUp);
            }

            RequestFloatingPopup.Dispose();
        }

        /// <summary>
        /// The TwoPart style always makes the button two-part; any other style leaves the decision
        /// to the base class.
        /// </summary>
        protected override bool OnIsTwoPart()
        {
            if (this.ButtonStyle == ButtonStyle.TwoPart)
            {
                return true;
            }

            return base.OnIsTwoPart();
        }

        /// <summary>
        /// Pressing the content or the expander takes keyboard focus only when the control is
        /// Focusable and IsFocusable accepts its container type.
        /// </summary>
        protected override void OnContentDown()
        {
            base.OnContentDown();

            if (this.Focusable && IsFocusable())
            {
                this.Focus();
            }
        }

        protected override void OnExpanderDown()
        {
            base.OnExpanderDown();

            if (this.Focusable && IsFocusable())
            {
                this.Focus();
            }
        }

        /// <summary>
        /// For the Normal style, releasing over the expander runs the command, but only while the
        /// inherited isMouseButtonDown flag is set.
        /// </summary>
        protected override void OnExpanderUp()
        {
            base.OnExpanderUp();

            if (this.ButtonStyle == ButtonStyle.Normal)
            {
                if (isMouseButtonDown)
                {
                    OnCommanding();
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            PartImage = GetTemplateChild("PART_Image") as ImageImpl;

            // For BottomText with no explicit width and a caption that is not collapsed, the width
            // becomes twice the image's width plus its horizontal margins. For example, an image
            // 32 wide with margins 4 and 4 gives a width of 80.
            if (this.ButtonStyle == ButtonStyle.BottomText)
            {
                if (double.IsNaN(this.Width))
                {
                    if (!(CaptionVisibility == Visibility.Collapsed))
                    {
                        this.Width = (PartImage.Width + PartImage.Margin.Left + PartImage.Margin.Right) * 2;
                    }
                }
            }

            // The offsets are read here, before any positioning changes them, so they keep the
            // template's values.
            PartPopup = GetTemplateChild("Popup") as Popup;
            if (PartPopup != null)
            {
                originHorizontalOffset = PartPopup.HorizontalOffset;
                originVerticalOffset = PartPopup.VerticalOffset;
            }

            // The pending resize type is pushed to the border, and the border is given the popup
            // as its owner, before ResetPlacementMode checks the placement.
            if (PartPopupBorder != null)
            {
                PartPopupBorder.FloatingButtonClick += new MouseButtonEventHandler(partPopupBorder_FloatingButtonClick);
                PartPopupBorder.ResizeType = submenuResizeType;
                PartPopupBorder.OwnerPopup = PartPopup;
                ResetPlacementMode();
            }

            // Status bar buttons show their tooltip below the button.
            if (this.ContainerType == ContainerType.StatusBar)
            {
                ToolTipService.SetPlacement(this, PlacementMode.Bottom);
            }

            // For styles that show a caption beside or below the icon, a press on the caption
            // takes focus and a release runs the command, through the two handlers below.
            if (this.ButtonStyle == ButtonStyle.IconText || this.ButtonStyle == ButtonStyle.BottomText ||
                this.ButtonStyle == ButtonStyle.IconTextUnderline)
            {
                if (PartCaption != null)
                {
                    PartCaption.MouseLeftButtonDown += new MouseButtonEventHandler(ButtonImpl_MouseLeftButtonDown);
                    PartCaption.MouseLeftButtonUp += new MouseButtonEventHandler(ButtonImpl_MouseLeftButtonUp);
                }
            }
        }

        /// <summary>
        /// Any left-button release over the caption runs the command. Unlike OnExpanderUp, there is
        /// no check on the mouse-down flag here.
        /// </summary>
        void ButtonImpl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnCommanding();
        }

        void ButtonImpl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.Focusable && IsFocusable())
            {
                this.Focus();
            }
        }

        /// <summary>
        /// In a Submenu container the parent's constraint is dropped, and the content is measured
        /// against the control's own MaxWidth and MaxHeight. These default to infinity, so a
        /// submenu item reports its full natural size; the NaN checks also fall back to infinity.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if (this.ContainerType == Controls.ContainerType.Submenu)
            {
                constraint = new Size(!double.IsNaN(this.MaxWidth) ? this.MaxWidth : double.PositiveInfinity,
                                  !double.IsNaN(this.MaxHeight) ? this.MaxHeight : double.PositiveInfinity);
            }

            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// When IsSubmenuOpen turns true, the popup border is flagged as default-measured and the
        /// popup is repositioned. A SmartTag container also moves focus to the first submenu item.
        /// Closing the submenu triggers nothing here.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == MenuItem.IsSubmenuOpenProperty)
            {
                if ((bool)e.NewValue)
                {
                    if (PartPopupBorder != null)
                    {
                        PartPopupBorder.IsDefaultMeasured = true;
                        UpdateSubmenuPosition();
                    }

                    if (this.ContainerType == Controls.ContainerType.SmartTag)
                    {
                        FocusFirstSubmenu();
                    }
                }
            }
        }

        /// <summary>
        /// Outside Submenu containers the button becomes a tab stop while its submenu is open, and
        /// the previous value is kept in oldIsTabStop.
        /// </summary>
        protected override void OnSubmenuOpened(RoutedEventArgs e)
        {
            base.OnSubmenuOpened(e);

            if (this.ContainerType != Controls.ContainerType.Submenu)
            {
                oldIsTabStop = this.IsTabStop;
                this.IsTabStop = true;
            }
        }

        /// <summary>
        /// Keyboard focus is cleared and IsTabStop restored before the base close handling runs.
        /// </summary>
        protected override void OnSubmenuClosed(RoutedEventArgs e)
        {
            if (this.ContainerType != Controls.ContainerType.Submenu)
            {
                Keyboard.Focus(null);
                this.IsTabStop = oldIsTabStop;
            }

            base.OnSubmenuClosed(e);
        }

        /// <summary>
        /// In a Submenu container the tooltip is suppressed unless the parent is a WindowListImpl.
        /// In containers other than the toolbox and toolbar kinds, a tooltip whose text equals the
        /// caption is shown only when the caption is collapsed or trimmed. For example, caption
        /// "Save" with tooltip "Save", fully visible, is suppressed. A ColorButtonImpl always shows
        /// its tooltip.
        /// </summary>
        protected override void OnToolTipOpening(ToolTipEventArgs e)
        {
            if (this.ContainerType == Controls.ContainerType.Submenu)
            {
                if (Parent is WindowListImpl)
                {
                    return;
                }
                else
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (this.ContainerType != Controls.ContainerType.ToolBox && this.ContainerType != Controls.ContainerType.ToolBoxSmall &&
                this.ContainerType != Controls.ContainerType.ToolBoxHorizSmall && this.ContainerType != Controls.ContainerType.ToolBar &&
                !string.IsNullOrEmpty(RenderCaption) && this.ToolTip != null)
            {
                if (this is Native.ColorButtonImpl)
                {
                    return;
                }

                if (RenderCaption == this.ToolTip.ToString())
                {
                    if (!(CaptionVisibility == Visibility.Collapsed))
                    {
                        e.Handled = !IsTextTrimmed();
                    }
                }
            }
        }

        /// <summary>
        /// The base mouse-enter handling runs only in Submenu and SubmenuPanel containers. It is
        /// also skipped when the parent is a FloatingPopupImpl or an EditImplBase holds keyboard
        /// focus. In every other container the event is ignored here.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            if (this.ContainerType == Controls.ContainerType.Submenu || this.ContainerType == Controls.ContainerType.SubmenuPanel)
            {
                if (this.Parent is FloatingPopupImpl)
                {
                    return;
                }

                if (Keyboard.FocusedElement is EditImplBase)
                {
                    return;
                }

                base.OnMouseEnter(e);
            }
        }

        /// <summary>
        /// MenuItem's own click handling never runs for this control. Commands start instead
        /// through OnCommanding, from the caption release and expander release paths.
        /// </summary>
        protected override void OnClick()
        {
            return;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // In a SmartTag with its submenu open, Down and Tab move focus into the submenu and
            // stop here. Otherwise they fall through to the checks below.
            if (e.Key == Key.Down || e.Key == Key.Tab)
            {
                if (this.ContainerType == Controls.ContainerType.SmartTag)
                {
                    if (IsSubmenuOpen)
                    {
                        FocusFirstSubmenu();
                        return;
                    }
                }
            }

            // Left is swallowed while the submenu is open in containers other than SubmenuPanel,
            // SmartTag and Submenu, so the base never sees it.
            if (e.Key == Key.Left)
            {
                if (this.ContainerType != Controls.ContainerType.SubmenuPanel)
                {
                    if (this.ContainerType != Controls.ContainerType.SmartTag && this.ContainerType != Controls.ContainerType.Submenu)
                    {
                        if (IsSubmenuOpen)
                        {
                            e.Handled = true;
                        }
                    }
                }
            }
            else if (e.Key == Key.Right)
            {
                // Right on a Submenu item that has no children and sits inside a ButtonMenuImpl is
                // marked handled, so the base does not act on it.
                if (this.ContainerType == Controls.ContainerType.Submenu && !HasItems &&
                    Util.FindLogicalParent<ButtonMenuImpl>(this) != null)
                {
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Down || e.Key == Key.Up)
            {
                // Up or Down in a submenu is swallowed when focus prediction lands back on this
                // same control, so focus stays where it is.
                if (this.ContainerType == Controls.ContainerType.Submenu &&
                    KeyUtil.PredictFocus(e.Key) == this)
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (e.Key == Key.Return)
            {
                // Return on an enabled, childless button in a Dialog container always returns
                // inside this block. If the dialog's default button is enabled and this is a
                // toggle, nothing runs. Otherwise the base handling runs while the dialog manager
                // watches for sub-dialogs. If none was used and a default button is enabled,
                // Handled is reset to false so the key keeps bubbling.
                if (IsContentEnabled)
                {
                    if (this.ContainerType == Controls.ContainerType.Dialog && !HasItems)
                    {
                        DialogImpl dialog = Util.FindParent<DialogImpl>(this);
                        if (dialog != null)
                        {
                            bool isDefaultButton = dialog.IsEnabledDefaultButton();
                            if (!isDefaultButton || !IsToggle)
                            {
                                // The monitoring flag is on only around the base call, so
                                // IsUsedSubDlg reflects just this key press.
                                this.Engine.DlgManager.IsSubDlgMonitoring = true;
                                base.OnKeyDown(e);
                                bool result = this.Engine.DlgManager.IsUsedSubDlg;
                                this.Engine.DlgManager.IsSubDlgMonitoring = false;
                                if (!(result) && isDefaultButton)
                                {
                                    e.Handled = false;
                                    return;
                                }
                            }
                        }
                        else
                        {
                            base.OnKeyDown(e);
                        }

                        return;
                    }
                }
            }

            // Keys marked handled above skip the base handling.
            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new ButtonImplAutomationPeer(this);
            }

            return automationPeer;
        }

        public string Mnemonic { get; set; }

        private void partPopupBorder_FloatingButtonClick(object sender, MouseButtonEventArgs e)
        {
            if (RequestFloatingPopup != null)
            {
                RequestFloatingPopup(this, null);
            }
        }
        
        /// <summary>
        /// With no caption the text counts as trimmed, so the tooltip is shown. The caption is
        /// measured with unlimited space to get its natural width.
        /// </summary>
        bool IsTextTrimmed()
        {
            if (PartCaption == null)
            {
                return true;
            }

            PartCaption.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            if (this.ButtonStyle == ButtonStyle.BottomText && PartImage != null && PartImage.Image != null)
            {
                // For BottomText with an image, the caption counts as trimmed when its desired
                // width minus 2 exceeds three image widths plus 10. For example, a 16-wide image
                // gives 58, so a caption 70 wide (68) is trimmed. Truncating both sides and
                // doubling them does not change the comparison.
                return (int)((PartImage.Image.Width * 3) + 10) * 2 < (int)(PartCaption.DesiredSize.Width - 2) * 2;
            }
            else
            {
                // Otherwise the caption is trimmed when its laid-out width plus margins is less
                // than its natural width.
                return (PartCaption.ActualWidth + PartCaption.Margin.Left + PartCaption.Margin.Right) < (PartCaption.DesiredSize.Width);
            }
        }

        /// <summary>
        /// Works in screen coordinates and acts only when the parts exist, the submenu is resizable
        /// and the popup uses AbsolutePoint placement, which ResetPlacementMode sets. The anchor is
        /// this control's screen rectangle, or the popup's placement target when that is a
        /// FrameworkElement.
        /// </summary>
        void UpdateSubmenuPosition()
        {
            if (PartPopup == null || PartPopupBorder == null || PartPopupBorder.partRoot == null)
            {
                return;
            }

            if (this.SubmenuResizeType == ResizeType.None)
            {
                return;
            }

            if (PartPopup.Placement != PlacementMode.AbsolutePoint)
            {
                return;
            }

            Point screenPoint = CoordinateUtil.GetScreenPoint(this);
            Size size = new Size(this.ActualWidth, this.ActualHeight);
            Rect visibleRect = new Rect(screenPoint, size);
            Rect workRect = CoordinateUtil.GetWorkingRect(visibleRect);
            workRect.Inflate(0, -5);        // Menu margin
            // In right-to-left layout, workRect's X moves to the right edge. workRect.Left
            // therefore holds the right edge in the branch below, and leftBorder recovers the left
            // edge from it.
            if (this.FlowDirection == FlowDirection.RightToLeft)
            {
                workRect.X = (workRect.X + workRect.Width);
            }

            if (PartPopup.PlacementTarget != null && PartPopup.PlacementTarget is FrameworkElement)
            {
                screenPoint = CoordinateUtil.GetScreenPoint(PartPopup.PlacementTarget as FrameworkElement);
                size = new Size((PartPopup.PlacementTarget as FrameworkElement).ActualWidth, (PartPopup.PlacementTarget as FrameworkElement).ActualHeight);
                visibleRect = new Rect(screenPoint, size);

                // For a gallery target the saved vertical offset becomes minus the target's
                // height, so bottom plus offset lands on the target's top and the popup covers it.
                // This value stays for later calls.
                if (PartPopup.PlacementTarget is ToolBoxGalleryImpl)
                {
                    originVerticalOffset = -(PartPopup.PlacementTarget as FrameworkElement).ActualHeight;
                }
            }

            // Before the border is laid out its actual size is 0, so the desired size is used
            // instead.
            double popupHeight = (PartPopupBorder.ActualHeight == 0) ?
                                 PartPopupBorder.DesiredSize.Height : PartPopupBorder.ActualHeight;

            double popupWidth = (PartPopupBorder.ActualWidth == 0) ?
                               PartPopupBorder.DesiredSize.Width : PartPopupBorder.ActualWidth;

            double subBottom = visibleRect.Bottom + originVerticalOffset + popupHeight;
            double subRight = visibleRect.Left + originHorizontalOffset + popupWidth;
            if (this.FlowDirection == FlowDirection.RightToLeft)
            {
                subRight = visibleRect.Left - originHorizontalOffset - popupWidth;
            }

            // calculate vertical offset
            if (subBottom <= workRect.Bottom)
            {
                IsSubmenuReverse = false;
                PartPopup.VerticalOffset = visibleRect.Bottom + originVerticalOffset;
            }
            else
            {
                // When the popup would pass the bottom, it opens toward the larger space. Below,
                // its height is cut to the space below; above, IsSubmenuReverse is set and the
                // height is cut to the space above if needed. Example: working area 5 to 995,
                // anchor 900 to 930, popup 300 high, offset 0. The bottom 1230 passes 995, and up
                // space 895 beats down space 65, so the popup opens above at 600.
                double upSpace = visibleRect.Top - workRect.Top;
                double downSpace = workRect.Bottom - visibleRect.Bottom;
                if (upSpace < downSpace)
                {
                    IsSubmenuReverse = false;
                    PartPopupBorder.partRoot.Height = downSpace - originVerticalOffset;
                    PartPopup.VerticalOffset = visibleRect.Bottom + originVerticalOffset;
                }
                else
                {
                    IsSubmenuReverse = true;

                    if (upSpace < popupHeight)
                    {
                        PartPopupBorder.partRoot.Height = upSpace;
                        popupHeight = PartPopupBorder.partRoot.Height;
                    }

                    PartPopup.VerticalOffset = visibleRect.Top - popupHeight;
                }
            }

            // calculate horizontal offset
            if (this.FlowDirection == FlowDirection.LeftToRight)
            {
                // Left to right, the popup keeps its natural spot when both of its edges fit.
                // Otherwise it is narrowed to the working width if wider. It is then pinned to the
                // working area's left edge if the anchor starts left of it, or else right-aligned
                // to the working area's right edge. Example: working area 0 to 1920, anchor at
                // 1800, popup 300 wide; 2100 passes 1920, so the offset becomes 1620.
                if (workRect.Left <= (visibleRect.Left + originHorizontalOffset) &&
                subRight <= workRect.Right)
                {
                    PartPopup.HorizontalOffset = visibleRect.Left + originHorizontalOffset;
                }
                else
                {
                    if (workRect.Width < popupWidth)
                    {
                        popupWidth = workRect.Width;
                        PartPopupBorder.partRoot.Width = popupWidth;
                    }

                    if (visibleRect.Left < workRect.Left)
                    {
                        PartPopup.HorizontalOffset = workRect.Left;
                    }
                    else
                    {
                        PartPopup.HorizontalOffset = (workRect.Right - popupWidth);
                    }
                }
            }
            else
            {
                // Right to left mirrors this: the popup extends leftward from the anchor and must
                // stay right of leftBorder.
                double leftBorder = workRect.Left - workRect.Width;

                if (workRect.Left >= (visibleRect.Left - originHorizontalOffset) && subRight >= leftBorder)
                {
                    PartPopup.HorizontalOffset = visibleRect.Left - originHorizontalOffset;
                }
                else
                {
                    if (workRect.Width < popupWidth)
                    {
                        popupWidth = workRect.Width;
                        PartPopupBorder.partRoot.Width = popupWidth;
                    }

                    if (visibleRect.Left > workRect.Left)
                    {
                        PartPopup.HorizontalOffset = workRect.Left;
                    }
                    else
                    {
                        PartPopup.HorizontalOffset = (leftBorder + popupWidth);
                    }
                }
            }
        }

        /// <summary>
        /// Only a Bottom placement is switched. With any other placement, UpdateSubmenuPosition
        /// leaves the popup alone.
        /// </summary>
        void ResetPlacementMode()
        {
            if (this.SubmenuResizeType != ResizeType.None && PartPopup != null && PartPopup.Placement == PlacementMode.Bottom)
            {
                PartPopup.Placement = PlacementMode.AbsolutePoint;
            }
        }

        /// <summary>
        /// Both reset methods forward to the border only when the border exists and the submenu is
        /// resizable.
        /// </summary>
        public void ResetHeightMeasure()
        {
            if (PartPopupBorder != null && this.SubmenuResizeType != ResizeType.None)
            {
                PartPopupBorder.ResetHeightMeasure();
            }
        }

        public void ResetMeasure()
        {
            if (PartPopupBorder != null && this.SubmenuResizeType != ResizeType.None)
            {
                PartPopupBorder.ResetMeasure();
            }
        }

        /// <summary>
        /// Returns true for exactly four container types: Dialog, DialogButton, Launcher and
        /// AttributeGrid.
        /// </summary>
        public bool IsFocusable()
        {
            if (this.ContainerType == Controls.ContainerType.Dialog ||
                this.ContainerType == Controls.ContainerType.DialogButton ||
                this.ContainerType == Controls.ContainerType.Launcher ||
                this.ContainerType == Controls.ContainerType.AttributeGrid)
            {
                return true;
            }

            return false;
        }
    }
}
