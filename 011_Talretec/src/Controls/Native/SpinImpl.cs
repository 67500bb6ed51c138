/*
 * Holds a number checked against Min and Max and shows it as text in a templated edit box with two
 * repeat buttons. A Value change goes through OnValueChanged into UpdateText, which formats Value
 * with UnitTypeConverter into Text, and OnTextChanged then pushes Text into the box; the
 * isUpdatingText flag stops that write from coming back as typing. Typing goes the other way:
 * EditableTextBox_TextChanged copies the box into Text, marks IsDirty and tracks CurValue, and
 * CommitText later turns the text into Value. Step moves Value for the buttons, arrow keys and
 * wheel, and each of these raises RepeatUp or RepeatDown for outside listeners. In the mixed state
 * (IsDontCare) the box stays empty until a value is set or stepped.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Util;
using RepeatButton = System.Windows.Controls.Primitives.RepeatButton;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the Spin widget: a numeric edit box with up and down buttons and a unit.
    /// Value is kept in document units; the box shows it converted to Unit. Typed text is
    /// committed to Value on Enter or when the box loses focus, the buttons, the arrow keys and
    /// the mouse wheel step it by Increase (ten times with Shift), always within Min and Max.
    /// </summary>
    [TemplatePart(Name = "PART_EditableTextBox", Type = typeof(EditImplBase))]
    [TemplatePart(Name = "PART_ButtonUp", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "PART_ButtonDown", Type = typeof(RepeatButton))]
    public sealed class SpinImpl : Control, IDisposable, IEventLocker, IMeasureSupportable, IAutomationPeerImpl, IErrorToolTip
    {
        #region Dependency properties

        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(SpinImpl), new PropertyMetadata(null));
        public static readonly DependencyProperty ContainerTypeProperty =
            DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(SpinImpl), new PropertyMetadata(ContainerType.None));
        public static readonly DependencyProperty EditVisibilityProperty =
            DependencyProperty.Register("EditVisibility", typeof(bool), typeof(SpinImpl), new PropertyMetadata(true));
        public static readonly DependencyProperty ButtonVisibilityProperty =
            DependencyProperty.Register("ButtonVisibility", typeof(bool), typeof(SpinImpl), new PropertyMetadata(true));
        public static readonly DependencyProperty MinProperty =
            DependencyProperty.Register("Min", typeof(double), typeof(SpinImpl), new PropertyMetadata(0.0));
        public static readonly DependencyProperty MaxProperty =
            DependencyProperty.Register("Max", typeof(double), typeof(SpinImpl), new PropertyMetadata(100.0));
        /// <summary>
        /// Every change runs OnValueChanged, which records OldValue, ends the mixed state and
        /// reformats the text.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(SpinImpl), new PropertyMetadata(0.0, OnValueChanged));
        public static readonly DependencyProperty CurValueProperty =
            DependencyProperty.Register("CurValue", typeof(double), typeof(SpinImpl), new PropertyMetadata(0.0));
        /// <summary>
        /// Step size in Unit; a size of 1 or more also makes Step snap to whole units first.
        /// </summary>
        public static readonly DependencyProperty IncreaseProperty =
            DependencyProperty.Register("Increase", typeof(double), typeof(SpinImpl), new PropertyMetadata(1.0));
        /// <summary>
        /// Every property registered with OnFormatChanged reformats the box when it changes. Min
        /// and Max have no callback, so changing them does not re-clamp Value or the text.
        /// </summary>
        public static readonly DependencyProperty PrecisionProperty =
            DependencyProperty.Register("Precision", typeof(int), typeof(SpinImpl), new PropertyMetadata(0, OnFormatChanged));
        /// <summary>
        /// A unit change reformats the text and also raises UnitChanged.
        /// </summary>
        public static readonly DependencyProperty UnitProperty =
            DependencyProperty.Register("Unit", typeof(UnitType), typeof(SpinImpl), new PropertyMetadata(UnitType.None, OnUnitChanged));
        public static readonly DependencyProperty BaseUnitProperty =
            DependencyProperty.Register("BaseUnit", typeof(double), typeof(SpinImpl), new PropertyMetadata(1.0, OnFormatChanged));
        public static readonly DependencyProperty RatioProperty =
            DependencyProperty.Register("Ratio", typeof(int), typeof(SpinImpl), new PropertyMetadata(1, OnFormatChanged));
        public static readonly DependencyProperty OnlyIntegerProperty =
            DependencyProperty.Register("OnlyInteger", typeof(bool), typeof(SpinImpl), new PropertyMetadata(false));
        public static readonly DependencyProperty HasUnitChProperty =
            DependencyProperty.Register("HasUnitCh", typeof(bool), typeof(SpinImpl), new PropertyMetadata(false));
        public static readonly DependencyProperty HasUnitTwipProperty =
            DependencyProperty.Register("HasUnitTwip", typeof(bool), typeof(SpinImpl), new PropertyMetadata(false));
        public static readonly DependencyProperty HasUnitLineProperty =
            DependencyProperty.Register("HasUnitLine", typeof(bool), typeof(SpinImpl), new PropertyMetadata(false));
        public static readonly DependencyProperty IsFixedUnitProperty =
            DependencyProperty.Register("IsFixedUnit", typeof(bool), typeof(SpinImpl), new PropertyMetadata(false));
        public static readonly DependencyProperty VisibleStateTextProperty =
            DependencyProperty.Register("VisibleStateText", typeof(bool), typeof(SpinImpl), new PropertyMetadata(false, OnFormatChanged));
        public static readonly DependencyProperty IsHideStateTextProperty =
            DependencyProperty.Register("IsHideStateText", typeof(bool), typeof(SpinImpl), new PropertyMetadata(false, OnFormatChanged));
        public static readonly DependencyProperty StateTextProperty =
            DependencyProperty.Register("StateText", typeof(string), typeof(SpinImpl), new PropertyMetadata(null, OnFormatChanged));
        public static readonly DependencyProperty IsRoundOffProperty =
            DependencyProperty.Register("IsRoundOff", typeof(bool?), typeof(SpinImpl), new PropertyMetadata(null, OnFormatChanged));
        public static readonly DependencyProperty LabelImageProperty =
            DependencyProperty.Register("LabelImage", typeof(Image), typeof(SpinImpl), new PropertyMetadata(null));
        public static readonly DependencyProperty IsShapePrecisionProperty =
            DependencyProperty.Register("IsShapePrecision", typeof(bool), typeof(SpinImpl), new PropertyMetadata(false));
        public static readonly DependencyProperty IsDontCareProperty =
            DependencyProperty.Register("IsDontCare", typeof(bool), typeof(SpinImpl), new PropertyMetadata(false, OnFormatChanged));
        /// <summary>
        /// Kept equal to the box's text in both directions: OnTextChanged writes to the box, and
        /// EditableTextBox_TextChanged copies back from it.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(SpinImpl), new PropertyMetadata(string.Empty, OnTextChanged));

        #endregion

        private EditImplBase editableTextBox;
        private RepeatButton buttonUp;
        private RepeatButton buttonDown;
        /// <summary>
        /// Owned by this control: replacing it or calling Dispose disposes the old menu.
        /// </summary>
        private Views.ContextMenu contextMenu;
        private AutomationPeer automationPeer;
        /// <summary>
        /// OnValueChanged stores the previous Value here only when that value passes the range
        /// test.
        /// </summary>
        private double oldValue = double.NaN;
        /// <summary>
        /// True while UpdateText writes Text, so the box's resulting TextChanged is not taken for
        /// typing.
        /// </summary>
        private bool isUpdatingText;
        private bool disposed;

        static SpinImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SpinImpl), new FrameworkPropertyMetadata(typeof(SpinImpl)));
        }

        public SpinImpl(Engine engine)
        {
            this.Engine = engine;
            // The control itself takes no keyboard focus; focus goes to the edit box inside the
            // template.
            this.Focusable = false;
            // Formats the default Value of 0 into Text now, so the box gets that text as soon as
            // the template is applied.
            UpdateText();
        }

        /// <summary>
        /// For the spins a control template holds (the colour spectrum's PART_Spin1-3); nothing
        /// here reads the engine.
        /// </summary>
        public SpinImpl() : this(null)
        {
        }

        #region Events

        /// <summary>
        /// Raised when a typed value was committed.
        /// </summary>
        public event EventHandler Commanding;

        /// <summary>
        /// Raised with the routed event that stepped the value up (button click or release,
        /// arrow key down or up, mouse wheel).
        /// </summary>
        public event RoutedEventHandler RepeatUp;

        public event RoutedEventHandler RepeatDown;

        public event RoutedEventHandler ButtonUpClicked;

        public event RoutedEventHandler ButtonDownClicked;

        public event EventHandler TextBoxFocused;

        public event EventHandler TextBoxLostFocused;

        public event EventHandler UnitChanged;

        /// <summary>
        /// Forwarded for every change to the box's text, including the ones UpdateText causes.
        /// </summary>
        public event TextChangedEventHandler TextChanged;

        #endregion

        #region Properties

        public Engine Engine { get; private set; }

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        public bool EditVisibility
        {
            get { return (bool)GetValue(EditVisibilityProperty); }
            set { SetValue(EditVisibilityProperty, value); }
        }

        public bool ButtonVisibility
        {
            get { return (bool)GetValue(ButtonVisibilityProperty); }
            set { SetValue(ButtonVisibilityProperty, value); }
        }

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
        /// The committed value, in document units.
        /// </summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// The value being typed, while it is in range; it is committed to Value later.
        /// </summary>
        public double CurValue
        {
            get { return (double)GetValue(CurValueProperty); }
            set { SetValue(CurValueProperty, value); }
        }

        /// <summary>
        /// The last valid value before the current one, or NaN.
        /// </summary>
        public double OldValue
        {
            get { return this.oldValue; }
        }

        /// <summary>
        /// A value to show when the mixed state ends by stepping.
        /// </summary>
        public double? DontCareValue { get; set; }

        public double Increase
        {
            get { return (double)GetValue(IncreaseProperty); }
            set { SetValue(IncreaseProperty, value); }
        }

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

        /// <summary>
        /// Document units per inch.
        /// </summary>
        public double BaseUnit
        {
            get { return (double)GetValue(BaseUnitProperty); }
            set { SetValue(BaseUnitProperty, value); }
        }

        public int Ratio
        {
            get { return (int)GetValue(RatioProperty); }
            set { SetValue(RatioProperty, value); }
        }

        public bool OnlyInteger
        {
            get { return (bool)GetValue(OnlyIntegerProperty); }
            set
            {
                SetValue(OnlyIntegerProperty, value);
                // Only this setter and OnApplyTemplate pass the flag on to the box, so a value set
                // directly on OnlyIntegerProperty reaches the box at the next template.
                if (this.editableTextBox != null)
                    this.editableTextBox.OnlyInteger = value;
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

        public bool HasUnitLine
        {
            get { return (bool)GetValue(HasUnitLineProperty); }
            set { SetValue(HasUnitLineProperty, value); }
        }

        public bool IsFixedUnit
        {
            get { return (bool)GetValue(IsFixedUnitProperty); }
            set { SetValue(IsFixedUnitProperty, value); }
        }

        /// <summary>
        /// When set, StateText is shown in place of the number until IsHideStateText is set.
        /// </summary>
        public bool VisibleStateText
        {
            get { return (bool)GetValue(VisibleStateTextProperty); }
            set { SetValue(VisibleStateTextProperty, value); }
        }

        public bool IsHideStateText
        {
            get { return (bool)GetValue(IsHideStateTextProperty); }
            set { SetValue(IsHideStateTextProperty, value); }
        }

        public string StateText
        {
            get { return (string)GetValue(StateTextProperty); }
            set { SetValue(StateTextProperty, value); }
        }

        /// <summary>
        /// Null (the default) leaves rounding to the number format; true rounds up and false
        /// truncates at Precision digits (UnitTypeConverter.ValueToString).
        /// </summary>
        public bool? IsRoundOff
        {
            get { return (bool?)GetValue(IsRoundOffProperty); }
            set { SetValue(IsRoundOffProperty, value); }
        }

        public Image LabelImage
        {
            get { return (Image)GetValue(LabelImageProperty); }
            set { SetValue(LabelImageProperty, value); }
        }

        public bool IsShapePrecision
        {
            get { return (bool)GetValue(IsShapePrecisionProperty); }
            set { SetValue(IsShapePrecisionProperty, value); }
        }

        /// <summary>
        /// Mixed state: the selection has no common value, and the box is empty.
        /// </summary>
        public bool IsDontCare
        {
            get { return (bool)GetValue(IsDontCareProperty); }
            set { SetValue(IsDontCareProperty, value); }
        }

        /// <summary>
        /// The text of the edit box.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// True while the text differs from Value because the user typed it.
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// True once the template is applied and the edit box exists.
        /// </summary>
        public bool IsMeasureValid
        {
            get { return this.editableTextBox != null; }
        }

        public ToolTip ErrorToolTip { get; set; }

        public bool IsEventLock { get; set; }

        public MeasureMode MeasureMode { get; set; }

        public bool IsSupportDefaultWidth
        {
            get { return true; }
        }

        public bool IsResizeable
        {
            get { return false; }
        }

        public string Mnemonic { get; set; }

        public string SelectedText
        {
            // Empty before the template is applied, when the setter also does nothing.
            get { return this.editableTextBox != null ? this.editableTextBox.SelectedText : string.Empty; }
            set
            {
                if (this.editableTextBox != null)
                    this.editableTextBox.SelectedText = value;
            }
        }

        #endregion

        #region Value and text

        /// <summary>
        /// True when basevalue lies in Min..Max; with checkEditBox an empty box also fails,
        /// except in the mixed state.
        /// </summary>
        public bool IsValid(double basevalue, bool checkEditBox = true)
        {
            // Example with Min 0 and Max 100: 150 fails and 50 passes, but 50 with an empty box
            // fails unless IsDontCare is set. With checkEditBox false only the range counts.
            if (checkEditBox && string.IsNullOrEmpty(this.Text) && !this.IsDontCare)
                return false;

            if (basevalue < this.Min || this.Max < basevalue)
                return false;

            return true;
        }

        /// <summary>
        /// The text to show for a formatted value: the state text while it is shown, else the
        /// value's text.
        /// </summary>
        public string CoerseText(string text)
        {
            // Example: with VisibleStateText set and StateText not empty, the box shows StateText
            // instead of the number until the box gains focus, which sets IsHideStateText.
            if (this.VisibleStateText && !this.IsHideStateText && !string.IsNullOrEmpty(this.StateText))
                return this.StateText;

            return text;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SpinImpl spin = (SpinImpl)d;
            // Only a previous value that passes the range test is kept as OldValue.
            double previous = (double)e.OldValue;
            if (spin.IsValid(previous, false))
                spin.oldValue = previous;

            // Setting a real number ends the mixed state. Clearing IsDontCare runs
            // OnFormatChanged, and UpdateText below runs once more.
            if (spin.IsDontCare && !double.IsNaN((double)e.NewValue))
                spin.IsDontCare = false;

            // CurValue follows every new Value, so the two differ only while the user is typing.
            spin.CurValue = (double)e.NewValue;
            spin.UpdateText();
        }

        private static void OnFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SpinImpl)d).UpdateText();
        }

        private static void OnUnitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SpinImpl spin = (SpinImpl)d;
            spin.UpdateText();
            if (spin.UnitChanged != null)
                spin.UnitChanged(spin, EventArgs.Empty);
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SpinImpl spin = (SpinImpl)d;
            // The comparison avoids writing back into the box when the text came from the box
            // itself.
            if (spin.editableTextBox != null && spin.editableTextBox.Text != (string)e.NewValue)
                spin.editableTextBox.Text = (string)e.NewValue;
        }

        /// <summary>
        /// Shows Value in the box, or nothing in the mixed state.
        /// </summary>
        private void UpdateText()
        {
            this.isUpdatingText = true;
            try
            {
                // NaN counts as no value and shows the same empty box as the mixed state.
                if (this.IsDontCare || double.IsNaN(this.Value))
                    this.Text = string.Empty;
                else
                    this.Text = CoerseText(UnitTypeConverter.ValueToString(this.Value, this.Unit, this.BaseUnit, this.Precision, this.Ratio, this.IsRoundOff));

                // Text matches Value again, so nothing is left to commit.
                this.IsDirty = false;
            }
            finally
            {
                // Reset in finally, so a failure while formatting does not leave later box changes
                // ignored.
                this.isUpdatingText = false;
            }
        }

        /// <summary>
        /// Commits the typed text: a value in range becomes Value and raises Commanding; outside
        /// dialogs anything else puts the last value back.
        /// </summary>
        private void CommitText()
        {
            // Nothing has been typed since the last update, so Value already matches the text.
            if (!this.IsDirty)
                return;

            // An emptied box in the mixed state is accepted as it is and keeps the mixed state.
            if (string.IsNullOrEmpty(this.Text) && this.IsDontCare)
            {
                this.IsDirty = false;
                return;
            }

            // The text is read in the current Unit and converted to document units; text that
            // cannot be read gives NaN.
            double typed = UnitTypeConverter.StringToValue(this.Text, this.Unit, this.BaseUnit, this.Ratio, this.Precision);
            if (!double.IsNaN(typed) && IsValid(typed))
            {
                this.IsDirty = false;
                // If the typed value equals Value, no property change fires, so UpdateText is
                // called here as well to put the formatted text in place of what was typed.
                this.Value = typed;
                UpdateText();
                // Commanding is skipped while IsEventLock is set.
                if (!this.IsEventLock && this.Commanding != null)
                    this.Commanding(this, EventArgs.Empty);
            }
            else if (this.ContainerType != ContainerType.Dialog)
            {
                // Outside a dialog, bad text is replaced with the last Value. In a dialog it stays
                // and IsDirty stays true, so the text can be corrected.
                UpdateText();
            }
        }

        /// <summary>
        /// Steps Value by Increase (in Unit), ten times with Shift, clamped to Min..Max. A whole
        /// step first drops the fraction, so 3.5 goes up to 4 and down to 3.
        /// </summary>
        private void Step(bool up)
        {
            // A step replaces the text, so an open error tip about the old text is closed.
            if (this.ErrorToolTip != null && this.ErrorToolTip.IsOpen)
                this.ErrorToolTip.IsOpen = false;

            double shown;
            // In the mixed state, or with no value, the first step only sets a starting value and
            // moves no further.
            if (this.IsDontCare || double.IsNaN(this.Value))
            {
                // DontCareValue is used once: a valid one becomes Value and is then cleared.
                if (this.DontCareValue.HasValue && IsValid(this.DontCareValue.Value, false))
                {
                    this.Value = this.DontCareValue.Value;
                    this.DontCareValue = null;
                    return;
                }

                // With no usable DontCareValue the box starts at Min, or at 0 when Min is
                // negative. The round trip through text makes the value equal to what the box
                // shows at Precision.
                shown = UnitTypeConverter.StringToValue(UnitTypeConverter.ValueToString(this.Min < 0 ? 0 : this.Min, this.Unit, this.BaseUnit, this.Precision, this.Ratio), this.Unit, this.BaseUnit, this.Ratio);
                this.Value = shown;
                return;
            }

            double unitValue;
            // The value as shown in Unit; text that does not parse as a number counts as 0.
            if (!double.TryParse(UnitTypeConverter.ValueToString(this.Value, this.Unit, this.BaseUnit, this.Precision, this.Ratio), out unitValue))
                unitValue = 0;

            double step = this.Increase;
            // A step below 1 is added to the shown value as it is; only whole steps drop the
            // fraction first.
            if (step >= 1)
            {
                if (KeyUtil.IsShiftPressed)
                {
                    step *= 10;
                    // Shift snaps to a multiple of 10 first: 47 goes up from 40 to 50 and down
                    // from 50 to 40, and 35 goes to 40 and to 30.
                    unitValue = up ? Math.Truncate(unitValue / 10d) * 10d : Math.Ceiling(unitValue / 10d) * 10d;
                }
                else
                {
                    // Both roundings go toward zero for negative values, so from -3.5 a step up
                    // gives -2 and a step down gives -4.
                    unitValue = up ? Math.Truncate(unitValue) : Math.Ceiling(unitValue);
                }
            }

            // The snapped value is read back into document units, and the step, converted from
            // Unit by ToLogical, is added or subtracted.
            double result = UnitTypeConverter.StringToValue(unitValue.ToString(), this.Unit, this.BaseUnit, this.Ratio)
                + (up ? 1 : -1) * UnitTypeConverter.ToLogical(step, this.Unit, this.BaseUnit, this.Ratio);

            // The clamp works in document units, the same scale as Min and Max; with Min 0 a step
            // down from 0 stays at 0.
            result = Math.Max(this.Min, Math.Min(this.Max, result));
            // Clearing IsDirty discards any typed text, and a changed Value then reformats the
            // box.
            this.IsDirty = false;
            this.Value = result;
        }

        #endregion

        #region Text box

        public void FocusTextBox()
        {
            // Like the other box wrappers here, this does nothing before the template is applied.
            if (this.editableTextBox != null)
                this.editableTextBox.Focus();
        }

        public void SelectAll()
        {
            if (this.editableTextBox != null)
                this.editableTextBox.SelectAll();
        }

        public void Select(int start, int length)
        {
            if (this.editableTextBox != null)
                this.editableTextBox.Select(start, length);
        }

        /// <summary>
        /// Null before the template is applied.
        /// </summary>
        public FrameworkElement GetContextMenuTarget()
        {
            return this.editableTextBox;
        }

        public void SetEditContextMenu(Views.ContextMenu menu)
        {
            // Replacing the menu disposes the previous one; passing the same menu again keeps it.
            if (this.contextMenu != null && this.contextMenu != menu)
                this.contextMenu.Dispose();

            // Also kept here so OnApplyTemplate can hand it to a box created later.
            this.contextMenu = menu;
            if (this.editableTextBox != null)
                this.editableTextBox.SetContextMenu(menu);
        }

        public Views.ContextMenu GetEditContextMenu()
        {
            // Prefers the box's current menu and falls back to the stored one before the template
            // exists.
            return this.editableTextBox != null ? this.editableTextBox.GetContextMenu() : this.contextMenu;
        }

        public bool CloseToolTip()
        {
            // Returns true only when a tip was open and has now been closed.
            if (this.ErrorToolTip == null || !this.ErrorToolTip.IsOpen)
                return false;

            this.ErrorToolTip.IsOpen = false;
            return true;
        }

        #endregion

        #region Template

        public override void OnApplyTemplate()
        {
            // Unhooks the parts of a previous template before the fields point at the new ones.
            UnregisterTemplateEvents();
            base.OnApplyTemplate();

            this.editableTextBox = GetTemplateChild("PART_EditableTextBox") as EditImplBase;
            this.buttonUp = GetTemplateChild("PART_ButtonUp") as RepeatButton;
            this.buttonDown = GetTemplateChild("PART_ButtonDown") as RepeatButton;

            if (this.editableTextBox != null)
            {
                // Every box in this control takes numbers, and OnlyInteger can narrow it further.
                this.editableTextBox.IsNumeric = true;
                this.editableTextBox.OnlyInteger = this.OnlyInteger;
                // Text set before the template existed is copied now. The TextChanged handler is
                // hooked only afterwards, so this copy does not mark the spin dirty.
                this.editableTextBox.Text = this.Text;
                if (this.contextMenu != null)
                    this.editableTextBox.SetContextMenu(this.contextMenu);

                this.editableTextBox.TextChanged += EditableTextBox_TextChanged;
                this.editableTextBox.GotKeyboardFocus += EditableTextBox_GotKeyboardFocus;
                this.editableTextBox.LostKeyboardFocus += EditableTextBox_LostKeyboardFocus;
                this.editableTextBox.PreviewKeyDown += EditableTextBox_PreviewKeyDown;
                this.editableTextBox.PreviewKeyUp += EditableTextBox_PreviewKeyUp;
                this.editableTextBox.MouseWheel += EditableTextBox_MouseWheel;
            }

            if (this.buttonUp != null)
            {
                this.buttonUp.Click += ButtonUp_Click;
                // Releasing the mouse raises RepeatUp once more after the clicks of a held button.
                this.buttonUp.PreviewMouseLeftButtonUp += ButtonUp_PreviewMouseLeftButtonUp;
            }

            if (this.buttonDown != null)
            {
                this.buttonDown.Click += ButtonDown_Click;
                this.buttonDown.PreviewMouseLeftButtonUp += ButtonDown_PreviewMouseLeftButtonUp;
            }
        }

        /// <summary>
        /// Removing handlers that were never added has no effect, so this also runs before any
        /// template.
        /// </summary>
        private void UnregisterTemplateEvents()
        {
            if (this.editableTextBox != null)
            {
                this.editableTextBox.TextChanged -= EditableTextBox_TextChanged;
                this.editableTextBox.GotKeyboardFocus -= EditableTextBox_GotKeyboardFocus;
                this.editableTextBox.LostKeyboardFocus -= EditableTextBox_LostKeyboardFocus;
                this.editableTextBox.PreviewKeyDown -= EditableTextBox_PreviewKeyDown;
                this.editableTextBox.PreviewKeyUp -= EditableTextBox_PreviewKeyUp;
                this.editableTextBox.MouseWheel -= EditableTextBox_MouseWheel;
            }

            if (this.buttonUp != null)
            {
                this.buttonUp.Click -= ButtonUp_Click;
                this.buttonUp.PreviewMouseLeftButtonUp -= ButtonUp_PreviewMouseLeftButtonUp;
            }

            if (this.buttonDown != null)
            {
                this.buttonDown.Click -= ButtonDown_Click;
                this.buttonDown.PreviewMouseLeftButtonUp -= ButtonDown_PreviewMouseLeftButtonUp;
            }
        }

        private void EditableTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Writes that come from UpdateText are skipped; only typing reaches Text, IsDirty and
            // CurValue.
            if (!this.isUpdatingText)
            {
                this.Text = this.editableTextBox.Text;
                // While IsEventLock is set, changes do not mark the spin dirty, so CommitText
                // ignores them.
                if (!this.IsEventLock)
                    this.IsDirty = true;

                double typed = UnitTypeConverter.StringToValue(this.Text, this.Unit, this.BaseUnit, this.Ratio, this.Precision);
                // CurValue moves only while the typed text is valid and in range; otherwise it
                // keeps the last good value.
                if (!double.IsNaN(typed) && IsValid(typed))
                    this.CurValue = typed;
            }

            if (this.TextChanged != null)
                this.TextChanged(this, e);
        }

        private void EditableTextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus ends the state text: OnFormatChanged reformats, and the box shows the number.
            this.IsHideStateText = true;
            if (this.TextBoxFocused != null)
                this.TextBoxFocused(this, EventArgs.Empty);
        }

        private void EditableTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Leaving the box commits what was typed.
            CommitText();
            if (this.TextBoxLostFocused != null)
                this.TextBoxLostFocused(this, EventArgs.Empty);
        }

        private void EditableTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    CommitText();
                    break;
                case Key.Escape:
                    // Escape puts Value's text back and drops the typing.
                    UpdateText();
                    break;
                // Step starts from Value, not from uncommitted typing; Handled keeps the box from
                // handling the key itself.
                case Key.Up:
                    Step(true);
                    if (this.RepeatUp != null)
                        this.RepeatUp(this, e);
                    e.Handled = true;
                    break;
                case Key.Down:
                    Step(false);
                    if (this.RepeatDown != null)
                        this.RepeatDown(this, e);
                    e.Handled = true;
                    break;
            }
        }

        private void EditableTextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up && this.RepeatUp != null)
                this.RepeatUp(this, e);
            else if (e.Key == Key.Down && this.RepeatDown != null)
                this.RepeatDown(this, e);
        }

        private void EditableTextBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel steps only while the box has keyboard focus, so scrolling past a spin
            // under the pointer does not change it.
            if (!this.editableTextBox.IsKeyboardFocusWithin)
                return;

            // A positive Delta is a roll away from the user and steps up.
            bool up = e.Delta > 0;
            Step(up);
            RoutedEventHandler handler = up ? this.RepeatUp : this.RepeatDown;
            if (handler != null)
                handler(this, e);
            // Marked handled so a surrounding scroll viewer does not scroll as well.
            e.Handled = true;
        }

        private void ButtonUp_Click(object sender, RoutedEventArgs e)
        {
            // Commits typed text first so the step starts from it rather than from the older
            // Value.
            CommitText();
            Step(true);
            if (this.RepeatUp != null)
                this.RepeatUp(this, e);
            if (this.ButtonUpClicked != null)
                this.ButtonUpClicked(this, e);
        }

        private void ButtonDown_Click(object sender, RoutedEventArgs e)
        {
            CommitText();
            Step(false);
            if (this.RepeatDown != null)
                this.RepeatDown(this, e);
            if (this.ButtonDownClicked != null)
                this.ButtonDownClicked(this, e);
        }

        private void ButtonUp_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.RepeatUp != null)
                this.RepeatUp(this, e);
        }

        private void ButtonDown_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.RepeatDown != null)
                this.RepeatDown(this, e);
        }

        #endregion

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Created on the first request and cached for later ones.
            if (this.automationPeer == null)
                this.automationPeer = new SpinImplAutomationPeer(this);

            return this.automationPeer;
        }

        public void Dispose()
        {
            if (this.disposed)
                return;

            UnregisterTemplateEvents();
            // The spin owns the menu, so it disposes it here.
            if (this.contextMenu != null)
            {
                this.contextMenu.Dispose();
                this.contextMenu = null;
            }

            this.LabelImage = null;
            this.ErrorToolTip = null;
            // With the box gone, later calls to the box wrappers do nothing.
            this.editableTextBox = null;
            this.buttonUp = null;
            this.buttonDown = null;
            this.automationPeer = null;
            this.Engine = null;
            // Set last, so later calls return at the guard.
            this.disposed = true;
        }
    }
}
