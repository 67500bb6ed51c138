/*
 * Wraps a native combo implementation, created on first use, in a widget that forwards nearly
 * every property to it and re-raises its events as the widget's own. GetImpl creates the
 * implementation, attaches the handlers and installs an edit context menu; the constructor
 * triggers it by assigning the item source. Programmatic changes to text, selection, execute index
 * and items are bracketed by IsEventLock, which most handlers check before re-raising, and some
 * also toggle ApplyValue on the implementation. When no source is supplied the widget owns an
 * inner DataSource, and the indexer and list-editing methods act only on that inner source, while
 * Count and the item lookups read the bound ItemsSource.
 */
namespace Talretec.Controls.Widgets
{
  using System;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Globalization;
  using System.Windows;
  using System.Windows.Automation;
  using System.Windows.Automation.Peers;
  using System.Windows.Controls;
  using System.Windows.Documents;
  using System.Windows.Input;

  using Talretec.Foundation.Interface;

  using Talretec.Controls.Manager;
  using Talretec.Controls.Native;
  using ContextMenu = Talretec.Controls.Views.ContextMenu;
  using ContextMenuStyle = Talretec.Controls.Views.ContextMenuStyle;
  using Image = Talretec.Controls.Image;

  public class Combo : Widget, ITalretecCombo, IContextMenuable
  {
    /// <summary>
    /// Created lazily by GetImpl; null only before first access and after Dispose.
    /// </summary>
    private ComboImpl impl;

    /// <summary>
    /// Set only when the constructor got no source; with an external source it stays null, and the
    /// indexer and list-editing methods then do nothing.
    /// </summary>
    private DataSource innerItemsSource;

    public DataSource ItemsSource
    {
      get
      {
        // Read back from the implementation rather than a field, so a source there that is not a
        // DataSource reads as null.
        return this.GetImpl().ItemsSource as DataSource;
      }

      set
      {
        // The lock covers the whole swap, so events the implementation raises while rebinding are
        // not re-raised by the widget.
        this.IsEventLock = true;
        // Assigning the current source again only toggles the lock; nothing is disposed or
        // re-counted.
        if (this.ItemsSource != value)
        {
          if (this.ItemsSource != null)
          {
            // The outgoing source is disposed and its change handler removed before the
            // implementation receives the new one.
            this.ItemsSource.Dispose();
            this.ItemsSource.CollectionChanged -= this.ItemsSource_CollectionChanged;
          }

          this.GetImpl().ItemsSource = value;

          if (this.ItemsSource != null)
          {
            // Each source bound here gets one added reference; the constructor adds one more to
            // the inner source before binding it.
            this.ItemsSource.RefCount++;
            this.ItemsSource.CollectionChanged += this.ItemsSource_CollectionChanged;
          }
        }

        this.IsEventLock = false;
      }
    }
    /// <summary>
    /// Attached to whichever source is bound and detached when it is replaced or the widget is
    /// disposed; it takes no action on a change.
    /// </summary>
    private void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
    }

    public string Caption
    {
      get
      {
        return this.GetImpl().Caption;
      }

      set
      {
        this.GetImpl().Caption = value;
      }
    }

    public Image Image

    {
      get
      {
        return this.GetImpl().Image;
      }

      set
      {
        this.GetImpl().Image = value;
      }
    }

    public bool IsDropDownOpen
    {
      get
      {
        return this.GetImpl().IsDropDownOpen;
      }

      set
      {
        this.GetImpl().IsDropDownOpen = value;
      }
    }

    public bool IsMenuStyle
    {
      get
      {
        return this.GetImpl().IsMenuStyle;
      }

      set
      {
        this.GetImpl().IsMenuStyle = value;
      }
    }

    public bool IsEditable
    {
      get
      {
        return this.GetImpl().IsEditable;
      }

      set
      {
        this.GetImpl().IsEditable = value;
      }
    }

    public int SelectedIndex
    {
      get
      {
        return this.GetImpl().SelectedIndex;
      }

      set
      {
        // Lock and ApplyValue together mark the change as programmatic. OldSelectedIndex is
        // written with the same value, so the implementation's previous-index record equals the
        // new index.
        this.IsEventLock = true;
        this.GetImpl().ApplyValue = true;
        this.GetImpl().SelectedIndex = value;
        this.GetImpl().OldSelectedIndex = value;
        this.GetImpl().ApplyValue = false;
        this.IsEventLock = false;
      }
    }

    public ComboItemStyle Style
    {
      get
      {
        return GetImpl().ComboItemStyle;
      }

      set
      {
        GetImpl().ComboItemStyle = value;
      }
    }

    public ContainerType ContainerType
    {
      get
      {
        return GetImpl().ContainerType;
      }

      set
      {
        GetImpl().ContainerType = value;
      }
    }

    public int MaxLength
    {
      get
      {
        return this.GetImpl().MaxLength;
      }

      set
      {
        this.GetImpl().MaxLength = value;
      }
    }

    /// <summary>
    /// Filled from the implementation's highlight event while unlocked, cleared when the drop-down
    /// closes, and disposed with the widget.
    /// </summary>
    public Data HighlightedItem { get; set; }

    public string EditingText
    {
      get
      {
        return this.GetImpl().EditingText;
      }
    }

    public string EmptyText
    {
      get
      {
        return this.GetImpl().EmptyText;
      }

      set
      {
        this.GetImpl().EmptyText = value;
      }
    }

    public bool IsEditing
    {
      get
      {
        return this.GetImpl().IsEditing;
      }
    }

    public string Text
    {
      get
      {
        // While editable and the edit box exists, this returns the live edit text rather than the
        // committed Text, so it reflects typing that has not been applied yet.
        if (this.IsEditable && this.GetImpl().EditableTextBoxSite != null)
        {
          return this.GetImpl().EditingText;
        }

        return this.GetImpl().Text;
      }

      set
      {
#pragma warning disable SA1129 // DO NOT use default value type constructor
        // The lock keeps TextChanged from being re-raised for this assignment; OldText is set to
        // the same value as Text.
        this.IsEventLock = true;
        this.GetImpl().Text = value;
        this.GetImpl().OldText = value;
        this.IsEventLock = false;
#pragma warning restore SA1129 // DO NOT use default value type constructor
      }
    }

    public bool IsNumeric
    {
      get
      {
        return GetImpl().IsNumeric;
      }

      set
      {
        GetImpl().IsNumeric = value;
      }
    }

    public int ExecuteIndex
    {
      get
      {
        return this.GetImpl().ExecuteIndex;
      }

      set
      {
        // Locked so that any events the implementation raises for this assignment are not
        // re-raised.
        this.IsEventLock = true;
        this.GetImpl().ExecuteIndex = value;
        this.IsEventLock = false;
      }
    }

    public bool FixedPopupWidth
    {
      get
      {
        return this.GetImpl().FixedPopupWidth;
      }

      set
      {
        this.GetImpl().FixedPopupWidth = value;
      }
    }

    public double ListHeight
    {
      get
      {
        // ListHeight is a rename of the implementation's MaxDropDownHeight.
        return this.GetImpl().MaxDropDownHeight;
      }

      set
      {
        this.GetImpl().MaxDropDownHeight = value;
      }
    }

    public bool IsSearchStyle
    {
      get
      {
        return this.GetImpl().IsSearchStyle;
      }

      set
      {
        this.GetImpl().IsSearchStyle = value;
      }
    }

    public bool ToolTipVisibility
    {
      get
      {
        return GetImpl().ToolTipVisibility;
      }

      set
      {
        GetImpl().ToolTipVisibility = value;
      }
    }

    public event EventHandler Commanding;

    /// <summary>
    /// Raised from OnCommanding even while the event lock is held, unlike Commanding.
    /// </summary>
    public event EventHandler BindCommanding;

    public event System.Windows.Controls.TextChangedEventHandler TextChanged;

    public event EventHandler DropDownOpened;

    public event EventHandler DropDownClosed;


    public event RoutedEventHandler Loaded;

    public event RoutedEventHandler EditGotFocused;

    public event RoutedEventHandler EditLostFocused;

    public event EventHandler ExecuteContextMenu;

    public event KeyEventHandler PreviewKeyDown;

    public event SelectionChangedEventHandler SelectionChanged;


    protected Combo(Engine engine)
      : this(engine, null)
    {
    }

    /// <summary>
    /// Without a source, the inner one gets a reference here and another through the ItemsSource
    /// setter, so it holds two from this widget. The assignment also first creates the
    /// implementation via GetImpl.
    /// </summary>
    protected Combo(Engine engine, DataSource source)
      : base(engine)
    {
      if (source == null)
      {
        this.innerItemsSource = new DataSource(this.Engine);
        this.innerItemsSource.RefCount++;
        this.ItemsSource = this.innerItemsSource;
      }
      else
      {
        this.ItemsSource = source;
      }
    }

    public static Combo Create(Engine engine)
    {
      return Create(engine, null);
    }

    /// <summary>
    /// The constructors are protected, so this is the public way to get an instance; Init runs
    /// after construction to apply skin sizes.
    /// </summary>
    public static Combo Create(Engine engine, DataSource source)
    {
      Combo ret = new Combo(engine, source);
      ret.Init();
      return ret;
    }

    protected override void Init()
    {
      base.Init();
      // Skin values are unboxed straight to double, so each key must exist and hold a double or
      // the cast throws.
      this.MinWidth = (double)this.Engine.SkinManager.Dic["Control.MinWidth"];
      this.Width = (double)this.Engine.SkinManager.Dic["Control.MinWidth"];
      this.MaxLength = 256;
      if (this.Engine.SkinManager.Dic["Control.MenuItem.MinHeight"] != null)
      {
        // The list shows up to 18 item heights, e.g. an item height of 20 gives 360; without the
        // key, NaN is passed on as the maximum height.
        this.ListHeight = (double)this.Engine.SkinManager.Dic["Control.MenuItem.MinHeight"] * 18;
      }
      else
      {
        this.ListHeight = Double.NaN;
      }
    }
    #region #region IDisposable member
    private bool disposed;
    /// <summary>
    /// The disposed flag makes repeated calls return early. Teardown unsubscribes first, then frees
    /// the menu, unbinds and frees the sources and highlight, and disposes the implementation last.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (this.disposed)
      {
        return;
      }

      if (disposing)
      {
        this.UnregisterEvent();
        this.BindTag = null;

        if (this.menu != null)
        {
          this.menu.Dispose();
          this.menu = null;
        }

        // Goes through the setter, which disposes and detaches the bound source; it must run while
        // impl still exists, otherwise GetImpl would build a new implementation.
        this.ItemsSource = null;
        if (this.innerItemsSource != null)
        {
          this.innerItemsSource.Dispose();
          this.innerItemsSource = null;
        }

        this.BindTag = null;
        if (this.HighlightedItem != null)
        {
          this.HighlightedItem.Dispose();
          this.HighlightedItem = null;
        }

        if (this.impl != null)
        {
          this.impl.Dispose();
          this.impl = null;
        }
      }

      base.Dispose(disposing);
      this.disposed = true;
    }

    /// <summary>
    /// Detaches the bound source's change handler and the handlers on the implementation, then
    /// calls Dispose on each public event.
    /// </summary>
    private void UnregisterEvent()
    {
      if (this.ItemsSource != null)
      {
        this.ItemsSource.CollectionChanged -= this.ItemsSource_CollectionChanged;
      }

      if (this.impl != null)
      {
        this.impl.ContextMenuOpening -= this.impl_ContextMenuOpening;
        this.impl.HotKeyRun -= this.impl_HotKeyRun;
        this.impl.Commanding -= this.impl_Commanding;
        this.impl.TextChanged -= this.impl_TextChanged;
        this.impl.DropDownOpened -= this.impl_DropDownOpened;
        this.impl.DropDownClosed -= this.impl_DropDownClosed;
        this.impl.SelectionChanged -= this.impl_SelectionChanged;
        this.impl.GotFocus -= this.impl_GotFocus;
        this.impl.LostFocus -= this.impl_LostFocus;
        this.impl.HighlightedItemChanged -= this.impl_HighlightedItemChanged;
        this.impl.Loaded -= this.impl_Loaded;
        this.impl.EditGotFocused -= this.impl_EditGotFocused;
        this.impl.EditLostFocused -= this.impl_EditLostFocused;
        this.impl.ExecuteContextMenu -= this.impl_ExecuteContextMenu;
        this.impl.PreviewKeyDown -= this.impl_PreviewKeyDown;
      }

      this.Commanding.Dispose();
      this.BindCommanding.Dispose();
      this.TextChanged.Dispose();
      this.DropDownOpened.Dispose();
      this.DropDownClosed.Dispose();
      this.Loaded.Dispose();
      this.EditGotFocused.Dispose();
      this.EditLostFocused.Dispose();
      this.ExecuteContextMenu.Dispose();
      this.PreviewKeyDown.Dispose();
      this.SelectionChanged.Dispose();
    }
    #endregion #region IDisposable member

    public override ITalretecView Find(string id, bool descendant)
    {
      // Returns null for any id, including this widget's own.
      return null;
    }

    public override FrameworkElement GetNativeImpl()
    {
      return GetImpl();
    }

    /// <summary>
    /// Focuses the control, then selects all text if editable or opens the drop-down otherwise;
    /// returns null in both cases.
    /// </summary>
    public override IMnemonicContainer DoMnemonic()
    {
      Focus();
      if (this.IsEditable)
      {
        SelectAll();
      }
      else
      {
        IsDropDownOpen = true;
      }

      return null;
    }

    /// <summary>
    /// Reads and writes go to the inner source only; with an external source, reads give null and
    /// writes are ignored even though Count reports that source's size.
    /// </summary>
    public ITalretecData this[int index]
    {
      get
      {
        if (this.innerItemsSource == null)
        {
          return null;
        }

        return this.innerItemsSource[index];
      }

      set
      {
        if (this.innerItemsSource == null)
        {
          return;
        }

        this.innerItemsSource[index] = value;
      }
    }

    public int Count
    {
      get
      {
        if (this.ItemsSource != null)
        {
          return this.ItemsSource.Count;
        }

        return 0;
      }
    }

    public void Add(ITalretecData item)
    {
      if (this.innerItemsSource == null)
      {
        return;
      }

      this.IsEventLock = true;
      // Uses the impl field directly, which relies on the constructor having created it through
      // the ItemsSource assignment; lock and ApplyValue mark the insertion as programmatic.
      this.impl.ApplyValue = true;
      this.innerItemsSource.Add(item);
      this.impl.ApplyValue = false;
      this.IsEventLock = false;
    }

    public int IndexOf(ITalretecData value)
    {
      if (this.innerItemsSource == null)
      {
        return -1;
      }

      return this.innerItemsSource.IndexOf(value);
    }

    public void Insert(int index, ITalretecData item)
    {
      if (this.innerItemsSource == null)
      {
        return;
      }

      this.IsEventLock = true;
      this.impl.ApplyValue = true;
      this.innerItemsSource.Insert(index, item);
      this.impl.ApplyValue = false;
      this.IsEventLock = false;
    }

    public void Remove(ITalretecData value)
    {
      if (this.innerItemsSource == null)
      {
        return;
      }

      // Unlike Add, Insert and RemoveAt, this takes neither the event lock nor ApplyValue, so
      // events the removal causes are re-raised.
      this.innerItemsSource.Remove(value);
    }

    public void RemoveAt(int index)
    {
      if (this.innerItemsSource == null)
      {
        return;
      }

      this.IsEventLock = true;
      this.impl.ApplyValue = true;
      this.innerItemsSource.RemoveAt(index);
      this.impl.ApplyValue = false;
      this.IsEventLock = false;
    }

    public bool Contain(ITalretecData value)
    {
      if (this.innerItemsSource == null)
      {
        return false;
      }

      return this.innerItemsSource.Contain(value);
    }

    public void Clear()
    {
      if (this.innerItemsSource == null)
      {
        return;
      }

      this.IsEventLock = true;
      // Holds the event lock but does not set ApplyValue.
      this.innerItemsSource.Clear();
      this.IsEventLock = false;
    }

    /// <summary>
    /// Routes through Text, so the edit-text rule and the event lock apply to interface callers
    /// too.
    /// </summary>
    string ITalretecTextable.Text
    {
      get
      {
        return this.Text;
      }

      set
      {
        this.Text = value;
      }
    }

    public object BindTag { get; set; }

    public ITalretecDataSource GetItemsSource()
    {
      return ItemsSource;
    }

    public void SetItemsSource(ITalretecDataSource dataSource)
    {
      // An argument that is not a DataSource becomes null through the as-cast, which unbinds and
      // disposes the current source.
      this.ItemsSource = dataSource as DataSource;
    }

    public string SelectedText
    {
      get
      {
        return this.GetImpl().SelectedText;
      }

      set
      {
        this.GetImpl().SelectedText = value;
      }
    }

    public int SelectionStart
    {
      get { return this.GetImpl().SelectionStart; }
    }

    public int SelectionLength
    {
      get { return this.GetImpl().SelectionLength; }
    }

    public FrameworkElement GetNativeCommandTarget()
    {
      return this.GetImpl().GetContextMenuTarget();
    }

    public void SetSelectedText(string text)
    {
      this.GetImpl().SelectedText = text;
    }

    /// <summary>
    /// Built on the first context-menu opening, and only when EditExt has started; disposed with
    /// the widget.
    /// </summary>
    private ContextMenu menu;

    private void impl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
    {
      // Builds the menu once if needed, then has EditExt switch it to normal style; the field is
      // passed by ref, so that call may replace it.
      this.InitContextMenu(true);
      EditExt.Instance.ChangeMenuMode(this, ref this.menu, ContextMenuStyle.Normal);
    }

    private void impl_HotKeyRun(object sender, EditExtEventArgs e)
    {
      // Hot keys act only on an editable, non-numeric combo; event types not listed fall through
      // with no action.
      if (!this.IsEditable || this.IsNumeric)
      {
        return;
      }

      switch (e.EventType)
      {
        case EditExtEventType.SymbolDlg:
          EditExt.Instance.DoSymbolDlg(this);
          break;

        case EditExtEventType.HanjaDlg:
          EditExt.Instance.DoHanjaDlg(this, false);
          break;

        case EditExtEventType.HanjaBusuDlg:
          EditExt.Instance.DoHanjaBusuDlg(this);
          break;

        case EditExtEventType.HanjaMeanDlg:
          EditExt.Instance.DoHanjaMeanDlg(this);
          break;
      }
    }

    private void impl_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
      if (!this.IsEventLock && this.TextChanged != null)
      {
        this.TextChanged(this, e);
      }
    }

    private void impl_DropDownOpened(object sender, EventArgs e)
    {
      if (!this.IsEventLock && this.DropDownOpened != null)
      {
        this.DropDownOpened(this, e);
      }
    }

    private void impl_DropDownClosed(object sender, EventArgs e)
    {
      // The highlight is cleared before notifying, even while the event lock is held.
      this.HighlightedItem = null;

      if (!this.IsEventLock && this.DropDownClosed != null)
      {
        this.DropDownClosed(this, e);
      }
    }

    private void impl_HighlightedItemChanged(object sender, RoutedEventArgs e)
    {
      if (!this.IsEventLock)
      {
        // The sender is taken as the highlighted item; a sender that is not Data stores null.
        this.HighlightedItem = sender as Data;
      }
    }

    private void impl_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Compatibility is refreshed on every selection change, locked or not.
      if (this.CompatItems != null)
      {
        this.Engine.CompatManager.SetCompatibility(this, this.CompatItems);

        // This groups as (VisibleCompatToolTip and IsFocused) or IsKeyboardFocusWithin, so
        // keyboard focus inside opens the tooltip even when VisibleCompatToolTip is false.
        if (this.VisibleCompatToolTip && GetImpl().IsFocused || GetImpl().IsKeyboardFocusWithin)
        {
          this.Engine.CompatManager.OpenToolTip(this, this.CompatItems, true);
        }
        else
        {
          this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, true, false);
        }
      }

      if (!this.IsEventLock)
      {
        if (this.SelectionChanged != null)
        {
          this.SelectionChanged(this, e);
        }

        // Marked handled only when unlocked, so locked changes keep routing.
        e.Handled = true;
      }
    }

    private void impl_GotFocus(object sender, RoutedEventArgs e)
    {
      if (this.CompatItems != null)
      {
        this.Engine.CompatManager.SetCompatibility(this, this.CompatItems);

        if (this.VisibleCompatToolTip)
        {
          this.Engine.CompatManager.OpenToolTip(this, this.CompatItems, true);
        }
      }
    }

    private void impl_LostFocus(object sender, RoutedEventArgs e)
    {
      if (this.CompatItems != null)
      {
        this.Engine.CompatManager.CloseToolTip(this, this.CompatItems);
      }
    }

    private void impl_Commanding(object sender, EventArgs e)
    {
      this.OnCommanding(e);
    }

    /// <summary>
    /// Order: the bound command runs through ActorManager with ContainerType as the running source
    /// type, then BindCommanding is raised, then Commanding. The lock blocks the first and last
    /// steps only.
    /// </summary>
    private void OnCommanding(EventArgs e)
    {
      if (!this.IsEventLock)
      {
        if (this.CommandRef != null)
        {
          this.Engine.ActorManager.SetRunningSourceType(this.ContainerType);
          this.Engine.ActorManager.Run(this);
        }
      }

      if (this.BindCommanding != null)
      {
        this.BindCommanding(this, e);
      }

      if (!this.IsEventLock)
      {
        if (this.Commanding != null)
        {
          this.Commanding(this, e);
        }
      }
    }

    private void impl_Loaded(object sender, RoutedEventArgs e)
    {
      if (!this.IsEventLock && this.Loaded != null)
      {
        this.Loaded(this, e);
      }
    }

    private void impl_EditGotFocused(object sender, RoutedEventArgs e)
    {
      // The edit-focus and context-menu forwarders raise their events regardless of the event
      // lock.
      if (this.EditGotFocused != null)
      {
        this.EditGotFocused(this, e);
      }
    }

    private void impl_EditLostFocused(object sender, RoutedEventArgs e)
    {
      if (this.EditLostFocused != null)
      {
        this.EditLostFocused(this, e);
      }
    }

    private void impl_ExecuteContextMenu(object sender, EventArgs e)
    {
      if (this.ExecuteContextMenu != null)
      {
        this.ExecuteContextMenu(this, e);
      }
    }

    private void impl_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (!this.IsEventLock && this.PreviewKeyDown != null)
      {
        this.PreviewKeyDown(this, e);
      }
    }

    /// <summary>
    /// Single creation point for the implementation. InitContextMenu(false) must follow the
    /// assignment because it uses the impl field.
    /// </summary>
    private ComboImpl GetImpl()
    {
      if (this.impl == null)
      {
        this.impl = new ComboImpl();
        this.impl.Engine = this.Engine;
        this.impl.Commanding += this.impl_Commanding;
        this.impl.TextChanged += this.impl_TextChanged;
        this.impl.DropDownOpened += this.impl_DropDownOpened;
        this.impl.DropDownClosed += this.impl_DropDownClosed;
        this.impl.ItemSelectionChanged += this.impl_SelectionChanged;
        this.impl.GotFocus += this.impl_GotFocus;
        this.impl.LostFocus += this.impl_LostFocus;
        this.impl.HighlightedItemChanged += this.impl_HighlightedItemChanged;
        this.impl.Loaded += this.impl_Loaded;
        this.impl.EditGotFocused += this.impl_EditGotFocused;
        this.impl.EditLostFocused += this.impl_EditLostFocused;
        this.impl.ExecuteContextMenu += this.impl_ExecuteContextMenu;
        this.impl.PreviewKeyDown += this.impl_PreviewKeyDown;
        this.impl.ContextMenuOpening += this.impl_ContextMenuOpening;
        this.impl.HotKeyRun += this.impl_HotKeyRun;

        this.InitContextMenu(false);
      }

      return this.impl;
    }

    public ITalretecData GetItemAt(int index)
    {
      if (this.ItemsSource == null)
      {
        return null;
      }
      return this.ItemsSource.GetAt(index);
    }

    public Data GetSelectedItem()
    {
      // An index of -1 means no selection and returns null; otherwise the item is read from the
      // bound source.
      if (this.SelectedIndex != -1)
      {
        return this.ItemsSource.GetAt(this.SelectedIndex);
      }
      return null;
    }

    public int GetItemIndex(string caption)
    {
      if (this.ItemsSource == null)
      {
        return -1;
      }
      return this.ItemsSource.GetIndex(caption);
    }

    public void SetItemData(int index, object data)
    {
      // Indexes past the end are ignored, e.g. with 3 items index 3 returns early; a negative
      // index passes this check and goes to GetAt.
      if (this.ItemsSource == null || index > this.ItemsSource.Count - 1)
      {
        return;
      }

      this.ItemsSource.GetAt(index).Tag = data;
    }

    public object GetItemData(int index)
    {
      if (this.ItemsSource == null || index > this.ItemsSource.Count - 1)
      {
        return null;
      }

      return this.ItemsSource.GetAt(index).Tag;
    }

    public void Select(int start, int length)
    {
      this.GetImpl().Select(start, length);
    }

    public void SelectAll()
    {
      this.GetImpl().SelectAll();
    }

    /// <summary>
    /// Linear scan of the bound source with exact, case-sensitive matching; returns the first
    /// matching index or -1.
    /// </summary>
    public int FindString(string findText)
    {
      for (int i = 0; i < this.Count; i++)
      {
        if (this.GetItemAt(i).Caption == findText)
        {
          return i;
        }
      }

      return -1;
    }

    public void SetNoneEditableText(Data data)
    {
      GetImpl().SetNoneEditableText(data);
    }

    public override void SetContextMenu(ContextMenu contextMenu)
    {
      // Stores the wrapper, then passes its native menu to the implementation, or null to clear
      // it.
      this.ContextMenu = contextMenu;
      if (contextMenu != null)
      {
        this.GetImpl().SetContextMenu(contextMenu.GetImpl());
      }
      else
      {
        this.GetImpl().SetContextMenu(null);
      }
    }

    public void SetInputLanguage(CultureInfo cultureInfo)
    {
      this.GetImpl().SetInputLanguage(cultureInfo);
    }

    /// <summary>
    /// With isOpen set, builds the EditExt menu from the implementation's edit menu once and
    /// targets it at this widget; otherwise installs a new ContextMenu as the edit menu, skipped
    /// when there is no engine.
    /// </summary>
    private void InitContextMenu(bool isOpen = false)
    {
      if (isOpen)
      {
        if (this.menu == null)
        {
          this.menu = EditExt.Instance.IsStarted ? EditExt.Instance.CreateMenu(this.GetImpl().GetEditContextMenu()) : null;

          if (this.menu != null)
          {
            this.menu.CommandTarget = this;
          }
        }
      }
      else if (this.Engine != null)
      {
        this.impl.SetEditContextMenu(new ContextMenu(this.Engine));
      }
    }
  }
}
