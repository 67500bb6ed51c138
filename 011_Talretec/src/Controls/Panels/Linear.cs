/*
 * Lays widgets out in a single column or row by driving a Grid. Vertically, the grid has one star
 * column and one row per widget; horizontally, one star row and one column per widget. Add and
 * Insert first create the widget's track, sized from its Height or Width, or from its Stretch
 * alignment when that is NaN. They then place the widget at the matching list position, so list
 * index and track index stay equal. Removing a widget deletes its track and moves later widgets
 * back one, and when the panel empties, SetOrientation rebuilds the single star track.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using LinearPanelImpl = System.Windows.Controls.Grid;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using TalretecNativeImpl = Talretec.Controls.Panels;
using Talretec.Controls.Native;

namespace Talretec.Controls.Panels
{
    public class Linear : Talretec.Controls.Panels.Panel, IWidgetCollection
    {
        /// <summary>
        /// Starts vertical; Init sets it again through the property so the grid's tracks and
        /// IsVertLinear agree with it.
        /// </summary>
        private bool vert = true;

        public bool Vert
        {
            get { return vert; }
            set
            {
                vert = value;
                // SetOrientation runs first because its GetImpl call creates grid, which the next
                // line reads directly. With widgets present SetOrientation changes nothing, so
                // switching direction then only flips IsVertLinear and leaves the existing tracks
                // as they are.
                SetOrientation(vert);
                grid.IsVertLinear = value;
            }
        }
        public bool BorderVisibility
        {
            set => GetImpl().BorderVisibility = value;
        }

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
        /// Created by GetImpl on first use, with its ChildrenChanged forwarded; only Vert, Dispose
        /// and UnregisterEvent read the field directly.
        /// </summary>
        private Grid grid;

        /// <summary>
        /// Protected so the class can be derived from; Create follows it with Init.
        /// </summary>
        protected Linear(Engine engine) : base(engine) { }

        /// <summary>
        /// 객체화
        /// </summary>
        /// <param name="engine">엔진 핸들</param>
        /// <returns>객체</returns>
        public static Linear Create(Engine engine)
        {
            Talretec.Controls.Panels.Linear value = new Talretec.Controls.Panels.Linear(engine);
            value.Init();
            return value;
        }

        protected override void Init()
        {
            base.Init();
            // Builds the grid with one star column and marks it as vertical, so later adds insert
            // by position.
            Vert = true;
            BorderVisibility = false;
        }

        /// <summary>
        /// 자식 컬렉션이 변경되면 발생하는 이벤트
        /// </summary>
        public event EventHandler ChildrenChanged;
        private bool disposed;

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                // Disposing the grid also disposes the widgets it holds.
                UnregisterEvent();
                if (grid != null)
                {
                    grid.Dispose();
                    grid = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            // Unsubscribes only when the grid exists, so disposal does not create one.
            if (grid != null)
                grid.ChildrenChanged -= impl_ChildrenChanged;
            ChildrenChanged.Dispose();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return GetImpl().Find(id, descendant);
        }

        public override void Update(int flag)
        {
            base.Update(flag);
            if (Visibility != AttrType.Visibility.Visible)
            {
                return;
            }
            // Runs only while this panel is Visible, after its own base update.
            GetImpl().Update(flag);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl().GetNativeImpl();
        }

        public override ITalretecWidget GetAt(int index)
        {
            return GetImpl().GetAt(index);
        }

        public override void Add(ITalretecWidget widget)
        {
            if (widget is Talretec.Controls.Widgets.Button)
                (widget as Talretec.Controls.Widgets.Button).ToButton();
            // Vertical mode adds a row sized from Height, or -2 (star) for Stretch alignment and
            // -1 (Auto) otherwise when Height is NaN. Because isInLinear is true, a set Height of
            // 30 gives an Auto row, not 30 pixels. Horizontal mode does the same with Width and a
            // new column.
            if (Vert)
                GetImpl().AddRow(!double.IsNaN(widget.Height) ? widget.Height : (widget as View).GetNativeImpl().VerticalAlignment == VerticalAlignment.Stretch ? -2 : -1, true);
            else
                GetImpl().AddCol(!double.IsNaN(widget.Width) ? widget.Width : (widget as View).GetNativeImpl().HorizontalAlignment == HorizontalAlignment.Stretch ? -2 : -1, true);
            // Places the widget in the track just created; vertically with one column that is
            // (RowCount-1, 0), so its list position is also RowCount-1 and list order follows
            // rows.
            GetImpl().Add(widget as Widget, GetImpl().RowCount - 1, GetImpl().ColCount - 1, 1, 1, 0);
            // Grid.Add set the grid as Parent; this makes the Linear the parent instead.
            widget.Parent = this;
            ApplyItemMargin(widget as Widget);
        }

        public override int Count => GetImpl().Count;

        public override List<Widget> Children => GetImpl().Children;

        IList<Widget> IWidgetCollection.Children => GetImpl().Children;


        private void impl_ChildrenChanged(object sender, EventArgs e)
        {
            // Re-raises the grid's notification with this panel as sender.
            if (ChildrenChanged != null)
                ChildrenChanged(this, e);
        }

        /// <summary>
        /// id에 해당하는 widget에 focus
        /// </summary>
        /// <param name="id">id</param>
        public void Focus(string id)
        {
            // Nothing happens for an empty panel or an empty id. Only direct children are
            // searched, and an id matching none of them moves focus to the first child.
            if (Children.Count == 0 || string.IsNullOrEmpty(id))
                return;
            foreach (Widget widget in Children)
            {
                if (widget.Id == id)
                {
                    widget.Focus();
                    return;
                }
            }
            Children[0].Focus();
        }

        /// <summary>
        /// 방향키를 통해 컨트롤간 포커스를 이동 할 수 있는 기능을 할 것인가를 결정
        /// </summary>
        /// <param name="mode">방향키 이동 방식</param>
        public void SetKeyboardNavigation(KeyboardNavigationMode mode)
        {
            // Applies to the grid's native element, the same one GetNativeImpl returns.
            KeyboardNavigation.SetDirectionalNavigation(GetImpl().GetNativeImpl(), mode);
        }

        /// <summary>
        /// 특정 위치 앞에 위젯 추가
        /// </summary>
        /// <param name="index">위치(-1의 경우 Add()함수 호출과 동일)</param>
        /// <param name="widget">위젯</param>
        public void Insert(int index, Widget widget)
        {
            if (widget == null)
                return;
            // -1 appends through Add. Any other index opens a track there, shifting later widgets
            // back, and places the widget at that track and list position: inserting at 1 among
            // three rows moves rows 1 and 2 to 2 and 3.
            if (index == -1)
            {
                Add(widget);
                return;
            }
            if (Vert)
            {
                GetImpl().InsertRow(index, !double.IsNaN(widget.Height) ? widget.Height : widget.GetNativeImpl().VerticalAlignment == VerticalAlignment.Stretch ? -2 : -1, true);
                GetImpl().Add(widget, index, 0);
            }
            else
            {
                GetImpl().InsertCol(index, !double.IsNaN(widget.Width) ? widget.Width : widget.GetNativeImpl().HorizontalAlignment == HorizontalAlignment.Stretch ? -2 : -1, true);
                GetImpl().Add(widget, 0, index, 1, 1);
            }
            widget.Parent = this;
            ApplyItemMargin(widget);
        }

        /// <summary>
        /// 특정 위치의 위젯을 삭제하지 않고 떼어내기
        /// </summary>
        /// <param name="index">삭제위치</param>
        /// <returns>떼어낸 위젯</returns>
        public Widget DetachAt(int index)
        {
            // The widget leaves the grid before its track is deleted, so the delete only shifts
            // later widgets; the returned widget is not disposed.
            Widget widget = GetImpl().DetachAt(index);
            ClearGridDefinition(index);
            return widget;
        }
        public void DetachAll()
        {
            if (Count <= 0)
                return;
            // Grid.DetachAll leaves the tracks; SetOrientation then finds the grid empty and
            // resets it to the single star track.
            GetImpl().DetachAll();
            SetOrientation(Vert);
        }

        /// <summary>
        /// 특정 위젯 Remove
        /// </summary>
        /// <param name="widget">위젯</param>
        public void Remove(Widget widget)
        {
            // The position Remove returns is the native index, which equals the track index in
            // this layout, so that track is deleted next.
            int index = GetImpl().Remove(widget);
            ClearGridDefinition(index);
        }

        /// <summary>
        /// 특정 위치의 위젯 삭제
        /// </summary>
        /// <param name="index">삭제위치</param>
        public bool RemoveAt(int index)
        {
            // The track is deleted only when a widget was actually removed.
            if (GetImpl().RemoveAt(index))
            {
                ClearGridDefinition(index);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 특정 위젯의 위치
        /// </summary>
        /// <param name="view">뷰</param>
        /// <returns>위치</returns>
        public int FindIndex(View view)
        {
            if (view == null)
                return -1;
            for (int i = 0; i < GetImpl().Children.Count; i++)
            {
                // Reference comparison over the grid's widget list; -1 when absent.
                if ((object)GetImpl().Children[i] == view)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// 모든 위젯 삭제
        /// </summary>
        public void Clear()
        {
            // Grid.Clear disposes the widgets and removes all rows and columns; SetOrientation
            // then adds back the single star column or row.
            GetImpl().Clear();
            SetOrientation(Vert);
        }

        /// <summary>
        /// Does nothing while widgets are present. Otherwise it removes all definitions and adds
        /// one star track across the stacking direction: a column when vertical, a row when
        /// horizontal.
        /// </summary>
        private void SetOrientation(bool vert)
        {
            if (GetImpl().Count > 0)
                return;
            GetImpl().RemoveAllDefintions();
            if (vert)
                GetImpl().AddCol(-2);
            else
                GetImpl().AddRow(-2);
        }

        /// <summary>
        /// Deletes the track at index in the stacking direction; DeleteRow and DeleteCol also
        /// dispose any widget still in it and move later widgets back one.
        /// </summary>
        private void ClearGridDefinition(int index)
        {
            if (Vert)
                GetImpl().DeleteRow(index);
            else
                GetImpl().DeleteCol(index);
        }
        /// <summary>
        /// Creates the grid on first use and forwards its ChildrenChanged once, since later calls
        /// find the field set.
        /// </summary>
        private Grid GetImpl()
        {
            if (grid is null)
            {
                grid = Grid.Create(Engine);
                grid.ChildrenChanged += impl_ChildrenChanged;
            }
            return grid;
        }
    }
}
