/*
 * A numeric spin combo built on ComboImpl. The editable text box shows Value through a two-way
 * MultiBinding over Value, BaseUnit, Unit, Self and IsDontCare, and repeat buttons step the value.
 * The drop-down lists preset values, and a submenu switches the display unit. Typing sets IsDirty.
 * The text is parsed with UnitTypeConverter when keyboard focus leaves, on Enter or Tab, on an
 * item click or a step. ValueChanged then raises Commanding for values within Min..Max, or
 * restores the previous value outside dialogs. IsDontCare shows a mixed state as a NaN Value,
 * which ReleaseDontCare leaves when stepping.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Automation.Peers;
using System.Windows.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Talretec.Controls.Widgets;
using RepeatButton = System.Windows.Controls.Primitives.RepeatButton;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// OnApplyTemplate subscribes to most of the parts it looks up without null checks, so a
    /// template must supply the editor, popup, buttons, content presenter, submenu and unit items.
    /// </summary>
    [TemplatePart(Name = "PART_EditableTextBox", Type = typeof(EditImplBase))]
    [TemplatePart(Name = "PART_SpinCombo_ButtonUp", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "PART_SpinCombo_ButtonDown", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "ToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_SpinCombo_Popup", Type = typeof(Popup))]
    [TemplatePart(Name = "PART_ContentPresenter", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "PART_SpinCombo_UnitMenu_SubMenu", Type = typeof(Menu))]
    [TemplatePart(Name =  "PART_SpinCombo_pt",    Type = typeof(MenuItem))]
    [TemplatePart(Name =  "PART_SpinCombo_mm",    Type = typeof(MenuItem))]
    [TemplatePart(Name =  "PART_SpinCombo_cm",    Type = typeof(MenuItem))]
    [TemplatePart(Name =  "PART_SpinCombo_inch",  Type = typeof(MenuItem))]
    [TemplatePart(Name =  "PART_SpinCombo_pi",    Type = typeof(MenuItem))]
    [TemplatePart(Name =  "PART_SpinCombo_px",    Type = typeof(MenuItem))]
    [TemplatePart(Name =  "PART_SpinCombo_gp",    Type = typeof(MenuItem))]
    [TemplatePart(Name =  "PART_SpinCombo_ch",    Type = typeof(MenuItem))]
    [TemplatePart(Name =  "PART_SpinCombo_twip",  Type = typeof(MenuItem))]
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(ComboBoxItemWrapper))]
    public sealed class SpinComboImpl : ComboImpl, IErrorToolTip
    {
        /// <summary>
        /// Template parts cached by OnApplyTemplate. UnregisterEvent detaches their handlers, and
        /// Dispose nulls them.
        /// </summary>
        private Menu menu;
        private MenuItem menuSubItem;
        private MenuItem partPt;
        private MenuItem partMm;
        private MenuItem partCm;
        private MenuItem partInch;
        private MenuItem partPi;
        private MenuItem partPx;
        private MenuItem partGp;
        private MenuItem partCh;
        private MenuItem partTw;
        private MenuItem partPercent;
        private ContentPresenter contentPresenter;
        private FrameworkElement fixedUnit;
        private Popup popup;
        private RepeatButton buttonUp;
        private RepeatButton buttonDown;
        private ToggleButton toggleButton;
        /// <summary>
        /// Per-unit precision overrides that callers fill in. OnUnitChanged checks this dictionary
        /// before the default precision table.
        /// </summary>
        public Dictionary<UnitType, int> fixedPrecision;
        /// <summary>
        /// Public tooltip that IncreaseValue, DecreaseValue and ApplyValueChanged close by reading
        /// IsOpen without a null check, so it must be assigned before those run.
        /// </summary>
        public ToolTip ErrorToolTip;
        /// <summary>
        /// Set by each edit the user makes in the text box. OnUnitChanged parses the text under the
        /// old unit only while this is set, and it is cleared after a unit change, an item click or
        /// SetOriginValue.
        /// </summary>
        private bool textChanged;
        /// <summary>
        /// Returns true when a tooltip existed and was closed, and false when none was assigned.
        /// </summary>
        public bool CloseToolTip()
        {
            if (ErrorToolTip != null)
            {
                ErrorToolTip.IsOpen = false;
                return true;
            }
            return false;
        }

        //원래의 값을 가져옴. 원래 값 범위가 넘어갔으면 최대값과 최소값을 돌려준다. 
        private double oldValue = double.NaN;
        /// <summary>
        /// A stored value that passes IsValid is returned. Otherwise the nearer bound is returned
        /// by comparing against the midpoint: with Min 0 and Max 100, a stored 150 gives 100 and -5
        /// gives 0. The initial NaN fails both comparisons and gives Min.
        /// </summary>
        public double OldValue
        {
            get
            {
                if (IsValid(oldValue))
                    return oldValue;
                else if (oldValue > (Max + Min) / 2)
                    return Max;
                else
                    return Min;
            }
        }

        /// <summary>
        /// The value ReleaseDontCare applies when stepping leaves the don't-care state. It is set
        /// back to null once applied.
        /// </summary>
        public double? DontCareValue { get; set; }
        #region Properties

        /// <summary>
        /// Before the template supplies the editor, this falls back to the combo's own Text.
        /// </summary>
        public string EditText
        {
            get
            {
                if (editableTextBox != null)
                    return editableTextBox.Text;
                return Text;
            }
        }

        public bool HasUnitCh
        {
            get { return (bool)GetValue(HasUnitChProperty); }
            set { SetValue(HasUnitChProperty, value); }
        }

        public bool HasUnitTwip
        {
            get { return (bool)GetValue(HasUnitTwipProperty); }
            set { SetValue(HasUnitTwipProperty, value); }
        }

        public bool HasUnitPercent
        {
            get { return (bool)GetValue(HasUnitPercentProperty); }
            set { SetValue(HasUnitPercentProperty, value); }
        }

        /// <summary>
        /// Step size in display units, default 1. Steps of 1 or more also snap the current value to
        /// a whole number first.
        /// </summary>
        public double Increase
        {
            get { return (double)GetValue(IncreaseProperty); }
            set { SetValue(IncreaseProperty, value); }
        }

        /// <summary>
        /// Min and Max bound IsValid inclusively and are the clamp limits in CoerseValue. The
        /// defaults are 0 and 1000.
        /// </summary>
        public double Min
        {
            get { return (double)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }

        public double Max
        {
            get { return (double)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }

        /// <summary>
        /// NaN marks the don't-care state. Every change runs ValueChanged through the registered
        /// callback.
        /// </summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// The last typed value that parsed inside the range. It is updated while typing, before
        /// anything is applied to Value.
        /// </summary>
        public double CurValue
        {
            get { return (double)GetValue(CurValueProperty); }
            set { SetValue(CurValueProperty, value); }
        }

        /// <summary>
        /// Reset on every unit change from fixedPrecision or the default precision for that unit.
        /// </summary>
        public int Precision
        {
            get { return (int)GetValue(PrecisionProperty); }
            set { SetValue(PrecisionProperty, value); }
        }

        public UnitType Unit
        {
            get { return (UnitType)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        public double BaseUnit
        {
            get { return (double)GetValue(BaseUnitProperty); }
            set { SetValue(BaseUnitProperty, value); }
        }

        /// <summary>
        /// Bound into the text MultiBinding so that LogicalConverter receives the control itself.
        /// The constructor sets it, and Dispose clears it.
        /// </summary>
        public SpinComboImpl Self
        {
            get { return (SpinComboImpl)GetValue(SelfProperty); }
            set { SetValue(SelfProperty, value); }
        }

        /// <summary>
        /// Toggled by focus, click, popup and submenu handlers. Each of them checks the current
        /// value before writing it.
        /// </summary>
        public bool IsSpinComboFocused
        {
            get { return (bool)GetValue(IsSpinComboFocusedProperty); }
            set { SetValue(IsSpinComboFocusedProperty, value); }
        }

        public bool IsDontCare
        {
            get { return (bool)GetValue(IsDontCareProperty); }
            set
            {
                // Value is set before the flag. Its change callback runs ValueChanged, which
                // clears IsDontCare, and the SetValue that follows leaves the flag true.
                if (value == true)
                    Value = Double.NaN;

                SetValue(IsDontCareProperty, value);
            }
        }

        public int Ratio
        {
            get { return (int)GetValue(RatioProperty); }
            set { SetValue(RatioProperty, value); }
        }

        /// <summary>
        /// Read only while the template is applied. If it becomes true later, PART_Unit gets no
        /// click handler.
        /// </summary>
        public bool IsFixedUnit
        {
            get { return (bool)GetValue(IsFixedUnitProperty); }
            set { SetValue(IsFixedUnitProperty, value); }
        }

        /// <summary>
        /// True by default, which means the preset list values are in points. Picking an item or
        /// using the wheel switches Unit to Point, and SelectCurItem matches nothing while another
        /// unit is shown.
        /// </summary>
        public bool IsPopupUnitPoint
        {
            get { return (bool)GetValue(IsPopupUnitPointProperty); }
            set { SetValue(IsPopupUnitPointProperty, value); }
        }

        /// <summary>
        /// In the don't-care state, stepping continues from the typed text instead of calling
        /// ReleaseDontCare, and does nothing while the text is empty.
        /// </summary>
        public bool AutoCrease { get; set; }

        /// <summary>
        /// Set by Enter or Tab so that ApplyValueChange calls ValueChanged even when Value did not
        /// change. SetOriginValue clears it.
        /// </summary>
        public bool IsForceRunActor { get; set; }
        #endregion

        #region Dependency Property & Event

        public static readonly DependencyProperty HasUnitChProperty =
            DependencyProperty.Register("HasUnitCh", typeof(bool), typeof(SpinComboImpl),
            new PropertyMetadata(false));

        public static readonly DependencyProperty HasUnitTwipProperty =
            DependencyProperty.Register("HasUnitTwip", typeof(bool), typeof(SpinComboImpl),
            new PropertyMetadata(false));

        public static readonly DependencyProperty HasUnitPercentProperty =
            DependencyProperty.Register("HasUnitPercent", typeof(bool), typeof(SpinComboImpl),
            new PropertyMetadata(false));

        public static readonly DependencyProperty IncreaseProperty =
            DependencyProperty.Register("Increase", typeof(double), typeof(SpinComboImpl),
            new PropertyMetadata(1d));

        public static readonly DependencyProperty MinProperty =
            DependencyProperty.Register("Min", typeof(double), typeof(SpinComboImpl),
            new PropertyMetadata(0d));

        public static readonly DependencyProperty MaxProperty =
            DependencyProperty.Register("Max", typeof(double), typeof(SpinComboImpl),
            new PropertyMetadata(1000d));

        /// <summary>
        /// The default is 0.1, and no coercion is registered, so the range is enforced only by
        /// CoerseValue and ValueChanged.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(SpinComboImpl),
            new PropertyMetadata(0.1, new PropertyChangedCallback(OnValueChanged)));

        public static readonly DependencyProperty CurValueProperty =
            DependencyProperty.Register("CurValue", typeof(double), typeof(SpinComboImpl),
            new PropertyMetadata(0d));

        public static readonly DependencyProperty PrecisionProperty =
            DependencyProperty.Register("Precision", typeof(int), typeof(SpinComboImpl),
            new PropertyMetadata(1));

        public static readonly DependencyProperty UnitProperty =
            DependencyProperty.Register("Unit", typeof(UnitType), typeof(SpinComboImpl),
            new PropertyMetadata(default(UnitType)));

        public static readonly DependencyProperty BaseUnitProperty =
            DependencyProperty.Register("BaseUnit", typeof(double), typeof(SpinComboImpl),
            new PropertyMetadata(1d));

        public static readonly DependencyProperty SelfProperty =
            DependencyProperty.Register("Self", typeof(SpinComboImpl), typeof(SpinComboImpl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty IsSpinComboFocusedProperty =
            DependencyProperty.Register("IsSpinComboFocused", typeof(bool), typeof(SpinComboImpl), 
            new PropertyMetadata(false));

        public static readonly DependencyProperty IsDontCareProperty =
            DependencyProperty.Register("IsDontCare", typeof(bool), typeof(SpinComboImpl),
            new PropertyMetadata(false));

        public static readonly DependencyProperty RatioProperty =
            DependencyProperty.Register("Ratio", typeof(int), typeof(SpinComboImpl),
            new PropertyMetadata(0));

        public static readonly DependencyProperty IsFixedUnitProperty =
            DependencyProperty.Register("IsFixedUnit", typeof(bool), typeof(SpinComboImpl),
            new PropertyMetadata(false));

        public static readonly DependencyProperty IsPopupUnitPointProperty =
            DependencyProperty.Register("IsPopupUnitPoint", typeof(bool), typeof(SpinComboImpl),
            new PropertyMetadata(true));


        /// <summary>
        /// Registers one class handler for every ComboBoxItemWrapper in the application. The
        /// handler ignores items whose owner is not a SpinComboImpl.
        /// </summary>
        static SpinComboImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SpinComboImpl),
                new FrameworkPropertyMetadata(typeof(SpinComboImpl)));

            EventManager.RegisterClassHandler(typeof(ComboBoxItemWrapper), UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(impl_ItemMouseLeftButtonUp));
        }
        #endregion
        /// <summary>
        /// Self points at the instance for the binding, and text search is off so typed digits do
        /// not jump the selection to a list item. The overrides dictionary starts empty.
        /// </summary>
        public SpinComboImpl(Engine engine)
        {
            this.Engine = engine;
            this.Self = this;

            this.IsTextSearchEnabled = false;
            this.IsSpinComboFocused = false;
            this.fixedPrecision = new Dictionary<UnitType, int>();
            this.AutoCrease = false;
            this.DontCareValue = null;
        }

        #region Dispose

        bool disposed = false;

        /// <summary>
        /// Runs once. It detaches handlers, releases the editor, parts and peer, and only then lets
        /// the base class clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();
                #region Remove from collection

                if (editableTextBox != null)
                {
                    editableTextBox.Dispose();
                    editableTextBox = null;
                }

                if (fixedPrecision != null)
                {
                    fixedPrecision.Clear();
                    fixedPrecision = null;
                }

                #endregion

                #region Release Widget

                if (menu != null)
                {
                    menu.Items.Clear();
                    menu = null;
                }

                menuSubItem = null;
                partPt = null;
                partMm = null;
                partCm = null;
                partInch = null;
                partPi = null;
                partPx = null;
                partGp = null;
                partCh = null;
                partTw = null;
                partPercent = null;
                contentPresenter = null;
                fixedUnit = null;
                popup = null;
                buttonUp = null;
                buttonDown = null;
                toggleButton = null;
                if (fixedPrecision != null)
                {
                    fixedPrecision.Clear();
                    fixedPrecision = null;
                }
                ErrorToolTip = null;
                Self = null;
                if (automationPeer != null)
                {
                    automationPeer.Dispose();
                    automationPeer = null;
                }

                #endregion
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Mirrors the subscriptions made in OnApplyTemplate, skipping parts that were never found.
        /// </summary>
        private void UnregisterEvent()
        {
            if (editableTextBox != null)
            {
                editableTextBox.PreviewKeyDown -= editableTextBox_PreviewKeyDown;
                editableTextBox.MouseWheel -= editableTextBox_MouseWheel;
                editableTextBox.TextChanged -= editableTextBox_TextChanged;
            }

            if (menuSubItem != null)
            {
                menuSubItem.SubmenuOpened -= menuSubItem_SubmenuOpened;
                menuSubItem.SubmenuClosed -= menuSubItem_SubmenuClosed;
            }

            if (contentPresenter != null)
                contentPresenter.MouseLeftButtonDown -= contentPresenter_MouseLeftButtonDown;

            if (buttonUp != null)
            {
                buttonUp.Click -= buttonUp_Click;
                buttonUp.PreviewMouseLeftButtonUp -= buttonUp_PreviewMouseLeftButtonUp;
            }

            if (buttonDown != null)
            {
                buttonDown.Click -= buttonDown_Click;
                buttonDown.PreviewMouseLeftButtonUp -= buttonDown_PreviewMouseLeftButtonUp;
            }

            if (partPt != null)
                partPt.Click -= partPt_Click;

            if (partMm != null)
                partMm.Click -= partMm_Click;

            if (partCm != null)
                partCm.Click -= partCm_Click;

            if (partInch != null)
                partInch.Click -= partInch_Click;

            if (partPi != null)
                partPi.Click -= partPi_Click;

            if (partPx != null)
                partPx.Click -= partPx_Click;

            if (partGp != null)
                partGp.Click -= partGp_Click;

            if (partCh != null)
                partCh.Click -= partCh_Click;

            if (partTw != null)
                partTw.Click -= partTwip_Click;

            if (partPercent != null)
                partPercent.Click -= partPercent_Click;

            if (popup != null)
                popup.Opened -= popup_Opened;

            if (editableTextBox != null)
            {
                // Clearing the bindings stops the editor's text from being bound to Value and the
                // other sources.
                BindingOperations.ClearAllBindings(editableTextBox);
                editableTextBox.LostFocus       -= editableTextBox_LostFocus;
                editableTextBox.LostKeyboardFocus -= editableTextBox_LostKeyboardFocus;
            }
            if (fixedUnit != null)
                fixedUnit.PreviewMouseLeftButtonDown -= fixedUnit_PreviewMouseLeftButtonDown;

            this.IsVisibleChanged -= SpinComboImpl_IsVisibleChanged;

            // Dispose on an event's delegate is the extension in ExtensionMethods, which also
            // takes the null of an event with no subscribers.
            Commanding.Dispose();
            RepeatUp.Dispose();
            RepeatDown.Dispose();
            TextBoxFocused.Dispose();
            TextBoxLostFocused.Dispose();
            OpeningPopup.Dispose();
            SpinComboTextChanged.Dispose();
            KeyEvent.Dispose();
        }

        public event EventHandler Commanding;
        public event RoutedEventHandler RepeatUp;
        public event RoutedEventHandler RepeatDown;
        public event EventHandler TextBoxFocused;
        public event EventHandler TextBoxLostFocused;
        public event EventHandler<EventArgs> OpeningPopup;
        public event TextChangedEventHandler SpinComboTextChanged;
        public event KeyEventHandler KeyEvent;
        private WrapperComboBoxAutomationPeer automationPeer;

        #endregion

        #region OnXXXX

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
                automationPeer = new SpinComboImplAutomationPeer(this);

            return automationPeer;
        }
        /// <summary>
        /// Finds the parts, localizes the unit menu, binds the editor's text, and attaches all
        /// handlers. The editor, submenu, presenter, buttons, popup and unit items are used without
        /// null checks here.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            #region Find template parts

            editableTextBox = Template.FindName("PART_EditableTextBox", this) as EditImplBase;
            menu = Template.FindName("PART_SpinCombo_UnitMenu", this) as Menu;
            menuSubItem = Template.FindName("PART_SpinCombo_UnitMenu_SubMenu", this) as MenuItem;
            popup = Template.FindName("PART_SpinCombo_Popup", this) as Popup;
            buttonUp = Template.FindName("PART_SpinCombo_ButtonUp", this) as RepeatButton;
            buttonDown = Template.FindName("PART_SpinCombo_ButtonDown", this) as RepeatButton;
            toggleButton = Template.FindName("ToggleButton", this) as ToggleButton;
            contentPresenter = Template.FindName("PART_ContentPresenter", this) as ContentPresenter;

            partPt      = GetTemplateChild("PART_SpinCombo_pt"     ) as MenuItem;
            partMm      = GetTemplateChild("PART_SpinCombo_mm"     ) as MenuItem;
            partCm      = GetTemplateChild("PART_SpinCombo_cm"     ) as MenuItem;
            partInch    = GetTemplateChild("PART_SpinCombo_inch"   ) as MenuItem;
            partPi      = GetTemplateChild("PART_SpinCombo_pi"     ) as MenuItem;
            partPx      = GetTemplateChild("PART_SpinCombo_px"     ) as MenuItem;
            partGp      = GetTemplateChild("PART_SpinCombo_gp"     ) as MenuItem;
            // The Geup unit item is hidden whenever the framework culture is not ko-KR.
            if (partGp != null && this.Engine.Framework.GetCulture() != "ko-KR")
            {
                partGp.Visibility = Visibility.Collapsed;
            }
            partCh      = GetTemplateChild("PART_SpinCombo_ch"     ) as MenuItem;
            partTw      = GetTemplateChild("PART_SpinCombo_twip"   ) as MenuItem;
            partPercent = GetTemplateChild("PART_SpinCombo_percent") as MenuItem;

            // Menu headers come from the string table. The percent item's header is not set here.
            if (this.Engine != null)
            {
                partPt      .Header = this.Engine.StringManager.GetString("IDS_SpinPt"     , false);
                partMm      .Header = this.Engine.StringManager.GetString("IDS_SpinMm"     , false);
                partCm      .Header = this.Engine.StringManager.GetString("IDS_SpinCm"     , false);
                partInch    .Header = this.Engine.StringManager.GetString("IDS_SpinInch"   , false);
                partPi      .Header = this.Engine.StringManager.GetString("IDS_SpinPi"     , false);
                partPx      .Header = this.Engine.StringManager.GetString("IDS_SpinPx"     , false);
                partGp      .Header = this.Engine.StringManager.GetString("IDS_SpinGp"     , false);
                partCh      .Header = this.Engine.StringManager.GetString("IDS_SpinCh"     , false);
                partTw      .Header = this.Engine.StringManager.GetString("IDS_SpinTwip"   , false);
            }
            #endregion
            #region Editabletext
            Binding bindingTextBoxValue = new Binding { Path = new PropertyPath("Value") ,RelativeSource = RelativeSource.TemplatedParent };
            Binding bindingTextBoxBaseUnit = new Binding { Path = new PropertyPath("BaseUnit"), RelativeSource = RelativeSource.TemplatedParent };
            Binding bindingTextBoxUnit = new Binding { Path = new PropertyPath("Unit"), RelativeSource = RelativeSource.TemplatedParent
            };
            Binding bindingTextBoxSelf = new Binding { Path = new PropertyPath("Self"), RelativeSource = RelativeSource.TemplatedParent };
            Binding bindingTextBoxDontCare = new Binding { Path = new PropertyPath("IsDontCare"), RelativeSource = RelativeSource.TemplatedParent };

            // The text is computed by LogicalConverter from the five sources, so a change to
            // Value, BaseUnit, Unit or IsDontCare renders the text again. Being TwoWay, the
            // converter's ConvertBack decides what typed text pushes back.
            MultiBinding multiBinding = new MultiBinding()
            {
                Mode = BindingMode.TwoWay,
                Converter = new LogicalConverter(),
                ConverterParameter = "SpinCombo"
            };
            multiBinding.Bindings.Add(bindingTextBoxValue);
            multiBinding.Bindings.Add(bindingTextBoxBaseUnit);
            multiBinding.Bindings.Add(bindingTextBoxUnit);
            multiBinding.Bindings.Add(bindingTextBoxSelf);
            multiBinding.Bindings.Add(bindingTextBoxDontCare);

            editableTextBox.SetBinding(TextBox.TextProperty, multiBinding);
            #endregion

            // When disabled inside a toolbar or toolbox, the editor shows empty text instead of
            // the bound value.
            if (this.ContainerType == ContainerType.ToolBar || this.ContainerType == ContainerType.ToolBox)
            {
                if (this.IsEnabled == false)
                {
                    this.editableTextBox.Text = "";
                }
            }

            #region Attach Event

            editableTextBox.PreviewKeyDown  += editableTextBox_PreviewKeyDown;
            editableTextBox.MouseWheel      += editableTextBox_MouseWheel;
            editableTextBox.TextChanged     += editableTextBox_TextChanged;

            menuSubItem.SubmenuOpened += menuSubItem_SubmenuOpened;
            menuSubItem.SubmenuClosed += menuSubItem_SubmenuClosed;

            contentPresenter.MouseLeftButtonDown += contentPresenter_MouseLeftButtonDown;

            buttonUp.Click += buttonUp_Click;
            buttonUp.PreviewMouseLeftButtonUp += buttonUp_PreviewMouseLeftButtonUp;
            buttonDown.Click += buttonDown_Click;
            buttonDown.PreviewMouseLeftButtonUp += buttonDown_PreviewMouseLeftButtonUp;

            partPt      .Click += partPt_Click;
            partMm      .Click += partMm_Click;
            partCm      .Click += partCm_Click;
            partInch    .Click += partInch_Click;
            partPi      .Click += partPi_Click;
            partPx      .Click += partPx_Click;
            partGp      .Click += partGp_Click;
            partCh      .Click += partCh_Click;
            partTw      .Click += partTwip_Click;
            partPercent .Click += partPercent_Click;
            popup.Opened += popup_Opened;

            editableTextBox.LostFocus         += editableTextBox_LostFocus;
            editableTextBox.LostKeyboardFocus += editableTextBox_LostKeyboardFocus;

            IsVisibleChanged += SpinComboImpl_IsVisibleChanged;

            // PART_Unit is looked up only for fixed-unit controls, and it must exist when
            // IsFixedUnit is true.
            if (IsFixedUnit)
            {
                fixedUnit = GetTemplateChild("PART_Unit") as FrameworkElement;
                fixedUnit.PreviewMouseLeftButtonDown += fixedUnit_PreviewMouseLeftButtonDown;
            }
            #endregion
        }

 
        private void editableTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Relays the editor's LostFocus with this control as sender.
            if (TextBoxLostFocused != null  )
            {
                TextBoxLostFocused(this, e);
            }

        }

        private void editableTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {

            // While the unit submenu is open, the typed text is not applied. OnUnitChanged later
            // parses it under the old unit instead.
            if (!this.menuSubItem.IsSubmenuOpen)
            {
                ApplyValueChange();
            }

            if (this.IsSpinComboFocused == true)
            {
                this.IsSpinComboFocused = false;
            }
        }

        /// <summary>
        /// Applies typed text only for edits the user made while the control is enabled. Assigning
        /// Value runs ValueChanged through the callback whenever the value differs.
        /// </summary>
        void ApplyValueChange()
        {
            // UI에서 능동적으로 값을 변경한 경우에만 처리합니다.
            if (!IsDirty||this.IsEnabled == false || editableTextBox == null)
                return;

            double oldValue = Value;
            Value = UnitTypeConverter.StringToValue(editableTextBox.Text, Unit, BaseUnit, Ratio, -1);
            // The callback does not fire for an unchanged value, so ValueChanged is called
            // directly for a forced apply (Enter or Tab) or a dirty don't-care edit. Because NaN
            // never equals NaN, a value still NaN does not count as unchanged.
            if (IsDirty && IsDontCare && oldValue == Value || IsForceRunActor)
            {
                ValueChanged(Value);
            }

            SetOriginValue();
        }

        /// <summary>
        /// Outside dialogs, an invalid Value makes the text be written again from Value. The flags
        /// are cleared in every case that gets past the first check.
        /// </summary>
        void SetOriginValue()
        {
            // UI에서 능동적으로 값을 변경한 경우에만 처리합니다.
            if (!IsDirty || this.IsEnabled == false || editableTextBox == null)
                return;

            // 유효하지 않은 값을 입력했을 때, 옛날 값으로 되돌린다.
            if (this.ContainerType != ContainerType.Dialog)
            {
                if (this.IsEventLock == false && !IsValid(Value))
                {
                    string text = UnitTypeConverter.ValueToString(Value, Unit, BaseUnit, Precision, Ratio);
                    // The texts are compared as numbers, so "1.0" against "1" is not rewritten.
                    // Empty text or text that fails to parse falls through to rewriting.
                    try
                    {
                        // 속도 저하가 있지만 아래 증상 해결
                        //endswith 0 & precision 입력 (0은 입력안됨. A -> 증상)
                        //endswith 0 & a ->아무일도 없음
                        //값 min, max범위 벗어나 textbox 값 원래대로 돌아가는 증상
                        if (string.IsNullOrEmpty(editableTextBox.Text)
                            || string.IsNullOrEmpty(text)
                            || Convert.ToDouble(text) != Convert.ToDouble(editableTextBox.Text))
                        {
                            Text = text;
                        }
                    }
                    catch
                    {
                        Text = text;
                    }
                }
            }

            // Ends the edit cycle: the next apply needs new typing, or Enter or Tab, to act.
            IsForceRunActor = false;
            IsDirty = false;
            textChanged = false;
        }
        /// <summary>
        /// The presenter is focused first and the editor last, so keyboard focus ends in the
        /// editor.
        /// </summary>
        public void FocusEdit()
        {
            if (this.IsSpinComboFocused == false)
            {
                this.IsSpinComboFocused = true;
            }
            if (this.contentPresenter != null)
                this.contentPresenter.Focus();

            if (this.editableTextBox != null)
                this.editableTextBox.Focus();
        }


        /// <summary>
        /// In an editable control, the first click on the unit label moves focus into the editor
        /// and consumes the click. In a read-only control, the click toggles the drop-down.
        /// </summary>
        private void fixedUnit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsReadOnly == false)
            {
                if (!IsSpinComboFocused)
                {
                    IsSpinComboFocused = true;

                    if (editableTextBox != null)
                    {
                        e.Handled = true;

                        contentPresenter.Focus();
                        editableTextBox.Focus();
                    }

                }
            }
            else
            {
                if (IsDropDownOpen == false)
                    IsDropDownOpen = true;
                else
                    IsDropDownOpen = false;
            }
        }
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            // Focus that comes from pressing a spin button is not moved into the editor, and the
            // focused flag is cleared.
            if (buttonDown.IsPressed || buttonUp.IsPressed)
            {
                if (IsSpinComboFocused)
                {
                    IsSpinComboFocused = false;
                }
                return;
            }

            // 탭, 쉬프트탭 으로 포벗시
            if (this.Parent is WidgetMenuItemImpl)
            {
                return;
            }

            if (IsReadOnly == false)
            {
                // Focus landing on the presenter or the control itself, or reaching a
                // SpinComboImpl by keyboard, is sent on to the editor once, and the event is
                // marked handled.
                var lastKeyboardFocused = InputManager.Current.MostRecentInputDevice is KeyboardDevice;

                if (e.KeyboardDevice.Target == contentPresenter
                    || e.KeyboardDevice.Target == this
                    || e.NewFocus is SpinComboImpl && lastKeyboardFocused)
                {
                    if (!IsSpinComboFocused)
                    {
                        IsSpinComboFocused = true;

                        if(editableTextBox != null)
                        {
                            e.Handled  = true;

                            editableTextBox.Focus();
                        }
                    }
                }
            }
        }
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);

            // Any loss of keyboard focus from the control clears the focused flag.
            if (IsSpinComboFocused)
            {
                IsSpinComboFocused = false;
            }
        }
        private void contentPresenter_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsReadOnly == false)
            {
                if (!IsSpinComboFocused)
                {
                    // The first click selects all the text, so typing replaces the value. Later
                    // clicks place the caret normally.
                    IsSpinComboFocused = true;
                    editableTextBox.Focus();
                    editableTextBox.SelectAll();
                }
            }
            else
            {
                // A read-only combo acts as a drop-down button: each click flips IsDropDownOpen.
                if (IsDropDownOpen == false)
                    IsDropDownOpen = true;
                else
                    IsDropDownOpen = false;
            }
        }
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Wrapper containers are needed for the class-level item click handler registered in
            // the static constructor.
            return new ComboBoxItemWrapper();
        }

        protected override void impl_TextGotFocus(object sender, RoutedEventArgs e)
        {
            if (IsReadOnly == false)
            {
                if (!IsSpinComboFocused)
                {
                    this.IsSpinComboFocused = true;
                }

                if (editableTextBox != null)
                {
                    // In dialogs, when the mouse caused the focus, the caret goes to the character
                    // nearest the click instead of where focus handling put it.
                    if (InputManager.Current.MostRecentInputDevice is MouseDevice &&
                        ContainerType == ContainerType.Dialog)
                    {
                        if (editableTextBox.IsMouseOver ||
                            contentPresenter.IsMouseOver)
                        {
                            int charidx = GetRoundedCharIndexPosition(editableTextBox, Mouse.GetPosition(editableTextBox));
                            if (0 <= charidx)
                            {
                                EditableTextBoxSite.CaretIndex = charidx;
                            }
                        }
                    }
                }
            }

            //포커싱을 받아도 ReadOnly 상태에서 선택되지 않도록 한다.
            if (IsReadOnly == true)
                e.Handled = true;

            if (this.TextBoxFocused != null)
                TextBoxFocused(this, e);

            // isEditing is set only for editable combos that have an editor.
            if (IsEditable == true && editableTextBox != null)
            {
                this.isEditing = true;
            }
        }


        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // 스핀을 설정하는 팝업 다이얼로그뿐 아니라 
            // 폰트, 스타일, 스타일 적용(리본), 스타일 다이얼 로그 폰트 크기 상자 등
            if (this.IsDropDownOpen == false
                && this.Parent is WidgetMenuItemImpl)
            {
                // Inside a WidgetMenuItemImpl with the list closed, only Enter and Tab get the
                // spin handling below. Every other key goes straight to the base class.
                if (e.Key == Key.Return || e.Key == Key.Tab)
                {

                }
                else
                {
                    base.OnPreviewKeyDown(e);
                    return;
                }
            }

            // Space is swallowed, so it neither opens the list nor reaches the base class.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
                return;
            }

            if (e.Key == Key.Up)
            {
                // Up opens a closed list and stops there. With the list open, it falls through to
                // the base class.
                if(IsDropDownOpen == false)
                {
                    IsDropDownOpen = true;
                    e.Handled = true;
                    return;
                }
            }

            if (e.Key == Key.Escape)
            {
                // Escape rewrites the text from the current Value, drops the pending edit, and
                // returns before the base class sees the key. Outside dialogs with the list
                // closed, focus goes back to the editing view.
                Text = UnitTypeConverter.ValueToString(Value, Unit, BaseUnit, this.Precision, this.Ratio);
                this.IsDirty = false;
                if (this.IsDropDownOpen == false)
                {
                    if (ContainerType != ContainerType.Dialog)
                        this.Engine.FrameSite.CurrentFrame.FocusEditingView();
                }
                return;
            }
            // 아래와 같은 순서로 작성. 
            // 편집이 가능하면, SelectCurItem()
            // Dialog에서는 익스팬드, 다른데서는 포커스 편집
            else if ((e.Key == Key.Return || e.Key == Key.Tab)
                && IsEditable == true)
            {
                // Enter and Tab always apply, even when the text was not changed.
                IsDirty = true;
                IsForceRunActor = true;

                // While the list is browsed by keyboard, the highlighted item's text wins.
                // Otherwise the item matching the typed text is selected.
                if (IsKeyboardChanging == true)
                {
                    Text = this.SelectedItem.ToString();
                    if (this.editableTextBox != null)
                        this.editableTextBox.Text = Text;
                }
                else
                    SelectCurItem();

                // With the list open and no matching item, the typed value is applied and the list
                // closed. The key does not go on to the base class.
                if (IsDropDownOpen == true && this.SelectedItem == null)
                {
                    this.ApplyEditableValue(e);

                    if (IsDropDownOpen == false)
                    {
                        if (ContainerType != ContainerType.Dialog)
                            this.Engine.FrameSite.CurrentFrame.FocusEditingView();
                    }
                    else
                    {
                        if (IsDropDownOpen)
                        {
                            IsDropDownOpen = false;

                            e.Handled = true;
                        }
                    }
                    return;
                }
            }

            // 아래는 상위 클래스에서 리턴, 스페이스 키, 최대값 설정 등을 처리해준다.
            base.OnPreviewKeyDown(e);

            // After the base class handles Enter, focus goes back to the editing view outside
            // dialogs, or an open list is closed and the key marked handled.
            if (e.Key == Key.Return)
            {
                if (IsDropDownOpen == false)
                {
                    if (ContainerType != ContainerType.Dialog)
                        this.Engine.FrameSite.CurrentFrame.FocusEditingView();
                }
                else
                {
                    if (IsDropDownOpen)
                    {
                        IsDropDownOpen = false;

                        e.Handled = true;
                    }
                }
            }
            else if (e.Key == Key.Tab)
            {
                // Tab and Shift+Tab close an open list. Ctrl or Alt combinations leave it open.
                if (Keyboard.Modifiers == ModifierKeys.None
                    || Keyboard.Modifiers == ModifierKeys.Shift)
                {
                    if (IsDropDownOpen)
                    {
                        IsDropDownOpen = false;
                    }
                }
            }
        }

        private void SpinComboImpl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // When the control is hidden, a pending edit outside dialogs has its text written
            // again from Value, and the edit is dropped.
            if ((bool)e.NewValue == false)
            {
                // 숨겨 지면 포커스 상실
                if (this.IsSpinComboFocused == true)
                {
                    this.IsSpinComboFocused = false;
                }

                #region Don't care 예외처리.

                // -를 변경하려했지만 -를 제거할 때까지는 값이 바뀌지 않았을 경우.
                if (IsDontCare == true)
                {
                    return;
                }

                #endregion

                if (IsDirty == false)
                {
                    return;
                }

                if (this.ContainerType != ContainerType.Dialog)
                {
                    // 유효하지 않는 값을 입력했을 때, 옛날 값으로 되돌린다.
                    string text = UnitTypeConverter.ValueToString(Value, Unit, BaseUnit, Precision, Ratio);

                    // 속도 문제로 아래 조건 추가
                    // textbox값이 1.0 이면 text = 1, editableTextBox.Text = 1.0으로 String 저장 되어 있어 계속 변화가 있다고 착각
                    // 약간의 재도기 할 수 있으니 속도는 빠르지만 이 문장으로 비교.
                    try
                    {
                        // A numeric comparison skips the rewrite when the text only differs in
                        // form, such as "1.0" against "1". Parse failures rewrite the text.
                        if (string.IsNullOrEmpty(editableTextBox.Text)
                            || string.IsNullOrEmpty(text)
                            || Convert.ToDouble(text) != Convert.ToDouble(editableTextBox.Text))
                        {
                            Text = text;
                        }
                    }
                    catch
                    {
                        Text = text;
                    }
                    IsDirty = false;
                }
            }
        }

        /// <summary>
        /// Clamps with d's Min and Max but assigns this control's Value. With the range 0..100, 105
        /// becomes 100 and -3 becomes 0. Math.Max and Math.Min return NaN for NaN, so a don't-care
        /// value passes through unchanged.
        /// </summary>
        public void CoerseValue(SpinComboImpl d, object basevalue)
        {
            SpinComboImpl spin = d;
            double newValue = (double)basevalue;

            newValue = Math.Max(spin.Min, newValue);
            newValue = Math.Min(spin.Max, newValue);

            // double 값 타입이므로 Text는 알아서 바뀐다.
            Value = newValue;
        }

        // checkEditBox : 지워진 editBox 일시 판단 할 것인지...
        public bool IsValid(double basevalue, bool checkEditBox = true)
        {
            // With checkEditBox, an empty editor fails unless the control is in the don't-care
            // state. A missing editor also fails.
            if (checkEditBox)
            {
                if (editableTextBox == null)
                    return false;

                // 값이 입력 안됬으면(Don't care 상태일때를 제외하고) 인정하지 않습니다.
                if (string.IsNullOrEmpty(editableTextBox.Text) && IsDontCare == false)
                    return false;
            }

            // Both bounds are inclusive: with Max 10, 10 passes and 10.01 fails. NaN fails both
            // comparisons and therefore passes.
            if (basevalue < Min || Max < basevalue)
                return false;

            return true;
        }

        /// <summary>
        /// Passes the previous value along. The new value is read from Value inside ValueChanged.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SpinComboImpl)d).ValueChanged((double)e.OldValue);
        }

        #region value, combobox change 동시에 진행되는 경우 안되도록 플레그 걸어줌

        /// <summary>
        /// Called for every Value change. It records a previous value that was in range, and for
        /// dirty edits either commits or rolls back.
        /// </summary>
        private void ValueChanged(double OldValue)
        {
            // Any value change leaves the don't-care state.
            if (IsDontCare == true)
            {
                IsDontCare = false;
            }

            if (editableTextBox != null &&
                string.IsNullOrEmpty(EditText) == false)
            {
                editableTextBox.Text = EditText;
            }

            // The editor check is skipped, so a previous value in range is recorded even while the
            // text is empty.
            if (IsValid(OldValue, false))
            {
                oldValue = OldValue;
            }
            //그러나 다이얼로그에서는 최소/최대값을 무시하고 값을 적용한 뒤 에러메시지를 보내주도록 한다.

            if (IsDirty)
            {
                // A valid dirty value keeps the list selection in step with the text and raises
                // Commanding.
                if (IsValid(Value))
                {
                    if (editableTextBox != null &&
                        string.IsNullOrEmpty(EditText) == false)
                    {
                        SelectedIndex = (ItemsSource as DataSource).GetIndex(editableTextBox.Text);
                    }

                    OnCommanding(null);
                }
                else
                {
                    // IsDirty is cleared before restoring, so the nested ValueChanged run by the
                    // restore skips this branch and raises nothing.
                    if (ContainerType != ContainerType.Dialog && IsValid(oldValue, false))
                    {
                        IsDirty = false;
                        Value = oldValue;
                    }
                }
            }
        }


        #endregion


        protected override void impl_TextLostFocus(object sender, RoutedEventArgs e)
        {
            // 기본 동작 생략.
        }

        /// <summary>
        /// Text handling for this control is done in editableTextBox_TextChanged instead.
        /// </summary>
        protected override void impl_TextChanged(object sender, TextChangedEventArgs e)
        {
            // 스핀 표시값 생략.
        }

        private void editableTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit ends keyboard browsing of the list, so a later Enter uses the typed text
            // rather than the highlighted item.
            IsKeyboardChanging = false;
            // Only changes from the editor itself count, not TextChanged events that bubble up
            // from inside it.
            if (e.OriginalSource.Equals(sender as EditImplBase))
            {
                if (IsEventLock == false)
                {
                    IsDirty = true;
                }
                // 키보드로 바꿀 경우, 포커스가 날라가니 minus값 설정 되거나 않되도, 한번은 Value 설정해둔다.
                double curvalue = UnitTypeConverter.StringToValue(editableTextBox.Text, Unit, BaseUnit, Ratio);
                // CurValue follows the typing only while the parsed number is within range and the
                // editor has text. Value is not changed here.
                if (IsValid(curvalue))
                {
                    CurValue = curvalue;
                }
                if (popup.IsOpen)
                {
                    SelectCurItem();
                }
                textChanged = true;
                if (SpinComboTextChanged != null)
                {
                    SpinComboTextChanged(this, e);
                }
            }
        }
        /// <summary>
        /// Selects the list item whose caption equals the text as a number, so "12" matches "12.0".
        /// Empty or non-numeric text clears the selection, and with no items the selection is left
        /// as it is.
        /// </summary>
        public void SelectCurItem()
        {
            if (editableTextBox == null || string.IsNullOrEmpty(editableTextBox.Text))
            {
                SelectedIndex = -1;
                return;
            }

            if (ItemsSource == null)
                return;

            bool comboChanged = false;
            double result = double.NaN;

            try
            {
                result = Convert.ToDouble(editableTextBox.Text);

                // When the selected item already equals the typed number, nothing changes.
                if (SelectedItem != null 
                    && Convert.ToDouble(SelectedItem.ToString()) == result)
                    return;
            }
            catch
            {
                SelectedIndex = -1;
                return;
            }

            // The list items are point values, so while another unit is shown no item can match.
            if (IsPopupUnitPoint && this.Unit != UnitType.Point)
            {
                SelectedIndex = -1;
                return;
            }

            foreach (Data item in ItemsSource)
            {
                try
                {
                    // Captions that fail to parse throw inside the try and are skipped.
                    if (Convert.ToDouble(item.Caption) == result)
                    {
                        if (SelectedItem != item)
                        {
                            SelectedIndex = item.DataSourceIndex;
                        }

                        comboChanged = true;
                        break;
                    }
                }
                catch
                { }
            }

            if (comboChanged == false)
                SelectedIndex = -1;
        }


        #region OnUnitChanged

        private void partPt_Click(object sender, RoutedEventArgs e)
        {
            OnUnitChanged(UnitType.Point);
        }

        private void partMm_Click(object sender, RoutedEventArgs e)
        {
            OnUnitChanged(UnitType.Milimeter);
        }

        private void partCm_Click(object sender, RoutedEventArgs e)
        {
            OnUnitChanged(UnitType.Centimeter);
        }

        private void partInch_Click(object sender, RoutedEventArgs e)
        {
            OnUnitChanged(UnitType.Inch);
        }

        private void partPi_Click(object sender, RoutedEventArgs e)
        {
            OnUnitChanged(UnitType.Pica);
        }

        private void partPx_Click(object sender, RoutedEventArgs e)
        {
            OnUnitChanged(UnitType.Pixel);
        }

        private void partGp_Click(object sender, RoutedEventArgs e)
        {
            OnUnitChanged(UnitType.Geup);
        }

        private void partCh_Click(object sender, RoutedEventArgs e)
        {
            OnUnitChanged(UnitType.Character);
        }

        private void partTwip_Click(object sender, RoutedEventArgs e)
        {
            OnUnitChanged(UnitType.Twip);
        }

        private void partPercent_Click(object sender, RoutedEventArgs e)
        {
            OnUnitChanged(UnitType.Percentage);
        }

        /// <summary>
        /// Shared by the unit menu and item clicks. Typed text that was not yet applied is parsed
        /// under the old unit, then precision and unit switch, and the bound text is computed again
        /// in the new unit.
        /// </summary>
        private void OnUnitChanged(UnitType unitType)
        {
            bool comboChanged = false;

            // Empty text is remembered here so it can be cleared again after the unit switch
            // renders the value.
            if (string.IsNullOrEmpty(editableTextBox.Text))
            {
                comboChanged = true;
            }

            if (textChanged)
                Value = UnitTypeConverter.StringToValue(editableTextBox.Text, Unit, BaseUnit, Ratio);

            // A caller override in fixedPrecision wins. Otherwise the default precision for the
            // unit is used.
            if (fixedPrecision.ContainsKey(unitType))
                Precision = fixedPrecision[unitType];
            else
                Precision = DefaultPrecision.GetDefaultPrecision(unitType, false);

            Unit = unitType;
            textChanged = false;

            if (IsReadOnly == false)
            {
                if (IsSpinComboFocused == false)
                    IsSpinComboFocused = true;
            }

            if (comboChanged)
            {
                Text = "";
            }
            // Focus returns to the editor after every unit change.
            editableTextBox.Focus();
        }

        #endregion

        private void popup_Opened(object sender, EventArgs e)
        {
            // Highlights the item matching the current text, then lets subscribers react, closes
            // the unit submenu, and keeps editing focus.
            SelectCurItem();

            if (OpeningPopup != null)
                OpeningPopup(this, e);
            
            if (menuSubItem.IsSubmenuOpen)
                menuSubItem.IsSubmenuOpen = false;

            if (IsReadOnly == false)
            {
                editableTextBox.Focus();

                if (IsSpinComboFocused == false)
                    IsSpinComboFocused = true;
            }
        }

        protected override void ComboImpl_DropDownClosed(object sender, EventArgs e)
        {
            // Clears the apply flag before the keyboard selection below, so that selection change
            // is not applied as a value.
            ApplyValue = false;
            StopTimer();
            // 드랍다운되었을 때, 키보드로 드랍다운 리스트를 변경했다면, 선택을 해주어야함.
            if (IsKeyboardChanging == true)
            {
                IsKeyboardChanging = false;
                // The selection is synced to the editor text through the data source when the list
                // was browsed by keyboard.
                SelectedIndex = (ItemsSource as DataSource).GetIndex(editableTextBox.Text);
            }
            // 드랍다운이 사라질 때, editableTextBox를 선택상태로 만들어주어야 바로 숫자를 바꿀 수 있다.
            if(editableTextBox.IsFocused)
                SelectAll();
        }
        
        private void menuSubItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // Opening the unit submenu closes the value list, so only one popup shows at a time.
            if (IsDropDownOpen)
                IsDropDownOpen = false;
            if (IsSpinComboFocused)
                IsSpinComboFocused = false; //서브메뉴를 액티베이트시킴.
        }
        private void menuSubItem_SubmenuClosed(object sender, RoutedEventArgs e)
        {
            // Only in dialogs does closing the submenu put focus back into the editor.
            if(ContainerType == ContainerType.Dialog)
            {
                if (IsReadOnly == false)
                {
                    if (IsSpinComboFocused == false)
                        IsSpinComboFocused = true;
                }
                FocusEdit();
            }
        }
        private void buttonDown_Click(object sender, RoutedEventArgs e)
        {
            if (IsSpinComboFocused)
                IsSpinComboFocused = false;

            ClosePopupSubMenu();

            // The current value is saved before stepping, so an out-of-range result can be rolled
            // back to it by ValueChanged.
            oldValue = Value;
            DecreaseValue();

            //값이 바뀌어도 Combo를 활성화 하지 않는다.

            if (RepeatDown != null)
            {
                RepeatDown(this, e);
            }
            // Marking the click handled keeps the repeat button's click from reaching the combo.
            e.Handled = true;
        }


        private void buttonUp_Click(object sender, RoutedEventArgs e)
        {
            if (IsSpinComboFocused)
                IsSpinComboFocused = false;

            ClosePopupSubMenu();

            oldValue = Value;
            IncreaseValue();

            if (RepeatUp != null)
            {
                RepeatUp(this, e);
            }
            e.Handled = true;
        }

        private void buttonDown_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // RepeatDown fires here once more on release, so subscribers see it for each click and
            // again when the button is released. Focus then returns to the editor in dialogs and
            // to the editing view elsewhere.
            if (RepeatDown != null)
            {
                RepeatDown(sender, e);
            }

            if (this.ContainerType == ContainerType.Dialog)
            {
                FocusEdit();
            }
            else
            {
                this.Engine.FrameSite.CurrentFrame.FocusEditingView();
            }
        }

        private void buttonUp_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Mirrors the release handling of the down button: one more RepeatUp, then focus goes
            // back to the editor in dialogs and to the editing view elsewhere.
            if (RepeatUp != null)
            {
                RepeatUp(sender, e);
            }
            if (this.ContainerType == ContainerType.Dialog)
            {
                FocusEdit();
            }
            else
            {
                this.Engine.FrameSite.CurrentFrame.FocusEditingView();
            }
        }

        #region EditableTextBox

        private void editableTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape in the editor restores the text for the current Value. It does not clear
            // IsDirty here.
            if (e.Key == Key.Escape)
            {
                Text = UnitTypeConverter.ValueToString(Value, Unit, BaseUnit, this.Precision, this.Ratio);
            }
        }

        protected override void ApplyValueChanged(SelectionChangedEventArgs e)
        {
            // Runs only when a mouse click or the wheel armed ApplyValue, and disarms it
            // afterwards.
            if (ApplyValue == true)
            {
                IsDirty = true;

                if (editableTextBox != null)
                    Text = editableTextBox.Text;

                if (IsKeyboardChanging == true)
                    Text = this.SelectedItem.ToString();
                else
                    SelectCurItem();

                double result = UnitTypeConverter.StringToValue(Text, Unit, BaseUnit, Ratio);

                // An out-of-range selection is applied in dialogs only when it passes IsValid.
                // Elsewhere the text goes back to the current Value and the error tooltip closes.
                if (IsValid(result))
                    Value = result;
                else if (ContainerType != ContainerType.Dialog)
                {
                    Text = UnitTypeConverter.ValueToString(Value, Unit, BaseUnit, Precision, Ratio);
                    ErrorToolTip.IsOpen = false;
                }
                ApplyValue = false;
            }
        }

        protected override void ApplyEditableValue(KeyEventArgs e)
        {
            // Steps call this with null. Text comes from the editor, or from the highlighted item
            // while the list is browsed by keyboard, and is then applied.
            if (editableTextBox != null)
                Text = editableTextBox.Text;

            if (this.IsKeyboardChanging == true)
                Text = this.SelectedItem.ToString();
            else
                SelectCurItem();

            ApplyValueChange();
        }
        #endregion

        protected override void ComboImpl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // With the list closed, the wheel closes the error tooltip and, when the editor is
            // focused, arms ApplyValue so the selection change the base class makes is applied.
            if (IsDropDownOpen == false)
            {
                if(ErrorToolTip != null)
                {
                    ErrorToolTip.IsOpen = false;
                }

                if (editableTextBox is EditImplBase && editableTextBox.IsFocused)
                {
                    ApplyValue = true;

                    // point가 아니면, point로 변경해준다.
                    if (IsPopupUnitPoint && Unit != default(UnitType) && Unit != UnitType.Point)
                        Unit = UnitType.Point;
                }
            }
        }

        private void editableTextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            // Marking the event handled stops the wheel event from bubbling past the focused
            // editor.
            if (editableTextBox is EditImplBase && editableTextBox.IsFocused)
            {
                e.Handled = true;
            }
        }

        public void OnCommanding(EventArgs e)
        {
            // A clean control raises nothing. IsDirty is cleared only when a handler ran, so with
            // no subscribers the edit stays pending.
            if (IsDirty == false)
            {
                return;
            }

            if (Commanding != null)
            {
                Commanding(this, e);

                IsDirty = false;
            }
        }
        /// <summary>
        /// Class handler for item clicks. It resets the unit and precision, then either commits a
        /// re-picked item or selects a new one with ApplyValue armed so ApplyValueChanged parses
        /// it.
        /// </summary>
        private static void impl_ItemMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ComboBoxItemWrapper item = sender as ComboBoxItemWrapper;

            SpinComboImpl spinCombo = ItemsControl.ItemsControlFromItemContainer(item) as SpinComboImpl;
            // Clicks on wrappers owned by other combos are ignored.
            if (spinCombo == null)
                return;

            spinCombo.textChanged = false;

            if (spinCombo.IsPopupUnitPoint)
            {
                double result = UnitTypeConverter.StringToValue(
                    item.Content.ToString(), UnitType.Point, spinCombo.BaseUnit, spinCombo.Ratio);

                spinCombo.OnUnitChanged(UnitType.Point);
            }
            else
            {
                double result = UnitTypeConverter.StringToValue(
                    item.Content.ToString(), spinCombo.Unit, spinCombo.BaseUnit, spinCombo.Ratio);

                spinCombo.OnUnitChanged(spinCombo.Unit);
            }

            

            // A non-editable combo gets no text from typing, so the item caption is copied into
            // the editor.
            if (spinCombo.IsEditable == false)
                spinCombo.editableTextBox.Text = item.Content.ToString();

            // Picking the item that is already selected causes no selection change, so the commit
            // is raised directly.
            if (spinCombo.SelectedItem == item.Content)
            {
                if (spinCombo.IsDropDownOpen)
                    spinCombo.IsDropDownOpen = false;
                spinCombo.IsDirty = true;

                spinCombo.OnCommanding(e);
            }
            else
            {
                spinCombo.IsDirty = true;

                spinCombo.ApplyValue = true;
                spinCombo.SelectedIndex = spinCombo.ItemContainerGenerator.IndexFromContainer(item);
                spinCombo.ApplyValue = false;
            }

            // The click leaves the control clean whichever branch ran.
            spinCombo.IsDirty = false;

            // Dialog에서는 편집으로 커서가 다시 가면 한글용 - 들어온 상태라서
            // 음수를 지운 상태에서도 - 가 남더라.
            // 해서 마우스로 슬라이드 바를 조정하면서 작성해야 하는 경우가 잦다.
            // 그러면 지운 값이 다시 남는 것인데... 이 때문에 수정하였음 23.03.08
            if(spinCombo.ContainerType != ContainerType.Dialog
                && spinCombo.ContainerType != ContainerType.ColorPicker
                && spinCombo.Engine != null)
            {
                // Outside dialogs and color pickers, focus returns to the editing view after a
                // pick.
                spinCombo.Engine.FrameSite.CurrentFrame.FocusEditingView();
            }

            spinCombo.IsDropDownOpen = false;
            e.Handled = true;
        }

        /// <summary>
        /// Tab: wrapper로 가서 처리함. 이 곳으로 오지 않고 Tab으로 넘어가면 서브메뉴가 표시되어 있는 것도 사라진다.
        /// </summary>
        private void ClosePopupSubMenu()
        {
            // Closes both the value list and the unit submenu before a spin button changes the
            // value.
            if (IsDropDownOpen)
                IsDropDownOpen = false;
            if (menuSubItem.IsSubmenuOpen)
                menuSubItem.IsSubmenuOpen = false;
        }

        //Editable textbox및 버튼을 클릭했을 경우, 1씩 증감해주는 함수.
        private void IncreaseValue()
        {
            // Steps up from the typed text. A step of 1 or more first truncates it: 12.7 with
            // Increase 1 becomes 12 + 1 = 13, and with Shift the value truncates to tens and the
            // step is ×10, so 12.7 becomes 10 + 10 = 20.
            double preValue = 0;

            if (IsDontCare)
            {
                // In the don't-care state, AutoCrease steps from the text and needs it to be
                // non-empty. Otherwise ReleaseDontCare runs, and if it only seeded a starting
                // value, this press stops there.
                if (AutoCrease)
                {
                    if (string.IsNullOrEmpty(editableTextBox.Text))
                        return;
                }
                else if (ReleaseDontCare() == false)
                    return;
            }

            if (ErrorToolTip.IsOpen)
                ErrorToolTip.IsOpen = false;

            // 텍스트 값 문제시 Value로 해결.
            try { preValue = Convert.ToDouble(editableTextBox.Text); }
            catch
            {
                // Unparsable text leaves preValue at 0 and rewrites the text from Value, or from
                // the saved old value when Value is NaN.
                if (!Value.Equals(double.NaN))
                {
                    Text = UnitTypeConverter.ValueToString(Value, Unit, BaseUnit, Precision, Ratio);
                }
                else
                {
                    Text = UnitTypeConverter.ValueToString(oldValue, Unit, BaseUnit, Precision, Ratio);
                }
            }

            double increaseValue = 0;

            if(1 <= Increase)
            {
                if (Talretec.Util.KeyUtil.IsShiftPressed)
                {
                    preValue = System.Math.Truncate(preValue / 10d) * 10d;
                    increaseValue = UnitTypeConverter.ToLogical(Increase * 10, Unit, BaseUnit, Ratio);
                }
                else
                {
                    preValue = System.Math.Truncate(preValue);
                    increaseValue = UnitTypeConverter.ToLogical(Increase, Unit, BaseUnit, Ratio);
                }
            }
            else
            {
                increaseValue = UnitTypeConverter.ToLogical(Increase, Unit, BaseUnit, Ratio);
            }

            // Pending typed text is applied before the step. The event lock keeps the text rewrite
            // caused by the new Value from marking the control dirty.
            ApplyEditableValue(null);
            double result = UnitTypeConverter.StringToValue(preValue.ToString(), Unit, BaseUnit, Ratio);
            IsEventLock = true;
            CoerseValue(this, result + increaseValue);
            IsEventLock = false;

            SelectCurItem();
        }

        //Editable textbox및 버튼을 클릭했을 경우, 1씩 감소해주는 함수.
        private void DecreaseValue()
        {
            // Mirrors IncreaseValue using Ceiling: 12.3 with Increase 1 becomes 13 - 1 = 12. With
            // Shift it becomes ceiling(1.23) × 10 = 20, minus 10 = 10.
            double preValue = 0;
            
            //+방향으로 증감 연산하기 position과 sheetview등 밑에 나열된 스핀들이 값을 못 바꾸는 상황에서 예외처리.
            if (IsDontCare)
            {
                if (AutoCrease)
                {
                    if (string.IsNullOrEmpty(editableTextBox.Text))
                        return;
                }
                else if (ReleaseDontCare() == false)
                    return;
            }

            if (ErrorToolTip.IsOpen)
                ErrorToolTip.IsOpen = false;

            // 텍스트 값 문제시 Value로 해결.
            try { preValue = Convert.ToDouble(editableTextBox.Text); }
            catch
            {
                // When Value is NaN, the saved old value is restored, which runs ValueChanged, and
                // the text is left for the binding to redraw.
                if (Value.Equals(double.NaN))
                {
                    Value = oldValue;
                }
                else if (!Value.Equals(double.NaN))
                    Text = UnitTypeConverter.ValueToString(Value, Unit, BaseUnit, Precision, Ratio);
                else
                    Text = UnitTypeConverter.ValueToString(oldValue, Unit, BaseUnit, Precision, Ratio);
            }

            double increaseValue = 0;

            if (1 <= Increase)
            {
                if (Talretec.Util.KeyUtil.IsShiftPressed)
                {
                    preValue = System.Math.Ceiling(preValue / 10d) * 10d;
                    increaseValue = UnitTypeConverter.ToLogical(Increase * 10, Unit, BaseUnit, Ratio);
                }
                else
                {
                    preValue = System.Math.Ceiling(preValue);
                    increaseValue = UnitTypeConverter.ToLogical(Increase, Unit, BaseUnit, Ratio);
                }
            }
            else
            {
                increaseValue = UnitTypeConverter.ToLogical(Increase, Unit, BaseUnit, Ratio);
            }

            ApplyEditableValue(null);
            double result = UnitTypeConverter.StringToValue(preValue.ToString(), Unit, BaseUnit, Ratio);
            IsEventLock = true;
            CoerseValue(this, result - increaseValue);
            IsEventLock = false;

            SelectCurItem();
        }


        /// <summary>
        /// Leaves the don't-care state before a step. It returns true when the step may go on, and
        /// false when only a starting value was set.
        /// </summary>
        private bool ReleaseDontCare()
        {
            if (IsDirty == true)
            {
                return true;
            }

            // An already-dirty control is assumed to hold a usable value, so no release work is
            // done for it.
            IsDirty = true;

            if (DontCareValue != null)
            {
                if (IsValid(DontCareValue.Value))
                {
                    // When Value already equals DontCareValue, assigning it raises no change
                    // callback, so the text and flag are updated here directly.
                    if (Value == DontCareValue && IsDontCare)
                    {
                        Text = UnitTypeConverter.ValueToString(Value, Unit, BaseUnit, Precision, Ratio);
                        IsDontCare = false;
                    }

                    Value = DontCareValue.Value;
                    DontCareValue = null;
                    return true;
                }
            }
            
            // With no stored value, a Value that is in range is simply shown and kept.
            if(DontCareValue == null && IsValid(Value) == true)
            {
                Text = UnitTypeConverter.ValueToString(Value, Unit, BaseUnit, Precision, Ratio);
                IsDontCare = false;
                return true;
            }

            // 최소값이 0보다 작으면 0을 두고, 아니면 최소값을 설정한다.
            if (Min < 0)
            {
                // Otherwise a starting value is seeded: with Min -10 it is 0, and with Min 5 it is
                // 5. Returning false makes the caller skip the step for this press.
                Text = UnitTypeConverter.ValueToString(0, Unit, BaseUnit, Precision, Ratio);
                Value = 0;
            }
            else
            {
                Text = UnitTypeConverter.ValueToString(Min, Unit, BaseUnit, Precision, Ratio);
                Value = Min;
            }

            return false;
        }
        #endregion
    }

    public class SpinComboItemAutomationPeer : WrapperComboBoxItemAutomationPeer
    {
        public SpinComboItemAutomationPeer(object item, SelectorAutomationPeer peer) : base(item, peer) { }

        protected override string GetNameCore()
        {
            // The name is the item caption followed by the owner's unit text. It needs the parent
            // to be a SpinComboImplAutomationPeer.
            return (this.Item as Data).Caption + (this.GetParent() as SpinComboImplAutomationPeer).GetUnitType();
        }
    }

    public class SpinComboImplAutomationPeer : WrapperComboBoxAutomationPeer
    {
        public SpinComboImplAutomationPeer(SpinComboImpl owner) : base(owner, typeof(SpinComboItemAutomationPeer)) { }

        protected override string GetClassNameCore()
        {
            // Gives the class name that automation clients see for this control.
            return "SpinComboImpl";
        }

        /// <summary>
        /// Builds "caption : text unit ALT+mnemonic", leaving out each empty part along with its
        /// separator. For example, caption "Width" with text "10" and no unit or mnemonic reads
        /// "Width : 10 ".
        /// </summary>
        protected override string GetNameCore()
        {

            SpinComboImpl owner = this.Owner as SpinComboImpl;
            if (owner == null)
            {
                return string.Empty;
            }
            string caption = !string.IsNullOrEmpty(owner.Caption) ? owner.Caption : string.Empty;
            string text = !string.IsNullOrEmpty(owner.Text) ? owner.Text : string.Empty;
            string unit = UnitTypeConverter.ToUnitText(owner.Unit);
            string mnemonic = !string.IsNullOrEmpty(owner.Mnemonic) ? owner.Mnemonic : string.Empty;

            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(caption))
            {
                sb.Append(string.Format("{0} : ", caption));
            }
            if (!string.IsNullOrEmpty(text))
            {
                sb.Append(string.Format("{0} ", text));
            }
            if (!string.IsNullOrEmpty(unit))
            {
                sb.Append(string.Format("{0} ", unit));
            }
            if (!string.IsNullOrEmpty(mnemonic))
            {
                sb.Append(string.Format("ALT+{0}", mnemonic));
            }

            return sb.ToString();
        }

        public string GetUnitType()
        {
            // The owner must be a SpinComboImpl. Its current Unit is turned into display text.
            return UnitTypeConverter.ToUnitText((this.Owner as SpinComboImpl).Unit);
        }
    }

    public sealed class UnitToStringConverter : IValueConverter
    {
        /// <summary>
        /// One-way converter: null gives null, and any other value must be a UnitType.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            return UnitTypeConverter.ToUnitText((UnitType)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion back is not supported and always throws.
            throw new NotSupportedException();
        }
    }
}
