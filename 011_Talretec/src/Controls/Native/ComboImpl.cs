/*
 * Implements a WPF combo box that decides when a user's choice counts as committed and then raises
 * Commanding. It does this through two flags: keyboard, mouse-wheel, item-click and focus handlers
 * set ApplyValue and IsDirty. OnSelectionChanged reads ApplyValue to decide whether the base
 * ComboBox may copy the selection into the text, using the non-public UpdatingText property
 * through reflection. It also decides whether ApplyValueChanged commits the change and records
 * OldSelectedIndex and OldText, which Escape later restores. Most editing members only work after
 * OnApplyTemplate has found the text box; before that they return empty or zero. A 100 ms timer,
 * started when the pointer enters the drop-down's scroll viewer, scrolls the list while the
 * pointer sits above or below it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using Talretec.Controls.Views;
using Talretec.Controls.Widgets;


namespace Talretec.Controls.Native
{
    /// <summary>
    /// The default style is keyed on this type. The template must supply PART_EditableTextBox as an
    /// EditImplBase, because OnApplyTemplate uses it without a null check. PART_ScrollViewer and
    /// PART_IconImage are looked up as well, but the code only uses them when they are present.
    /// </summary>
    [TemplatePart(Name = "PART_EditableTextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
	public class ComboImpl
        : ComboBox
        , IDisposable
        , IEventLocker
        , IMeasureSupportable
        , IAutomationPeerImpl
    {
        /// <summary>
        /// Assigned in OnApplyTemplate and stays null until then. Every editing member checks it,
        /// or depends on IsEditable and the template already being applied.
        /// </summary>
        protected EditImplBase editableTextBox;
        /// <summary>
        /// Holds a menu passed to SetEditContextMenu before the template exists. OnApplyTemplate
        /// hands it to the text box and clears this field.
        /// </summary>
        internal Talretec.Controls.Views.ContextMenu contextMenu;

        /// <summary>
        /// Created once by OnCreateAutomationPeer and returned on every later call. It is disposed
        /// with the control.
        /// </summary>
        private WrapperComboBoxAutomationPeer automationPeer;
        private bool disposed;

        /// <summary>
        /// Every item container is a ComboBoxItemImpl. OnSelectionChanged and the Tab handling look
        /// containers up as that type and skip anything else.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ComboBoxItemImpl();
        }

        /// <summary>
        /// The same object as editableTextBox, so it is null until the template has been applied.
        /// </summary>
        public EditImplBase EditableTextBoxSite 
        {
            get { return editableTextBox; }
        }

        /// <summary>
        /// 콤보가 속한 프임워크 엔진
        /// </summary>
        public Talretec.Controls.Engine Engine
        {
            // When set, Escape, Return and item clicks move keyboard focus to
            // Engine.FrameSite.CurrentFrame's editing view. When it is null, those focus moves are
            // skipped.
            get;
            set;
        }

        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(String), typeof(ComboImpl), new PropertyMetadata(null));

        public String Caption
        {
            get { return (String)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public static readonly DependencyProperty ImageProperty =
			DependencyProperty.Register("Image", typeof(Image), typeof(ComboImpl), new PropertyMetadata(null));

		/// <summary>
		/// The setter does nothing when given the current image. Otherwise it disposes the previous
		/// image and increments RefCount on the new one, so setting null only disposes the old
		/// image.
		/// </summary>
		public Image Image
		{
			get { return (Image)GetValue(ImageProperty); }
			set
			{
				if (Image != value)
				{
					if (Image != null)
						Image.Dispose();
					SetValue(ImageProperty, value);
                    if (value != null)
                        value.RefCount++;
                }
			}
		}

        public static readonly DependencyProperty ContainerTypeProperty =
            DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(ComboImpl), 
            new PropertyMetadata(ContainerType.None));

        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        public static readonly DependencyProperty ComboItemStyleProperty =
            DependencyProperty.Register("ComboItemStyle", typeof(ComboItemStyle), typeof(ComboImpl),
            new PropertyMetadata(ComboItemStyle.IconText));

        public ComboItemStyle ComboItemStyle
        {
            get { return (ComboItemStyle)GetValue(ComboItemStyleProperty); }
            set { SetValue(ComboItemStyleProperty, value); }
        }
        
        /// <summary>
        /// Registered without metadata, so the default is 0. CheckTextMaxLength treats 0 or a
        /// negative value as no limit.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty =
			DependencyProperty.Register("MaxLength", typeof(int), typeof(ComboImpl));

		public int MaxLength
		{
			get { return (int)GetValue(MaxLengthProperty); }
			set { SetValue(MaxLengthProperty, value); }
		}

        /// <summary>
        /// TooltipVisualizeNoname용
        /// </summary>
        public static readonly DependencyProperty IsMenuStyleProperty =
            DependencyProperty.Register("IsMenuStyle", typeof(bool), typeof(ComboImpl), new PropertyMetadata(false));

        public bool IsMenuStyle
        {
            get { return (bool)GetValue(IsMenuStyleProperty); }
            set { SetValue(IsMenuStyleProperty, value); }
        }

        /// <summary>
        /// Editable가 아닌 Combo용. Commanding 시 생성된다. Dispose는 필요시점에(Delete, 다른 Data지정 시)
        /// </summary>
        public static readonly DependencyProperty NoneEditDataProperty =
            DependencyProperty.Register("NoneEditData", typeof(Data), typeof(ComboImpl), new PropertyMetadata(null));

        /// <summary>
        /// The combo owns this value. OnCommanding disposes it for non-editable combos,
        /// SetNoneEditableText disposes it before storing a replacement, and Dispose releases it.
        /// </summary>
        public Data NoneEditData
        {
            get { return (Data)GetValue(NoneEditDataProperty); }
            set { SetValue(NoneEditDataProperty, value); }
        }

        public static readonly DependencyProperty IsNumericProperty =
            DependencyProperty.Register("IsNumeric", typeof(bool), typeof(ComboImpl), new PropertyMetadata(false));

        public bool IsNumeric
        {
            get { return (bool)GetValue(IsNumericProperty); }
            set { SetValue(IsNumericProperty, value); }
        }

        public static readonly DependencyProperty FixedPopupWidthProperty =
            DependencyProperty.Register("FixedPopupWidth", typeof(bool), typeof(ComboImpl), new PropertyMetadata(false));

        public bool FixedPopupWidth
        {
            get { return (bool)GetValue(FixedPopupWidthProperty); }
            set { SetValue(FixedPopupWidthProperty, value); }
        }

        public static readonly DependencyProperty EmptyTextProperty =
            DependencyProperty.Register("EmptyText", typeof(string), typeof(ComboImpl), new PropertyMetadata(null));

        public string EmptyText
        {
            get { return (string)GetValue(EmptyTextProperty); }
            set { SetValue(EmptyTextProperty, value); }
        }

        /// <summary>
        /// Reflection handle to ComboBox's non-public UpdatingText property. If the lookup returns
        /// null here, OnSelectionChanged tries again, and it stops early when the property still
        /// cannot be found.
        /// </summary>
        protected PropertyInfo updatingText;

        /// <summary>
        /// Set by text changes, Return, and item clicks. It is cleared by OnCommanding and by
        /// Escape, and OnCommanding raises nothing while it is false.
        /// </summary>
        public bool IsDirty { get; protected set; }

        /// <summary>
        /// Returns an empty string for a non-editable combo or before the template is applied.
        /// CheckTextMaxLength and ApplyEditableValue read the edit text through it.
        /// </summary>
        public string EditingText
        {
            get
            {
                if (!IsEditable || editableTextBox == null)
                    return string.Empty;
                return editableTextBox.Text;
            }
        }

        /// <summary>
        /// Becomes true when a TextBox inside the combo gets focus, and false on Shift+Tab out of
        /// the text box. IsEditing reports false whenever the combo is not editable.
        /// </summary>
        protected bool isEditing { get; set; }
        public bool IsEditing
        {
            get
            {
                if (!IsEditable ||editableTextBox == null)
                    return false;
                return isEditing;
            }
        }

        protected bool IsTextchanging { get; set; }

        /// <summary>
        /// Set when navigation keys are held while the drop-down is open. ComboImpl_DropDownClosed
        /// consumes it to re-derive SelectedIndex from the typed text.
        /// </summary>
        protected bool IsKeyboardChanging { get; set; }

        /// <summary>
        /// Index of the item under the pointer at the last right-click, or -1 when no item was hit.
        /// IsContextMenu and SetContextMenu act on this item.
        /// </summary>
        public int ExecuteIndex { get; set; }
        /// <summary>
        /// The getter returns empty and the setter does nothing when the combo is not editable or
        /// has no text box; the setter also ignores null.
        /// </summary>
        public string SelectedText
        {
            get
            {
                if (!IsEditable || editableTextBox == null)
                    return string.Empty;
                return editableTextBox.SelectedText;
            }
            set
            {
                if (!IsEditable || editableTextBox == null || value == null)
                    return;
                editableTextBox.SelectedText = value;
            }
        }

        public static readonly DependencyProperty ToolTipVisibilityProperty =
            DependencyProperty.Register("ToolTipVisibility", typeof(bool), typeof(ComboImpl), new PropertyMetadata(true));

        public bool ToolTipVisibility
        {
            get { return (bool)GetValue(ToolTipVisibilityProperty); }
            set { SetValue(ToolTipVisibilityProperty, value); }
        }

        /// <summary>
        /// The last committed index, or -1 when the committed value was free text. Escape restores
        /// this index, or OldText when the index is -1.
        /// </summary>
        public int OldSelectedIndex { get; set; }
        /// <summary>
        /// Like the other selection members, it reads 0 and ignores writes until an editable
        /// template text box exists.
        /// </summary>
        public int SelectionStart
        {
            get
            {
                if (!IsEditable || editableTextBox == null)
                    return 0;
                return editableTextBox.SelectionStart;
            }
            set
            {
                if (!IsEditable || editableTextBox == null)
                    return;
                editableTextBox.SelectionStart = value;
            }
        }
        public int SelectionLength
        {
            get
            {
                if (!IsEditable || editableTextBox == null)
                    return 0;
                return editableTextBox.SelectionLength;
            }
            set
            {
                if (!IsEditable || editableTextBox == null)
                    return;
                editableTextBox.SelectionLength = value;
            }
        }

        /// <summary>
        /// While true, the next selection change is committed through ApplyValueChanged. Callers
        /// set it just before changing the selection and clear it right after, and
        /// ApplyValueChanged and DropDownClosed also reset it.
        /// </summary>
        public bool ApplyValue { get; set; }

        /// <summary>
        /// The text restored by Escape when OldSelectedIndex is -1. It is refreshed on each commit.
        /// </summary>
        public string OldText { get; set; }

        /// <summary>
        /// When true, Tab does not apply a highlighted item and losing focus does not commit typed
        /// text.
        /// </summary>
        public bool IsSearchStyle { get; set; }

        /// <summary>
        /// Raised only through OnCommanding, and only while IsDirty is true.
        /// </summary>
        public event EventHandler Commanding;
        public event TextChangedEventHandler TextChanged;
        public event SelectionChangedEventHandler ItemSelectionChanged;
        public event RoutedEventHandler HighlightedItemChanged;
        public event RoutedEventHandler EditGotFocused;
        public event RoutedEventHandler EditLostFocused;
        public event EventHandler ExecuteContextMenu;
        public event EventHandler<EditExtEventArgs> HotKeyRun;

		/// <summary>
		/// The class handlers are registered on the ComboBoxItem type, so they fire for every
		/// ComboBoxItem in the process. Each handler looks up the owning ItemsControl and returns
		/// unless it is a ComboImpl.
		/// </summary>
		static ComboImpl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ComboImpl), new FrameworkPropertyMetadata(typeof(ComboImpl)));
			EventManager.RegisterClassHandler(typeof(ComboBoxItem), ComboBoxItem.KeyDownEvent,
                new KeyEventHandler(ComboBoxItem_ItemKeyDown));
            EventManager.RegisterClassHandler(typeof(ComboBoxItem), ComboBoxItem.MouseEnterEvent,
                new RoutedEventHandler(impl_ItemMouseEnter));
            EventManager.RegisterClassHandler(typeof(ComboBoxItem), ComboBoxItem.MouseLeftButtonUpEvent,
                new MouseButtonEventHandler(impl_ItemMouseLeftButtonUp));
        }

        public ComboImpl()
        {
            Init();
        }

        /// <summary>
        /// StaysOpenOnEdit keeps the list open while typing. Built-in text search is off, because
        /// impl_TextChanged does its own exact caption match. The three routed handlers catch
        /// TextChanged, GotFocus and LostFocus bubbling up from any TextBox in the template.
        /// </summary>
        public void Init()
        {
            StaysOpenOnEdit = true;
            IsTextSearchEnabled = false;
            isEditing = false;
            IsDirty = false;
            OldSelectedIndex = -1;
            OldText = "";
            IsTextchanging = false;
            IsSearchStyle = false;
            ApplyValue = false;
            AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(impl_TextChanged));
            AddHandler(TextBox.GotFocusEvent, new RoutedEventHandler(impl_TextGotFocus));
            AddHandler(TextBox.LostFocusEvent, new RoutedEventHandler(impl_TextLostFocus));

            updatingText = typeof(ComboBox).GetProperty("UpdatingText", BindingFlags.Instance | BindingFlags.NonPublic);
        }

		public void Dispose()
        {
            Dispose(true);
        }

		/// <summary>
		/// A second call returns at once because of the disposed flag. Bindings are cleared even
		/// when disposing is false.
		/// </summary>
		protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Runs first so the handlers can still be detached from scrollViewer, timer and
                // editableTextBox before those fields are nulled below.
                UnregisterEvent();

                if (editableTextBox != null)
                {
                    editableTextBox.Dispose();
                    editableTextBox = null;
                }

                if (contextMenu != null)
                {
                    contextMenu = null;
                }

                Engine = null;
                Caption = null;

                if (scrollViewer != null)
                {
                    scrollViewer.Dispose();
                    scrollViewer = null;
                }
                if (partIconImage != null)
                {
                    partIconImage.Dispose();
                    partIconImage = null;
                }
                if (partEditableTextBox != null)
                {
                    partEditableTextBox.Dispose();
                    partEditableTextBox = null;
                }

                // Goes through the Image setter, which disposes the current image.
                Image = null;

                if (NoneEditData != null)
                {
                    NoneEditData.Dispose();
                    NoneEditData = null;
                }

                OldText = null;

                updatingText = null;

                if (EditGotFocused != null)
                {
                    EditGotFocused = null;
                }
                if (EditLostFocused != null)
                {
                    EditLostFocused = null;
                }

                if (timer != null)
                {
                    if (timer.IsEnabled)
                        timer.Stop();
                    timer = null;
                }
                if (OldText != null)
                {
                    OldText = null;
                }
                if (automationPeer != null)
                {
                    automationPeer.Dispose();
                    automationPeer = null;
                }
                EmptyText = null;
			}
            
            BindingOperations.ClearAllBindings(this);

			disposed = true;
        }

        /// <summary>
        /// RemoveHandler works with fresh delegate instances because delegates compare equal when
        /// their target and method match.
        /// </summary>
        private void UnregisterEvent()
        {
            DropDownClosed -= ComboImpl_DropDownClosed;
            if (scrollViewer != null)
            {
                scrollViewer.MouseEnter -= scrollViewer_MouseEnter;
            }
            if (timer != null)
            {
                timer.Tick -= timer_Tick;
            }
            Unloaded -= ComboImpl_Unloaded;

            if (editableTextBox != null)
            {
                editableTextBox.GotFocus -= editableTextBox_GotFocus;
                editableTextBox.LostFocus -= editableTextBox_LostFocus;
                editableTextBox.HotKeyRun -= editableTextBox_HotKeyRun;
                editableTextBox.KeyDown -= editableTextBox_KeyDown;
                editableTextBox.MouseLeftButtonUp -= editableTextBox_MouseLeftButtonUp;
            }
            PreviewMouseWheel -= ComboImpl_PreviewMouseWheel;

            ExtensionMethods.Dispose(Commanding);
            ExtensionMethods.Dispose(TextChanged);
            ExtensionMethods.Dispose(HighlightedItemChanged);
            ExtensionMethods.Dispose(EditGotFocused);
            ExtensionMethods.Dispose(EditLostFocused);
            ExtensionMethods.Dispose(ExecuteContextMenu);
            ExtensionMethods.Dispose(HotKeyRun);

            RemoveHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(impl_TextChanged));
            RemoveHandler(TextBox.GotFocusEvent, new RoutedEventHandler(impl_TextGotFocus));
            RemoveHandler(TextBox.LostFocusEvent, new RoutedEventHandler(impl_TextLostFocus));
        }

        public bool IsEventLock { get; set; }

        /// <summary>
        /// Builds the peer lazily on first request and then reuses the cached instance.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new ComboImplAutomationPeer(this);
            }
            return automationPeer;
        }

        public string Mnemonic { get; set; }

        /// <summary>
        /// Read by MeasureOverride to choose how an infinite width constraint is replaced.
        /// </summary>
        MeasureMode measureMode;
        public MeasureMode MeasureMode
        {
            get { return measureMode; }
            set { measureMode = value; }
        }

        #region IMeasureSupportable 멤버

        public bool IsSupportDefaultWidth
        {
            get { return true; }
        } // do not use

        public bool IsResizeable
        {
            get { return false; }
        } // do not use

        #endregion

        /// <summary>
        /// Fields filled by OnApplyTemplate. The timer exists only when the template contains
        /// PART_ScrollViewer.
        /// </summary>
        ScrollImpl scrollViewer;
        ImageImpl partIconImage;
        EditImplBase partEditableTextBox;
        System.Windows.Threading.DispatcherTimer timer;
        /// <summary>
        /// All template parts are resolved here, so editing members have no effect, or return
        /// defaults, until this has run.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            partEditableTextBox = GetTemplateChild("PART_EditableTextBox") as EditImplBase;
            partIconImage = GetTemplateChild("PART_IconImage") as ImageImpl;

            DropDownClosed += ComboImpl_DropDownClosed;

            scrollViewer = this.GetTemplateChild("PART_ScrollViewer") as ScrollImpl;
            if (scrollViewer != null)
            {
                // Ticks every 100 ms at Render priority once started. It is stopped when the
                // drop-down closes, when the control unloads, and when the text box gets focus.
                timer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Render);
                timer.Tick += timer_Tick;
                timer.Interval = TimeSpan.FromMilliseconds(100);
                scrollViewer.MouseEnter += scrollViewer_MouseEnter;
                Unloaded += ComboImpl_Unloaded;
            }

            // Must be assigned before the SelectAll call below, because SelectAll acts on this
            // field.
            editableTextBox = this.GetTemplateChild("PART_EditableTextBox") as EditImplBase;
            if (IsFocused && ContainerType == ContainerType.Dialog)
            {
                SelectAll();
			}
			editableTextBox.AllowDragDrop = false;
            editableTextBox.GotFocus += editableTextBox_GotFocus;
            editableTextBox.LostFocus += editableTextBox_LostFocus;
            editableTextBox.HotKeyRun += editableTextBox_HotKeyRun;
            // Hands over a menu that was stored while no text box existed, then drops the local
            // reference so only the text box holds it.
            if (contextMenu != null)
            {
                editableTextBox.SetContextMenu(contextMenu);
                contextMenu = null;
            }
            editableTextBox.KeyDown += editableTextBox_KeyDown;
            editableTextBox.MouseLeftButtonUp += editableTextBox_MouseLeftButtonUp;

            PreviewMouseWheel += ComboImpl_PreviewMouseWheel;
        }

        /// <summary>
        /// Only affects the DialogMin and DialogDefault modes with Stretch alignment when
        /// Util.IsParentWidthFit is false. DialogMin replaces an infinite width with MinWidth, so
        /// Infinity with MinWidth 80 measures at 80. DialogDefault first prefers an explicit Width,
        /// so Width 120 measures at 120 whatever the constraint is.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if (MeasureMode == MeasureMode.DialogMin)
            {
                if (HorizontalAlignment == HorizontalAlignment.Stretch)
                {
                    if (Util.IsParentWidthFit(this) == true)
                    {
                        return base.MeasureOverride(constraint);
                    }

                    return base.MeasureOverride(new Size(double.IsInfinity(constraint.Width) == true ? MinWidth : constraint.Width, constraint.Height));
                }
            }
            else if (MeasureMode == MeasureMode.DialogDefault)
            {
                if (HorizontalAlignment == HorizontalAlignment.Stretch)
                {
                    if (Util.IsParentWidthFit(this) == true)
                    {
                        return base.MeasureOverride(constraint);
                    }

                    return base.MeasureOverride(new Size(double.IsNaN(Width) == false ? Width : double.IsInfinity(constraint.Width) == true ? MinWidth : constraint.Width, constraint.Height));
                }
            }

            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// ApplyValue is cleared first, so the SelectedIndex set below is not committed. After
        /// keyboard navigation in the open list, the index is recomputed from the typed text
        /// through DataSource.GetIndex.
        /// </summary>
        protected virtual void ComboImpl_DropDownClosed(object sender, EventArgs e)
        {
            ApplyValue = false;
            StopTimer();

            if (IsEditable)
            {
                if (IsKeyboardChanging)
                {
                    IsKeyboardChanging = false;

                    if (this.ItemsSource is DataSource)
                        SelectedIndex = ((DataSource)ItemsSource).GetIndex(editableTextBox.Text);
                }

                if (editableTextBox.IsFocused)
                {
                    editableTextBox.SelectAll();
                }
            }
        }

        /// <summary>
        /// Starts the auto-scroll timer only if it is not already running. It keeps ticking until
        /// one of the StopTimer paths runs.
        /// </summary>
        private void scrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {
            if (timer != null && !timer.IsEnabled)
            {
                timer.Start();
            }
        }

        private void ComboImpl_Unloaded(object sender, RoutedEventArgs e)
        {
            StopTimer();
        }

        public void StopTimer()
        {
            if (timer != null && timer.IsEnabled)
            {
                timer.Stop();
            }
        }

        /// <summary>
        /// Shift+Tab from the text box moves focus to the previous element directly and marks the
        /// key handled. This only happens for an editable combo that is a tab stop.
        /// </summary>
        private void editableTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab && Keyboard.Modifiers == ModifierKeys.Shift)
            {
                if (IsEditable == true && IsTabStop == true)
                {
                    isEditing = false;
                    TraversalRequest req = new TraversalRequest(FocusNavigationDirection.Previous);
                    MoveFocus(req);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Marks the click handled so it does not bubble on to the combo and its ancestors.
        /// </summary>
        private void editableTextBox_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Scrolling the wheel over a closed combo lets the base class change the selection, and
        /// setting ApplyValue makes that change commit.
        /// </summary>
        protected virtual void ComboImpl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (IsDropDownOpen == false)
            {
                ApplyValue = true;
            }
        }

        /// <summary>
        /// With no ItemsSource the base handler is skipped entirely, so none of the steps below
        /// run.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (ItemsSource == null)
            {
                return;
            }

            if (updatingText == null)
            {
                updatingText = typeof(ComboBox).GetProperty("UpdatingText", BindingFlags.Instance | BindingFlags.NonPublic);
                if (updatingText == null) // 여전히 updatingText가 null이면, 수정 종료.
                    return;
            }

            // For a change that is not being applied, UpdatingText is set to true before the base
            // handler runs. When the selection became empty, the non-public
            // SetIsHighlighted(false) is also called on every generated container to clear stale
            // highlights.
            if (!ApplyValue)
            {
                updatingText.SetValue(this, true, null);
                if (SelectedItem == null)
                {
                    for (int i = 0; i < Items.Count; i++)
                    {
                        ComboBoxItemImpl item = ItemContainerGenerator.ContainerFromIndex(i) as ComboBoxItemImpl;
                        if (item != null)
                        {
                            MethodInfo method = typeof(ComboBoxItem).GetMethod("SetIsHighlighted", BindingFlags.Instance | BindingFlags.NonPublic);
                            if (method != null)
                            {
                                object[] args = { false };
                                method.Invoke(item, args);
                            }
                        }
                    }
                }
            }
            else
            {
                // For an applied change, UpdatingText is set to false so the base class handles
                // the text normally.
                updatingText.SetValue(this, false, null);
            }
            base.OnSelectionChanged(e);
            // ItemSelectionChanged fires only for applied changes, and only after the base handler
            // has run.
            if (ApplyValue && ItemSelectionChanged != null)
            {
                ItemSelectionChanged.Invoke(this, e);
            }
            ApplyValueChanged(e);
        }

        /// <summary>
        /// Marks the combo dirty so OnCommanding raises Commanding, then records the committed
        /// index and text. Example: with OldText "B" and edit text "A", OldText becomes "A"; if the
        /// edit text already equals OldText, or there is no text box, the combo's Text is stored
        /// instead. ApplyValue is reset so later selection changes are not committed unless a
        /// caller sets it again.
        /// </summary>
        protected virtual void ApplyValueChanged(SelectionChangedEventArgs e)
        {
            if (ApplyValue)
            {
                IsDirty = true;
                OnCommanding(e);
                OldSelectedIndex = GetSelectedIndex();
                if (editableTextBox != null && !editableTextBox.Text.Equals(OldText))
                {
                    OldText = editableTextBox.Text;
                }
                else
                    OldText = Text;
                ApplyValue = false;
            }
        }

        /// <summary>
        /// A virtual hook that lets subclasses choose which index is remembered as
        /// OldSelectedIndex.
        /// </summary>
        protected virtual int GetSelectedIndex()
        {
            return SelectedIndex;
        }

        /// <summary>
        /// The order matters here: early branches can return before base.OnPreviewKeyDown runs, and
        /// the Return and Tab commit logic runs only after the base call.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (IsDropDownOpen)
            {
                // Checks the current keyboard state rather than e.Key, so holding any of these
                // navigation keys while the list is open counts.
                if (Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down) ||
                    Keyboard.IsKeyDown(Key.Prior) || Keyboard.IsKeyDown(Key.Next) ||
                    Keyboard.IsKeyDown(Key.Home) || Keyboard.IsKeyDown(Key.End))
                {
                    IsKeyboardChanging = true;
                }
            }

            // Inside a WidgetMenuItemImpl with the list closed, every key other than Return and
            // Tab goes to MoveNextFocus, and the rest of this method, including the base call, is
            // skipped.
            if (IsDropDownOpen == false && this.Parent is WidgetMenuItemImpl)
            {
				if (e.Key != System.Windows.Input.Key.Return && e.Key != System.Windows.Input.Key.Tab)
				{
					MoveNextFocus(e);
					return;
				}
            }

            // Up or Down on a closed combo only opens the list and consumes the key.
            if (e.Key == Key.Down || e.Key == Key.Up)
            {
                if (IsDropDownOpen == false)
                {
                    IsDropDownOpen = true;
                    e.Handled = true;

                    return;
                }
            }

            if (IsEditable)
            {
                // Home and End jump to the first or last item only while the list is open and some
                // text is selected. With zero items, End sets SelectedIndex to -1.
                if (e.Key == Key.Home && IsDropDownOpen == true && !string.IsNullOrEmpty(SelectedText))
                {
                    SelectedIndex = 0;
                    e.Handled = true;
                }
                else if (e.Key == Key.End && IsDropDownOpen == true && !string.IsNullOrEmpty(SelectedText))
                {
                    SelectedIndex = Items.Count - 1;
                    e.Handled = true;
                }
                else if (e.Key == Key.Escape)
                {
                    // Clearing IsDirty stops the later LostFocus from committing. The restored
                    // index is set while ApplyValue is false, so the restore is not committed
                    // either.
                    IsDirty = false;
                    if (OldSelectedIndex != -1)
                    {
                        this.SelectedIndex = OldSelectedIndex;
                    }
                    else
                        editableTextBox.Text = OldText;

                    if (IsDropDownOpen == false && ContainerType != ContainerType.Dialog && Engine != null)
                    {
                        Engine.FrameSite.CurrentFrame.FocusEditingView();
                        e.Handled = true;
                    }
                }
            }
            else // '입력' 이 되지 않은 상태의 콤보에서 탭키를 눌렀을 때,
            {
                // For a non-editable combo, Tab or Shift+Tab commits the first highlighted
                // container by wrapping the SelectedIndex change in ApplyValue. Search-style
                // combos skip this.
                if (e.Key == Key.Tab) //ComboBoxItem highlight 된 상태로 Tab key 를 누르면 접근하여 값 Apply.
                {
                    //Shift key 는 Modifiers 가 Shift 이고, 아닌 경우가 Default.
                    if (Keyboard.Modifiers == ModifierKeys.None ||
                        Keyboard.Modifiers == ModifierKeys.Shift)
                    {
                        if (!IsSearchStyle)
                        {
                            for (int i = 0; i < Items.Count; i++)
                            {
                                ComboBoxItemImpl item = ItemContainerGenerator.ContainerFromIndex(i) as ComboBoxItemImpl;
                                if (item != null && item.IsHighlighted)
                                {
                                    ApplyValue = true;
                                    SelectedIndex = i;
                                    ApplyValue = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            
            // Tab closes an open list only for the listed container types. In other containers the
            // list stays open.
            if (e.Key == System.Windows.Input.Key.Tab || e.Key == System.Windows.Input.Key.OemBackTab)
            {
                if (IsDropDownOpen == true)
                {
                    if (ContainerType == ContainerType.Dialog ||
                        ContainerType == ContainerType.Workspace ||
                        ContainerType == ContainerType.ToolBar ||
                        ContainerType == ContainerType.ToolBox ||
                        ContainerType == ContainerType.ToolBoxSmall ||
                        ContainerType == ContainerType.ToolBoxHorizSmall)
                    {
                        IsDropDownOpen = false;
                    }
                }
            }
            base.OnPreviewKeyDown(e);

            if (IsEditable)
            {
                // Return copies the selected item's text into the box and commits it. Afterwards,
                // focus moves to the frame's editing view when the list is closed and the combo is
                // outside a dialog or workspace with an Engine; otherwise an open list is closed.
                if (e.Key == Key.Return)
                {
                    IsDirty = true;
                    if (SelectedItem != null)
                    {
                        editableTextBox.Text = SelectedItem.ToString();
                    }
                    ApplyEditableValue(e);
                    if (IsDropDownOpen == false && ContainerType != ContainerType.Dialog && ContainerType!= ContainerType.Workspace && Engine != null)
                    {
                        Engine.FrameSite.CurrentFrame.FocusEditingView();
                        e.Handled = true;
                    }
                    else if(IsDropDownOpen == true)
                    {
                        IsDropDownOpen = false;
                        e.Handled = true;
                    }
                }

                else if (e.Key == System.Windows.Input.Key.Tab)
                {
                    //Shift key 는 Modifiers 가 Shift 이고, 아닌 경우가 Default.
                    if (Keyboard.Modifiers == ModifierKeys.None ||
                        Keyboard.Modifiers == ModifierKeys.Shift)
                    {
                        // Tab and Shift+Tab commit typed text; with other modifiers held, nothing
                        // is committed.
                        ApplyEditableValue(e);
                    }
                }
            }
        }

        /// <summary>
        /// Maps Up/Left to Up, Down/Right to Down, Home to First and End to Last. Any other key is
        /// left unhandled, so the initial direction is never used.
        /// </summary>
        private void MoveNextFocus(KeyEventArgs e)
        {
            FocusNavigationDirection direction = FocusNavigationDirection.Previous;
            bool isValidKey = false;
            if (e.Key == Key.Up || e.Key == Key.Left)
            {
                direction = FocusNavigationDirection.Up;
                isValidKey = true;
            }
            else if (e.Key == Key.Down || e.Key == Key.Right)
            {
                direction = FocusNavigationDirection.Down;
                isValidKey = true;
            }
            else if (e.Key == Key.Home)
            {
                direction = FocusNavigationDirection.First;
                isValidKey = true;
            }
            else if (e.Key == Key.End)
            {
                direction = FocusNavigationDirection.Last;
                isValidKey = true;
            }

            if (isValidKey == true)
            {
                TraversalRequest req = new TraversalRequest(direction);
                MoveFocus(req);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Pushes the edited text into the base Text property. With no matching item (index -1),
        /// the text is committed as free text. Otherwise a selection change is forced: for example
        /// index 2 goes to -1 with ApplyValue false (not committed), then back to 2 with ApplyValue
        /// true, which commits through ApplyValueChanged and refreshes OldText from the edit text.
        /// </summary>
        protected virtual void ApplyEditableValue(KeyEventArgs e)
        {
            base.Text = EditingText;
            if (SelectedIndex == -1)
            {
                OnCommanding(e);
                OldSelectedIndex = -1;
                OldText = editableTextBox.Text;
            }
            else
            {
                OldSelectedIndex = SelectedIndex;
                OldText = null;
                SelectedIndex = -1;
                ApplyValue = true;
                SelectedIndex = OldSelectedIndex;
                ApplyValue = false;
            }
        }

        /// <summary>
        /// F4 returns before the base handler, so the base ComboBox's F4 handling does not run. Alt
        /// closes an open list here for non-dialog containers; in dialogs OnKeyUp closes it
        /// instead.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.F4)
            {
                return;
            }
            if (e.Key == Key.Escape)
            {
                if (IsDropDownOpen == false && ContainerType != ContainerType.Dialog && Engine != null)
                {
                    Engine.FrameSite.CurrentFrame.FocusEditingView();
                    e.Handled = true;
                }
            }
            else if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                if (IsDropDownOpen == true && ContainerType != ContainerType.Dialog)
                {
                    IsDropDownOpen = false;
                    e.Handled = true;

                    return;
                }
            }
            if (IsEditable == false)
            {
                if (e.Key == Key.Return)
                {
                    // Return on a non-editable combo sets ApplyValue so that a selection change
                    // made by the base handler commits. Handled is cleared when the key came from
                    // an EditImplBase or the list is closed, and set otherwise, before the base
                    // call.
                    ApplyValue = true;
                    if (e.OriginalSource is EditImplBase || IsDropDownOpen == false)
                    {
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
                base.OnKeyDown(e);
                if (e.Key == Key.Return)
                {
                    if (IsDropDownOpen == false && ContainerType != ContainerType.Dialog && Engine != null)
                    {
                        Engine.FrameSite.CurrentFrame.FocusEditingView();
                        e.Handled = true;
                    }
                    else if (IsDropDownOpen == true)
                    {
                        IsDropDownOpen = false;
                        e.Handled = true;
                    }
                }
                // Reset after the base call, so later selection changes from other sources are not
                // committed.
                ApplyValue = false;
                return;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Releasing Alt closes an open list only inside dialogs, which complements the non-dialog
        /// case handled in OnKeyDown.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                if (IsDropDownOpen == true && ContainerType == ContainerType.Dialog)
                {
                    IsDropDownOpen = false;
                }
            }
            base.OnPreviewKeyUp(e);
        }

        /// <summary>
        /// Over-long text is trimmed by CheckTextMaxLength and the rest of this handler is skipped.
        /// The trim itself raises another TextChanged, which then passes the length check.
        /// </summary>
        protected virtual void impl_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!CheckTextMaxLength(e))
                return;
            if (IsEditable && this.ItemsSource != null && editableTextBox != null && !IsEventLock)
            {
                // 같은 제목을 가진 Item이 여러 개 존재할 경우 첫 번째 Item으로만 selection 되도록 'break'.
                bool bFind = false;
                // Each ItemsSource entry is cast to Data, so the source must hold Data items. The
                // first item whose Caption exactly equals the text is selected; with no match the
                // selection is cleared.
                foreach (Data temp in this.ItemsSource)
                {
                    if (temp.Caption == editableTextBox.Text)
                    {
                        SelectedItem = temp;
                        bFind = true;
                        break;
                    }
                }
                if (bFind == false)
                    this.SelectedItem = null;
            }
            if (!IsEventLock && IsMeasureValid == true) //IsMeasureValid : Customed date is not invoked twice
            {
                IsDirty = true;
                if (TextChanged != null)
                {
                    TextChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Returns false whenever the edit text is longer than a positive MaxLength, but only trims
        /// it when the combo's own Text is non-empty. Restoring the caret is queued on the
        /// dispatcher so it happens after the text replacement has been processed.
        /// </summary>
        protected bool CheckTextMaxLength(TextChangedEventArgs e)
		{
			if (0 < MaxLength && MaxLength < EditingText.Length)
			{
				if (0 < Text.Length)
				{
					string editingText = EditingText;
					int excessLength = editingText.Length - MaxLength;
					int tempCaretIndex = Math.Max(0, EditableTextBoxSite.CaretIndex - excessLength);
					// The extra characters are removed just before the caret, so typing into a full box
					// drops the new input. Example: MaxLength 5, text of 7 with caret at 3 removes
					// characters 1 and 2.
					EditableTextBoxSite.Text = editingText.Remove(tempCaretIndex, excessLength);

					Application.Current.Dispatcher.BeginInvoke(new Action(() =>
					{
						EditableTextBoxSite.CaretIndex = tempCaretIndex;
						e.Handled = true;
					}), System.Windows.Threading.DispatcherPriority.Send, null); // Software Input Class 동작 시 순서(TSF)에 동작하는 이슈로 인하여
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Any TextBox in the combo getting focus marks editing as started. In a dialog, a mouse
		/// click on the text box places the caret at the nearest character boundary under the
		/// pointer and captures the mouse.
		/// </summary>
		protected virtual void impl_TextGotFocus(object sender, RoutedEventArgs e)
        {
            if (IsEditable && editableTextBox != null)
            {
                isEditing = true;
            }

            if (e.OriginalSource is EditImplBase &&
                InputManager.Current.MostRecentInputDevice is MouseDevice &&
                ContainerType == ContainerType.Dialog &&
                editableTextBox != null && editableTextBox.IsMouseOver)
            {
                // NOTE: 선택해 놓은 글자 수만큼 Select해서 호버링 Text가 드래그 동작 오류의 여하를 차단
                int index = GetRoundedCharIndexPosition(editableTextBox, Mouse.GetPosition(editableTextBox));
                if (index >= 0)
                {
                    Select(index, 0); // Combo 클릭 시 기존 텍스트 선택된 모습으로 보이게 수정
                    editableTextBox.CaptureMouse();
                }
            }
        }

        /// <summary>
        /// Picks the character boundary nearest the point by comparing it with the midpoint between
        /// the character's leading and trailing edges. Example: a character spanning X 30 to 38 has
        /// width 8; a click at X 35 gives 35+4=39 &gt; 38, so the index advances, while X 32 gives
        /// 36 and keeps the index. Returns -1 only for a null edit.
        /// </summary>
        protected int GetRoundedCharIndexPosition(EditImplBase edit, Point point)
        {
            if (edit == null)
            {
                return -1;
            }

            int charIndex = edit.GetCharacterIndexFromPoint(point, true);

            Rect frisetCharRect = edit.GetRectFromCharacterIndex(charIndex, false);
            Rect secondCharRect = edit.GetRectFromCharacterIndex(charIndex, true);

            double diffCharWidth = secondCharRect.X - frisetCharRect.X;

            if (point.X + (diffCharWidth / 2) > secondCharRect.X)
            {
                charIndex++;
            }

            return charIndex;
        }

        /// <summary>
        /// Leaving a TextBox commits typed text only for an editable, dirty, non-search combo.
        /// </summary>
        protected virtual void impl_TextLostFocus(object sender, RoutedEventArgs e)
        {
            if (IsEditable && IsDirty && IsSearchStyle == false)
            {
                OnCommanding(e);
            }
        }

        /// <summary>
        /// Raises HighlightedItemChanged with the hovered item's content as the sender, not the
        /// combo.
        /// </summary>
        static void impl_ItemMouseEnter(object sender, RoutedEventArgs e)
        {
            ComboBoxItem item = sender as ComboBoxItem;
            ComboImpl impl = ItemsControl.ItemsControlFromItemContainer(item) as ComboImpl;
            if (impl == null)
            {
                return;
            }
            if (impl.HighlightedItemChanged != null)
            {
                impl.HighlightedItemChanged(item.Content, e);
            }
        }

        /// <summary>
        /// If the clicked item is already selected, the selection is first cleared with ApplyValue
        /// false, so setting it again produces a real, committed change. The list then closes, and
        /// focus moves to the editing view except in dialogs, color pickers and submenus.
        /// </summary>
        static void impl_ItemMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ComboBoxItem item = sender as ComboBoxItem;
            ComboImpl impl = ItemsControl.ItemsControlFromItemContainer(item) as ComboImpl;
            if (impl == null)
            {
                return;
            }
            // For using SlectionChanged event, clean the SelectedItem
            if (impl.SelectedItem == item.Content)
            {
                impl.SelectedItem = null;
            }
            impl.IsDirty = true;
            impl.ApplyValue = true;
            impl.SelectedItem = item.Content;
            impl.ApplyValue = false;
            if (impl.IsDropDownOpen)
            {
                impl.IsDropDownOpen = false;
            }
            e.Handled = true;
            if (impl.ContainerType != ContainerType.Dialog && impl.ContainerType != ContainerType.ColorPicker &&
                impl.ContainerType != ContainerType.Submenu)
            {
                if (impl.Engine != null)
                {
                    impl.Engine.FrameSite.CurrentFrame.FocusEditingView();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Hit-tests each generated container to find the right-clicked item. ExecuteContextMenu is
        /// raised only when an item was hit. Handled is left false when that item, or else the text
        /// box, has a context menu, so the menu can open.
        /// </summary>
        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);
            e.Handled = true;

            ExecuteIndex = -1;
            for (int i = 0; i < Items.Count; i++)
            {
                ListBoxItem item = ItemContainerGenerator.ContainerFromIndex(i) as ListBoxItem;
                if (item != null && item.InputHitTest(e.GetPosition(item)) is UIElement)
                {
                    ExecuteIndex = i;
                    break;
                }
            }

            EventHandler handler = ExecuteContextMenu;
            if (handler != null && ExecuteIndex != -1)
            {
                handler(this, e);
                if (IsContextMenu())
                {
                    e.Handled = false;
                }
            }
            else if (editableTextBox.ContextMenu != null)
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Covers Return on the item that is already selected: no selection change occurs there, so
        /// the text is copied and Commanding is raised directly. This applies only to enabled items
        /// in non-editable combos.
        /// </summary>
        private static void ComboBoxItem_ItemKeyDown(object sender, KeyEventArgs e)
        {
            ComboBoxItem item = sender as ComboBoxItem;
            ComboImpl impl = ItemsControl.ItemsControlFromItemContainer(item) as ComboImpl;
            if (impl == null)
            {
                return;
            }
            if (e.Key == Key.Return && item != null && item.IsEnabled == true && !impl.IsEditable && item.Content == impl.SelectedItem)
            {
                impl.Text = impl.SelectedItem.ToString();
                impl.IsDirty = true;
                impl.OnCommanding(e);
            }
        }

		/// <summary>
		/// IsDirty is cleared before the handlers run, so a handler that calls back in sees it
		/// false and raises nothing again. For non-editable combos, any stored NoneEditData is
		/// disposed first.
		/// </summary>
		protected void OnCommanding(EventArgs e)
		{
			if (!IsDirty)
				return;

			if (!IsEditable && NoneEditData != null)
			{
				NoneEditData.Dispose();
				NoneEditData = null;
			}
			IsDirty = false;
			EventHandler handler = Commanding;
			if (handler != null)
			{
				handler(this, e);
			}
		}

        /// <summary>
        /// Both focus forwarders raise their events with the combo as sender. Gaining focus also
        /// stops the auto-scroll timer.
        /// </summary>
        private void editableTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            RoutedEventHandler handler = EditGotFocused;
            if (handler != null)
            {
                handler(this, e);
            }
            StopTimer();
        }

        private void editableTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            RoutedEventHandler handler = EditLostFocused;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void editableTextBox_HotKeyRun(object sender, EditExtEventArgs e)
        {
            EventHandler<EditExtEventArgs> handler = HotKeyRun;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Focuses the text box first if needed, then selects the range. Does nothing when the
        /// combo is not editable or before the template is applied.
        /// </summary>
        public void Select(int start, int length)
        {
            if (IsEditable && editableTextBox != null)
            {
                if (!editableTextBox.IsFocused)
                {
                    editableTextBox.Focus();
                }

                editableTextBox.Select(start, length);
            }
        }

        /// <summary>
        /// Skipped when the combo is read-only. The caret is placed before the last character, then
        /// everything is selected.
        /// </summary>
        public void SelectAll()
        {
            if (IsEditable && editableTextBox != null && !IsReadOnly)
            {
                if (!editableTextBox.IsFocused)
                {
                    editableTextBox.Focus();
                }
                if (0 < editableTextBox.Text.Length)
                    editableTextBox.CaretIndex = editableTextBox.Text.Length - 1;
                editableTextBox.SelectAll();
            }
        }

        /// <summary>
        /// Does nothing for editable combos or empty lists, and every item must be Data. If a
        /// caption matches, that item is selected and the passed data is disposed. Otherwise the
        /// selection is cleared and the data is kept as NoneEditData, so the combo takes ownership
        /// of it in both cases.
        /// </summary>
        public void SetNoneEditableText(Data data)
        {
            if (IsEditable)
            {
                return;
            }
            if (Items.Count < 1)
                return;

            if (NoneEditData != null)
            {
                NoneEditData.Dispose();
            }
			if (0 < Items.Count)
			{
				for (int i = 0; i < Items.Count; i++)
				{
					if ((Items[i] as Data).Caption == data.Caption)
					{
						// IsEventLock is held around the selection change so that
						// impl_TextChanged, if it runs meanwhile, neither matches captions nor
						// raises TextChanged.
						IsEventLock = true;
						SelectedItem = Items[i];
						IsEventLock = false;
						data.Dispose();
						data = null;
						return;
					}
				}
				IsEventLock = true;
				SelectedIndex = -1;
				IsEventLock = false;
				NoneEditData = data;
			}
        }

        /// <summary>
        /// Returns the first visual child of the container's ContentPresenter, which is the root of
        /// the item's template. Returns null for an out-of-range index or a container that has not
        /// been generated.
        /// </summary>
        private FrameworkElement GetComboItemChild(int index)
        {
            if (index < 0 || index >= Items.Count)
            {
                return null;
            }
            ComboBoxItem cbi = ItemContainerGenerator.ContainerFromIndex(index) as ComboBoxItem;
            if (cbi != null)
            {
                return VisualTreeHelper.GetChild(Util.FindChild<ContentPresenter>(cbi), 0) as FrameworkElement;
            }
            return null;
        }

        private bool IsContextMenu()
        {
            FrameworkElement element = GetComboItemChild(ExecuteIndex);
            if (element != null && element.ContextMenu != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Attaches the menu to the item found by the last right-click. Passing null also resets
        /// ExecuteIndex to -1.
        /// </summary>
        public void SetContextMenu(ContextMenuImpl contextMenuImpl)
        {
            FrameworkElement element = GetComboItemChild(ExecuteIndex);
            if (element != null)
            {
                element.ContextMenu = contextMenuImpl;
            }
            if (contextMenuImpl == null)
            {
                ExecuteIndex = -1;
            }
        }
        
        /// <summary>
        /// Any menu still waiting for the template is disposed first. Before the template exists,
        /// the new menu is stored for OnApplyTemplate; after that, it goes straight to the text
        /// box.
        /// </summary>
        public void SetEditContextMenu(Talretec.Controls.Views.ContextMenu menu)
        {
            if (contextMenu != null)
            {
                contextMenu.Dispose();
                contextMenu = null;
            }
            if (editableTextBox == null)
            {
                contextMenu = menu;
                return;
            }
            editableTextBox.SetContextMenu(menu);
        }

        /// <summary>
        /// Mirrors SetEditContextMenu: it returns the stored menu before the template exists, and
        /// the text box's menu afterwards.
        /// </summary>
        public Talretec.Controls.Views.ContextMenu GetEditContextMenu()
        {
            if (editableTextBox == null)
            {
                return contextMenu;
            }
            return editableTextBox.GetContextMenu();
        }


        /// <summary>
        /// Returns null until OnApplyTemplate has found the text box.
        /// </summary>
        public FrameworkElement GetContextMenuTarget()
        { 
            return editableTextBox;
        }

        /// <summary>
        /// On each tick, a pointer above the viewer scrolls up and one below its height scrolls
        /// down. This only happens while the pointer's X lies between 0 and the content's extent
        /// width.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            Point point = Mouse.GetPosition(scrollViewer);
            if (point.Y < 0 && 0 < point.X && point.X < scrollViewer.ExtentWidth)
            {
                AutoScrollOutOfRange(false);
            }
            if (scrollViewer.ActualHeight < point.Y && 0 < point.X && point.X < scrollViewer.ExtentWidth)
            {
                AutoScrollOutOfRange(true);
            }
        }
        /// <summary>
        /// Down scrolls by one unit from the current offset. Up moves to the offset minus one,
        /// rounded by Convert.ToInt32 and clamped at 0: offset 5 becomes 4, and offset 0.4 gives
        /// -1, which is clamped to 0.
        /// </summary>
        private void AutoScrollOutOfRange(bool IsDown)
        {
            int insert = 0;
            if (IsDown)
            {
                insert = Convert.ToInt32(scrollViewer.VerticalOffset + scrollViewer.ViewportHeight);
                insert = Math.Min(Items.Count - 1, insert);
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + 1);
            }
            else
            {
                insert = Convert.ToInt32(scrollViewer.VerticalOffset - 1);
                insert = Math.Max(0, insert);
                scrollViewer.ScrollToVerticalOffset(insert);
            }
        }
        #region 20171012 현재 언어에 따른 입력언어 변경

        /// <summary>
        /// Acts on the template text box, so it needs OnApplyTemplate to have run. ko-KR asks for
        /// native IME conversion and en-US for alphanumeric; any other culture leaves conversion
        /// open. The IME is switched on in all three cases, and the input language is then set to
        /// the given culture.
        /// </summary>
        public void SetInputLanguage(CultureInfo cultureInfo)
        {
            if (cultureInfo.Name.Equals("ko-KR"))
            {
                System.Windows.Input.InputMethod.SetPreferredImeState(
                    editableTextBox, System.Windows.Input.InputMethodState.On);
                System.Windows.Input.InputMethod.SetPreferredImeConversionMode(
                    editableTextBox, System.Windows.Input.ImeConversionModeValues.Native);
            }
            else if (cultureInfo.Name.Equals("en-US"))
            {
                System.Windows.Input.InputMethod.SetPreferredImeState(
                    editableTextBox, System.Windows.Input.InputMethodState.On);
                System.Windows.Input.InputMethod.SetPreferredImeConversionMode(
                    editableTextBox, System.Windows.Input.ImeConversionModeValues.Alphanumeric);
            }
            else // 지원하지 않는 언어인 경우 default
            {
                System.Windows.Input.InputMethod.SetPreferredImeState(
                    editableTextBox, System.Windows.Input.InputMethodState.On);
                System.Windows.Input.InputMethod.SetPreferredImeConversionMode(
                    editableTextBox, System.Windows.Input.ImeConversionModeValues.DoNotCare);
            }
            System.Windows.Input.InputLanguageManager.SetInputLanguage(editableTextBox, cultureInfo);
        }
        #endregion
    }
}
