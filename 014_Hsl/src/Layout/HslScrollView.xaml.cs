/*
 * Embeds a native document view (HslViewHost) in a WPF grid and surrounds it with WPF scroll bars,
 * optional rulers, page up/down buttons, split-screen borders and a smart tag popup. The view host
 * drives the bars by calling back through the scroll-site methods (SetScrollSize, SetScrollPos,
 * GetScrollSize and the like). Scroll bar actions go the other way, to the view host's OnScroll
 * with an integer command code. While a splitter is dragged, the live view is swapped for a
 * captured bitmap, and ArrangeOverride scales and shifts that bitmap to follow the expected zoom
 * and offset until the drag ends. The constructor wires host, bars, ruler updates and events in a
 * fixed order, and Dispose unhooks and releases them once.
 */
using HslAppModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Hsl.Layout
{
    public partial class HslScrollView : Grid, IHslViewScrollSiteCli, Hsl.View.IHslSmartTagView, IDisposable
    {
        #region field
        /// <summary>
        /// Bar selectors passed to every scroll-site method; any other value falls through to the
        /// default result (0, false or an empty Size).
        /// </summary>
        const int SB_HORZ = 0;
        const int SB_VERT = 1;

        /// <summary>
        /// Keys into m_Rulers, also passed to each ruler's constructor as its own id.
        /// </summary>
        const int RULER_HORIZONTAL = 0;
        const int RULER_VERTICAL = 1;
        const int RULER_CENTER = 2;

        /// <summary>
        /// Compared with GetZoomMode(); when equal, ArrangeOverride recomputes the zoom for the new
        /// pane size and scales the cached image.
        /// </summary>
        const int ZOOM_FIT = 1;

        /// <summary>
        /// Action ids sent to the frame through ExecuteAction by the page up and page down buttons.
        /// </summary>
        const int ACTION_VIEW_CHANGE_PAGE_UP = 34166;
        const int ACTION_VIEW_CHANGE_PAGE_DOWN = 34167;

        /// <summary>
        /// Used by the page button handlers to look up the HslFrame; it is set to null on Dispose,
        /// after which those buttons do nothing.
        /// </summary>
        HslFrameProxy FrameProxy;

        /// <summary>
        /// Created once by CreateViewHost in the constructor and set to null by Dispose, which is
        /// why most members check it for null first.
        /// </summary>
        Hsl.View.HslViewHost m_ViewHost;
        public Hsl.View.HslViewHost ViewHost
        {
            get { return m_ViewHost; }
        }

        /// <summary>
        /// Last positions applied through SetScrollPos. GetScrollPos returns these rather than the
        /// live bar values, and the value-changed handlers snap the bars back to them.
        /// </summary>
        double m_VerticalScrollBarPos;
        double m_HorizontalScrollBarPos;

        /// <summary>
        /// Margin handed to GetWindowImage when the cached snapshot is captured for a splitter
        /// drag.
        /// </summary>
        Thickness margin;

        #region 스플릿바 드레그
        /// <summary>
        /// Snapshot taken at drag start by OnEnterSizeMove or ShowCacheImage. offsetStart is kept
        /// already multiplied by zoomStart, so it is comparable with the zoomed end offset in
        /// ArrangeOverride.
        /// </summary>
        int zoomMode;
        Point offsetStart;
        /// <summary>
        /// Last shift applied to the cached image; ArrangeOverride skips re-arranging when a newly
        /// computed shift equals it.
        /// </summary>
        private Point m_Diff;
        double zoomStart;

        /// <summary>
        /// True from ResizingStarted until ResizingCompleted; ArrangeOverride adjusts the cached
        /// image only while this is set.
        /// </summary>
        bool isStartDragSplitter = false;
        #endregion
        #endregion

        #region 속성
        /// <summary>
        /// Read from the view proxy on every access, with no caching here.
        /// </summary>
        public int ViewID
        {
            get { return m_ViewHost.ViewProxy.GetViewID(); }
        }

        public int WorkingPageIndex
        {
            get { return m_ViewHost.ViewProxy.GetWorkingPageIndex(); }
        }

        /// <summary>
        /// 어느 한 ViewHost가 포커스를 갖으면 True
        /// </summary>
        public bool IsFocused
        {
            get
            {
                // Reports false before a view host exists and after Dispose has cleared it.
                if (m_ViewHost == null)
                {
                    return false;
                }
                return m_ViewHost.IsFocused;
            }
        }

        /// <summary>
        /// Built lazily by InitRulers on the first VisibleRuler(true) and null otherwise, so every
        /// loop over it checks for null first.
        /// </summary>
        Dictionary<int, Hsl.Ruler.IHslRuler> m_Rulers;

        HslRulerUpdate rulerUpdate;
        /// <summary>
        /// Created on first access. Dispose works on the backing field directly so that no instance
        /// is created just to be disposed.
        /// </summary>
        public HslRulerUpdate RulerUpdate
        {
            get
            {
                if (rulerUpdate == null)
                {
                    rulerUpdate = new HslRulerUpdate();
                }
                return rulerUpdate;
            }
        }

        /// <summary>
        /// isSupportRuler is fixed by the constructor; when false, VisibleRuler and InitRulers
        /// return at once. isVisibleRuler holds the last VisibleRuler request and makes Show offset
        /// the smart tag by the ruler size.
        /// </summary>
        bool isSupportRuler = false;
        bool isVisibleRuler = false;

        /// <summary>
        /// Set as the DataContext in the constructor. ShowCacheImage, HideCacheImage, SizeChanged
        /// and ResizingDelta switch its ViewHostVisibility and CacheImageVisibility, and
        /// ShowCacheImage also sets CacheImageSource.
        /// </summary>
        HslScrollViewModel m_ViewModel = new HslScrollViewModel();
        #endregion

        #region 이벤트
        public delegate void MouseHoverEventHandler(object sender);

        /// <summary>
        /// Raised with this control as sender whenever the hosted native view reports hover or
        /// leave.
        /// </summary>
        public event MouseHoverEventHandler ScrollViewMouseHover = null;
        public event MouseHoverEventHandler ScrollViewMouseLeave = null;

        public delegate void NativeViewChangedFocusHandler(object sender);
        /// <summary>
        /// Raised only for view style 1, because RegisterEvent subscribes to the host's focus event
        /// only for that style.
        /// </summary>
        public event NativeViewChangedFocusHandler NativeViewSetFocus = null;
        #endregion

        #region 멤버
        /// <summary>
        /// Order matters here. InitializeComponent must run first so the named parts exist, and the
        /// view host must exist before InitScrollbar, SetViewScroll and RegisterEvent, all of which
        /// read m_ViewHost.
        /// </summary>
        public HslScrollView(HslFrameProxy frame, int viewStyle, Visibility visibilityVerticalScrollbar, Visibility visibilityHorizontalScrollbar, Thickness margin, bool isSupportRuler)
        {
            Talretec.Util.ProfileUtil.Begin("HslScrollView 생성자");

            InitializeComponent();

            FrameProxy = frame;
            this.margin = margin;
            this.isSupportRuler = isSupportRuler;

            // CreateViewHost stores the new host in m_ViewHost as well as returning it for the
            // pane.
            ViewPane.Children.Add(CreateViewHost(frame, viewStyle));

            InitScrollbar(visibilityVerticalScrollbar, visibilityHorizontalScrollbar);

            // Registers this control as the host's scroll site so the host can call SetScrollSize,
            // SetScrollPos and the other bar methods.
            m_ViewHost.SetViewScroll(this);

            // Only the update object is handed over here; the rulers themselves are built later,
            // when VisibleRuler(true) is first called.
            if (isSupportRuler)
            {
                m_ViewHost.SetRulerUpdate(RulerUpdate);
            }

            PageDownButton.ToolTip = HslApp.StringManager.GetString("IDS_PageDownButtonTooltip", false);
            PageUpButton.ToolTip = HslApp.StringManager.GetString("IDS_PageUpButtonTooltip", false);

            // Event registration depends on the host's ViewStyle, so it has to run after the host
            // exists.
            RegisterEvent();

            DataContext = m_ViewModel;
        }

        #region Dispose
        /// <summary>
        /// Guards Dispose(bool) so that a second call returns immediately.
        /// </summary>
        bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the disposing path releases anything; the flag is set on both paths.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (disposed) //이미 실행됐다면 그냥끝낸다.
                return;

            if (disposing)
            {
                // Must run before m_ViewHost is disposed and nulled, because it reads the host's
                // ViewStyle and unsubscribes from the host's events.
                UnRegisterEvent();

                //Rulers
                RulerVertical.Children.Clear();
                // Clearing the panels detaches the ruler visuals and the view host from the visual
                // tree before they are disposed below.
                RulerHorizontal.Children.Clear();
                RulerCenter.Children.Clear();
                ViewPane.Children.Clear();

                if (rulerUpdate != null)
                {
                    // Uses the backing field, not RulerUpdate, so that no new instance is created
                    // on the way out.
                    rulerUpdate.Dispose();
                    rulerUpdate = null;
                }
                if (m_Rulers != null)
                {
                    foreach (KeyValuePair<int, Ruler.IHslRuler> ruler in m_Rulers)
                    {
                        // Each ruler is disposed before the dictionary is emptied and nulled, so a
                        // later InitRulers call would build a fresh set.
                        ruler.Value.Dispose();
                    }
                    m_Rulers.Clear();
                    m_Rulers = null;
                }

                FrameProxy = null;

                if (m_ViewHost != null)
                {
                    m_ViewHost.Dispose();
                    m_ViewHost = null;
                }
            }
            disposed = true;
        }
        #endregion

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
        }

        /// <summary>
        /// After the base arrange, and only during a splitter drag, estimates how the native view's
        /// zoom and scroll offset will change for the new pane size. It then scales and moves the
        /// cached snapshot (ViewPaneCache) to match, so the image resembles the final rendering
        /// until the live view is shown again.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            Size size = base.ArrangeOverride(arrangeSize);

            /// <remarks>
            /// NativeView의 Zoom  적용이 완료된 시점에 OnLayoutUpdated에 의해 구해진 RenderSize로 
            /// Scale Transform 적용후 이미지 에서 마지막 OnLayoutUpdated 후에 RenderSize를 가져와서
            /// 그 크기만큼 Image를 Arrange하여 이동시킨다.
            /// </remarks>
            if (isStartDragSplitter)
            {
                // 이미지 크기 조절
                double nativeWidth = CoordinateUtil.DipToPixel(EditorViewPane.ActualWidth, true);
                // The pane size is converted from DIPs to device pixels because GetZoomFit and
                // GetOffset take native pixel sizes.
                double nativeHeight = CoordinateUtil.DipToPixel(EditorViewPane.ActualHeight, false);

                Size nativeSize = new Size(nativeWidth, nativeHeight);

                // In modes other than fit, the zoom is assumed unchanged, so only the offset shift
                // is applied below.
                double zoomEnd = zoomStart;

                if (zoomMode == ZOOM_FIT)
                {
                    // Fit mode asks the host which zoom it would pick for the new size. For
                    // example, zoomStart 1.0 and a fit result of 0.8 give ScaleX and ScaleY of
                    // 0.8.
                    zoomEnd = m_ViewHost.GetZoomFit(nativeSize);
                    if (zoomEnd != zoomStart)
                    {
                        ScaleTransform scaleTransform = null;
                        // Reuses a ScaleTransform already on the cache pane, so repeated arranges
                        // update one transform instead of stacking new ones.
                        if (ViewPaneCache.RenderTransform != null)
                        {
                            scaleTransform = ViewPaneCache.RenderTransform as ScaleTransform;
                        }

                        if (scaleTransform == null)
                        {
                            scaleTransform = new ScaleTransform(1, 1);
                        }

                        scaleTransform.ScaleX = zoomEnd / zoomStart;
                        scaleTransform.ScaleY = zoomEnd / zoomStart;

                        // Scales about the start offset, converted to DIPs, so the content at the
                        // old origin stays in place while the image shrinks or grows.
                        scaleTransform.CenterX = CoordinateUtil.PixelToDip(offsetStart.X, true);
                        scaleTransform.CenterY = CoordinateUtil.PixelToDip(offsetStart.Y, false);

                        ViewPaneCache.RenderTransform = scaleTransform;
                    }
                }

                // The new offset is multiplied by zoomEnd to match offsetStart, which was
                // multiplied by zoomStart at drag start.
                Point offsetEnd = m_ViewHost.GetOffset(nativeSize, zoomEnd);
                offsetEnd.X *= zoomEnd;
                offsetEnd.Y *= zoomEnd;

                // Rounding to 3 decimals stops tiny floating-point differences from counting as
                // movement. For example, offsetStart.X 120 and offsetEnd.X 100 give diffX -20
                // pixels, which is then converted to DIPs.
                double diffX = Math.Round(offsetEnd.X - offsetStart.X, 3);
                double diffY = Math.Round(offsetEnd.Y - offsetStart.Y, 3);

                diffX = CoordinateUtil.PixelToDip(diffX, true);
                diffY = CoordinateUtil.PixelToDip(diffY, false);

                // With no shift, the value is recorded and the image keeps the position the base
                // arrange gave it.
                if (diffX == 0 && diffY == 0)
                {
                    m_Diff.X = diffX;
                    m_Diff.Y = diffY;

                    return size;
                }

                // An unchanged shift skips a redundant Arrange call.
                if (m_Diff.X == diffX && m_Diff.Y == diffY)
                {
                    return size;
                }

                m_Diff.X = diffX;
                m_Diff.Y = diffY;

                // A negative shift moves the image left or up, and the size grows by the same
                // amount so the far edge stays covered. For example, width 800 and diffX -20
                // arrange at X -20 with width 820.
                Size viewSize = ViewPaneCache.RenderSize;
                if (m_Diff.X < 0)
                {
                    viewSize.Width += Math.Abs(diffX);
                }
                if (m_Diff.Y < 0)
                {
                    viewSize.Height += Math.Abs(diffY);
                }

                // Runs after base.ArrangeOverride, so this position replaces the one the grid
                // assigned to ViewPaneCache.
                ViewPaneCache.Arrange(new Rect(new Point(m_Diff.X, m_Diff.Y), viewSize));
            }
            return size;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape is offered to each ruler in dictionary order; the first one that cancels an
            // edit marks the key handled and ends the loop.
            if (e.Key == Key.Escape)
            {
                if (m_Rulers != null)
                {
                    foreach (var item in m_Rulers)
                    {
                        if (item.Value.CancelEditing())
                        {
                            e.Handled = true;
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        #region 이벤트 처리
        /// <summary>
        /// Drop is subscribed only for view styles that IsAllowDrop accepts (1, 3, 4, 5, 6), and
        /// host focus only for style 1. UnRegisterEvent repeats the same conditions so that each
        /// removal matches an addition.
        /// </summary>
        void RegisterEvent()
        {
            if (IsAllowDrop(m_ViewHost.ViewStyle))
            {
                this.Drop += new DragEventHandler(HslScrollView_Drop);
            }
            this.GotFocus += new RoutedEventHandler(HslScrollView_Focus);
            this.LostFocus += new RoutedEventHandler(HslScrollView_LostFocus);
            this.SizeChanged += new SizeChangedEventHandler(HslScrollView_SizeChanged);
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(HslScrollView_IsVisibleChanged);
            if (m_ViewHost != null)
            {
                m_ViewHost.NativeViewMouseHover += new Hsl.View.HslViewHost.MouseHoverEventHandler(NativeView_MouseHover);
                m_ViewHost.NativeViewMouseLeave += new Hsl.View.HslViewHost.MouseHoverEventHandler(NativeView_MouseLeave);
                if (m_ViewHost.ViewStyle == 1)
                {
                    m_ViewHost.NativeViewSetFocus += new Hsl.View.HslViewHost.NativeViewChangedFocusHandler(NativeView_SetFocus);
                }
            }
        }

        /// <summary>
        /// Removing with a fresh delegate works because C# delegates compare equal when target and
        /// method match.
        /// </summary>
        void UnRegisterEvent()
        {
            if (IsAllowDrop(m_ViewHost.ViewStyle))
            {
                this.Drop -= new DragEventHandler(HslScrollView_Drop);
            }
            this.GotFocus -= new RoutedEventHandler(HslScrollView_Focus);
            this.LostFocus -= new RoutedEventHandler(HslScrollView_LostFocus);
            this.SizeChanged -= new SizeChangedEventHandler(HslScrollView_SizeChanged);
            this.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(HslScrollView_IsVisibleChanged);
            if (m_ViewHost != null)
            {
                m_ViewHost.NativeViewMouseHover -= new Hsl.View.HslViewHost.MouseHoverEventHandler(NativeView_MouseHover);
                m_ViewHost.NativeViewMouseLeave -= new Hsl.View.HslViewHost.MouseHoverEventHandler(NativeView_MouseLeave);
                if (m_ViewHost.ViewStyle == 1)
                {
                    m_ViewHost.NativeViewSetFocus -= new Hsl.View.HslViewHost.NativeViewChangedFocusHandler(NativeView_SetFocus);
                }
            }
        }

        /// <summary>
        /// Ignores events where neither dimension changed, and also a width change whose magnitude,
        /// rounded to 3 decimals, is exactly 4.667. For example, 500 to 495.333 is ignored.
        /// </summary>
        void HslScrollView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if ((e.WidthChanged == false) && (e.HeightChanged == false))
            {
                return;
            }

            if (e.WidthChanged)
            {
                double diff = Math.Round((e.PreviousSize.Width - e.NewSize.Width), 3);
                if (Math.Abs(diff) == 4.667)
                {
                    return;
                }
            }

            // With the EnableRealTimeUpdate option, queues one Background-priority callback that
            // shows the live view again. IsConvertVisibility stays true until that callback runs,
            // so no second one is queued meanwhile, and ResizingDelta reads the flag.
            if (HslApp.ControlEngine.Framework.IsOption("EnableRealTimeUpdate"))
            {
                if (IsConvertVisibility == false)
                {
                    IsConvertVisibility = true;
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        m_ViewModel.ViewHostVisibility = Visibility.Visible;
                        IsConvertVisibility = false;
                    }), System.Windows.Threading.DispatcherPriority.Background, null);
                }
            }
        }
        void HslScrollView_Focus(object sender, RoutedEventArgs e)
        {
            // The selected border is shown only in split-screen mode. Marking the event handled
            // stops the routed focus event from bubbling further up.
            if (HslApp.Instance.Current.LayoutManager.NormalViewProperty.IsSplitScreen() == true)
            {
                ActivateSelectedBorder();
            }

            e.Handled = true;
        }

        void HslScrollView_LostFocus(object sender, RoutedEventArgs e)
        {
            // Mirrors the focus handler: the border is cleared only in split-screen mode, and the
            // routed event is marked handled.
            if (HslApp.Instance.Current.LayoutManager.NormalViewProperty.IsSplitScreen() == true)
            {
                DeactivateSelectedBorder();
            }

            e.Handled = true;
        }

        /// <summary>
        /// 뷰가 보이기 시작하거나 보이지 않게 된 시점을 알린다.
        /// </summary>
        void HslScrollView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Passes the new IsVisible value to the proxy; nothing is forwarded once the host or
            // its proxy is gone.
            if ((m_ViewHost != null) && (m_ViewHost.ViewProxy != null))
            {
                m_ViewHost.ViewProxy.SetVisible((bool)e.NewValue);
            }
        }

        void HslScrollView_Drop(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// The sender from the native view is replaced with this control, so subscribers see the
        /// scroll view.
        /// </summary>
        void NativeView_MouseHover(object sender)
        {
            if (ScrollViewMouseHover != null)
            {
                ScrollViewMouseHover(this);
            }
        }

        void NativeView_MouseLeave(object sender)
        {
            if (ScrollViewMouseLeave != null)
            {
                ScrollViewMouseLeave(this);
            }
        }

        void NativeView_SetFocus(object sender)
        {
            if (NativeViewSetFocus != null)
            {
                NativeViewSetFocus(this);
            }
        }

        /// <summary>
        /// Showapp 외부에서 Focus되는 경우
        /// </summary>
        public void SetFocus()
        {
            // Does nothing after Dispose, when m_ViewHost is null.
            if (m_ViewHost != null)
            {
                m_ViewHost.Focus();
            }
        }

        /// <summary>
        /// 레이아웃 변경전 / 스크롤바 상태알림
        /// Html ExternalViewPrint를 위해서 추가
        /// </summary>
        public void OnChangeLayout()
        {
            // Passes the layout-change notice on to the view host; it has no effect after Dispose.
            if (m_ViewHost != null)
            {
                m_ViewHost.OnChangeLayout();
            }
        }

        /// <summary>
        /// Like InvalidateView below, a pass-through to the view host that has no effect once the
        /// host is gone.
        /// </summary>
        public void DestroyMediaController()
        {
            if (this.m_ViewHost != null)
            {
                this.m_ViewHost.DestroyMediaController();
            }
        }

        public void InvalidateView()
        {
            if (this.m_ViewHost != null)
            {
                this.m_ViewHost.InvalidateView();
            }
        }

        /// <summary>
        /// A skin change is passed to the view host and to every ruler that has been built.
        /// </summary>
        public void ChangedSkin()
        {
            if (this.m_ViewHost != null)
            {
                this.m_ViewHost.ChangedSkin();
            }

            if (m_Rulers != null)
            {
                foreach (KeyValuePair<int, Ruler.IHslRuler> ruler in m_Rulers)
                {
                    ruler.Value.ChangedSkin();
                }
            }
        }
        #endregion

        #region Splitter
        /// <summary>
        /// Only toggles the cached image. ResizingStarted and ResizingCompleted also set the drag
        /// flag and notify the view host.
        /// </summary>
        public void NotifyStartDrag()
        {
            ShowCacheImage();
        }

        public void NotifyEndDrag()
        {
            HideCacheImage();
        }

        /// <summary>
        /// Takes the drag-start snapshot used by ArrangeOverride. For example, offset (50, 30) at
        /// zoom 2 is stored as (100, 60). Always returns true.
        /// </summary>
        public bool OnEnterSizeMove()
        {
            zoomMode = m_ViewHost.GetZoomMode();
            zoomStart = m_ViewHost.GetZoom();

            offsetStart = m_ViewHost.GetOffset();
            offsetStart.X *= zoomStart;
            offsetStart.Y *= zoomStart;
            return true;
        }

        public void ResizingStarted()
        {
            // Repeated calls during one drag are ignored. The snapshot is shown before the host is
            // told that resizing has started.
            if (isStartDragSplitter == true)
            {
                return;
            }

            isStartDragSplitter = true;

            ShowCacheImage();

            if (m_ViewHost != null)
            {
                m_ViewHost.OnResizingStarted();
            }
        }

        public void ResizingCompleted()
        {
            // Does nothing if no drag is in progress. The live view is restored before the host is
            // told that resizing is complete.
            if (isStartDragSplitter == false)
            {
                return;
            }
            isStartDragSplitter = false;

            HideCacheImage();

            if (m_ViewHost != null)
            {
                m_ViewHost.OnResizingCompleted();
            }
        }

        public void ResizingDelta()
        {
            // While the cached image is shown, the current pane size in device pixels is reported
            // to the host, which lets ArrangeOverride's GetOffset and GetZoomFit calls reflect it.
            if (m_ViewModel.CacheImageVisibility == Visibility.Visible)
            {
                double nativeWidth = CoordinateUtil.DipToPixel(EditorViewPane.ActualWidth, true);
                double nativeHeight = CoordinateUtil.DipToPixel(EditorViewPane.ActualHeight, false);

                Size nativeSize = new Size(nativeWidth, nativeHeight);
                m_ViewHost.OnChangingSize(nativeSize);
            }

            // While SizeChanged's restore is pending and the live view is visible, queues a
            // collapse at Normal priority. Normal is above Background in the dispatcher, so the
            // collapse is dispatched ahead of the pending restore.
            if (HslApp.ControlEngine.Framework.IsOption("EnableRealTimeUpdate"))
            {
                if (IsConvertVisibility == true)
                {
                    if (m_ViewModel.ViewHostVisibility == Visibility.Visible)
                    {
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            m_ViewModel.ViewHostVisibility = Visibility.Collapsed;
                        }), System.Windows.Threading.DispatcherPriority.Normal, null);
                    }
                }
            }
        }
        #endregion

        #region 함수
        public bool CloseActiveObject()
        {
            // Returns false when no view host exists, as before construction finishes or after
            // Dispose.
            if (m_ViewHost == null)
            {
                return false;
            }
            return m_ViewHost.CloseActiveObject();
        }

        public void Serialize(bool isSave)
        {
            if (m_ViewHost != null)
            {
                m_ViewHost.Serialize(isSave);
            }
        }

        /// <summary>
        /// Returns the screen position in device pixels where the given 1-based page would sit on
        /// the vertical track. It returns (0, 0) for an index below 1, a missing track, a bar that
        /// is not visible, or a zero Maximum.
        /// </summary>
        public Point GetScrollDevicePos(int pageIndex)
        {
            if (pageIndex < 1) return new Point(0, 0);
            if (VerticalScrollBar.Track == null) return new Point(0, 0);
            if (VerticalScrollBar.Visibility != Visibility.Visible) return new Point(0, 0);
            if (VerticalScrollBar.Maximum == 0) return new Point(0, 0);

            Point scrollPos = VerticalScrollBar.Track.PointToScreen(new Point(0, 0));
            if (VerticalScrollBar.Maximum > 0)
            {
                // Each page takes ViewportSize / Maximum of the track. For example, viewport 100,
                // Maximum 400, track 200 px and page 3 give ratio 0.25, so Y moves down by 200 ×
                // 0.5 = 100.
                double ratio = VerticalScrollBar.ViewportSize / VerticalScrollBar.Maximum;
                scrollPos.Y += CoordinateUtil.DipToPixel(VerticalScrollBar.Track.ActualHeight, false) * (ratio * (pageIndex - 1));
            }
            return scrollPos;
        }

        /// <summary>
        /// Has no effect when rulers are unsupported. Showing builds the rulers once through
        /// InitRulers, while hiding keeps them built and only collapses their panels.
        /// </summary>
        public void VisibleRuler(bool isUseRuler)
        {
            if (this.isSupportRuler == false)
            {
                return;
            }

            isVisibleRuler = isUseRuler;

            if (isUseRuler == true)
            {
                InitRulers();

                RulerCenter.Visibility = Visibility.Visible;
                RulerHorizontal.Visibility = Visibility.Visible;
                RulerVertical.Visibility = Visibility.Visible;
                // Row 0 and column 0 of ViewPaneGrid hold the rulers; Auto sizing lets them follow
                // the ruler panels' size.
                ViewPaneGrid.ColumnDefinitions[0].Width = new GridLength(RulerCenter.Width, GridUnitType.Auto);
                ViewPaneGrid.RowDefinitions[0].Height = new GridLength(RulerCenter.Height, GridUnitType.Auto);
            }
            else
            {
                RulerCenter.Visibility = Visibility.Collapsed;
                RulerHorizontal.Visibility = Visibility.Collapsed;
                RulerVertical.Visibility = Visibility.Collapsed;
                // With the ruler panels collapsed, the Auto-sized row and column take up no space.
                ViewPaneGrid.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Auto);
                ViewPaneGrid.RowDefinitions[0].Height = new GridLength(0, GridUnitType.Auto);
            }
        }

        public void ActivateSelectedBorder()
        {
            // Brush comes from the skin dictionary; when the entry is null, the current outline
            // brush is left unchanged.
            System.Windows.Media.SolidColorBrush color = (System.Windows.Media.SolidColorBrush)HslApp.SkinManager.Dic["SplitScreen.Border.Selected"];
            if (color != null)
            {
                OutlineBorder.BorderBrush = color;
            }
        }

        public void DeactivateSelectedBorder()
        {
            OutlineBorder.BorderBrush = Brushes.Transparent;
        }

        public void ActivateHoverBorder()
        {
            // The inner border always shows hover. The outer one changes only when the view is not
            // focused, so a focused view keeps its selection color.
            System.Windows.Media.SolidColorBrush color = (System.Windows.Media.SolidColorBrush)HslApp.SkinManager.Dic["SplitScreen.Border.Hover"];
            if (color != null)
            {
                InlineBorder.BorderBrush = color;
                if (IsFocused == false)
                {
                    OutlineBorder.BorderBrush = color;
                }
            }
        }

        public void DeactivateHoverBorder()
        {
            // Mirrors ActivateHoverBorder: a focused view keeps its outer selection border.
            InlineBorder.BorderBrush = Brushes.Transparent;
            if (IsFocused == false)
            {
                OutlineBorder.BorderBrush = Brushes.Transparent;
            }
        }

        public void ActivateBorder()
        {
            // Both thicknesses come from the skin dictionary; DeactivateBorder sets both to zero.
            Thickness outline = (Thickness)HslApp.SkinManager.Dic["SplitScreen.Border.Thickness.Outline"];
            OutlineBorder.BorderThickness = outline;

            Thickness inline = (Thickness)HslApp.SkinManager.Dic["SplitScreen.Border.Thickness.Inline"];
            InlineBorder.BorderThickness = inline;
        }

        public void DeactivateBorder()
        {
            OutlineBorder.BorderThickness = new Thickness(0);
            InlineBorder.BorderThickness = new Thickness(0);
        }

        /// <summary>
        /// Called by the view host with total content size and page size per axis. Maximum becomes
        /// total minus page (never below 0), and ViewportSize and LargeChange become the page. A
        /// bar is enabled and shown only when content exceeds page + 2. For example, totalY 1001
        /// with pageY 1000 gives Maximum 1 but a disabled bar.
        /// </summary>
        public void SetScrollSize(int totalX, int totalY, int pageX, int pageY)
        {
            // Returns early when all four bar values already match, so repeated identical calls
            // leave enable and visibility state untouched.
            if (VerticalScrollBar.Maximum == Math.Max(totalY - pageY, 0) && VerticalScrollBar.ViewportSize == pageY && HorizontalScrollBar.Maximum == Math.Max(totalX - pageX, 0) && HorizontalScrollBar.ViewportSize == pageX) return;

            HorizontalScrollBar.LargeChange = pageX;
            VerticalScrollBar.LargeChange = pageY;

            VerticalScrollBar.ViewportSize = pageY;

            if (totalY >= pageY)
            {
                VerticalScrollBar.Maximum = totalY - pageY;
            }
            else
            {
                VerticalScrollBar.Maximum = 0;
            }

            HorizontalScrollBar.ViewportSize = pageX;
            if (totalX >= pageX)
            {
                HorizontalScrollBar.Maximum = totalX - pageX;
            }
            else
            {
                HorizontalScrollBar.Maximum = 0;
            }

            int cmpX = pageX + 2;
            int cmpY = pageY + 2;

            if (IsSupportScroll(SB_HORZ))
            {
                EnableScrollbar(SB_HORZ, (totalX <= cmpX) ? false : true);
            }
            if (IsSupportScroll(SB_VERT))
            {
                EnableScrollbar(SB_VERT, (totalY <= cmpY) ? false : true);
            }

            // Horizontal visibility is set before the vertical branch, which reads
            // HorizontalScrollBar.Visibility.
            if (IsSupportScroll(SB_HORZ))
            {
                Visibility visibility = Visibility.Visible;
                if (totalX <= cmpX)
                {
                    visibility = Visibility.Collapsed;
                }
                VisibleScrollbar(SB_HORZ, visibility);
            }
            if (IsSupportScroll(SB_VERT))
            {
                Visibility visibility = Visibility.Visible;
                // When content fits, styles other than 7 and 9 leave the vertical bar Visible but
                // disabled, whatever the horizontal bar shows; styles 7 and 9 collapse it.
                if (totalY <= cmpY)
                {
                    if (IsHiddenVerticalScrollBarStyle(ViewHost.ViewStyle))
                    {
                        if (HorizontalScrollBar.Visibility == Visibility.Visible)
                        {
                            visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        visibility = Visibility.Collapsed;
                    }
                }
                VisibleScrollbar(SB_VERT, visibility);
            }
        }

        /// <summary>
        /// Applies sizes without the unchanged check, without updating LargeChange and without the
        /// +2 slack. It does nothing when both page sizes are 0. For example, totalY 1000 and pageY
        /// 1000 give Maximum 0 and a disabled bar.
        /// </summary>
        public void ResetScrollSize(int totalX, int totalY, int pageX, int pageY)
        {
            if (pageX == 0 && pageY == 0) return;

            VerticalScrollBar.ViewportSize = pageY;
            if (totalY >= pageY)
            {
                VerticalScrollBar.Maximum = totalY - pageY;
            }
            else
            {
                VerticalScrollBar.Maximum = 0;
            }

            HorizontalScrollBar.ViewportSize = pageX;
            if (totalX >= pageX)
            {
                HorizontalScrollBar.Maximum = totalX - pageX;
            }
            else
            {
                HorizontalScrollBar.Maximum = 0;
            }

            if (IsSupportScroll(SB_HORZ))
            {
                EnableScrollbar(SB_HORZ, (totalX <= pageX) ? false : true);
            }
            if (IsSupportScroll(SB_VERT))
            {
                EnableScrollbar(SB_VERT, (totalY <= pageY) ? false : true);
            }

            if (IsSupportScroll(SB_HORZ))
            {
                Visibility visibility = Visibility.Visible;
                if (totalX <= pageX)
                {
                    visibility = Visibility.Collapsed;
                }
                VisibleScrollbar(SB_HORZ, visibility);
            }
            if (IsSupportScroll(SB_VERT))
            {
                Visibility visibility = Visibility.Visible;
                if (totalY <= pageY)
                {
                    // Here, styles other than 7 and 9 request Hidden, which VisibleScrollbar
                    // applies only when the bar is currently Visible, so the bar keeps its column
                    // width.
                    if (IsHiddenVerticalScrollBarStyle(ViewHost.ViewStyle))
                    {
                        visibility = Visibility.Hidden;
                    }
                    else
                    {
                        visibility = Visibility.Collapsed;
                    }
                }
                VisibleScrollbar(SB_VERT, visibility);
            }
        }

        public void ResetScrollPos()
        {

        }

        public void ResetScrollPos(int index)
        {

        }

        /// <summary>
        /// Maximum truncated to int. Gives 0 when the host does not support scrolling on that bar
        /// or the bar id is unknown; GetScrollMin and GetViewportSize follow the same rule.
        /// </summary>
        public int GetScrollLimit(int bar)
        {
            if (IsSupportScroll(bar))
            {
                switch (bar)
                {
                    case SB_HORZ:
                        return (int)HorizontalScrollBar.Maximum;
                    case SB_VERT:
                        return (int)VerticalScrollBar.Maximum;
                }
            }
            return 0;
        }

        public int GetScrollMin(int bar)
        {
            if (IsSupportScroll(bar))
            {
                switch (bar)
                {
                    case SB_HORZ:
                        return (int)HorizontalScrollBar.Minimum;
                    case SB_VERT:
                        return (int)VerticalScrollBar.Minimum;
                }
            }
            return 0;
        }

        public int GetViewportSize(int bar)
        {
            if (IsSupportScroll(bar))
            {
                switch (bar)
                {
                    case SB_HORZ:
                        return (int)HorizontalScrollBar.ViewportSize;
                    case SB_VERT:
                        return (int)VerticalScrollBar.ViewportSize;
                }
            }
            return 0;
        }

        /// <summary>
        /// Unlike the getters above, this does not consult IsSupportScroll; it reads IsEnabled
        /// directly.
        /// </summary>
        public bool IsEnableScrollbar(int bar)
        {
            switch (bar)
            {
                case SB_HORZ:
                    return HorizontalScrollBar.IsEnabled;
                case SB_VERT:
                    return VerticalScrollBar.IsEnabled;
            }
            return false;
        }

        /// <summary>
        /// The assigned value is read back because RangeBase coerces Value into [Minimum, Maximum].
        /// For example, Maximum 300 and pos 500 store 300.
        /// </summary>
        public void SetScrollPos(int bar, int pos)
        {
            switch (bar)
            {
                case SB_HORZ:
                    HorizontalScrollBar.Value = pos;
                    m_HorizontalScrollBarPos = HorizontalScrollBar.Value;
                    break;
                case SB_VERT:
                    VerticalScrollBar.Value = pos;
                    m_VerticalScrollBarPos = VerticalScrollBar.Value;
                    break;
            }
        }

        /// <summary>
        /// Returns the cached position truncated to int, not the bar's live Value, which may differ
        /// during a thumb drag.
        /// </summary>
        public int GetScrollPos(int bar)
        {
            switch (bar)
            {
                case SB_HORZ:
                    return (int)m_HorizontalScrollBarPos;
                case SB_VERT:
                    return (int)m_VerticalScrollBarPos;
            }
            return 0;
        }

        /// <summary>
        /// IsVisible is WPF's effective visibility, so it is false when an ancestor is hidden even
        /// if the bar's own Visibility is Visible.
        /// </summary>
        public bool IsVisibleScrollbar(int bar)
        {
            switch (bar)
            {
                case SB_HORZ:
                    return HorizontalScrollBar.IsVisible;
                case SB_VERT:
                    return VerticalScrollBar.IsVisible;
            }
            return false;
        }

        /// <summary>
        /// Sizes are in device pixels. Along the bar it is the track length; across it is the bar
        /// thickness plus its margins. A missing track leaves that dimension 0.
        /// </summary>
        public Size GetScrollSize(int bar)
        {
            Size size = new Size();

            switch (bar)
            {
                case SB_HORZ:
                    {
                        if (HorizontalScrollBar.Track != null)
                        {
                            size.Width = CoordinateUtil.DipToPixel(HorizontalScrollBar.Track.ActualWidth, true);
                        }
                        size.Height = CoordinateUtil.DipToPixel(HorizontalScrollBar.ActualHeight + HorizontalScrollBar.Margin.Top + HorizontalScrollBar.Margin.Bottom, false);
                    }
                    break;
                case SB_VERT:
                    {
                        size.Width = CoordinateUtil.DipToPixel(VerticalScrollBar.ActualWidth + VerticalScrollBar.Margin.Left + VerticalScrollBar.Margin.Right, true);
                        if (VerticalScrollBar.Track != null)
                        {
                            size.Height = CoordinateUtil.DipToPixel(VerticalScrollBar.Track.ActualHeight, false);
                        }
                    }
                    break;
            }
            return size;
        }

        /// <summary>
        /// Fixed per bar regardless of view style: vertical reports true, horizontal false.
        /// </summary>
        public bool IsAlwaysShowScrollBar(int bar)
        {
            switch (bar)
            {
                case SB_HORZ:
                    return false;
                case SB_VERT:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Track value converted from DIPs to pixels with the axis flag of the bar asked for; gives
        /// 0 when unsupported or when the track is missing.
        /// </summary>
        public int GetTrackPos(int bar)
        {
            if (IsSupportScroll(bar))
            {
                switch (bar)
                {
                    case SB_HORZ:
                        if (HorizontalScrollBar.Track != null)
                        {
                            return (int)CoordinateUtil.DipToPixel(HorizontalScrollBar.Track.Value, bar == SB_VERT);
                        }
                        break;
                    case SB_VERT:
                        if (VerticalScrollBar.Track != null)
                        {
                            return (int)CoordinateUtil.DipToPixel(VerticalScrollBar.Track.Value, bar == SB_VERT);
                        }
                        break;
                }
            }
            return 0;
        }

        /// <summary>
        /// 지정한 페이지가 보이도록, 스크롤바 포지션을 변경합니다.
        /// </summary>
        public void Show(int pageIndex)
        {
        }

        #region Smart Tag
        #region 필드
        /// <summary>
        /// Loaded lazily by Show and dropped by Hide, so the next Show loads a template matching
        /// the current text and image flags.
        /// </summary>
        SmartTag smartTag = null;

        /// <summary>
        /// Set by Show and cleared by Hide; Update(Rect) re-runs Show only while this is true.
        /// </summary>
        bool m_IsSmartTagOpen = false;

        /// <summary>
        /// Last nonzero desired size of the smart tag, used when its DesiredSize reports 0.
        /// </summary>
        double m_SmartTagDefaultWidth = 0.0;
        double m_SmartTagDefaultHeight = 0.0;

        /// <summary>
        /// Stored by SetSmartTagData and returned unchanged by GetPasteOption; it is 1 until first
        /// set.
        /// </summary>
        int m_PasteOption = 1;

        /// <summary>
        /// Choose the template in Show: both flags load the combined tag, one flag its own tag, and
        /// neither the editor tag.
        /// </summary>
        bool m_IsSmartTagForText = false;
        bool m_IsSmartTagForImage = false;

        /// <summary>
        /// Backing field for IsConvertVisibility.
        /// </summary>
        bool m_IsConvertVisibility = false;
        #endregion

        /// <summary>
        /// 지정한 위치같이 보이도록, 스크롤바 포지션을 변경합니다.
        /// </summary>
        public void Show(Rect clipObjRect)
        {
            // Positions the smart tag next to the visible part of an object rectangle given in
            // device pixels. The tag is closed when the object is outside the view or when the tag
            // would extend above the top.
            m_IsSmartTagOpen = true;

            // The rectangle arrives in device pixels and is converted to DIPs to match WPF
            // coordinates.
            clipObjRect.X = CoordinateUtil.PixelToDip(clipObjRect.X, true);
            clipObjRect.Y = CoordinateUtil.PixelToDip(clipObjRect.Y, true);
            clipObjRect.Width = CoordinateUtil.PixelToDip(clipObjRect.Width, true);
            clipObjRect.Height = CoordinateUtil.PixelToDip(clipObjRect.Height, true);

            if (smartTag == null)
            {
                // The template is chosen only when the tag is created; changed flags take effect
                // after Hide releases the instance.
                if (m_IsSmartTagForText == true && m_IsSmartTagForImage == true)
                {
                    smartTag = HslApp.ControlEngine.SmartTagManager.Load("IDC_SmartTag_All", null);
                }
                else if (m_IsSmartTagForText == true)
                {
                    smartTag = HslApp.ControlEngine.SmartTagManager.Load("IDC_SmartTag_Text", null);
                }
                else if (m_IsSmartTagForImage == true)
                {
                    smartTag = HslApp.ControlEngine.SmartTagManager.Load("IDC_SmartTag_Image", null);
                }
                else
                {
                    smartTag = HslApp.ControlEngine.SmartTagManager.Load("IDC_SmartTag_Editor", null);
                }

                // With this control as PlacementTarget, PlacementRectangle is read relative to
                // this control.
                smartTag.PlacementTarget = this;
                smartTag.IsAutoPosition = true;
            }

            double infoW = 0.0;
            if (smartTag != null)
            {
                // A zero DesiredSize falls back to the last nonzero width; a nonzero one replaces
                // the stored default. Height follows the same rule below.
                infoW = smartTag.GetNativeImpl().DesiredSize.Width;
                if (infoW == 0)
                {
                    infoW = m_SmartTagDefaultWidth;
                }
                else
                {
                    m_SmartTagDefaultWidth = infoW;
                }
            }
            if (infoW == 0)
            {
                infoW = m_SmartTagDefaultWidth;
            }

            double infoH = 0.0;
            if (smartTag != null)
            {
                infoH = smartTag.GetNativeImpl().DesiredSize.Height;
                if (infoH == 0)
                {
                    infoH = m_SmartTagDefaultHeight;
                }
                else
                {
                    m_SmartTagDefaultHeight = infoH;
                }
            }
            if (infoH == 0)
            {
                infoH = m_SmartTagDefaultHeight;
            }


            // The visible area is the view host's own size, anchored at the origin.
            Rect visibleRect = new Rect(new Point(0, 0), new Size(ViewHost.ActualWidth, ViewHost.ActualHeight));

            if (visibleRect.IntersectsWith(clipObjRect) == true)
            {
                Rect placementRect = visibleRect;
                placementRect.Intersect(clipObjRect);

                // Style 7 keeps the intersection rectangle as the placement area. Other styles
                // shrink it to a 1×1 anchor at its bottom-right corner.
                switch (ViewHost.ViewStyle)
                {
                    case 7:
                        {
                        }
                        break;
                    default:
                        {
                            if (isVisibleRuler == true)
                            {
                                // When rulers are shown, the anchor is shifted by the center
                                // ruler's size so it lines up with the view, which sits past the
                                // ruler row and column.
                                double rulerWidth = m_Rulers[RULER_CENTER].View.ActualWidth;

                                double rulerHeight = m_Rulers[RULER_CENTER].View.ActualHeight;

                                placementRect.X += rulerWidth;
                                placementRect.Y += rulerHeight;
                            }

                            // For example, an intersection at (100, 50) of size 200×80 becomes an
                            // anchor at (300, 130) of size 1×1.
                            placementRect.X = placementRect.Right;
                            placementRect.Y = placementRect.Bottom;
                            placementRect.Width = 1;
                            placementRect.Height = 1;

                        }
                        break;
                }

                smartTag.Placement = PlacementMode.Bottom;

                ///아래 보다 확대하는 경우
                double height = visibleRect.Bottom - placementRect.Bottom;
                if (height < 0)
                {
                    height = 0;
                }

                if (height < smartTag.GetNativeImpl().ActualHeight)
                {
                    placementRect.Y -= smartTag.GetNativeImpl().ActualHeight;
                }

                ///오른쪽 보다 확대하는 경우
                double width = visibleRect.Right - placementRect.Right;
                if (width < 0)
                {
                    width = 0;
                }

                if (width < smartTag.GetNativeImpl().ActualWidth)
                {
                    placementRect.X -= smartTag.GetNativeImpl().ActualWidth;
                }

                // Placement above the top closes the tag. Style 7 instead stays open when the view
                // is taller than the tag.
                if (placementRect.Y < 0)
                {
                    switch (ViewHost.ViewStyle)
                    {
                        case 7:
                            {
                                if (m_ViewHost.ActualHeight > smartTag.GetNativeImpl().ActualHeight)
                                {
                                    smartTag.IsOpen = true;
                                }
                                else
                                {
                                    smartTag.IsOpen = false;
                                }
                            }
                            break;
                        default:
                            smartTag.IsOpen = false;
                            break;
                    }
                    return;
                }

                // Assigned only on change, so an unchanged placement does not reposition the
                // popup.
                if (smartTag.PlacementRectangle != placementRect)
                {
                    smartTag.PlacementRectangle = placementRect;
                }

                smartTag.IsOpen = true;
            }
            else
            {
                smartTag.IsOpen = false;
            }
        }

        public void Update(int pageIndex)
        {
        }

        public void Update(Rect clipObjRect)
        {
            // Only an open smart tag follows the object; after Hide, updates are ignored until the
            // next Show.
            if (m_IsSmartTagOpen == true)
            {
                this.Show(clipObjRect);
            }
        }

        /// <summary>
        ///  스마트태그를 숨깁니다.
        /// </summary>
        public void Hide()
        {
            // The instance is dropped, not just closed, so the next Show reloads a template.
            m_IsSmartTagOpen = false;

            if (smartTag != null)
            {
                smartTag.IsOpen = false;
                smartTag = null;
            }
        }

        public void SetSmartTagData(int pasteOption, bool isContainText, bool isSupportImage)
        {
            // Only stored here; the text and image flags affect a tag that Show creates after this
            // call.
            m_PasteOption = pasteOption;
            m_IsSmartTagForText = isContainText;
            m_IsSmartTagForImage = isSupportImage;
        }

        public int GetPasteOption()
        {
            return m_PasteOption;
        }

        /// <summary>
        /// Set by SizeChanged before it queues the restore callback, cleared by that callback, and
        /// read by ResizingDelta.
        /// </summary>
        public bool IsConvertVisibility
        {
            get
            {
                return m_IsConvertVisibility;
            }
            set
            {
                if (value != m_IsConvertVisibility)
                {
                    m_IsConvertVisibility = value;
                }
            }
        }

        #endregion

        #region xaml 이벤트 핸들러
        public bool IsMouseInside
        {
            get
            {
                if (m_ViewHost == null)
                {
                    return false;
                }
                return m_ViewHost.IsMouseInside;
            }
        }

        void VerticalScrollBar_ValueChanged(object sender, System.Windows.RoutedEventArgs args)
        {
            // Only ScrollEventArgs carry the scroll type and new value; other routed args are
            // ignored.
            ScrollEventArgs e = args as ScrollEventArgs;
            if (e == null)
            {
                return;
            }

            // Except during a thumb drag (and always for style 7), the bar snaps back to the last
            // SetScrollPos value, so the host sets the final position through SetScrollPos after
            // OnScroll.
            if (e.ScrollEventType != ScrollEventType.ThumbTrack || m_ViewHost.ViewStyle == 7)
            {
                VerticalScrollBar.Value = m_VerticalScrollBarPos;
            }

            if (m_ViewHost != null)
            {
                // The command code and the requested value go to the host; the host, not the bar,
                // decides the position.
                int cmdType = this.ConvertScrollCommandType(e.ScrollEventType);
                int newPos = (int)e.NewValue;

                m_ViewHost.OnScroll(SB_VERT, cmdType, newPos);
            }

            return;
        }

        void HorizontalScrollBar_ValueChanged(object sender, System.Windows.RoutedEventArgs args)
        {
            ScrollEventArgs e = args as ScrollEventArgs;
            if (e == null)
            {
                return;
            }

            // Same snap-back as the vertical handler, without the style 7 exception.
            if (e.ScrollEventType != ScrollEventType.ThumbTrack)
            {
                HorizontalScrollBar.Value = m_HorizontalScrollBarPos;
            }

            if (m_ViewHost != null)
            {
                int cmdType = this.ConvertScrollCommandType(e.ScrollEventType);
                int newPos = (int)e.NewValue;
                m_ViewHost.OnScroll(SB_HORZ, cmdType, newPos);
            }

            return;
        }

        void PageDownButton_Click(object sender, RoutedEventArgs e)
        {
            if (FrameProxy == null)
            {
                return;
            }
            // The frame is looked up on every click; nothing happens after Dispose or when no
            // frame matches the proxy.
            HslFrame frame = HslApp.Instance.GetFrame(FrameProxy);
            if (frame == null)
            {
                return;
            }
            frame.ExecuteAction(ACTION_VIEW_CHANGE_PAGE_DOWN);
        }

        void PageUpButton_Click(object sender, RoutedEventArgs e)
        {
            if (FrameProxy == null)
            {
                return;
            }
            // Same lookup as the page down handler, sending the page up action instead.
            HslFrame frame = HslApp.Instance.GetFrame(FrameProxy);
            if (frame == null)
            {
                return;
            }
            frame.ExecuteAction(ACTION_VIEW_CHANGE_PAGE_UP);
        }
        #endregion
        #endregion

        #region 프록시 함수
        private FrameworkElement CreateViewHost(HslAppModule.HslFrameProxy frame, int viewStyle)
        {
            // Builds the host only once; a repeated call returns the existing instance.
            if (m_ViewHost == null)
            {
                m_ViewHost = new Hsl.View.HslViewHost(frame, viewStyle);
            }
            return m_ViewHost;
        }
        #endregion

        /// <summary>
        /// Does nothing if the cache is already shown. Captures a snapshot of the view, including
        /// the margin, and swaps it in for the live view. If no image comes back, the live view
        /// stays as it is.
        /// </summary>
        void ShowCacheImage()
        {
            if (m_ViewModel.CacheImageVisibility == Visibility.Visible)
            {
                return;
            }

            m_ViewModel.CacheImageSource = m_ViewHost.GetWindowImage(margin);
            if (m_ViewModel.CacheImageSource != null)
            {
                Point p = m_ViewHost.GetOffset();
                // The zoom and offset snapshot is refreshed only for a nonzero offset; otherwise
                // the values from OnEnterSizeMove or an earlier capture are kept.
                if (p.X != 0 || p.Y != 0)
                {
                    zoomMode = m_ViewHost.GetZoomMode();
                    zoomStart = m_ViewHost.GetZoom();

                    offsetStart = p;
                    offsetStart.X *= zoomStart;
                    offsetStart.Y *= zoomStart;
                }

                m_ViewModel.CacheImageVisibility = Visibility.Visible;
                m_ViewModel.ViewHostVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Does nothing if the cache is already hidden. After showing the live view, a queued
        /// callback puts the view host's RenderTransform on the cache pane, replacing the
        /// ScaleTransform ArrangeOverride may have set.
        /// </summary>
        void HideCacheImage()
        {
            if (m_ViewModel.CacheImageVisibility == Visibility.Collapsed)
            {
                return;
            }

            m_ViewModel.CacheImageVisibility = Visibility.Collapsed;
            m_ViewModel.ViewHostVisibility = Visibility.Visible;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                ViewPaneCache.RenderTransform = m_ViewHost.RenderTransform;
            }), System.Windows.Threading.DispatcherPriority.Normal, null);
        }

        /// <summary>
        /// 뷰어 환경설정값에 따라 스크롤바 표시, 숨김 여부 설정
        /// </summary>
        private void InitScrollbar(Visibility visibilityVerticalScrollbar, Visibility visibilityHorizontalScrollbar)
        {
            VisibleScrollbar(SB_VERT, visibilityVerticalScrollbar);
            VisibleScrollbar(SB_HORZ, visibilityHorizontalScrollbar);
        }

        /// <summary>
        /// Gives false while no host exists, which turns the scroll getters into 0 results and
        /// skips the enable and visibility updates.
        /// </summary>
        private bool IsSupportScroll(int bar)
        {
            if (m_ViewHost == null)
            {
                return false;
            }
            return m_ViewHost.IsSupportScroll(bar);
        }

        /// <summary>
        /// Unknown bar ids are ignored.
        /// </summary>
        void EnableScrollbar(int bar, bool isEnable)
        {
            switch (bar)
            {
                case SB_HORZ:
                    HorizontalScrollBar.IsEnabled = isEnable;
                    break;
                case SB_VERT:
                    VerticalScrollBar.IsEnabled = isEnable;
                    break;
            }
        }

        /// <summary>
        /// Row 1 and column 1 of the ScrollView grid hold the bars. Visible sizes the track to
        /// Auto. Hidden and Collapsed take effect only from Visible, so Hidden to Collapsed, or the
        /// reverse, leaves the bar unchanged.
        /// </summary>
        void VisibleScrollbar(int bar, Visibility visibility)
        {
            switch (bar)
            {
                case SB_HORZ:
                    {
                        if (HorizontalScrollBar.Visibility != visibility)
                        {
                            switch (visibility)
                            {
                                case Visibility.Visible:
                                    {
                                        ScrollView.RowDefinitions[1].Height = new GridLength(CoordinateUtil.DipToPixel(HorizontalScrollBar.ActualHeight, false), GridUnitType.Auto);
                                        HorizontalScrollBar.Visibility = visibility;
                                    }
                                    break;
                                case Visibility.Hidden:
                                    {
                                        if (HorizontalScrollBar.Visibility == Visibility.Visible)
                                        {
                                            ScrollView.RowDefinitions[1].Height = new GridLength(CoordinateUtil.DipToPixel(HorizontalScrollBar.ActualHeight, false), GridUnitType.Auto);
                                            HorizontalScrollBar.Visibility = visibility;
                                        }
                                    }
                                    break;

                                case Visibility.Collapsed:
                                    {
                                        if (HorizontalScrollBar.Visibility == Visibility.Visible)
                                        {
                                            ScrollView.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Auto);
                                            HorizontalScrollBar.Visibility = visibility;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case SB_VERT:
                    {
                        if (VerticalScrollBar.Visibility != visibility)
                        {
                            switch (visibility)
                            {
                                case Visibility.Visible:
                                    {
                                        ScrollView.ColumnDefinitions[1].Width = new GridLength(CoordinateUtil.DipToPixel(VerticalScrollBar.ActualWidth, true), GridUnitType.Auto);

                                        // Page buttons are shown with the bar for styles 1, 3, 4
                                        // and 8. This method never hides them again.
                                        if (m_ViewHost != null && IsContainPageUpDownButton(m_ViewHost.ViewStyle))
                                        {
                                            PageUpButton.Visibility = Visibility.Visible;
                                            PageDownButton.Visibility = Visibility.Visible;
                                        }

                                        VerticalScrollPane.Visibility = visibility;
                                        VerticalScrollBar.Visibility = visibility;
                                    }
                                    break;
                                case Visibility.Hidden:
                                    {
                                        if (VerticalScrollBar.Visibility == Visibility.Visible)
                                        {
                                            ScrollView.ColumnDefinitions[1].Width = new GridLength(CoordinateUtil.DipToPixel(VerticalScrollBar.ActualWidth, true), GridUnitType.Auto);

                                            VerticalScrollPane.Visibility = visibility;
                                            VerticalScrollBar.Visibility = visibility;

                                        }
                                    }
                                    break;
                                case Visibility.Collapsed:
                                    {
                                        if (VerticalScrollBar.Visibility == Visibility.Visible)
                                        {
                                            ScrollView.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Auto);

                                            VerticalScrollPane.Visibility = visibility;
                                            VerticalScrollBar.Visibility = visibility;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps WPF scroll types to the integer codes passed to the host's OnScroll; unmapped types
        /// such as ScrollEventType.Last give -1.
        /// </summary>
        int ConvertScrollCommandType(ScrollEventType eventType)
        {
            switch (eventType)
            {
                case ScrollEventType.EndScroll:
                    return 8;
                case ScrollEventType.First:
                    return 6;
                case ScrollEventType.LargeDecrement:
                    return 2;
                case ScrollEventType.LargeIncrement:
                    return 3;
                case ScrollEventType.SmallDecrement:
                    return 0;
                case ScrollEventType.SmallIncrement:
                    return 1;
                case ScrollEventType.ThumbPosition:
                    return 4;
                case ScrollEventType.ThumbTrack:
                    return 5;
            }
            return -1;
        }

        bool IsContainPageUpDownButton(int viewStyle)
        {
            switch (viewStyle)
            {
                case 1:
                case 3:
                case 4:
                case 8:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns false only for styles 7 and 9. SetScrollSize and ResetScrollSize collapse the
        /// vertical bar only for those styles.
        /// </summary>
        bool IsHiddenVerticalScrollBarStyle(int viewStyle)
        {
            switch (viewStyle)
            {
                case 7:
                case 9:
                    return false;
                default:
                    return true;
            }
        }

        bool IsHiddenHorizontalScrollBarStyle(int viewStyle)
        {
            switch (viewStyle)
            {
                case 7:
                case 9:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Builds the three rulers once. It returns early when rulers are unsupported, already
        /// built, or when the host or its proxy is missing. RulerUpdate receives the rulers before
        /// their views are placed, and each panel is filled only while empty.
        /// </summary>
        void InitRulers()
        {
            if (isSupportRuler == false)
            {
                return;
            }

            if (m_Rulers != null)
            {
                return;
            }

            if (this.ViewHost == null)
            {
                return;
            }

            if (this.ViewHost.ViewProxy == null)
            {
                return;
            }

            m_Rulers = new Dictionary<int, Ruler.IHslRuler>();
            m_Rulers.Add(RULER_CENTER, new Ruler.HslCenterRuler(this.ViewHost.ViewProxy, RULER_CENTER));
            m_Rulers.Add(RULER_HORIZONTAL, new Ruler.HslHorizontalRuler(this.ViewHost.ViewProxy, RULER_HORIZONTAL));
            m_Rulers.Add(RULER_VERTICAL, new Lannelia.Ruler.LanneliaVerticalRuler(this.ViewHost.ViewProxy, RULER_VERTICAL));

            RulerUpdate.InitRulers(m_Rulers);

            if (RulerCenter.Children.Count == 0)
            {
                RulerCenter.Children.Add(m_Rulers[RULER_CENTER].View);
            }
            if (RulerHorizontal.Children.Count == 0)
            {
                RulerHorizontal.Children.Add(m_Rulers[RULER_HORIZONTAL].View);
            }
            if (RulerVertical.Children.Count == 0)
            {
                RulerVertical.Children.Add(m_Rulers[RULER_VERTICAL].View);
            }
        }

        /// <summary>
        /// Styles 1, 3, 4, 5 and 6 subscribe to Drop in RegisterEvent; UnRegisterEvent uses the
        /// same test to unsubscribe.
        /// </summary>
        bool IsAllowDrop(int viewStyle)
        {
            switch (viewStyle)
            {
                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                    return true;
                default:
                    return false;
            }
        }
    }
}
