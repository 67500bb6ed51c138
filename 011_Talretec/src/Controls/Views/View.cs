/*
 * Base class for views that wrap a WPF element returned by GetNativeImpl, plus the event-data
 * classes views raise. The view forwards enabled state, focus and visibility to that element, and
 * converts between the framework's visibility enum and WPF's. It also manages a mnemonic (key tip)
 * popup: ShowMnemonic asks GetMnemonicPopup for the popup, which creates it lazily and attaches it
 * to the window's adorner layer. IsDisplayed then decides whether the element can be seen, and if
 * the element is not loaded yet it hooks Loaded so impl_Loaded retries later. The static
 * HwndSource and the scratch rectangles are shared by every instance. Dispose detaches the Loaded
 * handler, removes and disposes the popup, and disposes AutomationInfo.
 */
using Talretec.Controls.Native;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Threading;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Foundation.UI.Addin;

namespace Talretec.Controls.Views
{
    public abstract class View : MarshalByRefObject, Talretec.Foundation.Interface.ITalretecView, IMnemonic, IDisposable
    {
        /// <summary>
        /// Shared by all views and holds whatever HwndSource the most recent UpdateAdornerLayer
        /// call found; Dispose on any view sets it back to null.
        /// </summary>
        private static HwndSource rootSource = null;
        /// <summary>
        /// The AdornerDecorator whose adorner layer currently holds this view's popup, remembered
        /// so the popup can be removed before it is re-added and again on dispose.
        /// </summary>
        private AdornerDecorator rootDecorator = null;
        protected MnemonicPopup mnemonicPopup = null;
        /// <summary>
        /// The native element that IsDisplayed subscribed impl_Loaded to, so UnregisterEvent can
        /// detach the handler during dispose.
        /// </summary>
        protected FrameworkElement disposingTarget = null;
        private string mnemonic = null;

        private bool isSupportMnemonic = true;
        private string id = string.Empty;

        /// <summary>
        /// Search for a view by id; descendant selects whether nested views are searched beyond
        /// direct targets.
        /// </summary>
        public abstract Talretec.Foundation.Interface.ITalretecView Find(string id, bool descendant);

        /// <summary>
        /// The view with that id among all descendants: Find(id, true).
        /// </summary>
        public Talretec.Foundation.Interface.ITalretecView Find(string id)
        {
            return Find(id, true);
        }

        public abstract void Update(int flag);

        public abstract FrameworkElement GetNativeImpl();

        #region Static

        /// <summary>
        /// Values outside the three named WPF states fall through to the default value of the
        /// framework enum.
        /// </summary>
        public static Talretec.Foundation.Interface.AttrType.Visibility ToAttrTypeVisibility(Visibility val)
        {
            switch (val)
            {
                case System.Windows.Visibility.Visible:
                    return Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                case System.Windows.Visibility.Hidden:
                    return Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
                case System.Windows.Visibility.Collapsed:
                    return Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                default:
                    return default(Talretec.Foundation.Interface.AttrType.Visibility);
            }
        }
        /// <summary>
        /// Any unrecognised framework value maps to Visible.
        /// </summary>
        public static Visibility ToNativeVisibility(Talretec.Foundation.Interface.AttrType.Visibility val)
        {
            switch (val)
            {
                case Talretec.Foundation.Interface.AttrType.Visibility.Visible:
                    return System.Windows.Visibility.Visible;
                case Talretec.Foundation.Interface.AttrType.Visibility.Hidden:
                    return System.Windows.Visibility.Hidden;
                case Talretec.Foundation.Interface.AttrType.Visibility.Collapsed:
                    return System.Windows.Visibility.Collapsed;
                default:
                    return System.Windows.Visibility.Visible;
            }
        }
        #endregion Static
        public AddinAdapter AddinAdapter
        {
            get; set;
        }

        #region Mnemonic

        public virtual string Mnemonic
        {
            get
            {
                return this.mnemonic;
            }
            set
            {
                // Pushes the text to the native implementation when it supports automation peers,
                // so the element and the popup (synced in GetMnemonicPopup) carry the same
                // mnemonic.
                if (this.Impl is IAutomationPeerImpl)
                {
                    ((this.Impl as IAutomationPeerImpl)).Mnemonic = value;
                }
                this.mnemonic = value;
            }
        }

        public bool IsSettedAutoMnemonic
        { get; set; }

        public virtual bool IsSupportMnemonic
        {
            get
            {
                return this.isSupportMnemonic;
            }
            set
            {
                this.isSupportMnemonic = value;
            }
        }

        public virtual bool IsEnableMnemonic
        {
            get
            {
                // True only when the popup exists, is open and the view is enabled;
                // GetMnemonicPopup has side effects, so reading this may create the popup and
                // re-attach it to the adorner layer.
                if (GetMnemonicPopup() != null && GetMnemonicPopup().IsOpen && this.IsEnabled == true)
                {
                    return true;
                }

                return false;
            }
        }

        public virtual bool IsShowMnemonic
        {
            get
            {
                if (GetMnemonicPopup() != null && GetMnemonicPopup().IsOpen)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// The base behaviour focuses the view only when its native element is a Control that is a
        /// tab stop, and it returns no container; overrides may return one.
        /// </summary>
        public virtual IMnemonicContainer DoMnemonic()
        {
            if (this.GetNativeImpl() is System.Windows.Controls.Control && (this.GetNativeImpl() as System.Windows.Controls.Control).IsTabStop)
            {
                this.Focus();
            }

            return null;
        }

        public virtual void ShowMnemonic()
        {
            // A null mnemonic means the view has no key tip, so no popup is created.
            if (this.Mnemonic == null)
            {
                return;
            }

            // The popup opens only when IsDisplayed succeeds; if the element was not loaded yet,
            // IsDisplayed has hooked Loaded and impl_Loaded calls this method again.
            if (GetMnemonicPopup() != null && GetMnemonicPopup().IsOpen == false && IsDisplayed())
            {
                GetMnemonicPopup().IsOpen = true;
            }
        }

        /// <summary>
        /// Like ShowMnemonic, this goes through GetMnemonicPopup, which can create the popup lazily
        /// even though it is only being closed.
        /// </summary>
        public void HideMnemonic()
        {
            if (this.Mnemonic == null)
            {
                return;
            }

            if (GetMnemonicPopup() != null && GetMnemonicPopup().IsOpen == true)
            {
                GetMnemonicPopup().IsOpen = false;
            }
        }

        #endregion Mnemonic

        public Engine Engine
        {
            get;
            set;
        }

        public virtual string Id
        {
            get
            {
                return id;
            }
            set
            {
                this.id = value;
            }
        }

        public string Guid
        {
            get;
            set;
        }

        public View(Engine engine)
        {
            this.Engine = engine;
        }

        /// <summary>
        /// 설정된 targets 순서로 View에서 id를 찾는다.
        /// </summary>
        /// <param name="id">찾을 id</param>
        /// <param name="descendant">하위구조까지 검사할 것인지</param>
        /// <param name="targets">검색 대상 View 목록</param>
        protected View Find(string id, bool descendant, params View[] targets)
        {
            // The self-match runs before the id check, so with the default empty Id a search for
            // "" returns this view instead of null.
            if (this.Id == id)
            {
                return this;
            }

            if (string.IsNullOrEmpty(id) || targets == null || targets.Length == 0)
            {
                return null;
            }

            View found = null;
            // Targets are tried in order, null entries are skipped, and the first hit from a
            // target's own Find is returned; that result must be a View for the cast to hold.
            for (int i = 0; i < targets.Length; i++)
            {
                View target = targets[i];
                if (target != null)
                {
                    found = (View)target.Find(id, descendant);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return found;
        }

        public virtual Talretec.Foundation.Interface.ITalretecView Parent
        {
            get; set;
        }

        /// <summary>
        /// Depends on GetNativeImpl returning a non-null element, as do Visibility and Focus.
        /// </summary>
        public virtual bool IsEnabled
        {
            get
            {
                return GetNativeImpl().IsEnabled;
            }
            set
            {
                GetNativeImpl().IsEnabled = value;
            }
        }

        public FrameworkElement Impl
        {
            get { return GetNativeImpl(); }
        }

        public virtual Talretec.Foundation.Interface.AttrType.Visibility Visibility
        {
            get
            {
                return ToAttrTypeVisibility(GetNativeImpl().Visibility);
            }
            // Unknown values leave the native visibility unchanged, whereas ToNativeVisibility
            // would map them to Visible.
            set
            {
                switch (value)
                {
                    case Talretec.Foundation.Interface.AttrType.Visibility.Visible:
                        GetNativeImpl().Visibility = System.Windows.Visibility.Visible;
                        break;
                    case Talretec.Foundation.Interface.AttrType.Visibility.Hidden:
                        GetNativeImpl().Visibility = System.Windows.Visibility.Hidden;
                        break;
                    case Talretec.Foundation.Interface.AttrType.Visibility.Collapsed:
                        GetNativeImpl().Visibility = System.Windows.Visibility.Collapsed;
                        break;
                    default:
                        return;
                }
            }
        }

        public virtual object AutomationInfo
        {
            get; set;
        }

        public virtual void Focus()
        {
            GetNativeImpl().Focus();
        }

        #region IDispose

        public virtual bool IsCacheable
        {
            get;
            set;
        }

        /// <summary>
        /// Also checked by GetMnemonicPopup and impl_Loaded so that no popup work happens after
        /// disposal.
        /// </summary>
        private bool disposed = false;
        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            // Cleanup runs once; later calls return at the flag check.
            Dispose(true);
        }

        /// <summary>
        /// Order matters here: the Loaded handler is detached before disposingTarget is cleared,
        /// and the popup is removed from the adorner layer before it is disposed. With disposing
        /// false, only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                this.UnregisterEvent();

                this.Engine = null;
                this.Id = null;
                this.Guid = null;

                this.mnemonic = null;
                this.Parent = null;
                // This field is static, so clearing it affects every view until the next
                // UpdateAdornerLayer call sets it again.
                rootSource = null;

                if (this.rootDecorator != null)
                {
                    this.rootDecorator.AdornerLayer.Remove(mnemonicPopup);
                    this.rootDecorator = null;
                }

                if ((this.mnemonicPopup) != null)
                {
                    this.mnemonicPopup.Dispose();
                    this.mnemonicPopup = null;
                }

                // AutomationInfo is disposed only when it implements IDisposable, but the
                // reference is cleared in every case.
                if (AutomationInfo != null && AutomationInfo is IDisposable)
                {
                    (AutomationInfo as IDisposable).Dispose();
                }
                this.AutomationInfo = null;
                this.disposingTarget = null;
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (disposingTarget != null)
            {
                disposingTarget.Loaded -= impl_Loaded;
            }
        }
        #endregion IDispose

        #region Mnemonic
        /// <summary>
        /// A null lease means a remoting proxy to this view never expires through the lifetime
        /// service.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #region Mnemonic View interface

        /// <summary>
        /// Moves the popup onto the adorner layer of the window that currently hosts the native
        /// element. If the element has no HwndSource, no root visual or no AdornerDecorator, the
        /// method returns early and leaves the popup detached.
        /// </summary>
        private void UpdateAdornerLayer()
        {
            if (this.rootDecorator != null && this.mnemonicPopup != null)
            {
                this.rootDecorator.AdornerLayer.Remove(this.mnemonicPopup);
            }

            View.rootSource = PresentationSource.FromVisual(GetNativeImpl()) as HwndSource;
            if (View.rootSource == null)
            {
                return;
            }

            if (View.rootSource.RootVisual == null)
            {
                return;
            }

            // Takes the AdornerDecorator that Util.FindChildByType finds under the window's root
            // visual as the host for the popup.
            this.rootDecorator = Util.FindChildByType<AdornerDecorator>(View.rootSource.RootVisual) as AdornerDecorator;
            if (this.rootDecorator == null)
            {
                return;
            }

            // Removing first keeps the popup from being added twice when the decorator is the same
            // one as before.
            this.rootDecorator.AdornerLayer.Remove(this.mnemonicPopup);
            this.rootDecorator.AdornerLayer.Add(this.mnemonicPopup);
        }

        /// <summary>
        /// Returns null after disposal, and callers check for this. The popup is created on first
        /// use; a ButtonMenuImpl with exactly one UIElement item anchors it to that item instead of
        /// the menu itself. Every call re-syncs the mnemonic text and re-attaches the popup to the
        /// adorner layer.
        /// </summary>
        public virtual MnemonicPopup GetMnemonicPopup()
        {
            if (this.disposed)
            {
                return null;
            }

            if (this.mnemonicPopup == null)
            {
                this.mnemonicPopup = new MnemonicPopup(this.Engine, this);
                FrameworkElement native = GetNativeImpl();

                if (native is ButtonMenuImpl && (native as ButtonMenuImpl).Items != null && (native as ButtonMenuImpl).Items.Count == 1
                    && (native as ButtonMenuImpl).Items[0] is UIElement)
                {
                    this.mnemonicPopup.PlacementTarget = (native as ButtonMenuImpl).Items[0] as UIElement;
                }
                else
                {
                    this.mnemonicPopup.PlacementTarget = native;
                }
            }
            this.mnemonicPopup.Mnemonic = this.Mnemonic;

            this.UpdateAdornerLayer();

            return this.mnemonicPopup;
        }

        /// <summary>
        /// Scratch values shared by all instances. implRect keeps its 10x10 size, so the scroll
        /// test checks a 10x10 box at the element's top-left corner rather than the whole element.
        /// </summary>
        private static System.Windows.Rect scrollRect = new System.Windows.Rect();
        private static System.Windows.Rect implRect = new System.Windows.Rect(0, 0, 10, 10);
        private static System.Windows.Point scrollPoint = new System.Windows.Point();

        private bool IsDisplayed()
        {
            FrameworkElement native = this.GetNativeImpl();
            if (native == null)
            {
                return false;
            }

            // An unloaded element is not displayed yet. Outside a Dialog ancestor, Loaded is
            // hooked so the key tip appears once loading finishes, and the element is recorded for
            // later unsubscription.
            if (native.IsLoaded == false)
            {
                if (Util.FindAncestor<Dialog>(this) == null)
                {
                    native.Loaded += impl_Loaded;
                    this.disposingTarget = native;
                }
                return false;
            }

            if (native.IsVisible == false || native.Visibility != System.Windows.Visibility.Visible
                || native.ActualWidth == 0 || native.ActualHeight == 0)
            {
                return false;
            }

            // Inside a ScrollViewer the check uses screen pixels, so the viewer's size is
            // converted from DIPs to pixels to match PointToScreen. For example, a viewer at
            // (100,100) that is 200x150 px and an element at (295,120) give a box spanning
            // 295–305, which goes past 300, so the result is false.
            ScrollViewer parentScroll = Util.FindParent<ScrollViewer>(native);
            if (parentScroll != null)
            {
                if (parentScroll.IsVisible == false || parentScroll.Visibility != System.Windows.Visibility.Visible)
                {
                    return false;
                }

                scrollPoint = parentScroll.PointToScreen(new System.Windows.Point(0, 0));
                scrollRect.X = scrollPoint.X;
                scrollRect.Y = scrollPoint.Y;

                System.Windows.Point dipSize = CoordinateUtil.DipPointToPixelPoint(new System.Windows.Point(parentScroll.ActualWidth, parentScroll.ActualHeight));
                scrollRect.Width = dipSize.X;
                scrollRect.Height = dipSize.Y;

                scrollPoint = native.PointToScreen(new System.Windows.Point(0, 0));
                implRect.X = scrollPoint.X;
                implRect.Y = scrollPoint.Y;

                return scrollRect.Contains(implRect);
            }

            // Without a ScrollViewer, the element is checked against its logical parent instead.
            FrameworkElement parent = native.Parent as FrameworkElement;
            if (parent == null)
            {
                return false;
            }

            if (parent.IsVisible == false || parent.Visibility != System.Windows.Visibility.Visible
                || parent.IsLoaded == false || parent.ActualWidth == 0 || parent.ActualHeight == 0)
            {
                return false;
            }

            // The element's bounds are transformed into the parent's space, and the element counts
            // as shown if its top-left or bottom-left corner lies inside the parent. For example,
            // a 100x50 parent and bounds (20,-10,40,20) give a bottom-left corner of (20,10),
            // which is inside, so the result is true.
            if (parent.IsAncestorOf(native))
            {
                Rect implRect = native.TransformToAncestor(parent).TransformBounds(new Rect(new Size(native.ActualWidth, native.ActualHeight)));
                Rect parentRect = new Rect(new Size(parent.ActualWidth, parent.ActualHeight));

                return parentRect.Contains(implRect.TopLeft) || parentRect.Contains(implRect.BottomLeft);
            }

            // A logical parent that is not also a visual ancestor cannot be measured against, so
            // the element is treated as displayed.
            return true;
        }

        /// <summary>
        /// Retries showing the key tip once the element loads, then unsubscribes so the retry
        /// happens only once per hook.
        /// </summary>
        private void impl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.disposed)
            {
                return;
            }

            this.ShowMnemonic();
            if (sender is FrameworkElement)
            {
                (sender as FrameworkElement).Loaded -= impl_Loaded;
            }
        }

        #endregion Mnemonic View interface
        #endregion Mnemonic
    }

    #region Event data
    /// <summary>
    /// View의 Native Window Message Event Arguments 를 담당하는 클래스.
    /// </summary>
    public class WindowMessageEventArgs : EventArgs
    {
        #region Ctor

        /// <summary>
        /// The ref bool is copied into a private field, so a handler that sets Handled changes this
        /// object and not the caller's variable.
        /// </summary>
        public WindowMessageEventArgs(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool value)
        {
            this.Hwnd = hwnd;
            this.Msg = msg;
            this.WParam = wParam;
            this.IParam = lParam;
            this.handled = value;
        }

        #endregion Ctor

        #region Property

        public IntPtr Hwnd { get; private set; }

        public int Msg { get; private set; }

        public IntPtr WParam { get; private set; }

        public IntPtr IParam { get; private set; }

        /// <summary>
        /// Public field a handler can set for the message's return value.
        /// </summary>
        public int Result;

        private bool handled;

        /// <summary>
        /// Returns a reference to the private field so handlers can assign e.Handled directly.
        /// </summary>
        public ref bool Handled
        {
            get
            {
                return ref handled;
            }
        }

        #endregion Property

        #region Method

        /// <summary>
        /// Overwrites the stored flag with a copy of the value passed in.
        /// </summary>
        public void SetHandled(ref bool value)
        {
            this.handled = value;
        }

        #endregion Method
    }

    /// <summary>
    /// TalretecApplicationHost에서 PreProcessInput시 PostProcessInput을 콜해야하므로 이벤트를 가진다.
    /// PreProcessInput의 결과를 전달하여, PostProcessInput에서 동작의 처리 여부를 선택할 수 있다..
    /// </summary>
    public class PostProcessInpuArgs : EventArgs
    {
        #region Ctor

        /// <summary>
        /// Carries the window handle and the PreProcessInput outcome into PostProcessInput.
        /// </summary>
        public PostProcessInpuArgs(IntPtr hWnd, bool result)
        {
            this.HWnd = hWnd;
            this.Result = result;
        }

        #endregion Ctor

        #region Property

        public IntPtr HWnd { get; private set; }

        /// <summary>
        /// true면 정상적으로 KeyTip 인식.
        /// </summary>
        public bool Result { get; set; }

        #endregion Property
    }

    /// <summary>
    /// ShortCut 모듈에서 KeyTip Popup들을 변경해야하므로 이벤트 생성
    /// 배경 KeyTip 클릭 이벤트 수신 시, 현재 Context Id에 대하여 현재 Mode가 무엇인지 체크한다.
    /// 이때에 Callback으로 현재 Short Cut 모듈에서는 바뀌어야할 Mode 정보를 알려준다.
    /// </summary>
    public sealed class RequestTargetShortCutModeArgs : EventArgs
    {
        #region Ctor

        public RequestTargetShortCutModeArgs(int contextId)
        {
            this.ContextId = contextId;
        }

        #endregion Ctor

        #region Property

        public int ContextId { get; private set; }

        /// <summary>
        /// Keeps default(ShortCutMode) until a handler assigns the mode the shortcut module should
        /// switch to.
        /// </summary>
        public ShortCutMode TargetMode { get; set; }

        #endregion Property

    }
    #endregion Event data
}
