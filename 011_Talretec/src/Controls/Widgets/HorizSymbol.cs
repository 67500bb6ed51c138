/*
 * Wraps a lazily built native HorizSymbolImpl in a Widget and exposes a horizontal strip of symbol
 * items with a caption, a selected index, its items and a default item width. The first call to
 * GetImpl creates the impl, subscribes six private handlers to its events, and loads the localized
 * empty-list text and the backward and forward button tooltips. Each handler re-raises the impl
 * event as a public event with this widget as sender, unless IsEventLock is set. Setters that
 * change the selection or the items, and the NextItem and RemoveAt methods, hold IsEventLock while
 * they call the impl, so changes made from code do not reach subscribers. Dispose detaches the
 * handlers before it disposes the impl.
 */
using System;
using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// 최근 기능, 최근 파일을 표시하기 위한 컨트롤.
    /// </summary>
    public sealed class HorizSymbol : Widget, IDisposable, Foundation.Interface.ITalretecSelectable, Foundation.Interface.ISymbol
    {
        /// <summary>
        /// Stays null until the first GetImpl call, which covers every property, method and
        /// GetNativeImpl. Dispose sets it back to null, so any later GetImpl call would build and
        /// wire a fresh impl.
        /// </summary>
        private Native.HorizSymbolImpl impl;
        private bool disposed = false;

        /// <summary>
        /// 스트링을 가져옵니다.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        public string Caption
        {
            get { return this.GetImpl().Caption; }
            set { this.GetImpl().Caption = value; }
        }
        
        /// <summary>
        /// 선택된 Index를 가져옵니다.
        /// </summary>
        /// <value>선택된 Index입니다. 없으면 -1이 됩니다.</value>
        public int SelectedIndex
        {
            get { return this.GetImpl().SelectedIndex; }
            set
            {
                // The lock lets the handlers below drop any event that the impl raises
                // synchronously during this assignment, so only user-driven selection changes
                // reach SelectionChanged.
                IsEventLock = true;
                this.GetImpl().SelectedIndex = value;
                IsEventLock = false;
            }
        }

        public string SelectedString
        {
            get { return this.GetImpl().SelectedString; }
        }

        public void HideSelectedIndex(bool isHide)
        {
            this.GetImpl().HideSelectedIndex(isHide);
        }

        /// <summary>
        /// 아이템들을 가져옵니다.
        /// </summary>
        /// <value>아이템입니다.</value>
        public Foundation.Interface.ISymbolItems Items
        {
            get { return this.GetImpl().Items; }
            set
            {
                // Replacing the items can move the selection inside the impl. The lock keeps any
                // resulting synchronous events from being forwarded.
                IsEventLock = true;
                this.GetImpl().Items = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// 개수 가져옵니다.
        /// </summary>
        /// <value>개수입니다.</value>
        public int Count { get { return this.GetImpl().Items.Count; } }

        /// <summary>
        /// Item의 기본 Width를 설정합니다.
        /// </summary>
        /// <value>기본 Width입니다.</value>
        public double? DefaultWidth { set { this.GetImpl().DefaultWidth = value; } }

        /// <summary>
        /// Gets a value indicating whether [is hide selection].
        /// </summary>
        /// <value>
        /// 아이템이 Hide 되어잇는 지를 나타냅니다.
        /// </value>
        public bool IsHideSelection { get { return this.GetImpl().IsHideSelection; } }

        /// <summary>
        /// Item을 더블 클릭할 때마다 발생.
        /// </summary>
        public event System.Windows.RoutedEventHandler DoubleClick;

        /// <summary>
        ///  Item을 선택했을때,  발생
        /// </summary>
        public event System.Windows.RoutedEventHandler SelectionChanged;

        /// <summary>
        /// Right버튼이 눌러졌을 때 발생
        /// </summary>
        public event System.Windows.RoutedEventHandler RightBtnClick;

        /// <summary>
        ///  키가 눌러 졌을 때.
        /// </summary>
        public event System.Windows.Input.KeyEventHandler KeyDown;

        /// <summary>
        ///  GotFocus 이벤트
        /// </summary>
        public event System.Windows.RoutedEventHandler GotFocus;
        
        /// <summary>
        /// SelectionStatus 변경되었을 때.
        /// </summary>
        public event System.Windows.RoutedEventHandler SelectionStatusChanged;

        /// <summary>
        /// The constructor is private so that instances come only from Create, which runs Init
        /// right after construction.
        /// </summary>
        private HorizSymbol(Engine engine)
            : base(engine)
        {

        }

        /// <summary>
        /// Creates the specified engine for creating HorizSymbol.
        /// </summary>
        /// <param name="engine">The engine.</param>
        /// <returns>The HorizSymbol instance.</returns>
        public static HorizSymbol Create(Engine engine)
        {
            HorizSymbol instance = new HorizSymbol(engine);
            instance.Init();
            return instance;
        }

        #region implements Disposable
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            // Handlers are detached before the impl is disposed, so the impl cannot call back into
            // this widget while it is being torn down. The disposed flag makes a second Dispose
            // call return at once.
            if (disposing)
            {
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

        /// <summary>
        /// Each removal mirrors one subscription made in GetImpl. The null check covers a widget
        /// whose impl was never created.
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.impl != null)
            {
                this.impl.ItemMouseDoubleClick -= this.impl_ItemMouseDoubleClick;
                this.impl.ItemMouseRightBtnClick -= this.impl_ItemMouseRightBtnClick;
                this.impl.ItemSelectionChanged -= this.impl_ItemSelectionChanged;
                this.impl.ItemKeyDown -= this.impl_ItemKeyDown;
                this.impl.GotFocus -= this.impl_GotFocus;
                this.impl.SelectionStatusChanged -= this.impl_SelectionStatusChanged;
            }
            this.DoubleClick.Dispose();
            this.RightBtnClick.Dispose();
            this.SelectionChanged.Dispose();
            this.KeyDown.Dispose();
            this.GotFocus.Dispose();
            this.SelectionStatusChanged.Dispose();
        }
        #endregion

        #region implements Widget
        public override Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        /// <summary>
        /// Overridden with an empty body, so an update request has no effect on this control.
        /// </summary>
        public override void Update(int flag)
        {
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        /// <summary>
        /// Mnemonic activation moves keyboard focus into the symbol panel. It returns null, so no
        /// nested mnemonic container is offered.
        /// </summary>
        public override Manager.IMnemonicContainer DoMnemonic()
        {
            this.GetImpl().FocusSymbolPanel();

            return null;
        }
        #endregion

        /// <summary>
        /// This handler and the ones below pass null as the event args, so subscribers get only the
        /// sender. KeyDown is the exception, since it forwards the original key args.
        /// </summary>
        private void impl_ItemMouseDoubleClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.DoubleClick != null)
            {
                if (!IsEventLock)
                {
                    this.DoubleClick(this, null);
                }
            }
        }

        private void impl_ItemMouseRightBtnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.RightBtnClick != null)
            {
                if (!IsEventLock)
                {
                    this.RightBtnClick(this, null);
                }
            }
        }

        private void impl_ItemSelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.SelectionChanged != null)
            {
                if (!IsEventLock)
                {
                    this.SelectionChanged(this, null);
                }
            }
        }

        /// <summary>
        /// The key args pass through unchanged, so a subscriber that sets Handled affects the
        /// impl's own key processing.
        /// </summary>
        private void impl_ItemKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!IsEventLock)
            {
                if (this.KeyDown != null)
                {
                    if (!IsEventLock)
                    {
                        this.KeyDown(this, e);
                    }
                }
            }
        }

        private void impl_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.GotFocus != null)
            {
                if (!IsEventLock)
                {
                    this.GotFocus(this, null);
                }
            }
        }

        private void impl_SelectionStatusChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.SelectionStatusChanged != null)
            {
                if (!IsEventLock)
                {
                    this.SelectionStatusChanged(this, null);
                }
            }
        }

        /// <summary>
        /// 다음 아이템으로 이동하는 함수.
        /// </summary>
        public void NextItem()
        {
            IsEventLock = true;
            this.GetImpl().NextItem();
            IsEventLock = false;
        }
        
        /// <summary>
        /// 지정한 아이템 하나를 삭제.
        /// </summary>
        /// <param name="index">Item index</param>
        public void RemoveAt(int index)
        {
            // Negative indexes are ignored without touching the impl. Indexes past the end are
            // passed on unchecked.
            if (index < 0)
            {
                return;
            }
            IsEventLock = true;
            this.GetImpl().RemoveAt(index);
            IsEventLock = false;
        }

        /// <summary>
        /// 구현체 얻음.
        /// </summary>
        /// <returns>Widget의 구현체를 반환.</returns>
        public Native.HorizSymbolImpl GetImpl()
        {
            // The impl is created on first access, and the event wiring and localized strings are
            // applied only once. Repeated calls return the same instance until Dispose clears it.
            if (this.impl == null)
            {
                this.impl = new Native.HorizSymbolImpl(this.Engine);
                this.impl.ItemMouseDoubleClick += this.impl_ItemMouseDoubleClick;
                this.impl.ItemMouseRightBtnClick += this.impl_ItemMouseRightBtnClick;
                this.impl.ItemSelectionChanged += this.impl_ItemSelectionChanged;
                this.impl.ItemKeyDown += this.impl_ItemKeyDown;
                this.impl.GotFocus += this.impl_GotFocus;
                this.impl.SelectionStatusChanged += this.impl_SelectionStatusChanged;

                // The second argument to GetString is false for all three lookups. The keys name
                // the text shown when the list is empty and the tooltips of the left and right
                // scroll buttons.
                impl.EmptyText = this.Engine.StringManager.GetString("IDS_NoRecentSymbolItems", false);
                impl.LeftButtonToolTip = this.Engine.StringManager.GetString("IDS_Backward", false);
                impl.RightButtonToolTip = this.Engine.StringManager.GetString("IDS_Forward", false);
            }

            return this.impl;
        }
    }
}
