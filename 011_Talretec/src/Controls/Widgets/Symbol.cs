/*
 * Wraps a lazily created SymbolImpl item panel as a Widget that can show items in a grid, zoom,
 * scroll and accept drops. Most properties pass straight through to the impl, and only the
 * SelectedIndex setter holds IsEventLock. The first GetImpl call subscribes seven impl events.
 * Selection, double-click and right-click are forwarded only while unlocked, while key-down and
 * drops are always forwarded. The impl's Commanding event can run the engine's ActorManager for
 * this widget and then raise BindCommanding and Commanding. On Loaded, and while a drop is
 * forwarded, IsZoomLock is held on the impl.
 */
using System.Windows.Controls;
using Talretec.Foundation.Interface;
using System.Collections.Generic;
using System.Windows.Media;
using Talretec.Controls.Native;
using System.Windows;
using System.Windows.Input;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// 기능 레이아웃, 용어사전, 문서 목록 등을 표시하기 위한 컨트롤.
    /// </summary>
    public class Symbol : Widget, ISymbol
    {
        private SymbolImpl impl;

        /// <summary>
        /// A public delegate field rather than an event, raised from impl_Droped whatever the state
        /// of IsEventLock.
        /// </summary>
        public System.EventHandler<DropEventArgs> Droped;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Symbol" /> class.
        /// </summary>
        /// <param name="engine">The engine.</param>
        private Symbol(Engine engine) : base(engine)
        {
            
        }

        /// <summary>
        /// Creates the specified engine for creating symbol instance.
        /// </summary>
        /// <param name="engine">The engine.</param>
        /// <returns>The Symbol instance.</returns>
        public static Symbol Create(Engine engine)
        {
            Symbol instance = new Symbol(engine);
            instance.Init();
            return instance;
        }

        /// <summary>
        /// Every assignment after base.Init goes through GetImpl, so the impl and its event wiring
        /// exist once Init returns. Setting SelectedIndex to -1 happens under the event lock, so it
        /// does not raise ItemSelectionChanged.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            this.IsGrid = false;
            this.IsEventLock = false;
            this.IsEnableZoom = false;
            this.IsEnableDrop = false;
            this.SelectedIndex = -1;
        }
        #endregion Constructors

        #region implements Disposable
        private bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                // Handlers are detached first, so the impl cannot call back into this widget while
                // it is being disposed.
                this.UnregisterEvent();
                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            if (this.impl != null)
            {
                this.impl.ItemKeyDown -= this.impl_ItemKeyDown;
                this.impl.ItemMouseDoubleClick -= this.impl_ItemMouseDoubleClick;
                this.impl.ItemMouseRightBtnClick -= this.impl_ItemMouseRightBtnClick;
                this.impl.ItemSelectionChanged -= this.impl_ItemSelectionChanged;
                this.impl.Commanding -= this.impl_Commanding;
                this.impl.Droped -= this.impl_Droped;
                this.impl.Loaded -= this.impl_Loaded;
            }
            this.Commanding.Dispose();
            this.BindCommanding.Dispose();
            this.KeyDown.Dispose();
            this.ItemSelectionChanged.Dispose();
            this.ItemDoubleClick.Dispose();
            this.ItemRightBtnClick.Dispose();
            this.Droped.Dispose();
        }
        #endregion
        #region implements Symbol

        /// <summary>
        /// 그룹 아이템 Caption을 가져옵니다.
        /// </summary>
        /// <value>그룹 아이템 Caption입니다.</value>
        public string Caption
        {
            get { return this.GetImpl().Caption; }
            set { this.GetImpl().Caption = value; }
        }

        /// <summary>
        /// interface 대표값 선언.
        /// </summary>
        public ContainerType ContainerType
        {
            get => this.GetImpl().ContainerType;
            set => this.GetImpl().ContainerType = value;
        }

        /// <summary>
        /// Grid 아이템들을 가져옵니다.
        /// </summary>
        /// <value>아이템입니다.</value>
        public Foundation.Interface.ISymbolItems Items
        {
            get { return this.GetImpl().Items; }
            set { this.GetImpl().Items = value; }
        }

        /// <summary>
        /// 그룹 Border visibility.
        /// </summary>
        public bool BorderVisibility
        {
            get { return this.GetImpl().IsBorderVisibility; }
            set { this.GetImpl().IsBorderVisibility = value; }
        }

        /// <summary>
        /// 그룹 아이템 선택된 Index를 가져옵니다.
        /// </summary>
        /// <value>선택된 Index입니다. 없으면 -1이 됩니다.</value>
        public int SelectedIndex
        {
            get { return this.GetImpl().SelectedIndex; }
            set
            {
                IsEventLock = true;
                this.GetImpl().SelectedIndex = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// IsGrid, ItemHeight, ColCount and RowCount have private getters, so outside code can set
        /// them but only this class can read them.
        /// </summary>
        public bool IsGrid
        {
            private get { return this.GetImpl().IsGrid; }
            set { this.GetImpl().IsGrid = value; }
        }

        public double ItemWidth
        {
            get { return this.GetImpl().ItemWidth; }
            set { this.GetImpl().ItemWidth = value; }
        }

        public double ItemHeight
        {
            private get { return this.GetImpl().ItemHeight; }
            set { this.GetImpl().ItemHeight = value; }
        }

        public int ColCount
        {
            private get { return this.GetImpl().ColCount; }
            set { this.GetImpl().ColCount = value; }
        }

        public int RowCount
        {
            private get { return this.GetImpl().RowCount; }
            set { this.GetImpl().RowCount = value; }
        }

        public bool IsEnableZoom
        {
            get { return this.GetImpl().IsEnableZoom; }
            set { this.GetImpl().IsEnableZoom = value; }
        }

        public bool IsEnableDrop
        {
            get { return this.GetImpl().IsEnableDrop; }
            set { this.GetImpl().IsEnableDrop = value; }
        }

        public bool IsEnableMouseOver
        {
            get { return this.GetImpl().IsEnableMouseOver; }
            set { this.GetImpl().IsEnableMouseOver = value; }
        }

        public List<int> UnableDragIndexes
        {
            get { return this.GetImpl().UnableDragIndexes; }
        }

        public bool IsFixColCount
        {
            get { return this.GetImpl().IsFixColCount; }
            set { this.GetImpl().IsFixColCount = value; }
        }

        public string TrimZoomString
        {
            get { return this.GetImpl().TrimZoomString; }
            set { this.GetImpl().TrimZoomString = value; }
        }

        public double ZoomRatio
        {
            get { return this.GetImpl().ZoomRatio; }
            set { this.GetImpl().ZoomRatio = value; }
        }

        /// <summary>
        /// Private flag on the impl, held during Loaded scrolling and drop forwarding below.
        /// </summary>
        private bool IsZoomLock
        {
            get { return this.GetImpl().IsZoomLock; }
            set { this.GetImpl().IsZoomLock = value; }
        }

        public string EmptyText
        {
            get { return this.GetImpl().EmptyText; }
            set { this.GetImpl().EmptyText = value; }
        }

        public bool IsPageUpOrDown
        {
            get { return this.GetImpl().IsPageUpOrDown; }
            set { this.GetImpl().IsPageUpOrDown = value; }
        }

        public FontFamily FontFamily
        {
            get { return this.GetImpl().ItemFontFamily; }
            set { this.GetImpl().ItemFontFamily = value; }
        }

        public event System.EventHandler Commanding;

        public event System.EventHandler BindCommanding;

        public event System.Windows.Input.KeyEventHandler KeyDown;

        public event SelectionChangedEventHandler ItemSelectionChanged;

        public event System.Windows.Input.MouseButtonEventHandler ItemDoubleClick;

        public event System.Windows.Input.MouseButtonEventHandler ItemRightBtnClick;


        #endregion
        #region implements Widget
        public override ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        public override Manager.IMnemonicContainer DoMnemonic()
        {
            this.GetImpl().FocusSymbolPanel();
            return null;
        }
        #endregion

        /// <summary>
        /// 구현체 얻음.
        /// </summary>
        /// <returns>Widget의 구현체를 반환.</returns>
        private SymbolImpl GetImpl()
        {
            // The impl and its seven subscriptions are created once, on first access. Dispose
            // clears the field, so a later call would build a new impl.
            if (this.impl == null)
            {
                this.impl = new SymbolImpl(this.Engine);
                this.impl.ItemKeyDown += this.impl_ItemKeyDown;
                this.impl.ItemMouseDoubleClick += this.impl_ItemMouseDoubleClick;
                this.impl.ItemMouseRightBtnClick += this.impl_ItemMouseRightBtnClick;
                this.impl.ItemSelectionChanged += this.impl_ItemSelectionChanged;
                this.impl.Commanding += this.impl_Commanding;
                this.impl.Droped += this.impl_Droped;
                this.impl.Loaded += this.impl_Loaded;
            }

            return this.impl;
        }

        private void impl_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs only when an item is selected. With the -1 set in Init and no later change,
            // nothing scrolls. After SelectedIndex = 4, for example, the panel scrolls to item 4
            // with the zoom lock held.
            if (0 <= SelectedIndex)
            {
                IsZoomLock = true;
                
                ScrollToItem(SelectedIndex);

                IsZoomLock = false;
            }
        }

        private void impl_ItemSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (!IsEventLock)
            {
                if (this.ItemSelectionChanged != null)
                {
                    this.ItemSelectionChanged(this, e);
                }
            }
        }

        /// <summary>
        /// The zoom lock is held while Droped subscribers run, and the event is forwarded even
        /// while IsEventLock is set.
        /// </summary>
        private void impl_Droped(object sender, DropEventArgs e)
        {
            IsZoomLock = true;

            if (this.Droped != null)
            {
                this.Droped(this, e);
            }

            IsZoomLock = false;
        }

        /// <summary>
        /// KeyDown is forwarded even while IsEventLock is set.
        /// </summary>
        private void impl_ItemKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (this.KeyDown != null)
            {
                this.KeyDown(this, e);
            }

            // Space and Delete are marked handled after subscribers have seen them, so they stop
            // routing past this control whatever a subscriber did.
            if (e.Key == Key.Space ||
                e.Key == Key.Delete)
            {
                e.Handled = true;
            }
        }

        private void impl_ItemMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!IsEventLock)
            {
                if (this.ItemDoubleClick != null)
                {
                    this.ItemDoubleClick(this, e);
                }
            }
        }

        private void impl_ItemMouseRightBtnClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!IsEventLock)
            {
                if (this.ItemRightBtnClick != null)
                {
                    this.ItemRightBtnClick(this, e);
                }
            }
        }

        private void impl_Commanding(object sender, System.EventArgs e)
        {
            // The actor run happens only when unlocked and a command is bound. The source type is
            // set to this widget's ContainerType before Run.
            if (!IsEventLock && CommandRef != null)
            {
                this.Engine.ActorManager.SetRunningSourceType(ContainerType);
                this.Engine.ActorManager.Run(this, null);
            }

            // BindCommanding fires even while IsEventLock is held, after any actor run and before
            // Commanding.
            if (this.BindCommanding != null)
            {
                this.BindCommanding(this, e);
            }

            // Commanding is the last step, and it is suppressed while IsEventLock is held.
            if (!IsEventLock)
            {
                if (this.Commanding != null)
                {
                    this.Commanding(this, e);
                }
            }
        }

        /// <summary>
        /// Scrolls the impl's panel to the item at the given index. Unlike impl_Loaded, this public
        /// call does not set IsZoomLock.
        /// </summary>
        public void ScrollToItem(int index)
        {
            this.GetImpl().ScrollToItem(index);
        }

        public void ScrollTop(int index)
        {
            this.GetImpl().ScrollTop(index);
        }
    }
}
