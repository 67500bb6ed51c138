/*
 * Wraps a lazily created GridImpl element as a widget container and keeps two parallel collections
 * in step: the children list of Widget objects and the native element's Children. A position in
 * one collection names the same widget in the other. Rows and columns are managed through WPF
 * RowDefinition and ColumnDefinition objects. Inserting or deleting a track shifts the Grid.Row or
 * Grid.Column attached value of later children, so they stay in their cells. Widgets are appended
 * until IsVertLinear is set, then inserted at a list position, which is how Linear keeps list
 * order equal to track order. Create runs Init after the private constructor; without Init the
 * children list stays null, and Count, Find and GetAt report nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using UIElement = System.Windows.UIElement;
using FrameworkElement = System.Windows.FrameworkElement;
using Grid = Talretec.Controls.Panels.Grid;
using Panel = System.Windows.Controls.Panel;
using Talretec.Controls.Native;

namespace Talretec.Controls.Panels
{
    /// <summary>
    /// 그리드 컨테이너
    /// </summary>
    public sealed class Grid : Talretec.Controls.Panels.Panel, ITalretecGrid, IWidgetCollection
    {
        /// <summary>
        /// Shared star length of 1, so every track requested with -2 takes an equal share of the
        /// remaining space with the other -2 tracks.
        /// </summary>
        private static System.Windows.GridLength fillGridLength = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
        /// <summary>
        /// Shared Auto length; for Auto the 1 plays no part in sizing, so a track made from it
        /// sizes to its content.
        /// </summary>
        private static System.Windows.GridLength fitGridLength = new System.Windows.GridLength(1, System.Windows.GridUnitType.Auto);
        /// <summary>
        /// Created on first use by GetImpl, which also subscribes to its ChildrenChanged; Dispose
        /// and UnregisterEvent read the field directly because null there means no element was ever
        /// created.
        /// </summary>
        private GridImpl impl;

        /// <summary>
        /// 내장 위젯들
        /// </summary>
        private List<Widget> children;

        /// <summary>
        /// 자식 컬렉션이 변경되면 발생하는 이벤트
        /// </summary>
        public EventHandler ChildrenChanged;
        /// <summary>
        /// Set at the end of Dispose so a second call returns at once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Allocates the children list before anything can add to it; setting BorderVisibility here
        /// also makes GetImpl create the native element.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            children = new List<Widget>();
            BorderVisibility = false;
        }

        /// <summary>
        /// 객체화
        /// </summary>
        /// <param name="engine">해당 엔진</param>
        /// <returns>생성된 객체</returns>
        public static Grid Create(Engine engine)
        {
            Talretec.Controls.Panels.Grid value = new Talretec.Controls.Panels.Grid(engine);
            // Init must run after construction; it allocates the list that Add, Find and Count
            // depend on.
            value.Init();
            return value;
        }

        /// <summary>
        /// Write-only; maps to the native ShowGridLines, which Init turns off.
        /// </summary>
        public bool BorderVisibility { set => GetImpl().ShowGridLines = value; }
        /// <summary>
        /// 행의 갯수
        /// </summary>
        public int RowCount { get => GetImpl().RowDefinitions == null ? 0 : GetImpl().RowDefinitions.Count; }
        /// <summary>
        /// 열의 갯수
        /// </summary>
        public int ColCount { get => GetImpl().ColumnDefinitions == null ? 0 : GetImpl().ColumnDefinitions.Count; }
        /// <summary>
        /// 세로 선형 여부
        /// </summary>
        public bool? IsVertLinear { private get => GetImpl().IsVertLinear; set => GetImpl().IsVertLinear = value; }

        public bool IsRadioOwner
        {
            get
            {
                return GetImpl().IsRadioOwner;
            }
            set
            {
                GetImpl().IsRadioOwner = value;
            }
        }

        public System.Windows.Media.Brush Background
        {
            get
            {
                return GetImpl().Background;
            }

            set
            {
                GetImpl().Background = value;
            }
        }

        /// <summary>
        /// Private, so Create, which follows it with Init, is how an instance is built.
        /// </summary>
        private Grid(Engine engine) : base(engine) { }

        /// <summary>
        /// Releases in order: the event link, every child widget and the list, the native element,
        /// then the base class; with children null afterwards, Count is 0 and Find, GetAt and
        /// DetachAt return null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                UnregisterEvent();
                if (children != null)
                {
                    foreach (Widget widget in children)
                        widget.Dispose();
                    children.Clear();
                    children = null;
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

        /// <summary>
        /// Unsubscribes only if the element was created, so disposing an unused Grid does not build
        /// one through GetImpl.
        /// </summary>
        private void UnregisterEvent()
        {
            if (impl != null)
                impl.ChildrenChanged -= impl_ChildrenChanged;
            ChildrenChanged.Dispose();
        }

        /// <summary>
        /// ID 로 노드 찾기
        /// </summary>
        /// <param name="id">노드의 ID</param>
        /// <param name="descendant">후손 검색 여부</param>
        /// <returns>찾은 노드</returns>
        public override ITalretecView Find(string id, bool descendant)
        {
            // An empty id or a disposed grid finds nothing. The search is depth first: a child's
            // Id is checked, then its whole subtree, before the next sibling, so the first match
            // in that order is returned.
            if (string.IsNullOrEmpty(id) || children == null)
                return null;
            foreach (Widget widget in children)
            {
                if (widget.Id == id)
                    return widget;
                if (descendant)
                {
                    ITalretecView child = widget.Find(id, descendant);
                    if (child != null)
                        return child;
                }
            }
            return null;
        }

        /// <summary>
        /// 갱신하기
        /// </summary>
        /// <param name="flag">갱신 플래그</param>
        public override void Update(int flag)
        {
            base.Update(flag);
            // The grid's own base update has already run; children are updated only while this
            // grid is Visible.
            if (Visibility != AttrType.Visibility.Visible)
                return;
            if (children != null)
            {
                foreach (Widget widget in children)
                    widget.Update(flag);
            }
        }

        /// <summary>
        /// 프레임워크 구현체 반환
        /// </summary>
        /// <returns>프레임워크 구현체 객체</returns>
        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// 특정 위치의 표준위젯 반환
        /// </summary>
        /// <param name="index">위치</param>
        /// <returns>표준위젯</returns>
        public override ITalretecWidget GetAt(int index)
        {
            if (children == null)
                return null;
            // ElementAt on a List uses its indexer, so an index outside 0..Count-1 throws
            // ArgumentOutOfRangeException rather than returning null.
            return children.ElementAt(index);
        }

        /// <summary>
        /// 특정 위치에 위젯 추가
        /// </summary>
        /// <param name="widget">위젯</param>
        /// <param name="index">위치</param>
        public void Add(Widget widget, int index)
        {
            // Null is ignored, which also covers arguments the other overloads failed to cast to
            // Widget.
            if (widget == null)
                return;
            if (widget is Talretec.Controls.Widgets.Button)
                (widget as Talretec.Controls.Widgets.Button).ToButton();
            // Parent is assigned even when the index checks below skip the insertion.
            widget.Parent = this;
            // With IsVertLinear unset, the widget is appended and index is ignored. Once it is
            // set, the widget goes to position index, which must not exceed the current count or
            // nothing is inserted.
            if (IsVertLinear == null)
                GetImpl().Children.Add(widget.GetNativeImpl() as UIElement);
            else
            {
                if(index <= this.GetImpl().Children.Count)
                    GetImpl().Children.Insert(index, widget.GetNativeImpl() as UIElement);
            }
            // The same choice is made on the widget list so both collections keep one order;
            // DetachAt and Linear's Remove rely on a position in one matching the other.
            if (children != null)
            {
                if (IsVertLinear == null)
                    children.Add(widget);
                else
                {
                    if (index <= children.Count)
                        children.Insert(index, widget);
                }
            }
            // The container's item margin is applied only when one has been set.
            if (ItemMargin != null)
                ApplyItemMargin(widget);
        }


        /// <summary>
        /// Uses index 0: appended while IsVertLinear is null, otherwise placed at the front.
        /// </summary>
        public override void Add(ITalretecWidget widget)
        {
            Add(widget as Widget, 0);
        }

        /// <summary>
        /// Reports 0 after Dispose, when the list is null.
        /// </summary>
        public override int Count => children != null ? children.Count : 0;

        /// <summary>
        /// Returns the live list, not a copy; code that removes widgets while walking it must copy
        /// it first, as DeleteRow and DeleteCol do.
        /// </summary>
        public override List<Widget> Children => children;

        IList<Widget> IWidgetCollection.Children => Children;

        public void Add(ITalretecWidget widget, int rowIndex, int colIndex, int colSpan = 1, int rowSpan = 1, int index = 0)
        {
            Add(widget as Widget, rowIndex, colIndex, colSpan, rowSpan, index);
        }


        /// <summary>
        /// Re-raises the element's notification with this Grid as sender, so a listener such as
        /// Linear sees the wrapper rather than the element.
        /// </summary>
        private void impl_ChildrenChanged(object sender, EventArgs e)
        {
            if (ChildrenChanged != null)
                ChildrenChanged(this, e);
        }

        /// <summary>
        /// 컬럼 추가
        /// </summary>
        /// <param name="width">넓이(-1:Auto, -2:Fill, 그 외: 픽셀 값)</param>
        /// <param name="minWidth">최소 넓이</param>
        public void AddCol(double width, bool isInLinear = false, double minWidth = 0)
        {
            // Width follows GetGridLength: -2 gives a star column and -1 an Auto column. Any other
            // value is pixels unless isInLinear is true, which gives Auto. For example,
            // AddCol(120) is 120 pixels wide but AddCol(120, true) sizes to its content.
            ColumnDefinition colDef = new ColumnDefinition();
            colDef.Width = GetGridLength(width, isInLinear);
            colDef.MinWidth = minWidth;
            GetImpl().ColumnDefinitions.Add(colDef);
        }

        /// <summary>
        /// Every child already in column index or to its right moves one column right and keeps its
        /// cell: inserting at 1 leaves column 0 alone and moves column 2 to 3. Callers add the new
        /// widget after this call, so it is not shifted.
        /// </summary>
        public void InsertCol(int index, double width, bool isInLinear = false)
        {
            ColumnDefinition colDef = new ColumnDefinition();
            colDef.Width = GetGridLength(width, isInLinear);
            GetImpl().ColumnDefinitions.Insert(index, colDef);
            foreach (FrameworkElement child in GetImpl().Children)
            {
                int column = System.Windows.Controls.Grid.GetColumn(child);
                if (column >= index)
                    System.Windows.Controls.Grid.SetColumn(child, column + 1);
            }
        }

        /// <summary>
        /// Removes the definition when index is in range. Widgets placed in that column are removed
        /// and disposed, and those to its right move one column left. Deleting column 1 of four
        /// disposes the widget there and moves the one in column 3 to column 2.
        /// </summary>
        public void DeleteCol(int index)
        {
            if (index < GetImpl().ColumnDefinitions.Count)
                GetImpl().ColumnDefinitions.RemoveAt(index);
            // Walks a copy because Remove takes widgets out of the live list, which would
            // otherwise break the enumeration.
            foreach (Widget widget in new System.Collections.Generic.List<Widget>(Children))
            {
                int depth = System.Windows.Controls.Grid.GetColumn(widget.GetNativeImpl());
                if (depth == index)
                    Remove(widget);
                else if (depth > index)
                    System.Windows.Controls.Grid.SetColumn(widget.GetNativeImpl(), depth - 1);
            }
        }

        /// <summary>
        /// 행(row) 추가
        /// </summary>
        /// <param name="height">높이</param>
        /// <param name="minHeight">최소 높이</param>
        public void AddRow(double height, bool isInLinear = false, double minHeight = 0)
        {
            // Height uses the same mapping as AddCol; minHeight is applied as given.
            RowDefinition rowDef = new RowDefinition();
            rowDef.Height = GetGridLength(height, isInLinear);
            rowDef.MinHeight = minHeight;
            GetImpl().RowDefinitions.Add(rowDef);
        }

        /// <summary>
        /// Same shifting as InsertCol but on Grid.Row: children in row index or below move down
        /// one, freeing row index for the widget the caller places next.
        /// </summary>
        public void InsertRow(int index, double height, bool isInLinear = false)
        {
            RowDefinition rowDef = new RowDefinition();
            rowDef.Height = GetGridLength(height, isInLinear);
            GetImpl().RowDefinitions.Insert(index, rowDef);
            foreach (FrameworkElement child in GetImpl().Children)
            {
                int row = System.Windows.Controls.Grid.GetRow(child);
                if (row >= index)
                    System.Windows.Controls.Grid.SetRow(child, row + 1);
            }
        }

        /// <summary>
        /// Returns null for a row at or beyond RowCount. Otherwise it returns a new, possibly empty
        /// list of widgets whose Grid.Row equals index, so a widget spanning several rows is listed
        /// only under its top row.
        /// </summary>
        public List<Widget> GetRowWidget(int index)
        {
            if(index >= GetImpl().RowDefinitions.Count)
                return null;
            List<Widget> widgets = new List<Widget>();
            foreach (Widget widget in Children)
            {
                int depth = System.Windows.Controls.Grid.GetRow(widget.GetNativeImpl());
                if (depth == index)
                    widgets.Add(widget);
            }
            return widgets;
        }


        /// <summary>
        /// 특정 행 삭제
        /// </summary>
        /// <param name="index">행의 위치</param>
        public void DeleteRow(int index)
        {
            if (index < GetImpl().RowDefinitions.Count)
                GetImpl().RowDefinitions.RemoveAt(index);
            // Copied for the same reason as in DeleteCol. Widgets in the deleted row are disposed,
            // and those below move up one row.
            foreach (Widget widget in new System.Collections.Generic.List<Widget>(Children))
            {
                int depth = System.Windows.Controls.Grid.GetRow(widget.GetNativeImpl());
                if (depth == index)
                    Remove(widget);
                else if (depth > index)
                    System.Windows.Controls.Grid.SetRow(widget.GetNativeImpl(), depth - 1);
            }
        }

        /// <summary>
        /// 위젯 추가
        /// </summary>
        /// <param name="widget">위젯</param>
        /// <param name="rowIndex">행 위치</param>
        /// <param name="colIndex">열 위치</param>
        /// <param name="colSpan">넓이</param>
        /// <param name="rowSpan">높이</param>
        public void Add(Widget widget, int rowIndex, int colIndex, int colSpan = 1, int rowSpan = 1, int index = 0)
        {
            // Row, column and spans are set on the native element before it enters the grid, so it
            // is laid out in its cell from the start.
            System.Windows.Controls.Grid.SetRow(widget.GetNativeImpl(), rowIndex);
            System.Windows.Controls.Grid.SetColumn(widget.GetNativeImpl(), colIndex);
            System.Windows.Controls.Grid.SetRowSpan(widget.GetNativeImpl(), rowSpan);
            System.Windows.Controls.Grid.SetColumnSpan(widget.GetNativeImpl(), colSpan);
            // The list position is rowIndex unless that is 0, then colIndex. In a vertical Linear
            // with one column, the third widget gets row 2 and position 2, an append. In a
            // horizontal Linear, the row is 0, so position follows the column.
            Add(widget, rowIndex != 0 ? rowIndex : colIndex);
        }

        /// <summary>
        /// 특정 위젯 삭제
        /// </summary>
        /// <param name="widget">위젯</param>
        /// <returns>삭제된 위치(찾지 못하면 -1)</returns>
        public int Remove(Widget widget)
        {
            // Returns -1 for null or for a widget whose element is not a child here. Otherwise it
            // returns the native position the element held, which Linear uses as the track to
            // delete. The widget is disposed after it is detached.
            if (widget == null)
                return -1;
            int index = GetImpl().Children.IndexOf(widget.GetNativeImpl());
            if (index == -1)
                return -1;

            Detach(widget);
            widget.Dispose();
            return index;
        }

        public Widget Detach(Widget widget)
        {
            // Returns null, touching neither collection, when the element is not a child here;
            // otherwise it is removed from both and returned undisposed.
            if (!GetImpl().Children.Contains(widget.GetNativeImpl()))
                return null;
            GetImpl().Children.Remove(widget.GetNativeImpl());
            if (children != null)
                children.Remove(widget);
            return widget;
        }

        /// <summary>
        /// Removes the same position from both collections by number, which matches the right
        /// element only while the two share one order; an out-of-range index throws in ElementAt
        /// before anything is removed.
        /// </summary>
        public Widget DetachAt(int index)
        {
            if (children == null)
                return null;
            Widget widget = children.ElementAt(index);
            if (widget == null)
                return null;
            GetImpl().Children.RemoveAt(index);
            children.RemoveAt(index);
            return widget;
        }

        public void DetachAll()
        {
            if (Count <= 0)
                return;
            // Runs from the last position down so each removal leaves the lower indices valid; the
            // widgets are not disposed, and all row and column definitions remain.
            for (int i = Count - 1; i >= 0; i--)
                DetachAt(i);
        }


        /// <summary>
        /// 특정 위치 삭제
        /// </summary>
        /// <param name="index">위치</param>
        /// <returns>삭제되면 true</returns>
        public bool RemoveAt(int index)
        {
            // DetachAt plus disposal; false when the grid is disposed or the stored entry is null.
            Widget widget = DetachAt(index);
            if (widget != null)
            {
                widget.Dispose();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 특정 뷰의 위치를 반환
        /// </summary>
        /// <param name="view">뷰</param>
        /// <returns>위치(찾지 못하면 -1)</returns>
        public int FindIndex(View view)
        {
            // The cast to object forces a reference comparison, so any overloaded == on the view
            // types is bypassed; the result is the position in the widget list.
            if (view == null)
                return -1;
            if (children != null)
            {
                for (int i = 0; i < children.Count; i++)
                {
                    if ((object)children[i] == view)
                        return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 모든 위젯 삭제
        /// </summary>
        public void Clear()
        {
            // Disposes and forgets every widget, then RemoveAllDefintions empties the native
            // children and removes all rows and columns, leaving no layout; Linear rebuilds its
            // single track afterwards.
            if (children != null)
            {
                foreach (Widget widget in children)
                    widget.Dispose();
                children.Clear();
            }
            RemoveAllDefintions();
        }

        public void FocusItem(int index)
        {
            GetImpl().FocusItem(index);
        }

        /// <summary>
        /// 지정한 위치의 컬럼의 폭을 반환하고, 그 위치의 현재 넓이를 변경한다.
        /// </summary>
        public ColumnDefinition SetColumnLength(int index, System.Windows.GridLength length)
        {
            // Builds a ColumnDefinition that belongs to no grid, copying the old Width and
            // MinWidth as a backup, then changes only the live column's Width; MaxWidth is not
            // copied, and an index outside ColumnDefinitions throws.
            ColumnDefinition _backup = new ColumnDefinition();
            _backup.Width = GetImpl().ColumnDefinitions[index].Width;
            _backup.MinWidth = GetImpl().ColumnDefinitions[index].MinWidth;
            GetImpl().ColumnDefinitions[index].Width = length;
            return _backup;
        }

        /// <summary>
        /// 지정한 위치의 컬럼의 최소폭을 변경한다.
        /// </summary>
        /// <param name="index">컬럼의 위치</param>
        /// <param name="minWidth">최소폭</param>
        public void SetColumnMinWidth(int index, double minWidth = 0)
        {
            GetImpl().ColumnDefinitions[index].MinWidth = minWidth;
        }

        /// <summary>
        /// SetColumnMinWidth 의 반대 개념. 그리드의 컬럼에 최대폭을 지정한다.
        /// </summary>
        /// <param name="index">지정할 컬럼의 index</param>
        /// <param name="maxWidth">최대폭</param>
        public void SetColumnMaxWidth(int index, double maxWidth = 0)
        {
            GetImpl().ColumnDefinitions[index].MaxWidth = maxWidth;
        }

        /// <summary>
        /// Clears only the native side and leaves the widget list as it is, which is why Clear
        /// empties that list first.
        /// </summary>
        public void RemoveAllDefintions()
        {
            GetImpl().Children.Clear();
            GetImpl().RowDefinitions.Clear();
            GetImpl().ColumnDefinitions.Clear();
        }

        /// <summary>
        /// -2 and -1 are tested before isInLinear, so inside a Linear a star or Auto request is
        /// kept and only pixel sizes fall back to Auto.
        /// </summary>
        private System.Windows.GridLength GetGridLength(double value, bool isInLinear)
        {
            if (value == -2)
                return fillGridLength;
            else if (value == -1)
                return fitGridLength;
            else if (isInLinear)
                return fitGridLength;
            return new System.Windows.GridLength(value, System.Windows.GridUnitType.Pixel);
        }
        
        /// <summary>
        /// Creates the element on the first call and subscribes once, since later calls find impl
        /// already set; most members above reach the element through here, so any of them may
        /// create it.
        /// </summary>
        private GridImpl GetImpl()
        {
            if (impl is null)
            {
                impl = new GridImpl();
                impl.ChildrenChanged += impl_ChildrenChanged;
            }
            return impl;
        }
    }
}
