/*
 * Wraps a lazily created ListViewImpl and shows the rows of a DataTable bound through the table's
 * DefaultView, together with headers, selection, check state and column visibility. The native
 * control is reached through GetImpl, which creates it on first use and subscribes to its events.
 * The private handlers then forward those events to this widget's public events. Programmatic
 * changes such as row edits, selection and check updates set IsEventLock around the change, and
 * the handlers skip forwarding while it is true. Item double-clicks and selection changes also run
 * the bound command through the engine's ActorManager, and clicks and selection changes refresh
 * the compat tooltip.
 */
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Talretec.Controls.Widgets
{
    public class ListView : Widget
    {
        /// <summary>
        /// Native control behind the members; GetImpl creates it on demand and Dispose releases it.
        /// </summary>
        private ListViewImpl impl;
        /// <summary>
        /// Reused buffer for the CheckableIndexes getter. It is cleared and refilled on each read,
        /// so every read returns the same list instance.
        /// </summary>
        private List<int> checkableIndexes = new List<int>();
        /// <summary>
        /// Reused buffer for the SelectedIndexes getter, cleared and refilled on each read like
        /// checkableIndexes.
        /// </summary>
        private List<int> selectedIndexes = new List<int>();
        private bool disposed = false;

        public string Caption { get { return GetImpl().Caption; } set { GetImpl().Caption = value; } }
        public ContainerType ContainerType { get { return GetImpl().ContainerType; } set { GetImpl().ContainerType = value; } }        
        /// <summary>
        /// The setter sets the index and scrolls to the item while IsEventLock is true, so the
        /// resulting selection change is not forwarded to SelectionChanged or to the bound command.
        /// </summary>
        public int SelectedIndex { get { return GetImpl().SelectedIndex; } set { IsEventLock = true; GetImpl().SelectedIndex = value; GetImpl().ScrollToSelectedItem(); IsEventLock = false; } }
        public IList<int> CheckableIndexes
        {
            get
            {
                // Scans the table rows in order and records the index of each row whose first cell
                // holds a checked CheckableData. Rows with any other first cell still advance the
                // index but are never listed. For example, first cells of checked, unchecked, text
                // and checked give { 0, 3 }.
                checkableIndexes.Clear();
                int index = 0;
                foreach (DataRow data in dataTable.Rows)
                {
                    var checkableData = data.ItemArray[0] as CheckableData;
                    if (checkableData != null)
                    {
                        if (checkableData.IsChecked)
                        {
                            checkableIndexes.Add(index);
                        }
                    }
                    ++index;
                }
                return checkableIndexes;
            }
            set
            {
                // A null list leaves every check state unchanged; an empty list unchecks every
                // CheckableData row.
                if (value == null)
                {
                    return;
                }

                IsEventLock = true;

                // count points at the next wanted index in the supplied list; the list must be
                // sorted ascending for every index to be matched. For example, with { 1,
                // 3 } rows 1 and 3 are checked, while with { 3, 1 } only row 3 is.
                int count = 0;
                var reissueList = value;
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    var checkableData = dataTable.Rows[i].ItemArray[0] as CheckableData;
                    if (checkableData != null)
                    {
                        // Each CheckableData row is unchecked first, so rows not named in the list
                        // end up unchecked.
                        checkableData.IsChecked = false;
                        if (0 <= count && count < reissueList.Count && 0 < reissueList.Count)
                        {
                            if (i == reissueList[count])
                            {
                                checkableData.IsChecked = true;
                                ++count;
                            }
                        }
                    }
                }
                IsEventLock = false;
            }
        }
        
        public IList<int> SelectedIndexes
        {
            get
            {
                // Collects, in item order, the position of each item found in SelectedItems. The
                // result is therefore ascending, whatever order the items were selected in.
                selectedIndexes.Clear();
                int index = -1;
                foreach (DataRowView data in GetImpl().Items)
                {
                    if (GetImpl().SelectedItems.Contains(data))
                    {
                        index = GetImpl().Items.IndexOf(data);
                        if (index != -1)
                        {
                            selectedIndexes.Add(index);
                        }
                    }
                }
                return selectedIndexes;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                // In single-selection mode a list of indexes is ignored and the current selection
                // stays.
                if (GetImpl().SelectionMode == System.Windows.Controls.SelectionMode.Single)
                {
                    return;
                }

                IsEventLock = true;
                // Replaces the selection rather than extending it. Out-of-range indexes are
                // skipped, so { -1, 0, 99 } on a five-row list selects only row 0.
                GetImpl().SelectedItems.Clear();
                foreach (var item in value)
                {
                    if (item >= 0 && item < GetImpl().Items.Count)
                    {
                        GetImpl().SelectedItems.Add(GetImpl().Items[item]);
                    }
                }
                IsEventLock = false;
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<ListViewHeaderData> Header { get { return GetImpl().Header; } set { IsEventLock = true; GetImpl().Header = value; IsEventLock = false; } }
        /// <summary>
        /// The setter stores the table, uses it as DataContext and binds its DefaultView as the
        /// items source. The value must not be null, because its DefaultView is read.
        /// </summary>
        public DataTable dataTable { get { return GetImpl().DataTable; } set { IsEventLock = true; GetImpl().DataTable = value; GetImpl().DataContext = value; GetImpl().ItemsSource = value.DefaultView; IsEventLock = false; } }
        /// <summary>
        /// Counts rows in the table itself, so rows hidden by a view filter are still included.
        /// </summary>
        public int RowCount { get { if (GetImpl().DataTable == null || GetImpl().DataTable.Rows == null) { return 0; } return GetImpl().DataTable.Rows.Count; } }
        public bool SupportSort { get; set; }
        public ListSelectionMode SelectionMode
        {
            get
            {
                // Disabled highlighting outranks any selection mode, so the getter reports Disable
                // whenever IsHighLighted is false.
                if (GetImpl().IsHighLighted == false)
                {
                    return ListSelectionMode.Disable;
                }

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
                // Any other WPF mode value reads as Single.
                return ListSelectionMode.Single;
            }

            set
            {
                // Single, Multiple and Extended set only the WPF selection mode and leave
                // IsHighLighted as it is. Disable only turns highlighting off and keeps the
                // current selection mode.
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
                else if (value == ListSelectionMode.Disable)
                {
                    GetImpl().IsHighLighted = false;
                }
            }
        }

        public bool HeaderVisibility { get { return GetImpl().HeaderVisibility == System.Windows.Visibility.Visible; } set { GetImpl().HeaderVisibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; } }
        public bool GripperVisibility
        {
            get
            {
                // Any state other than Visible, including Hidden, reads as false; setting false
                // collapses the gripper.
                if (GetImpl().GripperVisibility != System.Windows.Visibility.Visible)
                {
                    return false;
                }

                return true;
            }
            set { GetImpl().GripperVisibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
        }
        public System.Windows.Controls.ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return GetImpl().VerticalScrollBarVisibility; }
            set { GetImpl().VerticalScrollBarVisibility = value; }
        }

        // Native에 설정된 값은 Get될 수 없으므로 Set만 제공-
        public double? DefaultWidth { set { GetImpl().DefaultWidth = value; } }
        public double? DefaultHeight { set { GetImpl().DefaultHeight = value; } }
        
        public string ClickedHeaderColumnText { get { return GetImpl().ClickedHeaderColumnText; } }
        public double ItemHeight
        {
            get { return GetImpl().ItemHeight; }
            set { GetImpl().ItemHeight = value; }
        }      
        public bool IsKeyboardFocusInItem { get { return GetImpl().IsKeyboardFocusInItem; } set { GetImpl().IsKeyboardFocusInItem = value; } }

        /// <summary>
        /// Public events raised by the handlers below. All except PrevButtonClicked and
        /// NextButtonClicked are withheld while IsEventLock is true.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged;
        public event RoutedEventHandler ItemDbClicked, ItemClicked, HeaderDbClicked, HeaderClicked;
        public event KeyEventHandler KeyDown;
        public event MouseButtonEventHandler MouseRightButtonUp;
        public event EventHandler PrevButtonClicked;
        public event EventHandler NextButtonClicked;
        public event ScrollChangedEventHandler ScrollChanged;
        public event EventHandler Commanding;
			
        /// <summary>
        /// A null table or header list is replaced with an empty one, so the native control always
        /// gets a table and a header collection. The first GetImpl call here creates the control
        /// and subscribes its events. KeyDown is subscribed separately here, and then the first row
        /// is preselected.
        /// </summary>
        protected ListView(Engine engine, List<ListViewHeaderData> header, DataTable data) : base(engine)
        {
            if (data == null)
            {
                data = new DataTable();
            }

            if (header == null)
            {
                header = new List<ListViewHeaderData>();
            }

            GetImpl().Header = new System.Collections.ObjectModel.ObservableCollection<ListViewHeaderData>(header);
            GetImpl().DataTable = data;
            GetImpl().DataContext = data;
            GetImpl().ItemsSource = data.DefaultView;
            GetImpl().KeyDown += ListView_KeyDown;
            GetImpl().SelectedIndex = 0;
            SupportSort = true;
        }

        /// <summary>
        /// Factory that runs the virtual Init only after the constructor has finished.
        /// </summary>
        public static ListView Create(Engine engine, List<ListViewHeaderData> header, DataTable data)
        {
            var listView = new ListView(engine, header, data);
            listView.Init();
            return listView;
        }

        protected override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// The disposed flag turns repeat calls into no-ops. Events are unsubscribed before the
        /// native control is disposed, and the base class is disposed whether or not disposing is
        /// true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed == false)
            {
                if (disposing)
                {
                    UnregisterEvent();
                    if (selectedIndexes != null)
                    {
                        selectedIndexes.Clear();
                        selectedIndexes = null;
                    }
                    if (impl != null)
                    {
                        impl.Dispose();
                        impl = null;
                    }
                }
                base.Dispose(disposing);

                disposed = true;
            }
        }

        /// <summary>
        /// Detaches each handler that GetImpl and the constructor attached to the native control,
        /// then disposes this widget's own events.
        /// </summary>
        private void UnregisterEvent()
        {
            if (impl != null)
            {
                impl.KeyDown -= ListView_KeyDown;
                impl.SelectionChanged -= impl_SelectionChanged;
                impl.ItemDbClicked -= impl_ItemDbClicked;
                impl.ItemClicked -= impl_ItemClicked;
                impl.HeaderDbClicked -= impl_HeaderDbClicked;
                impl.HeaderClicked -= impl_HeaderClicked;
                impl.PreviewMouseRightButtonUp -= impl_MouseRightButtonUp;
                impl.PrevButtonClicked -= impl_PrevButtonClicked;
                impl.NextButtonClicked -= impl_NextButtonClicked;
                impl.ScrollChanged -= impl_ScrollChanged;
                impl.DataContextChanged -= impl_DataContextChanged;
                impl.LostFocus -= impl_LostFocus;
            }

            SelectionChanged.Dispose();
            ItemDbClicked.Dispose();
            ItemClicked.Dispose();
            HeaderDbClicked.Dispose();
            HeaderClicked.Dispose();
            KeyDown.Dispose();
            MouseRightButtonUp.Dispose();
            PrevButtonClicked.Dispose();
            NextButtonClicked.Dispose();
            ScrollChanged.Dispose();
            Commanding.Dispose();
        }

        /// <summary>
        /// The list holds no child views, so a search by id yields null.
        /// </summary>
        public override Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        public override Controls.Manager.IMnemonicContainer DoMnemonic()
        {
            // A mnemonic key moves focus to the list before the base handling runs.
            Focus();
            return base.DoMnemonic();
        }

        /// <summary>
        /// Right-button release comes from the native control's preview event and is forwarded only
        /// when unlocked.
        /// </summary>
        private void impl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (IsEventLock == false)
            {
                if (MouseRightButtonUp != null)
                {
                    MouseRightButtonUp(this, e);
                }
            }
        }

        private void impl_HeaderDbClicked(object sender, RoutedEventArgs e)
        {
            if (IsEventLock == false)
            {
                if (HeaderDbClicked != null)
                {
                    HeaderDbClicked(this, e);
                }
            }
        }

        private void impl_HeaderClicked(object sender, RoutedEventArgs e)
        {
            if (IsEventLock == false)
            {
                if (HeaderClicked != null)
                {
                    HeaderClicked(this, e);
                }
            }
        }

        /// <summary>
        /// When unlocked, a double-click runs three steps in order: the bound command through
        /// ActorManager, then Commanding, then ItemDbClicked. The running source type is set from
        /// ContainerType before Run is called.
        /// </summary>
        private void impl_ItemDbClicked(object sender, RoutedEventArgs e)
        {
            if (IsEventLock == false)
            {
                if (CommandRef != null)
                {
                    // The arguments are built with Done_Click and then switched to
                    // Done_DoubleClick, so the actor receives the double-click type.
                    RunEventArgs eventArg = new RunEventArgs(Engine, this, CommandType.Done_Click);
                    eventArg.CommandType = CommandType.Done_DoubleClick;
                    Engine.ActorManager.SetRunningSourceType(this.ContainerType);
                    Engine.ActorManager.Run(eventArg);
                }

                if (Commanding != null)
                {
                    Commanding(this, e);
                }

                if (ItemDbClicked != null)
                {
                    ItemDbClicked(this, e);
                }
            }
        }

        private void impl_ItemClicked(object sender, RoutedEventArgs e)
        {
            if (IsEventLock == false)
            {
                if (ItemClicked != null)
                {
                    ItemClicked(this, e);
                }
            }

            // compat
            if (CompatItems != null)
            {
                // The compat tooltip is refreshed even while IsEventLock is true. It is opened or
                // closed according to VisibleCompatToolTip.
                Engine.CompatManager.SetCompatibility(this, CompatItems);
                if (VisibleCompatToolTip == true)
                {
                    Engine.CompatManager.OpenToolTip(this, CompatItems, true);
                }
                else
                {
                    Engine.CompatManager.CloseToolTip(this, CompatItems, true, false);
                }
            }
        }

        /// <summary>
        /// Forwards native key presses; the constructor subscribes this handler, not GetImpl.
        /// </summary>
        private void ListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (IsEventLock == false)
            {
                if (KeyDown != null)
                {
                    KeyDown(this, e);
                }
            }
        }
        
        /// <summary>
        /// Follows the same sequence as the double-click handler but with Done_Click: command,
        /// Commanding, then SelectionChanged, all skipped while locked. The compat tooltip update
        /// runs regardless of the lock.
        /// </summary>
        private void impl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsEventLock == false)
            {
                if (CommandRef != null)
                {
                    RunEventArgs eventArg = new RunEventArgs(Engine, this, CommandType.Done_Click);
                    eventArg.CommandType = CommandType.Done_Click;
                    Engine.ActorManager.SetRunningSourceType(this.ContainerType);
                    Engine.ActorManager.Run(eventArg);
                }

                if (Commanding != null)
                {
                    Commanding(this, e);
                }

                if (SelectionChanged != null)
                {
                    SelectionChanged(this, e);
                }
            }

            // compat
            if (CompatItems != null)
            {
                Engine.CompatManager.SetCompatibility(this, CompatItems);
                if (VisibleCompatToolTip == true)
                {
                    Engine.CompatManager.OpenToolTip(this, CompatItems, true);
                }
                else
                {
                    Engine.CompatManager.CloseToolTip(this, CompatItems, true, false);
                }
            }
        }

        private void impl_LostFocus(object sender, RoutedEventArgs e)
        {
            // compat
            if (CompatItems != null)
            {
                // Losing focus closes the compat tooltip, passing different flags than the click
                // and selection paths.
                Engine.CompatManager.CloseToolTip(this, CompatItems, false, false);
            }
        }

        /// <summary>
        /// Adds one row built from the values in column order. The lock keeps events raised by the
        /// change from being forwarded.
        /// </summary>
        public void AddRow(params object[] row)
        {
            IsEventLock = true;
            GetImpl().DataTable.Rows.Add(row);
            IsEventLock = false;
        }

        public void InsertRow(object[] row, int index)
        {
            IsEventLock = true;
            // NewRow gives a row with the table's schema, which is filled from the array and
            // placed at index.
            var dr = GetImpl().DataTable.NewRow();
            dr.ItemArray = row;
            GetImpl().DataTable.Rows.InsertAt(dr, index);
            IsEventLock = false;
        }

        public void SetItem(object item, int rowIndex, int colIndex)
        {
            IsEventLock = true;
            GetImpl().DataTable.Rows[rowIndex][colIndex] = item;
            IsEventLock = false;
        }

        public void ReplaceRow(object[] row, int index)
        {
            IsEventLock = true;
            // An index outside 0 to Count-1 does nothing. Otherwise the old row is removed and a
            // new row with the given values is inserted at the same position, so a different row
            // object occupies that index.
            if (index >= 0 && index < GetImpl().DataTable.Rows.Count)
            {
                GetImpl().DataTable.Rows.RemoveAt(index);
                var dr = GetImpl().DataTable.NewRow();
                dr.ItemArray = row;
                GetImpl().DataTable.Rows.InsertAt(dr, index);
            }
            IsEventLock = false;
        }

        public void RemoveRow(int index)
        {
            IsEventLock = true;
            if (index >= 0 && index < GetImpl().DataTable.Rows.Count)
            {
                // DisposeRow is called while the row is still at index, before the table removes
                // it.
                GetImpl().DisposeRow(index);
                GetImpl().DataTable.Rows.RemoveAt(index);
            }
            IsEventLock = false;
        }

        public void SetNoList(string text, Image image = null)
        {
            // A null text or image leaves the current value in place, so either one can be changed
            // alone.
            if (text != null)
            {
                GetImpl().NoListText = text;
            }
            if (image != null)
            {
                GetImpl().NoListImage = image;
            }
        }
        public void ScrollIntoView(object item)
        {
            GetImpl().ScrollIntoView(item);
        }

        public void SetHeaderContextMenu(Views.ContextMenu contextMenu)
        {
            // A null menu leaves any existing header menu unchanged.
            if (contextMenu == null)
            {
                return;
            }
            GetImpl().HeaderContextMenu = contextMenu.GetImpl();
        }

        /// <summary>
        /// ListView의 Column을 숨김 처리한다.
        /// </summary>
        /// <param name="index">Column index</param>
        /// <param name="isHidden">true: 숨김, false: 숨김 처리된 Column을 복원한다.</param>
        public void HideColumn(int index, bool isHidden)
        {
            GetImpl().HideColumn(index, isHidden);
        }

        public bool? IsHiddenColumn(int index)
        {
            return GetImpl().IsHiddenColumn(index);
        }

        private ListViewImpl GetImpl()
        {
            // Creates the native control on the first call and subscribes its events only then, so
            // later calls reuse the same control without subscribing again.
            if (impl == null)
            {
                impl = new ListViewImpl(Engine);
                impl.SelectionChanged += impl_SelectionChanged;
                impl.ItemDbClicked += impl_ItemDbClicked;
                impl.ItemClicked += impl_ItemClicked;
                impl.HeaderDbClicked += impl_HeaderDbClicked;
                impl.HeaderClicked += impl_HeaderClicked;
                impl.PreviewMouseRightButtonUp += impl_MouseRightButtonUp;
                impl.PrevButtonClicked += impl_PrevButtonClicked;
                impl.NextButtonClicked += impl_NextButtonClicked;
                impl.ScrollChanged += impl_ScrollChanged;
                impl.DataContextChanged += impl_DataContextChanged;
                impl.LostFocus += impl_LostFocus;
            }
            return impl;
        }

        private void impl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            e.ToString();
        }

        /// <summary>
        /// Forwards the native sender rather than this widget, unlike the item and header handlers.
        /// </summary>
        private void impl_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (IsEventLock == false)
            {
                if (ScrollChanged != null)
                {
                    ScrollChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// The page buttons are forwarded without checking IsEventLock, and they pass the native
        /// sender.
        /// </summary>
        private void impl_NextButtonClicked(object sender, EventArgs e)
        {
            if (NextButtonClicked != null)
            {
                NextButtonClicked(sender, e);
            }
        }

        private void impl_PrevButtonClicked(object sender, EventArgs e)
        {
            if (PrevButtonClicked != null)
            {
                PrevButtonClicked(sender, e);
            }
        }

        public object GetItem(int rowIndex, int colIndex, bool isView = false)
        {
            // With isView, rowIndex counts rows in DefaultView order, so sorting or filtering
            // changes which row is read; without it, rowIndex counts rows in table order. For
            // example, if sorting puts table row 2 first in the view, GetItem(0, c, true) reads
            // table row 2.
            if (isView)
            {
                return GetImpl().DataTable.DefaultView[rowIndex][colIndex];
            }

            return GetImpl().DataTable.Rows[rowIndex][colIndex];
        }
        public void Clear()
        {
            // Removes every row under the lock, so events raised by the removal are not forwarded.
            IsEventLock = true;
            GetImpl().DataTable.Rows.Clear();
            IsEventLock = false;
        }

        /// <summary>
        /// 특정 Column Header를 반환하는 함수
        /// </summary>
        /// <param name="index"> 반환할 Column Header의 인덱스</param>
        public GridViewColumnHeader GetColumnHeader(int index)
        {
            return GetImpl().GetColumnHeader(index);
        }

        /// <summary>
        /// index에 해당하는 ListViewItem에서 ItemFocus
        /// </summary>
        /// <param name="index">ItemFocus하고 싶은 index</param>
        public void SetItemFocus(int index)
        {
            // ContainerFromIndex returns null for an item whose container has not been generated,
            // such as one scrolled out of a virtualized view, and then nothing happens.
            if (GetImpl().ItemContainerGenerator.ContainerFromIndex(index) is ListViewItem)
            {
                (GetImpl().ItemContainerGenerator.ContainerFromIndex(index) as ListViewItem).BringIntoView();
                (GetImpl().ItemContainerGenerator.ContainerFromIndex(index) as ListViewItem).Focus();
            }
        }

        /// <summary>
        /// 특정 인덱스에 대한 ListViewItem을 반환한다. 만약에 삭제된 경우에는 null을 반환한다.
        /// </summary>
        /// <param name="index">ListViewItem을 반환하고 싶은 특정 인덱스</param>
        public ListViewItem GetListViewItem(int index)
        {
            // A negative index returns this new, unattached item instead of null. Any other index
            // returns the generated container, which is null when none exists for that index.
            ListViewItem listViewItem = new ListViewItem();

            if (index >= 0)
            {
                listViewItem = GetImpl().ItemContainerGenerator.ContainerFromIndex(index) as ListViewItem;
            }
            return listViewItem;
        }
    }
}
