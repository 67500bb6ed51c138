/*
 * Wraps a lazily built SpinComboImpl as a Widget that edits a number with a unit, offers a
 * drop-down item list and has spin buttons. Almost every property forwards to the impl through
 * GetImpl, which creates it on first use, hooks its events to the handlers below and attaches an
 * error tooltip and a context menu. Setters that change state raise IsEventLock around the write,
 * so the handlers here skip actor runs and public events caused by code rather than by the user.
 * Spin clicks and text commits go through OnCommanding to the engine's ActorManager.
 * CheckErrorToolTip checks the edit text against Min and Max and shows or hides the error tooltip.
 */
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Util;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using ContextMenu = Talretec.Controls.Views.ContextMenu;

namespace Talretec.Controls.Widgets
{
    public sealed class SpinCombo : Widget, ITalretecNumberEditable, IValidateValue, IContextMenuable
    {
        /// <summary>
        /// Created on demand by GetImpl and released in Dispose. Code in this class that uses the
        /// field directly relies on an earlier GetImpl call having set it.
        /// </summary>
        private SpinComboImpl impl;

        /// <summary>
        /// Built lazily by InitContextMenu(true) the first time a context menu opens. It may also
        /// be replaced through ChangeMenuMode, which takes it by ref.
        /// </summary>
        private ContextMenu menu;

        /// <summary>
        /// Makes Dispose run its body only once.
        /// </summary>
        private bool disposed;

        public string Caption
        {
            get { return GetImpl().Caption; }
            set { GetImpl().Caption = value; }
        }

        public double Min
        {
            get { return GetImpl().Min; }
            set { GetImpl().Min = value; }
        }

        public double Max
        {
            get { return GetImpl().Max; }
            set { GetImpl().Max = value; }
        }

        public double Cur
        {
            get
            {
                // When a measure is in effect and the current value fails validation, the last
                // accepted value is returned instead, so callers don't read an out-of-range
                // number.
                if (GetImpl().IsMeasureValid && !GetImpl().IsValid(GetImpl().Value, true))
                {
                    // Double.Equals, unlike ==, is true when both operands are NaN, so this skips
                    // the fallback when OldValue is NaN.
                    if (!GetImpl().OldValue.Equals(Double.NaN))
                    {
                        return GetImpl().OldValue;
                    }
                }

                return GetImpl().Value;
            }

            set
            {
                IsEventLock = true;
                // While a spin button is held (repeatStarted), writes to Cur are dropped entirely,
                // including the CurValue update and the tooltip close.
                if (!repeatStarted)
                {
                    // If the value is already equal and the control shows "don't care", only the
                    // don't-care flag is cleared rather than writing the same value again.
                    if (GetImpl().Value == value && GetImpl().IsDontCare)
                    {
                        GetImpl().IsDontCare = false;
                    }
                    else
                    {
                        GetImpl().Value = value;
                    }

                    GetImpl().CurValue = value;

                    // A valid new value closes any error tooltip still showing from an earlier bad
                    // entry.
                    if (GetImpl().IsValid(value, true))
                        errorToolTip.IsOpen = false;
                }
                IsEventLock = false;
            }
        }

        public double Increase
        {
            get { return GetImpl().Increase; }
            set { GetImpl().Increase = value; }
        }

        public int Precision
        {
            get { return GetImpl().Precision; }
            set
            {
                IsEventLock = true;
                // fixedPrecision keeps the first precision given for each unit and never
                // overwrites it here. For example, setting 1 and then 2 while Unit is the same
                // leaves 1 stored for that unit, while Precision itself becomes 2.
                if (GetImpl().fixedPrecision.ContainsKey(Unit) == false)
                {
                    GetImpl().fixedPrecision.Add(Unit, value);
                }
                GetImpl().Precision = value;
                IsEventLock = false;
            }
        }

        public double BaseUnit
        {
            get { return GetImpl().BaseUnit; }
            set 
            { 
                IsEventLock = true;
                GetImpl().BaseUnit = value;
                IsEventLock = false;
            }
        }

        public UnitType Unit
        {
            get { return GetImpl().Unit; }
            set
            {
                IsEventLock = true;
                GetImpl().Unit = value;
                IsEventLock = false;
            }
        }

        public Image Image
        {
            get { return GetImpl().Image; }
            set
            {
                GetImpl().Image = value;
                // A fixed width is widened so the image and its skin margins fit beside the text.
                // For example, a 16-wide image with margins 2 and 3 adds 16+2+3+4 = 25. An auto
                // (NaN) width is left alone.
                if (!Double.IsNaN(Width) && value != null)
                {
                    Thickness space = (Thickness)Engine.SkinManager.Dic["_Combo.ComboItem.Image.Margin"];
                    Width += (Image.Width + space.Left + space.Right + 4);
                }
            }
        }

        public DataSource ItemsSource
        {
            get { return GetImpl().ItemsSource as DataSource; }
            set 
            {
                IsEventLock = true;
                // The old source is disposed before it is replaced, and the new one gets its
                // RefCount raised. Assigning null, as Dispose does, therefore disposes the current
                // source and attaches nothing.
                if (ItemsSource != value)
                {
                    if (ItemsSource != null)
                    {
                        ItemsSource.Dispose();
                    }
                    GetImpl().ItemsSource = value;
                    if (ItemsSource != null)
                    {
                        ItemsSource.RefCount += 1;
                    }
                }
                IsEventLock = false;
            }
        }

        public ComboItemStyle Style
        {
            get { return GetImpl().ComboItemStyle; }
            set { GetImpl().ComboItemStyle = value; }
        }

        public ContainerType ContainerType
        {
            get { return GetImpl().ContainerType; }
            set
            {
                GetImpl().ContainerType = value;
            }
        }

        /// <summary>
        /// Reports 0 when there is no source instead of failing.
        /// </summary>
        public int ItemsCount
        {
            get
            {
                if (ItemsSource != null)
                {
                    return ItemsSource.Count;
                }

                return 0;
            }
        }

        public bool AutoCrease
        {
            get { return GetImpl().AutoCrease; }
            set { GetImpl().AutoCrease = value; }
        }

        public int SelectedIndex
        {
            get { return GetImpl().SelectedIndex; }
            set 
            {
                IsEventLock = true;
                // ApplyValue is held true only for the index change, and OldSelectedIndex is then
                // synced so the impl sees this selection as already applied.
                GetImpl().ApplyValue = true;
                GetImpl().SelectedIndex = value;
                GetImpl().ApplyValue = false;
                GetImpl().OldSelectedIndex = value;
                IsEventLock = false;
            }
        }

        public bool IsDropDownOpen
        {
            get { return GetImpl().IsDropDownOpen; }
        }

        public bool HasUnitCh
        {
            get { return GetImpl().HasUnitCh; }
            set 
            { 
                GetImpl().HasUnitCh = value;
            }
        }

        public bool HasUnitTwip
        {
            get { return GetImpl().HasUnitTwip; }
            set
            {
                GetImpl().HasUnitTwip = value;
            }
        }

        public bool HasUnitPercent
        {
            get { return GetImpl().HasUnitPercent; }
            set
            {
                GetImpl().HasUnitPercent = value;
            }
        }

        public int Ratio
        {
            get { return GetImpl().Ratio; }
            set
            {
                GetImpl().Ratio = value;
            }
        }

        public double OldValue
        {
            get { return GetImpl().OldValue; }
        }

        public bool IsFixedUnit
        {
            get { return GetImpl().IsFixedUnit; }
            set { GetImpl().IsFixedUnit = value; }
        }

        public bool IsPopupUnitPoint
        {
            get { return GetImpl().IsPopupUnitPoint; }
            set { GetImpl().IsPopupUnitPoint = value; }
        }

        public double ListHeight
        {
            get { return GetImpl().MaxDropDownHeight; }
            set { GetImpl().MaxDropDownHeight = value; }
        }
        
        public bool IsReadOnly
        {
            get { return GetImpl().IsReadOnly; }
            set { GetImpl().IsReadOnly = value; }
        }

        public event EventHandler Commanding;
        public event EventHandler BindCommanding;
        public event RoutedEventHandler GotFocused;
        public event RoutedEventHandler LostFocused;
        public event TextChangedEventHandler TextChanged;
        public event RoutedEventHandler Loaded;

        /// <summary>
        /// Set by either repeat handler and cleared only on PreviewMouseLeftButtonUp. The Cur
        /// setter checks it to ignore writes during a repeat.
        /// </summary>
        private bool repeatStarted = false;

        /// <summary>
        /// Created once in GetImpl and shared with the impl through its ErrorToolTip property.
        /// CheckErrorToolTip fills its content.
        /// </summary>
        ToolTip errorToolTip = null; 
   
        /// <summary>
        /// Assigning ItemsSource goes through GetImpl, so the impl and its event wiring already
        /// exist when the constructor returns. Callers use Create, which then runs Init.
        /// </summary>
        private SpinCombo(Engine engine, DataSource source = null)
            : base(engine)
        {
            if (source == null)
            {
                ItemsSource = new DataSource(Engine);
            }
            else
            {
                ItemsSource = source;
            }
        }

        public static SpinCombo Create(Engine engine)
        {
            return Create(engine, null);
        }

        public static SpinCombo Create(Engine engine, DataSource source)
        {
            SpinCombo spinCombo = new SpinCombo(engine, source);
            // Init must follow construction because it reads skin values and sets the impl's
            // drop-down height.
            spinCombo.Init();
            return spinCombo;
        }

        protected override void Init()
        {
            base.Init();
            // The starting width comes from the skin dictionary. The drop-down height allows 18
            // menu-item rows, for example 20 * 18 = 360, and is NaN when the skin has no item
            // height.
            Width = (double)Engine.SkinManager.Dic["_SpinCombo.MinWidth"];
            if (Engine.SkinManager.Dic["Control.MenuItem.MinHeight"] != null)
            {
                GetImpl().MaxDropDownHeight = (double)Engine.SkinManager.Dic["Control.MenuItem.MinHeight"] * 18;
            }
            else
            {
                GetImpl().MaxDropDownHeight = Double.NaN;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            // Order matters here: ItemsSource and SelectedText are cleared through GetImpl while
            // impl is still set. Releasing impl first would make those calls build a fresh impl.
            if (disposing)
            {
                UnregisterEvent();
                BindTag = null;
                if (menu != null)
                {
                    menu.Dispose();
                    menu = null;
                }
                // Going through the property setter disposes the current data source.
                ItemsSource = null;
                errorToolTip = null;
                BindTag = null;
                SelectedText = null;

                if (impl != null)
                {
                    impl.Dispose();
                    this.impl = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Detaches exactly the handlers that GetImpl attached to the impl and the error tooltip,
        /// so neither keeps this widget reachable after disposal.
        /// </summary>
        void UnregisterEvent()
        {
            if (impl != null)
            {
                impl.Commanding -= impl_Commanding;
                impl.RepeatDown -= impl_RepeatDown;
                impl.RepeatUp -= impl_RepeatUp;
                impl.LostFocus -= impl_LostFocus;
                impl.GotFocus -= impl_GotFocus;
                impl.TextBoxFocused -= impl_TextBoxFocused;
                impl.TextBoxLostFocused -= impl_TextBoxLostFocused;
                impl.LostKeyboardFocus -= impl_LostKeyboardFocus;
                impl.OpeningPopup -= impl_OpeningPopup;
                impl.Loaded -= impl_Loaded;
                impl.SpinComboTextChanged -= impl_TextChanged;
                impl.ContextMenuOpening -= impl_ContextMenuOpening;
            }
            if (errorToolTip != null)
            {
                errorToolTip.PlacementTarget.IsEnabledChanged -= PlacementTarget_IsEnabledChanged;
                errorToolTip.Opened -= errorToolTip_Opened;
                errorToolTip.PreviewMouseDown -= errorToolTip_PreviewMouseDown;
            }
            Commanding.Dispose();  
            BindCommanding.Dispose();  
            GotFocused.Dispose();  
            LostFocused.Dispose();  
            TextChanged.Dispose();  
            Loaded.Dispose();  
        }


        public override void Focus()
        {
            GetImpl().FocusEdit();
        }

        /// <summary>
        /// Only this widget's own Id can match. A SpinCombo has no child views, so descendant is
        /// ignored, and a null or empty id yields null.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (string.IsNullOrEmpty(id)) return null;

            if (Id == id) return this;

            return null;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }


        /// <summary>
        /// A mnemonic key selects all the text and moves focus into the edit before the base
        /// handling runs.
        /// </summary>
        public override Controls.Manager.IMnemonicContainer DoMnemonic()
        {
            SelectAll();
            Focus();
            return base.DoMnemonic();
        }

        //ITalretecRangeable
        #region ITalretecRangeable
        public object BindTag { get; set; }

        /// <summary>
        /// Aliases Cur, so reads get the same fallback to OldValue when the current value is
        /// invalid.
        /// </summary>
        public double Value
        {
            get { return Cur; }
            set { Cur = value; }
        }

        public double CurValue
        {
            get { return GetImpl().CurValue; }
            set { GetImpl().CurValue = value; }
        }

        public bool IsDontCare
        {
            get { return GetImpl().IsDontCare; }
            set 
            {
                IsEventLock = true;
                GetImpl().IsDontCare = value; 
                IsEventLock = false;
            }
        }
        #endregion

        //ITalretecTextEditable
        #region ITalretecTextEditable
        public string Text
        {
            get { return GetImpl().Text; }
            set 
            { 
                IsEventLock = true;
                GetImpl().Text = value;
                IsEventLock = false;
            }
        }

        public bool IsNumeric
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Expressed as the inverse of the impl's IsReadOnly flag, so the two always agree.
        /// </summary>
        public bool IsEditable
        {
            get { return !GetImpl().IsReadOnly; }
            set { GetImpl().IsReadOnly = !value; }
        }

        public string SelectedText
        {
            get { return GetImpl().SelectedText; }
            set { GetImpl().SelectedText = value; }
        }

        public int SelectionStart
        {
            get { return -1; }
        }

        public int SelectionLength
        {
            get { return -1; }
        }

        public int MaxLength
        {
            get { return -1; }
        }

        public void Select(int start, int length)
        {
        }
        #endregion

        //ITalretecCommanding
        #region ITalretecCommanding

        public FrameworkElement GetNativeCommandTarget()
        {
            // Commands are routed to the element that hosts the impl's context menu.
            return GetImpl().GetContextMenuTarget();
        }

        public void SetSelectedText(string text)
        {
            GetImpl().SelectedText = text;
        }
        #endregion

        #region ITalretecSelectable
        public ITalretecDataSource GetItemsSource()
        {
            return ItemsSource;
        }

        public void SetItemsSource(ITalretecDataSource dataSource)
        {
            // A data source of any other type becomes null here, which disposes the current source
            // through the ItemsSource setter.
            ItemsSource = dataSource as DataSource;
        }
        #endregion
        private void impl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The menu is created on first opening. ChangeMenuMode then sets it up for normal mode
            // and may replace the reference.
            InitContextMenu(true);
            EditExt.Instance.ChangeMenuMode(this, ref menu, ContextMenuStyle.Normal);
        }

        private void impl_OpeningPopup(object sender, System.EventArgs e)
        {
            // Without an Updater there is nothing to refresh. Otherwise Update(-1) runs just
            // before the drop-down opens.
            if (Updater == null)
            {
                return;
            }

            Update(-1);
        }

        private void impl_GotFocus(object sender, RoutedEventArgs e)
        {
            if (!IsEventLock)
            {
                if (GotFocused != null)
                {
                    GotFocused(this, e);
                }
            }
        }

        private void impl_LostFocus(object sender, RoutedEventArgs e)
        {
            // The compatibility tooltip is closed even when events are locked. Only the public
            // LostFocused event depends on the lock.
            if (CompatItems != null)
            {
                Engine.CompatManager.CloseToolTip(this, CompatItems, false);
            }

            if (!IsEventLock)
            {
                if (LostFocused != null)
                {
                    LostFocused(this, e);
                }
            }

            
            // errorToolTip is set in GetImpl, and this handler is only attached there, so it is
            // non-null here.
            if (errorToolTip.IsOpen)
            {
                errorToolTip.IsOpen = false;
            }
        }

        private void impl_RepeatUp(object sender, RoutedEventArgs e)
        {
            repeatStarted = true;
            // A Click repeats during the press and is sent as a "Previous_" command, with Shift
            // choosing the shift variant. Releasing the left button ends the repeat and sends
            // Done_Click. Any other routed event only leaves repeatStarted set.
            if (e.RoutedEvent.Name == "Click")
            {
                if(Talretec.Util.KeyUtil.IsShiftPressed) 
                    OnCommanding(CommandType.Previous_ShiftRepeatUp);
                else
                    OnCommanding(CommandType.Previous_RepeatUp);
            }
            else if (e.RoutedEvent.Name == "PreviewMouseLeftButtonUp")
            {
                repeatStarted = false;
                OnCommanding(CommandType.Done_Click);
            }
        }

        private void impl_RepeatDown(object sender, RoutedEventArgs e)
        {
            repeatStarted = true;
            if (e.RoutedEvent.Name == "Click")
            {
                if(Talretec.Util.KeyUtil.IsShiftPressed) 
                    OnCommanding(CommandType.Previous_ShiftRepeatDown);
                else
                    OnCommanding(CommandType.Previous_RepeatDown);
            }
            else if (e.RoutedEvent.Name == "PreviewMouseLeftButtonUp")
            {
                repeatStarted = false;
                OnCommanding(CommandType.Done_Click);
            }
        }

        private void impl_Commanding(object sender, EventArgs e)
        {
            // Committed text edits are reported as Done_TextChange.
            OnCommanding(CommandType.Done_TextChange);
        }

        private void OnCommanding(CommandType commandType)
        {
            // Actors only run for events the user caused. Done_Click runs the actor with the
            // widget itself, and every other command runs it with RunEventArgs carrying the
            // command type.
            if (!IsEventLock)
            {
                Engine.ActorManager.SetRunningSourceType(this.ContainerType);
                if (commandType == CommandType.Done_Click)
                {
                    Engine.ActorManager.Run(this);
                }
                else
                {
                    Engine.ActorManager.Run(new RunEventArgs(Engine, this, commandType));
                }
                
            }
            
            // BindCommanding fires even while IsEventLock is set, unlike Commanding below. The
            // handler is copied to a local so the null check and the call see the same delegate.
            EventHandler bindCommanding = BindCommanding;
            if (bindCommanding != null)
            {
                bindCommanding(this, new CommandingEventArgs(commandType));
            }
            if (!IsEventLock)
            {
                EventHandler commanding = Commanding;
                if (commanding != null)
                {
                    commanding(this, new CommandingEventArgs(commandType));
                }
            }
        }

        private void impl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!IsEventLock)
            {
                // On load the impl first selects the item matching the current value.
                // Compatibility is then applied, and the tooltip is opened or closed according to
                // VisibleCompatToolTip.
                if (CompatItems != null)
                {
                    GetImpl().SelectCurItem();
                    Engine.CompatManager.SetCompatibility(this, CompatItems);
                    if (VisibleCompatToolTip)
                    {
                        Engine.CompatManager.OpenToolTip(this, CompatItems);
                    }
                    else
                    {
                        Engine.CompatManager.CloseToolTip(this, CompatItems, true);
                    }
                }
            }

            if (!IsEventLock)
            {
                if (Loaded != null)
                {
                    Loaded(this, e);
                }
            }
        }

        public void AddItem(Data item)
        {
            // ItemsSource reads through GetImpl, so impl is set once this check passes.
            if (ItemsSource == null)
            {
                return;
            }

            // The lock and ApplyValue bracket the list change, so selection changes it causes
            // don't raise events or run actors.
            IsEventLock = true;
            impl.ApplyValue = true;
            ItemsSource.Add(item);
            impl.ApplyValue = false;
            IsEventLock = false;
        }

        public void InsertItem(int index, Data item)
        {
            if (ItemsSource == null)
            {
                return;
            }

            IsEventLock = true;
            impl.ApplyValue = true;
            ItemsSource.Insert(index, item);
            impl.ApplyValue = false;
            IsEventLock = false;
        }

        public void ClearItems()
        {
            IsEventLock = true;
            // Only the lock is raised here, not ApplyValue as in the other list edits.
            if (GetImpl().ItemsSource != null)
            {
                (GetImpl().ItemsSource as DataSource).Clear();
            }
            IsEventLock = false;
        }

        public void RemoveItemAt(int index)
        {
            if (ItemsSource == null)
            {
                return;
            }
            impl.ApplyValue = true;
            IsEventLock = true;
            ItemsSource.RemoveAt(index);
            impl.ApplyValue = false;
            IsEventLock = false;
        }

        public ITalretecData GetItemAt(int index)
        {
            if (ItemsSource == null)
            {
                return null;
            }

            return ItemsSource.GetAt(index);
        }

        public int GetItemIndex(string text)
        {
            if (ItemsSource == null)
            {
                return -1;
            }

            return ItemsSource.GetIndex(text);
        }


        public string GetText()
        {
            return GetImpl().Text;
        }

        public void SelectAll()
        {
            GetImpl().SelectAll();
        }

        public void SetItemData(int index, object data)
        {
            // An index past the last item is ignored. The same check guards GetItemData, which
            // returns null in that case.
            if (ItemsSource == null || index > ItemsSource.Count - 1)
            {
                return;
            }

            ItemsSource.GetAt(index).Tag = data;
        }

        public object GetItemData(int index)
        {
            if (ItemsSource == null || index > ItemsSource.Count - 1)
            {
                return null;
            }

            return ItemsSource.GetAt(index).Tag;
        }

        public SpinComboImpl GetImpl()
        {
            // impl is assigned before any wiring, so the nested GetImpl call below returns this
            // same instance instead of building another.
            if (impl == null)
            {
                impl = new SpinComboImpl(Engine);
                impl.Commanding += new EventHandler(impl_Commanding);
                impl.RepeatDown += new RoutedEventHandler(impl_RepeatDown);
                impl.RepeatUp += new RoutedEventHandler(impl_RepeatUp);
                impl.LostFocus += new RoutedEventHandler(impl_LostFocus);
                impl.GotFocus += new RoutedEventHandler(impl_GotFocus);
                impl.TextBoxFocused += new EventHandler(impl_TextBoxFocused);
                impl.TextBoxLostFocused += new EventHandler(impl_TextBoxLostFocused);
                impl.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(impl_LostKeyboardFocus);
                impl.OpeningPopup += new EventHandler<EventArgs>(impl_OpeningPopup);
                impl.Loaded += new RoutedEventHandler(impl_Loaded);
                impl.SpinComboTextChanged += new TextChangedEventHandler(impl_TextChanged);
                // The combo always starts editable. IsReadOnly and IsEditable can change it later.
                impl.IsEditable = true;
                if (errorToolTip == null)
                {
                    errorToolTip = new ToolTip();
                    errorToolTip.IsHitTestVisible = true;
                    errorToolTip.PlacementTarget = impl;
                    // StaysOpen starts false and is switched to true once the tooltip has opened.
                    // The tooltip sits above the impl, and its show duration is 5,000,000 ms so it
                    // doesn't time out while an error stands.
                    if (errorToolTip.PlacementTarget != null)
                    {
                        errorToolTip.PlacementTarget.IsEnabledChanged += new DependencyPropertyChangedEventHandler(PlacementTarget_IsEnabledChanged);
                    }
                    errorToolTip.StaysOpen = false;
                    errorToolTip.Opened += new RoutedEventHandler(errorToolTip_Opened);
                    errorToolTip.PreviewMouseDown += new MouseButtonEventHandler(errorToolTip_PreviewMouseDown);
                    errorToolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
                    ToolTipService.SetShowDuration(errorToolTip, 5000000);

                    GetImpl().ErrorToolTip = errorToolTip;
                }
                impl.ContextMenuOpening += new ContextMenuEventHandler(impl_ContextMenuOpening);
                // Without isOpen, this only installs an empty ContextMenu on the impl's edit box.
                // The full menu is built when one first opens.
                InitContextMenu();
            }

            return impl;
        }

        void errorToolTip_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!IsEventLock)
            {
                // Clicking the error tooltip restores the text from the last stored value. This
                // happens when the text is empty, the formatted value is empty or the two differ
                // numerically. If parsing throws, for example on "abc", the catch restores the
                // text as well.
                string oldValue = UnitTypeConverter.ValueToString(Value, Unit, BaseUnit, Precision, Ratio);
                try
                {
                    if (string.IsNullOrEmpty(Text)
                        || string.IsNullOrEmpty(oldValue)
                        || Convert.ToDouble(oldValue) != Convert.ToDouble(Text))
                    {
                        Text = oldValue;
                    }
                }
                catch
                {
                    Text = oldValue;
                }
                errorToolTip.IsOpen = false;
            }

        }

        private void errorToolTip_Opened(object sender, RoutedEventArgs e)
        {
            // Once shown, the tooltip is kept open against outside clicks. The handlers here close
            // it explicitly on focus loss, disable, click or a valid value.
            if (!errorToolTip.StaysOpen) errorToolTip.StaysOpen = true;
        }

        private void impl_TextBoxFocused(object sender, EventArgs e)
        {
            // Focusing the text box re-checks the value but doesn't request focus again, which
            // would loop.
            CheckErrorToolTip(false);
        }

        private void impl_TextBoxLostFocused(object sender, EventArgs e)
        {
            if (errorToolTip.IsOpen)
                errorToolTip.IsOpen = false;

            if (CompatItems != null)
            {
                Engine.CompatManager.CloseToolTip(this, CompatItems, false);
            }
        }

        private void impl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (CompatItems != null)
            {
                Engine.CompatManager.CloseToolTip(this, CompatItems, false);
            }
        }

        private void PlacementTarget_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A disabled control can't be corrected, so its error tooltip is hidden.
            if (impl.IsEnabled == false && errorToolTip.IsOpen)
                errorToolTip.IsOpen = false;
        }

        private void impl_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Compatibility state is refreshed on every text change, locked or not.
            if (CompatItems != null)
            {
                Engine.CompatManager.SetCompatibility(this, CompatItems);
                if (VisibleCompatToolTip)
                {
                    Engine.CompatManager.OpenToolTip(this, CompatItems);
                }
                else
                {
                    Engine.CompatManager.CloseToolTip(this, CompatItems, true);
                }
            }
            if (!IsEventLock)
            {
                // While the control shows "don't care" with an empty edit box, the method returns
                // early. That skips both validation and the TextChanged event.
                if (IsDontCare && String.IsNullOrEmpty(GetImpl().EditText))
                {
                    return;
                }
                CheckErrorToolTip(false);
            }

            if (!IsEventLock)
            {
                if (TextChanged != null)
                {
                    TextChanged(this, e);
                }
            }
        }

        public bool CheckErrorToolTip()
        {
            return CheckErrorToolTip(true);
        }

        public bool CheckErrorToolTip(bool giveFocus)
        {
            // An empty "don't care" entry isn't an error, and the tooltip is left as it is.
            if (IsDontCare && String.IsNullOrEmpty(GetImpl().EditText))
            {
                return false;
            }

            // Hidden or disabled controls never show the tooltip and always report no error.
            if (Visibility != AttrType.Visibility.Show || !IsEnabled)
            {
                errorToolTip.IsOpen = false;
                return false;
            }

            double min = Min;
            double max = Max;
            // For units other than Time, the bounds go through the same formatting as displayed
            // values, so they compare in the unit and precision the user types in. If rounding
            // leaves max below min, max is raised to min.
            if (Unit != UnitType.Time)
            {
                min = Convert.ToDouble(UnitTypeConverter.ValueToString(Min, Unit, BaseUnit, Precision, Ratio));
                max = Convert.ToDouble(UnitTypeConverter.ValueToString(Max, Unit, BaseUnit, Precision, Ratio, false));
                if (max < min)
                    max = min;
            }

            double curVal = 0;
            bool result = false;

            // A lone "-" is treated as still being typed and isn't parsed, so curVal stays 0. With
            // Min 1 it then fails the range check below.
            if (!String.IsNullOrEmpty(GetImpl().EditText) && !GetImpl().EditText.Equals("-"))
            {
                // The edit text is committed to Text before parsing, so Text already holds the
                // typed value even when it turns out invalid.
                GetImpl().Text = GetImpl().EditText; 
                try
                {
                    if (Unit == UnitType.Time)
                    {
                        curVal = UnitTypeConverter.StringToValue(GetImpl().Text, Unit, BaseUnit, Ratio);
                    }
                    else
                    {
                        curVal = Convert.ToDouble(GetImpl().Text);
                    }
                }
                catch
                {
                    // A parse failure shows the not-number message and asks for focus whatever
                    // giveFocus is.
                    errorToolTip.Content = Engine.StringManager.GetString("IDS_NotNumber");
                    errorToolTip.IsOpen = true;
                    result = true;
                    FocusCurrentItem(result);

                    return result;
                }

            }

            if (String.IsNullOrEmpty(GetImpl().EditText))
            {
                errorToolTip.Content = Engine.StringManager.GetString("IDS_NullSpinValue");
                errorToolTip.IsOpen = true;
                result = true;
            }
            else if (curVal < min || max < curVal)
            {
                // UnitType.None uses a different message id. Both formats take min, max and unit
                // text, and if no format string is found, a "min~max, unit" string is built
                // instead.
                string errorMsgFormat = string.Empty;
                if (Unit == UnitType.None)
                {
                    errorMsgFormat = Engine.StringManager.GetFormatString("IDS_HNCSPIN_ERROR", ContainerType.None);
                }
                else
                {
                    errorMsgFormat = Engine.StringManager.GetFormatString("IDS_LimitSpinValue", ContainerType.None);
                }

                if (Unit == UnitType.Time)
                {
                    if (errorMsgFormat != null)
                    {
                        errorToolTip.Content = string.Format(errorMsgFormat, UnitTypeConverter.ValueToString(Min, Unit, BaseUnit, Precision, Ratio),
                           UnitTypeConverter.ValueToString(Max, Unit, BaseUnit, Precision, Ratio), UnitTypeConverter.ToUnitText(Unit));
                    }
                    else
                    {
                        errorToolTip.Content = UnitTypeConverter.ValueToString(Min, Unit, BaseUnit, Precision, Ratio) + "~" +
                            UnitTypeConverter.ValueToString(Max, Unit, BaseUnit, Precision, Ratio) + ", " + UnitTypeConverter.ToUnitText(Unit);
                    }
                }
                else
                {
                    if (errorMsgFormat != null)
                    {
                        errorToolTip.Content = string.Format(errorMsgFormat, UnitTypeConverter.ValueToString(Min, Unit, BaseUnit, Precision, Ratio),
                          UnitTypeConverter.ValueToString(Max, Unit, BaseUnit, Precision, Ratio), UnitTypeConverter.ToUnitText(Unit));
                    }
                    else
                    {
                        errorToolTip.Content = UnitTypeConverter.ValueToString(Min, Unit, BaseUnit, Precision, Ratio) + "~" +
                        UnitTypeConverter.ValueToString(Max, Unit, BaseUnit, Precision, Ratio) + ", " + UnitTypeConverter.ToUnitText(Unit);
                    }
                }
                errorToolTip.IsOpen = true;
                ToolTipService.SetShowDuration(errorToolTip, 5000000);
                result = true;
            }
            else
            {
                errorToolTip.IsOpen = false;
                result = false;
            }

            // The result is true whenever an error tooltip was opened. Focus is reclaimed only
            // when the caller asked for it.
            if (giveFocus)
                FocusCurrentItem(result);

            return result;
        }

        public string DoubleToString(double d)
        {
            // Uses fixed-point formatting at the current precision, for example 3.14159 with
            // Precision 2 gives "3.14".
            return d.ToString(string.Format("F{0}", Precision));
        }

        private void FocusCurrentItem(bool result)
        {
            // Only dialogs and workspaces pull focus back after an error. The Focus call is queued
            // at ApplicationIdle so it runs after the current input and focus handling has
            // finished.
            if (result && !impl.IsFocused)
            {
                if (impl.ContainerType == ContainerType.Dialog ||
                        impl.ContainerType == ContainerType.Workspace)
                {
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                        DispatcherPriority.ApplicationIdle, new Action(() => { Focus(); }));
                }
            }

        }

        public void SetDontCareValue(double d)
        {
            GetImpl().DontCareValue = d;
        }

        void InitContextMenu(bool isOpen = false)
        {
            if (isOpen)
            {
                if (menu == null)
                {
                    // A menu is built only while EditExt is started, and only once. Otherwise menu
                    // stays null and ChangeMenuMode receives null. The widget becomes the menu's
                    // command target.
                    menu = EditExt.Instance.IsStarted ? EditExt.Instance.CreateMenu(GetImpl().GetEditContextMenu()) : null;
                    if (menu != null)
                    {
                        menu.CommandTarget = this;
                    }
                }
            }
            else if (Engine != null)
            {
                // Engine must be set, since the new menu is created with it.
                impl.SetEditContextMenu(new ContextMenu(Engine));
            }
        }
    }
}
