/*
 * Turns pointer position or arrow keys over a grid of cells into a row-by-column choice. The
 * chosen size is kept in RowCount and ColCount, while the drawn grid extent and caption live on
 * the RowColImpl element. GetImpl creates that element on first use and wires its mouse, focus,
 * key and Loaded events, and UnregisterEvent detaches the same set. Pointer events go through
 * Update, which turns a point into fractional cell indexes and then either cancels or calls
 * UpdateRowCol. Releasing the left button or pressing Enter goes to OnCommanding, which runs the
 * bound command or raises Commanding.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Input;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using System.Windows;

namespace Talretec.Controls.Widgets
{
    public sealed class RowCol : Widget
    {
        /// <summary>
        /// Native drawing surface. It holds the drawn grid extent (its own RowCount/ColCount), the
        /// min/max limits, and the StartX/StartY, ItemSize and SpaceSize metrics used by the hit
        /// math.
        /// </summary>
        RowColImpl impl;

        /// <summary>
        /// Current selection, 1-based, where 0 means the cancel state. These differ from the
        /// element's counts, which give the drawn grid extent.
        /// </summary>
        public int RowCount { get; private set; }
        public int ColCount { get; private set; }

        /// <summary>
        /// The limits live on the native element. UpdateRowCol clamps the drawn extent between the
        /// min and max, and Update cancels once the pointer reaches the max.
        /// </summary>
        public int MinColCount
        {
            get
            {
                return GetImpl().MinColCount;
            }
            set { GetImpl().MinColCount = value; }
        }
        public int MaxColCount
        {
            get
            {
                return GetImpl().MaxColCount;
            }
            set { GetImpl().MaxColCount = value; }
        }

        public int MinRowCount
        {
            get
            {
                return GetImpl().MinRowCount;
            }
            set { GetImpl().MinRowCount = value; }
        }
        public int MaxRowCount
        {
            get
            {
                return GetImpl().MaxRowCount;
            }
            set { GetImpl().MaxRowCount = value; }
        }

        public event EventHandler Commanding;

        #region Creator
        private RowCol(Engine engine)
            : base(engine)
        {
        }
        public static RowCol Create(Engine engine)
        {
            RowCol rowCol = new RowCol(engine);
            rowCol.Init();
            return rowCol;
        }

        /// <summary>
        /// Calls GetImpl eagerly so the handlers, including Loaded, are attached before the element
        /// can load. The Loaded handler then resets the picker.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            GetImpl();

            HorizAlign = AttrType.HorizAlign.Center;
        }

        bool disposed;
        /// <summary>
        /// The disposed flag turns repeated calls into no-ops. Handlers are detached before the
        /// element is disposed and cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                UnregisterEvent();
                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        void UnregisterEvent()
        {
            if (impl != null)
            {
                impl.MouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(impl_MouseLeftButtonDown);
                impl.MouseEnter -= new System.Windows.Input.MouseEventHandler(impl_MouseEnter);
                impl.MouseMove -= new System.Windows.Input.MouseEventHandler(impl_MouseMove);
                impl.MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(impl_MouseLeftButtonUp);
                impl.MouseLeave -= new System.Windows.Input.MouseEventHandler(impl_MouseLeave);
                impl.GotKeyboardFocus -= new System.Windows.Input.KeyboardFocusChangedEventHandler(impl_GotKeyboardFocus);
                impl.KeyDown -= new System.Windows.Input.KeyEventHandler(impl_KeyDown);
                impl.Loaded -= impl_Loaded;
            }
            Commanding.Dispose();
        }
        #endregion

        public override bool IsSupportMnemonic { get { return false; } }

        public override ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        void impl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Update(e.GetPosition(GetImpl()));
        }

        void impl_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Update(e.GetPosition(GetImpl()));
        }

        /// <summary>
        /// Releases the capture taken in impl_MouseEnter, then commits whatever selection is
        /// current.
        /// </summary>
        void impl_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GetImpl().ReleaseMouseCapture();
            OnCommanding(e);
        }

        /// <summary>
        /// Skipped entirely while IsEventLock is set. With a CommandRef, it closes the root menu
        /// from the element, runs the command with this widget as source, and resets to the cancel
        /// state. Commanding subscribers are raised afterwards as well, closing the root menu again
        /// first.
        /// </summary>
        void OnCommanding(EventArgs e)
        {
            if (!IsEventLock)
            {
                if (CommandRef != null)
                {
                    MenuItemBaseImpl.CloseRootMenu(GetImpl());
                    Engine.ActorManager.Run(this, null);
                    InitRowColCtrl();
                }
                if (Commanding != null)
                {
                    MenuItemBaseImpl.CloseRootMenu(GetImpl());
                    Commanding(this, e);
                }
            }
        }

        /// <summary>
        /// Full reset: no selection, the grid shrunk to the minimum extent, and the caption set to
        /// the IDS_Cancel string.
        /// </summary>
        void InitRowColCtrl()
        {
            RowCount = 0;
            ColCount = 0;

            GetImpl().RowCount = GetImpl().MinRowCount;
            GetImpl().ColCount = GetImpl().MinColCount;
            GetImpl().InvalidateVisual();

            // 버튼에 나오는 텍스트 업데이트
            GetImpl().RowColText = Engine.StringManager.GetString("IDS_Cancel", false);
        }

        /// <summary>
        /// Subscriptions happen only inside the null check, so each handler is attached once per
        /// element. UnregisterEvent removes the same eight.
        /// </summary>
        RowColImpl GetImpl()
        {
            if (impl == null)
            {
                impl = new RowColImpl(this.Engine, this);

                impl.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(impl_MouseLeftButtonDown);
                impl.MouseEnter += new System.Windows.Input.MouseEventHandler(impl_MouseEnter);
                impl.MouseMove += new System.Windows.Input.MouseEventHandler(impl_MouseMove);
                impl.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(impl_MouseLeftButtonUp);
                impl.MouseLeave += new System.Windows.Input.MouseEventHandler(impl_MouseLeave);
                impl.GotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(impl_GotKeyboardFocus);
                impl.KeyDown += new System.Windows.Input.KeyEventHandler(impl_KeyDown);
                impl.Loaded += impl_Loaded;
            }
            return impl;
        }

        void impl_Loaded(object sender, RoutedEventArgs e)
        {
            InitRowColCtrl();
        }

        /// <summary>
        /// Each arrow passes zero-based targets to UpdateRowCol: Up uses RowCount-2, Down uses
        /// RowCount, Right uses ColCount and Left uses ColCount-2. For example, at 3 x 2, Right
        /// passes row 2 and col 2, giving 3 x 3. Up from row 1 or Down at MaxRowCount cancels
        /// instead and leaves the event unhandled. Because live key state is read, several branches
        /// can run for one event.
        /// </summary>
        void impl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.Up))
            {
                if (RowCount <= 1)
                {
                    CancelRowCol();
                    return;
                }
                UpdateRowCol(Math.Max(RowCount - 2, 0), Math.Max(ColCount - 1, 0));
            }
            if (Keyboard.IsKeyDown(Key.Down))
            {
                if (RowCount == MaxRowCount)
                {
                    CancelRowCol();
                    return;
                }
                UpdateRowCol(Math.Max(RowCount, 0), Math.Max(ColCount - 1, 0));
            }
            if (Keyboard.IsKeyDown(Key.Right))
            {
                UpdateRowCol(Math.Max(RowCount - 1, 0), Math.Max(ColCount, 0));
            }
            if (Keyboard.IsKeyDown(Key.Left))
            {
                UpdateRowCol(Math.Max(RowCount - 1, 0), Math.Max(ColCount - 2, 0));
            }
            if (Keyboard.IsKeyDown(Key.Enter))
            {
                OnCommanding(e);
            }
            // Escape returns before Handled is set, so the key keeps routing. Every other path
            // that reaches the end marks the event handled.
            if (Keyboard.IsKeyDown(Key.Escape))
            {
                return;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Keyboard entry starts at a 1 x 1 selection. Only a redraw is requested; the caption
        /// stays as it was.
        /// </summary>
        void impl_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            RowCount = 1;
            ColCount = 1;
            GetImpl().InvalidateVisual();
        }

        /// <summary>
        /// Captures the mouse so MouseMove keeps arriving once the pointer is outside the element.
        /// Update releases the capture when the point leaves the grid limits.
        /// </summary>
        void impl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            GetImpl().CaptureMouse();
            Update(e.GetPosition(GetImpl()));
        }

        void impl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Update(e.GetPosition(GetImpl()));
        }

        /// <summary>
        /// Cells are ItemSize squares spaced by ItemSize+SpaceSize from StartX/StartY. For example,
        /// StartX 4, ItemSize 10, SpaceSize 2 and col 3 give X = 4 + 12*3 = 40.
        /// </summary>
        public Rect GetItemRect(int row, int col)
        {
            var impl = GetImpl();
            return new Rect(
                impl.StartX + (impl.ItemSize + impl.SpaceSize) * col,
                impl.StartY + (impl.ItemSize + impl.SpaceSize) * row,
                impl.ItemSize,
                impl.ItemSize);
        }

        /// <summary>
        /// Resets the selection and caption like InitRowColCtrl but leaves the drawn grid extent
        /// unchanged.
        /// </summary>
        void CancelRowCol()
        {
            RowCount = 0;
            ColCount = 0;

            // 버튼에 나오는 텍스트 업데이트
            GetImpl().RowColText = Engine.StringManager.GetString("IDS_Cancel", false);
            GetImpl().InvalidateVisual();
        }

        /// <summary>
        /// Divides the offset from StartX/StartY by one cell pitch to get fractional zero-based
        /// indexes. For example, StartX 4, pitch 12 and X 30 give col 2.17. Negative coordinates,
        /// or an index at or past the max count, release capture and cancel.
        /// </summary>
        void Update(System.Windows.Point pt)
        {
            var impl = GetImpl();
            double colIndex = (pt.X - impl.StartX) / (impl.ItemSize + impl.SpaceSize);
            double rowIndex = (pt.Y - impl.StartY) / (impl.ItemSize + impl.SpaceSize);

            if (pt.X < 0 || pt.Y < 0 || MaxColCount <= colIndex || MaxRowCount <= rowIndex)
            {
                GetImpl().ReleaseMouseCapture();
                CancelRowCol();
                return;
            }

            UpdateRowCol(rowIndex, colIndex);
        }

        void UpdateRowCol(double rowIndex, double colIndex)
        {
            // The drawn extent becomes one past the hovered cell, clamped between the min and max
            // counts. This lets the grid grow as the pointer moves outward.
            impl.ColCount = Math.Min(Math.Max((int)colIndex + 1, impl.MinColCount), impl.MaxColCount);
            impl.RowCount = Math.Min(Math.Max((int)rowIndex + 1, impl.MinRowCount), impl.MaxRowCount);
            // Clamps the indexes to -1..extent-1. An index of -1 becomes a count of 0 below and
            // triggers the cancel branch.
            rowIndex = Math.Max(-1, Math.Min(rowIndex, (double)impl.RowCount - 1));
            colIndex = Math.Max(-1, Math.Min(colIndex, (double)impl.ColCount - 1));

            // The possibly fractional index is compared with the zero-based selection, so a
            // fractional index always counts as a change.
            if (rowIndex != RowCount - 1 || colIndex != ColCount - 1)
            {
                RowCount = (int)rowIndex + 1;
                ColCount = (int)colIndex + 1;

                if (RowCount <= 0 || ColCount <= 0 || RowCount > MaxRowCount || ColCount > MaxColCount)
                {
                    CancelRowCol();
                    return;
                }
                else
                {
                    // Korean UI adds localized row and column words to the caption. Other cultures
                    // show plain text such as "3 x 4".
                    if (Engine.Framework.IsKoKR())
                    {
                        GetImpl().RowColText = RowCount + Engine.StringManager.GetString("IDS_TableRow", false) + " x " + ColCount + Engine.StringManager.GetString("IDS_TableColumn", false);
                    }
                    else
                    {
                        GetImpl().RowColText = RowCount + " x " + ColCount;
                    }
                }
            }
            // Redraws even when the selection did not change, since the drawn extent may have.
            GetImpl().InvalidateVisual();
        }


    }
}
