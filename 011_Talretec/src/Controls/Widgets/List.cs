/*
 * Wraps a lazily created native ListImpl as a widget, forwarding most properties to it and keeping
 * a DataSource as the item store. Code-driven changes to selection, checks, items and the source
 * set IsEventLock around the native call, and the impl handlers at the end test that flag. As a
 * result, such changes run no ActorManager command and raise no Commanding, key or check events.
 * User selection, double-click and check changes become RunEventArgs passed to the engine's
 * ActorManager when CommandRef is set. Create constructs with a source and then runs Init. Dispose
 * unwires the impl, disposes the source, then disposes the impl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using System.Windows.Input;
using Talretec.Controls.Manager;

namespace Talretec.Controls.Widgets
{
    public class List : Widget, ITalretecList
    {
        /// <summary>
        /// True only when the native impl currently exists, meaning GetImpl has run and Dispose has
        /// not cleared it, and the widget still has an Engine.
        /// </summary>
        public bool IsEnableDispose
        {
            get
            {
                if (impl != null && this.Engine != null)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// 제목
        /// </summary>
        public string Caption 
        {
            get { return GetImpl().Caption; }
            set { GetImpl().Caption = value; }
        }

        /// <summary>
        /// 출력되는 행 수
        /// </summary>
        public int? RowCount 
        { 
            get
            {
                return GetImpl().RowCount;                
            }
            set
            {
                // Only when the row count actually changes, and this list sits two levels under a
                // Button, is that button flagged with IsClearedForMeasure before the new count is
                // stored.
                if (GetImpl().RowCount != value)
                {
                    if (this.Parent != null && this.Parent.Parent != null && this.Parent.Parent is Button)
                    {
                        (this.Parent.Parent as Button).IsClearedForMeasure = true;
                    }
                }

                GetImpl().RowCount = value;
            }
        }

        public int ColCount 
        {
            get
            {
                return GetImpl().ColCount;
            }
            set
            {
                // Zero and negative column counts are ignored, so the previous count stays in
                // place; Init starts it at 1 through this setter.
                if (value <= 0)
                {
                    return;
                }
                GetImpl().ColCount = value;
            }
        }
        public int CurrentColCount
        {
            get
            {
                return GetImpl().CurrentColCount;
            }
        }
        public int ViewportStartIndex { get { return GetImpl().ViewportStartIndex; } }
        public int ViewportHeight { get { return GetImpl().ViewportHeight; } }

        public Size ItemSize 
        {
            get
            {
                // An unset ItemSize on the impl reads as 0 by 0 rather than as null.
                if (!GetImpl().ItemSize.HasValue)
                    return new Size(0, 0);
                return GetImpl().ItemSize.Value;
            }
            set
            {
                // Only sizes where both dimensions are non-positive are rejected; a size such as 0
                // by 40 still reaches the impl.
                if (value.Width <= 0 && value.Height <= 0)
                {
                    return;
                }
                GetImpl().ItemSize = value;
            }
        }
        
        public Size ActualItemSize 
        {
            get
            {
                return GetImpl().ActualItemSize;
            }
        }

        public bool IsStretchImage
        {
            set
            {
                GetImpl().IsStretchImage = value;
            }
        }

        public bool IsIgnoreCaseFilteringText 
        {
            get
            {
                return GetImpl().IsIgnoreCaseFilteringText;
            }
            set
            {
                GetImpl().IsIgnoreCaseFilteringText = value;
            }
        }

        public string FilteringText
        {
            get
            {
                if (this.ItemsSource != null)
                {
                    return ItemsSource.FilteringText;
                }
                return null;
            }
            set
            {
                // With no data source the text is dropped entirely. Otherwise it goes to both the
                // source and the impl, and the getter reads it back from the source.
                if(this.ItemsSource != null)
                {
                    this.ItemsSource.FilteringText = value;
                    GetImpl().FilteringText = value;
                }
            }
        }

        public bool IsFixColCount 
        { 
            get
            {
                return GetImpl().IsFixColCount;
            }
            set
            {
                GetImpl().IsFixColCount = value;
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

        public ItemsAlignType ItemsAlign 
        {
            get
            {
                return GetImpl().ItemsAlign;
            }
            set
            {
                GetImpl().ItemsAlign = value;
            }
        }
        
        /// <summary>
        /// 선택아이템의 인덱스를 설정하거나 가져옵니다.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">지정할 인덱스가 리스트 범위를 벗어날때 발생，.</exception>
        public int SelectedIndex 
        {
            get
            {
                return GetImpl().SelectedIndex;
            }
            set
            {
                // The lock keeps the selection change raised by the impl from running a command or
                // firing Commanding; afterwards the list scrolls so the new selection is visible.
                IsEventLock = true;
                GetImpl().SelectedIndex = value;
                GetImpl().ScrollToSelectedItem();
                IsEventLock = false;

            }
        }
        /// <summary>
        /// Reused buffer: the getter clears and refills this same instance on each read, so a list
        /// returned earlier changes when the property is read again.
        /// </summary>
        private List<int> selectedIndexes = new List<int>();
        public IList<int> SelectedIndexes
        {
            get
            {
                // Indexes come out in item order, not selection order. Each index is found with
                // IndexOf, so two equal items both resolve to the first one's index. The loop
                // casts every item to Data.
                selectedIndexes.Clear();
                int tempindex = -1;
                foreach (Data data in this.GetImpl().Items)
                {
                    if (this.GetImpl().SelectedItems.Contains(data))
                    {
                        tempindex = this.GetImpl().Items.IndexOf(data);
                        if (tempindex != -1)
                        {
                            selectedIndexes.Add(tempindex);
                        }
                    }
                }
                return selectedIndexes;
            }
            set
            {
                // A null list, or Single selection mode, makes the setter do nothing and keeps the
                // current selection.
                if (value == null)
                {
                    return;
                }

                if (SelectionMode == ListSelectionMode.Single)
                {
                    return;
                }

                IsEventLock = true;

                // The selection is replaced, not extended, and indexes outside 0..Count-1 are
                // skipped. With three items, {0, 5, 2} selects items 0 and 2.
                GetImpl().SelectedItems.Clear();
                foreach (int index in value)
                {
                    if (index >= 0 && index < GetImpl().Items.Count)
                    {
                        GetImpl().SelectedItems.Add(GetImpl().Items[index]);
                    }
                }
                GetImpl().ScrollToSelectedItem();
                IsEventLock = false;


            }
        }
        /// <summary>
        /// Reused buffer like selectedIndexes, refilled on each read of CheckedItems.
        /// </summary>
        private List<Data> checkedItems = new List<Data>();
        public IList<Data> CheckedItems 
        {
            get
            {
                // Check state is read from ItemsSource rather than from the impl's Items, and only
                // CheckableData entries can appear.
                checkedItems.Clear();
                foreach (var item in this.ItemsSource)
                {
                    if (item is CheckableData && (item as CheckableData).IsChecked )
                    {
                        checkedItems.Add(item as Data);                        
                    }
                }
                return checkedItems;
            }
            set
            {
                IsEventLock = true;
                // Null clears every check. A non-null list only checks the given items and keeps
                // the checks on all others, so passing {B} while A is checked ends with both A and
                // B checked. Entries that are not CheckableData are skipped either way.
                if (value == null)
                {
                    foreach (var item in this.ItemsSource)
                    {
                        if (item is CheckableData)
                        {
                            (item as CheckableData).IsChecked = false;
                        }
                    }
                }
                else
                {
                    foreach (var item in value)
                    {
                        if (item is CheckableData)
                        {
                            (item as CheckableData).IsChecked = true;
                        }
                    }
                }
                IsEventLock = false;
            }
        }

         private List<int> checkedItemIndexes = new List<int>();
         public IList<int> CheckedItemIndexes
         {
             get
             {
                 checkedItemIndexes.Clear();
                 // Positions are ItemsSource indexes as read through GetAt.
                 for (int i = 0; i < this.ItemsSource.Count; i++)
                 {
                     if (this.ItemsSource.GetAt(i) is CheckableData && (this.ItemsSource.GetAt(i) as CheckableData).IsChecked)
                     {
                         checkedItemIndexes.Add(i);
                     }
                 }
                 return checkedItemIndexes;
             }
             set
             {
                 IsEventLock = true;
                 if (value == null)
                 {
                     foreach (var item in this.ItemsSource)
                     {
                         if (item is CheckableData)
                         {
                             (item as CheckableData).IsChecked = false;
                         }
                     }
                 }
                 else
                 {
                     // Each value is passed to GetAt as an ItemsSource position. As in
                     // CheckedItems, checks not listed are kept.
                     foreach (var item in value)
                     {
                         if (this.ItemsSource.GetAt(item) is CheckableData)
                         {
                             (this.ItemsSource.GetAt(item) as CheckableData).IsChecked = true;
                         }
                     }
                 }
                 IsEventLock = false;
             }
         }

        public Data SelectedItem 
        {
            get
            {
                // A selected item that is not a Data reads as null here.
                return GetImpl().SelectedItem as Data;
            }
        }
        public IList<Data> SelectedItems 
        {
            get
            {
                IList<Data> result = null;

                try
                {
                    // Cast is lazy, so a non-Data item throws while ToList runs. That exception is
                    // caught, and the property then returns null rather than a partial list.
                    result = GetImpl().SelectedItems.Cast<Data>().ToList();
                }
                catch (InvalidCastException)
                {
                }

                return result;
            }
        }

        public ListSelectionMode SelectionMode 
        {
            get
            {
                // Maps the WPF SelectionMode onto ListSelectionMode, and any other value reads as
                // Single.
                if (GetImpl().SelectionMode == System.Windows.Controls.SelectionMode.Multiple)
                {
                    return ListSelectionMode.Multiple;
                }
                else if (GetImpl().SelectionMode == System.Windows.Controls.SelectionMode.Single)
                {
                    return ListSelectionMode.Single;
                }
                else if (GetImpl().SelectionMode == System.Windows.Controls.SelectionMode.Extended)
                {
                    return ListSelectionMode.Extended;
                }
                return ListSelectionMode.Single;
            }
            set
            {
                // A value outside the three known modes leaves the impl's mode unchanged.
                if (value == ListSelectionMode.Single)
                {
                    GetImpl().SelectionMode = System.Windows.Controls.SelectionMode.Single;
                }
                else if (value == ListSelectionMode.Multiple)
                {
                    GetImpl().SelectionMode = System.Windows.Controls.SelectionMode.Multiple;
                }
                else if (value == ListSelectionMode.Extended)
                {
                    GetImpl().SelectionMode = System.Windows.Controls.SelectionMode.Extended;
                }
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

                // Launcher forces IsWrap off only at the moment the container type is assigned; an
                // IsWrap set afterwards still reaches the impl unchanged.
                if (value == ContainerType.Launcher)
                {
                    GetImpl().IsWrap = false;
                }

            }
        }

        public bool ItemBorderVisibility
        {
            get
            {
                return GetImpl().ItemBorderVisibility;
            }
            set
            {
                GetImpl().ItemBorderVisibility = value;
            }
        }

        public ListItemStyle Style
        {
            get
            {
                return GetImpl().ListItemStyle;
            }
            set
            {
                GetImpl().ListItemStyle = value;
            }
        }

        public ItemSizeStyle ItemSizeStyle
        {
            get
            {
                return GetImpl().ItemSizeStyle;
            }
            set
            {
                GetImpl().ItemSizeStyle = value;
            }
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get
            {
                return GetImpl().VerticalScrollBarVisibility;
            }
            set
            {
                GetImpl().VerticalScrollBarVisibility = value;
            }
        }

        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get
            {
                return GetImpl().HorizontalScrollBarVisibility;
            }
            set
            {
                GetImpl().HorizontalScrollBarVisibility = value;
            }
        }

        public double DefaultWidth 
        {
            get
            {
                return GetImpl().DefaultWidth;
            }
            set
            {
                GetImpl().DefaultWidth = value;
            }
        }
        public double? DefaultHeight 
        {
            set
            {
                GetImpl().DefaultHeight = value;
            }
        }

        public DataSource ItemsSource 
        { 
            get
            {
                return GetImpl().ItemsSource as DataSource;
            }
            set
            {
                // Source swaps run under the event lock, and assigning the same instance again
                // does nothing.
                IsEventLock = true;
                
                if (this.ItemsSource != value)
                {
                    if (this.ItemsSource != null)
                    {
                        // The outgoing source is detached from the impl, disposed and unsubscribed
                        // before the new one goes in. The unsubscription reaches the old instance
                        // because ItemsSource reads the impl, which still holds it until the next
                        // assignment.
                        GetImpl().ResetItemsSourceEvent();
                        this.ItemsSource.Dispose();
                        this.ItemsSource.CollectionChanged -= ItemsSource_CollectionChanged;
                       
                    }
                    GetImpl().ItemsSource = value;
                    // Virtual mode is recomputed from the new source's count, and a null source
                    // turns it off.
                    ResetVirtual();
                    if (this.ItemsSource != null)
                    {
                        // RefCount on the incoming source is incremented on each attach.
                        this.ItemsSource.RefCount++;
                        this.ItemsSource.CollectionChanged += ItemsSource_CollectionChanged;
                    }
                }
                IsEventLock = false;
            }
        }

        void ItemsSource_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        public Color Background 
        {
            get
            {
                // The getter expects a SolidColorBrush on the impl, which is what the setter
                // stores.
                return (GetImpl().Background as SolidColorBrush).Color;
            }
            set
            {
                GetImpl().Background = new SolidColorBrush(value);
            }
        }

        public Color ItemBackground 
        { 
            get
            {
                return GetImpl().ItemBackground.Color;
            }
            set
            {
                GetImpl().ItemBackground = new SolidColorBrush(value);
            }
        }

        public bool IsDelayRender
        {
            get
            {
                return GetImpl().IsDelayRender;
            }
            set
            {
                GetImpl().IsDelayRender = value;
            }
        }

        public bool ChangeSelectAsFocus
        {
            get
            {
                return GetImpl().ChangeSelectAsFocus;
            }
            set
            {
                GetImpl().ChangeSelectAsFocus = value;
            }            
        }
        
        public Talretec.Foundation.Interface.AttrType.HorizAlign IconOnlyImageHorizAlign 
        {
            get
            {
                // AttrConverterUtil converts between the Foundation HorizAlign and the impl's
                // alignment type in both directions.
                return AttrConverterUtil.Convert(GetImpl().IconOnlyImageHorizAlign);
            }
            set
            {
                GetImpl().IconOnlyImageHorizAlign = AttrConverterUtil.Convert(value);
            }
        }      

        /// <summary>
        /// 컨테이너가 런처인 경우 wrap이 true인 경우 다음줄로 넘어간다.
        /// 컨테이너 타입이 런처면 강제로 false가 된다.
        /// </summary>
        public bool IsWrap 
        {
            get
            {
                return GetImpl().IsWrap;
            }
            set
            {
                GetImpl().IsWrap = value;
            }
        }

        /// <summary>
        /// 컨테이너가 런처인 경우에 적용된다.
        /// </summary>
        public Stretch LauncherImageStretch 
        {
            set
            {
                GetImpl().LauncherImageStretch = value;
            }
        }

        /// <summary>
        /// Data갯수에 상관없이 Virtual 상태로 띄움
        /// </summary>
        public bool IsForcedVirtual 
        {
            // The getters of IsForcedVirtual and HasAddButton are private, so outside code can
            // only set these values.
            private get
            {
                return GetImpl().IsForcedVirtual;
            }
            set
            {
                GetImpl().IsForcedVirtual = value;
            }
        }

        public bool HasAddButton
        {
            private get
            {
                return GetImpl().HasAddButton;
            }
            set
            {
                GetImpl().HasAddButton = value;
            }
        }

        /// <summary>
        /// 해당 리스트를 DragDrop 사용여부 설정
        /// </summary>
        public bool UseDragDrop
        {
            get
            {
                return GetImpl().UseDragDrop;
            }
            set
            {
                GetImpl().UseDragDrop = value;
            }
        }
        
        /// <summary>
        /// These events are re-raised from the impl's events with this widget as sender. The impl
        /// handlers below decide which of them are dropped while IsEventLock is set.
        /// </summary>
        public event EventHandler Commanding;
        public event EventHandler BindCommanding;
        public event ItemEventHandler<int> CheckStateChanged;
        public event EventHandler ItemClick;
        public event MouseButtonEventHandler ItemDoubleClick;
        public event EventHandler ExecuteContextMenu;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler PreviewKeyDown;
        public event RoutedEventHandler CheckValid;
        public event RoutedEventHandler Loaded;
        public event EventHandler AddButtonClick;

        #region ITalretecList implementation
        /// <summary>
        /// 리스트 위젯에서 사용
        /// </summary>
        protected List(Engine engine)
            : this(engine, null)
        {
        }

        /// <summary>
        /// 리스트 위젯에서 사용
        /// </summary>
        protected List(Engine engine, DataSource source)
            : base(engine)
        {
            // A null source is replaced by a fresh DataSource, so ItemsSource is non-null and
            // subscribed once construction finishes.
            if (source == null)
            {
                this.ItemsSource = new DataSource(this.Engine);
            }
            else
            {
                this.ItemsSource = source;
            }
        }

        public static List Create(Engine engine)
        {
            return Create(engine, null);
        }

        public static List Create(Engine engine, DataSource source)
        {
            // Create pairs construction with Init. Init must follow the constructor because it
            // reads ItemsSource through ResetVirtual.
            List list = new List(engine, source);
            list.Init();
            return list;
        }

        protected override void Init()
        {
            base.Init();

            // Defaults are applied through the public setters. SelectedIndex = -1 goes through the
            // locked setter, so it runs no command, and ColCount = 1 passes the positive-value
            // guard.
            ResetVirtual();
            ColCount = 1;
            // The widget's IsEnabled is copied onto the native control once, here.
            GetImpl().IsEnabled = this.IsEnabled;
            IsFixColCount = false;
            SelectedIndex = -1;
            ItemsAlign = ItemsAlignType.Left;
            Style = ListItemStyle.BottomText;
            ChangeSelectAsFocus = false;
            IsIgnoreCaseFilteringText = false;
        }

        public bool IsDisposed { get { return disposed; } }
        private bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            // A repeated Dispose call returns at once, so handlers, source and impl are released
            // only on the first call.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are removed while impl still exists. Setting ItemsSource to null then
                // goes through the setter, which disposes and unsubscribes the current source.
                // This must happen before impl is cleared, because the setter reaches the control
                // through GetImpl, which would otherwise build a new one.
                UnregisterEvent();
                this.ItemsSource = null;
                if(selectedIndexes != null)
                {
                    selectedIndexes.Clear();
                    selectedIndexes = null;
                }

                if (checkedItemIndexes != null)
                {
                    checkedItemIndexes.Clear();
                    checkedItemIndexes = null;
                }

                if (checkedItems != null)
                {
                    checkedItems.Clear();
                    checkedItems = null;
                }

                ((ITalretecCommanding)this).BindTag = null;
                // impl is disposed last and set to null, which also makes IsEnableDispose return
                // false.
                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }

            base.Dispose(disposing);

            disposed = true;
        }

        private void UnregisterEvent()
        {
            // Removal uses new delegate instances, which works because delegates compare equal
            // when target and method match. This list must mirror the subscriptions made in
            // GetImpl.
            if (impl != null)
            {
                impl.Commanding -= new EventHandler<SelectionChangedEventArgs>(impl_Commanding);
                impl.ItemClick -= new EventHandler(impl_ItemClick);
                impl.ItemDoubleClick -= new MouseButtonEventHandler(impl_ItemDoubleClick);
                impl.CheckStateChanged -= new ItemEventHandler<int>(impl_CheckStateChanged);
                impl.ExecuteContextMenu -= new EventHandler<EventArgs>(impl_ExecuteContextMenu);
                impl.SelectionChanged -= new SelectionChangedEventHandler(impl_SelectionChanged);
                impl.ItemKeyDown -= new KeyEventHandler(impl_ItemKeyDown);
                impl.PreviewKeyDown -= new KeyEventHandler(impl_PreviewKeyDown);
                impl.CheckValid -= new RoutedEventHandler(impl_CheckValid);
                impl.Loaded -= new RoutedEventHandler(impl_Loaded);
                impl.Unloaded -= new RoutedEventHandler(impl_Unloaded);
                impl.AddButtonClick -= new EventHandler(Impl_AddButtonClick);

            }

            // ItemsSource is read through GetImpl, which creates a new impl if none exists.
            if (ItemsSource != null)
            {
                ItemsSource.CollectionChanged -= ItemsSource_CollectionChanged;
            }

            Commanding.Dispose();
            BindCommanding.Dispose();
            CheckStateChanged.Dispose();
            ItemClick.Dispose();
            ItemDoubleClick.Dispose();
            ExecuteContextMenu.Dispose();
            KeyDown.Dispose();
            PreviewKeyDown.Dispose();
            CheckValid.Dispose();
        }

        public override bool IsSupportMnemonic
        {
            get
            {
                // Mnemonics are off for submenu and popup containers and on for every other
                // container type.
                if (this.ContainerType == ContainerType.Submenu ||
                    this.ContainerType == ContainerType.Popup)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// 아직 번역된 값이 아니므로 List의 Item을 설정 혹은 가져오려 해서는 안됨
        /// 해당 함수를 재정의하여 처리하도록 한다.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {                        
            return null;
        }

        public override FrameworkElement GetNativeImpl()
        {
            // Creates the ListImpl on first call, as every other member does.
            return GetImpl();
        }

        public override IMnemonicContainer DoMnemonic()
        {
            // Focus moves to the native list before the base mnemonic handling runs.
            GetImpl().Focus();
            return base.DoMnemonic();
        }
        #endregion

        #region ITalretecItems implementation
        public ITalretecData this[int index]
        {
            // The indexer goes to ItemsSource, whereas Count reads the impl's Items collection.
            get { return ItemsSource[index]; }
            set { ItemsSource[index] = value; }
        }

        public int Count
        {
            get { return GetImpl().Items.Count; }
        }

        public void Add(ITalretecData item)
        {
            // Add and Insert attach a fresh DataSource first if none is present.
            if (this.ItemsSource == null)
            {
                this.ItemsSource = new DataSource(this.Engine);
            }

            IsEventLock = true;
            // ResetVirtual runs before the add, so it sees the old count. At 100 items, adding a
            // 101st leaves IsVirtual false until a later call recomputes it.
            ResetVirtual();
            this.ItemsSource.Add(item);
            IsEventLock = false;
        }

        public int IndexOf(ITalretecData value)
        {
            return ItemsSource.IndexOf(value);
        }

        public void Insert(int index, ITalretecData item)
        {
            if (this.ItemsSource == null)
            {
                this.ItemsSource = new DataSource(this.Engine);
            }

            IsEventLock = true;
            // Same order as Add: virtual mode is computed from the count before the insert.
            ResetVirtual();
            this.ItemsSource.Insert(index, item);
            IsEventLock = false;
        }

        public void Remove(ITalretecData value)
        {
            // Unlike Add, Remove is not wrapped in the event lock and does not recompute virtual
            // mode.
            if (ItemsSource == null)
            {
                ItemsSource = new DataSource(this.Engine);
            }
            
            this.ItemsSource.Remove(value);
        }

        public void RemoveAt(int index)
        {
            if (ItemsSource == null)
            {
                return;
            }

            IsEventLock = true;
            // Virtual mode is computed from the count before removal. With 101 items, removing one
            // leaves IsVirtual true.
            ResetVirtual();
            this.ItemsSource.RemoveAt(index);
            IsEventLock = false;
        }

        public bool Contain(ITalretecData value)
        {
            if (ItemsSource == null)
            {
                return false;
            }
            else
            {
                return ItemsSource.Contain(value);
            }
        }

        public void Clear()
        {
            if (ItemsSource == null)
            {
                return;
            }
            IsEventLock = true;
            // Virtual mode is switched off before the source is emptied as well as after it.
            GetImpl().IsVirtual = false;
            ItemsSource.Clear();
            IsEventLock = false;

            //ItemsSource이 빈 문자열인 경우 바인딩 되지 않아 처리.
            GetImpl().IsVirtual = false;            
        }
        #endregion

        #region ITalretecCommanding implementation
        /// <summary>
        /// This explicit interface member forwards to the protected BindTag; Dispose clears the tag
        /// through this interface path.
        /// </summary>
        object ITalretecCommanding.BindTag 
        {
            get
            {
                return this.BindTag;
            }
            set
            {
                this.BindTag = value;
            }
        }

        protected object BindTag 
        {
            get;
            set;
        }

        #endregion

        #region ITalretecSelectable implementation
        public ITalretecDataSource GetItemsSource()
        {
            return this.ItemsSource;
        }

        public void SetItemsSource(ITalretecDataSource dataSource)
        {
            // A source that is not a DataSource becomes null through the as cast. The setter then
            // detaches and disposes the current source.
            this.ItemsSource = dataSource as DataSource;
        }

        public IList<int> DisableIndexes 
        {
            set
            {
                IsEventLock = true;
                // All items are re-enabled first, so the new set fully replaces the previous one,
                // and every item is cast to Data. Indexes at or beyond Count are skipped, so with
                // four items, {1, 7} disables only item 1.
                foreach (Data item in this.ItemsSource)
                {
                    item.IsEnabled = true;
                }
                foreach (int index in value)
                {
                    if (index < this.ItemsSource.Count)
                    {
                        this.GetItemAt(index).IsEnabled = false;
                    }
                }
                IsEventLock = false;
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
                // ExecuteIndex is set under the event lock so that the impl's reaction runs no
                // command.
                IsEventLock = true;
                this.GetImpl().ExecuteIndex = value;
                IsEventLock = false;
            }
        }
        #endregion

        void impl_Commanding(object sender, EventArgs re)
        {
            // The root menu is closed on every Commanding notification, whether or not the lock is
            // set.
            MenuItemBaseImpl.CloseRootMenu(this.GetImpl());
            if (!IsEventLock && this.CommandRef != null)
            {
                // Added items take priority: if any were added the command is Done_Click with
                // their indexes, otherwise removed items give Done_Unselect. Both cases fill
                // AddedDatas with indexes looked up in the impl's current Items, and an item
                // missing from Items gives -1.
                SelectionChangedEventArgs args = re as SelectionChangedEventArgs;
                RunEventArgs runEventArgs = new RunEventArgs(this.Engine, this, CommandType.Done_Click);
                if (args.AddedItems != null && args.AddedItems.Count > 0)
                {
                    //run에 대한 파라메터
                    runEventArgs.CommandType = CommandType.Done_Click;
                    foreach (var item in args.AddedItems)
                    {
                        runEventArgs.AddedDatas.Add(this.GetImpl().Items.IndexOf(item));
                    }
                }
                else if (args.RemovedItems != null && args.RemovedItems.Count > 0)
                {
                    //run에 대한 파라메터
                    runEventArgs.CommandType = CommandType.Done_Unselect;
                    foreach (var item in args.RemovedItems)
                    {
                        runEventArgs.AddedDatas.Add(this.GetImpl().Items.IndexOf(item));
                    }
                }
                // The container type is registered with ActorManager before Run is called.
                this.Engine.ActorManager.SetRunningSourceType(ContainerType);
                this.Engine.ActorManager.Run(runEventArgs);
            }
            NamedEventArgs namedEventArgs = NamedEventArgs.Create(re);
            {
                // BindCommanding fires even under the event lock, while Commanding fires only when
                // unlocked. The args are disposed after both handlers return.
                EventHandler handler = BindCommanding;
                if (handler != null)
                {
                    handler(this, namedEventArgs);
                }

                if (!IsEventLock)
                {
                    handler = Commanding;
                    if (handler != null)
                    {
                        handler(this, namedEventArgs);
                    }
                }
                namedEventArgs.Dispose();
            }
        }

        void impl_ItemClick(object sender, EventArgs e)
        {
            // ItemClick is raised even under the lock, always with a NamedEventArgs named
            // MouseClick instead of the impl's args.
            NamedEventArgs namedEventArgs = NamedEventArgs.Create("MouseClick");
            EventHandler handler = ItemClick;
            if (handler != null)
            {
                handler(this, namedEventArgs);
            }
        }

        void impl_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The double-click command and the Commanding event apply only in Single mode and when
            // unlocked.
            if (SelectionMode == ListSelectionMode.Single && !IsEventLock)
            {
                if(this.CommandRef != null)
                {
                    //run 실행
                    RunEventArgs args = new RunEventArgs(this.Engine, this, CommandType.Done_Click);
                    args.CommandType = CommandType.Done_DoubleClick;
                    // Unlike the selection path, AddedDatas here receives the selected item object
                    // itself, not its index.
                    args.AddedDatas.Add(GetImpl().SelectedItem);
                    MenuItemBaseImpl.CloseRootMenu(this.GetImpl());

                    this.Engine.ActorManager.SetRunningSourceType(ContainerType);
                    this.Engine.ActorManager.Run(args);
                }

                RoutedEventHandler checkvalid = CheckValid;
                if (checkvalid != null)
                {
                    // A CheckValid handler that marks the args handled stops both the Commanding
                    // event and the ItemDoubleClick event below.
                    checkvalid(this, e);
                    if (e.Handled)
                    {
                        return;
                    }
                }
                NamedEventArgs namedEventArgs = NamedEventArgs.Create(e);
                {
                    EventHandler handler = Commanding;
                    if (handler != null)
                    {
                        handler(this, namedEventArgs);
                    }
                }
            }

            // ItemDoubleClick is raised in every selection mode and even under the lock, unless
            // CheckValid handled the event first.
            if (ItemDoubleClick != null)
            {
                ItemDoubleClick(this, e);
            }
        }

        void impl_CheckStateChanged(object sender, ItemEventArgs<int> itemIndex)
        {
            // Under the lock, neither the Done_IsCheck command nor CheckStateChanged runs. The
            // command carries no item data, while the event passes the impl's index args on.
            if (!IsEventLock)
            {
                if (this.CommandRef != null)
                {
                    //run 실행
                    RunEventArgs args = new RunEventArgs(this.Engine, this, CommandType.Done_Click);
                    args.CommandType = CommandType.Done_IsCheck;
                    this.Engine.ActorManager.SetRunningSourceType(ContainerType);
                    this.Engine.ActorManager.Run(args);
                }
                if (CheckStateChanged != null)
                {
                    CheckStateChanged(this, itemIndex);
                }
            }
        }

        void impl_ExecuteContextMenu(object sender, EventArgs e)
        {
            // ExecuteContextMenu, like ItemClick, Loaded and AddButtonClick, is forwarded without
            // checking the lock.
            EventHandler handler = ExecuteContextMenu;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void impl_ItemKeyDown(object sender, KeyEventArgs e)
        {
            KeyEventHandler handler = KeyDown;
            // Key events are dropped while the lock is set.
            if (handler != null && !IsEventLock)
            {
                handler(this, e);
            }
        }

        private void impl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!IsEventLock)
            {
                KeyEventHandler handler = PreviewKeyDown;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
        }

        void impl_Loaded(object sender, RoutedEventArgs e)
        {
            if (Loaded != null)
            {
                Loaded(this, e);
            }
        }

        private void ResetVirtual()
        {
            // Virtualization is on only above 100 items: 101 gives true, exactly 100 gives false,
            // and a null source gives false.
            if (ItemsSource != null &&
                100 < ItemsSource.Count)
            {
                GetImpl().IsVirtual = true;
            }
            else
            {
                GetImpl().IsVirtual = false;
            }
        }

        /// <summary>
        /// 지정한 인덱스 아이템을 가져온다
        /// </summary>
        public ITalretecData GetItemAt(int index)
        {
            return ItemsSource.GetAt(index);
        }

        /// <summary>
        /// 중복되는 값이 있는 경우 가장 첫번째 index
        /// </summary>
        public int GetFirstItemIndex(string caption)
        {
            var items = this.ItemsSource;
            // Linear scan using ordinal, case-sensitive string equality, so "abc" does not match
            // "ABC". It returns -1 when nothing matches or the source is empty.
            for (int i = 0; i < items.Count; i++)
            {
                if (items.GetAt(i).Caption == caption)
                {
                    return i;
                }
            }

            return -1;
        }

        public void SetNoList(string text)
        {
            GetImpl().NoListText = text;
        }

        public void ScrollToTop()
        {
            GetImpl().ScrollToTop();
        }

        public void ScrollToBottom()
        {
            GetImpl().ScrollToBottom();
        }

        public int GetItemIndex(Data item)
        {
            return GetImpl().GetItemIndex(item);
        }

        /// <summary>
        /// The native control, created on first use by GetImpl and cleared by Dispose.
        /// </summary>
        ListImpl impl;
        private ListImpl GetImpl()
        {
            // Every member reaches the control through here, so the first access of any kind
            // creates it and wires the twelve impl events. UnregisterEvent removes the same
            // twelve.
            if (impl == null)
            {
                impl = new ListImpl(this.Engine);
                impl.Commanding += new EventHandler<SelectionChangedEventArgs>(impl_Commanding);
                impl.ItemClick += new EventHandler(impl_ItemClick);
                impl.ItemDoubleClick += new MouseButtonEventHandler(impl_ItemDoubleClick);
                impl.CheckStateChanged += new ItemEventHandler<int>(impl_CheckStateChanged);
                impl.ExecuteContextMenu += new EventHandler<EventArgs>(impl_ExecuteContextMenu);
                impl.SelectionChanged += new SelectionChangedEventHandler(impl_SelectionChanged);
                impl.ItemKeyDown += new KeyEventHandler(impl_ItemKeyDown);
                impl.PreviewKeyDown += new KeyEventHandler(impl_PreviewKeyDown);
                impl.CheckValid += new RoutedEventHandler(impl_CheckValid);
                impl.Loaded += new RoutedEventHandler(impl_Loaded);
                impl.Unloaded += new RoutedEventHandler(impl_Unloaded);
                impl.AddButtonClick += new EventHandler(Impl_AddButtonClick);
            }
            return impl;
        }

        private void Impl_AddButtonClick(object sender, EventArgs e)
        {
            EventHandler handler = this.AddButtonClick;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        void impl_Unloaded(object sender, RoutedEventArgs e)
        {
            // When unlocked and CompatItems is set, unloading marks every item in the source with
            // IsCompatibility, casting each item to Data.
            if (!IsEventLock && CompatItems != null && ItemsSource != null)
            {
                foreach (Data item in ItemsSource)
                {
                    item.IsCompatibility = true;
                }
            }
        }

        void impl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // On a selection change made while unlocked, with CompatItems set, compatibility is
            // applied through the engine's CompatManager. Its tooltip is then opened or closed
            // according to VisibleCompatToolTip.
            if (!IsEventLock && CompatItems != null)
            {
                this.Engine.CompatManager.SetCompatibility(this, CompatItems);
                if (VisibleCompatToolTip)
                {
                    this.Engine.CompatManager.OpenToolTip(this, CompatItems, true);
                }
                else
                {
                    this.Engine.CompatManager.CloseToolTip(this, CompatItems, true, false);
                }
            }
        }

        void impl_CheckValid(object sender, RoutedEventArgs e)
        {
            // Re-raises the event with the widget as sender; the double-click path also raises
            // CheckValid directly.
            RoutedEventHandler handler = CheckValid;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
