/*
 * Builds a frame's title bar as a View over a native TitleBarImpl, fed by three horizontal Linear
 * panels for frame menu widgets, quick command buttons and title widgets. Each panel is created on
 * first use, and GetImpl passes their native elements to the title bar when it first creates it,
 * so widgets can be added before or after the native bar exists. Find, Update and Dispose walk the
 * same three panels.
 */
using System.Windows;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Views
{
    public sealed class TitleBar : View
    {
        private TitleBarImpl impl;
        
        /// <summary>
        /// Each panel is laid out horizontally, created by its getter on first access, and disposed
        /// with the title bar.
        /// </summary>
        private Linear frameMenuPanel;
        private Linear quickMenuPanel;
        private Linear frameTitlePanel;

        private bool disposed = false;

        /// <summary>
        /// Owning frame; GetImpl needs it set, since the native bar is built around the frame's
        /// native element.
        /// </summary>
        private FrameWindow FrameWindowRef { get; set; }
       
        #region public ...
        
        /// <summary>
        /// 풀 스크린 여부(X Mode).
        /// </summary> 
        public bool IsFullScreen
        {
            get { return GetImpl().IsFullScreen; }
            set { GetImpl().IsFullScreen = value; }
        }

        /// <summary>
        /// Frame 문자열.
        /// </summary> 
        public string Caption
        {
            get { return GetImpl().Caption; } 
            set { GetImpl().Caption = value; }
        }

        /// <summary>
        /// 타이틀 애라인.
        /// </summary> 
        public AttrType.HorizAlign TitleAlignment
        {
            // Write-only; None leaves the current alignment unchanged, and the other three values
            // map onto the matching WPF alignment.
            set
            {
                if (value == AttrType.HorizAlign.None)
                    return;

                if (value == AttrType.HorizAlign.Left)
                    GetImpl().TitleAlignment = System.Windows.HorizontalAlignment.Left;
                else if (value == AttrType.HorizAlign.Center)
                    GetImpl().TitleAlignment = System.Windows.HorizontalAlignment.Center;
                else if (value == AttrType.HorizAlign.Right)
                    GetImpl().TitleAlignment = System.Windows.HorizontalAlignment.Right;
            }
        }
        #endregion

        #region Construct & Override...

        public TitleBar(Engine engine, FrameWindow frameRef) : base(engine) 
        {
            FrameWindowRef = frameRef; 
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // The native bar goes first, then the panels it displays; the frame reference is
                // only dropped, not disposed.
                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }

                if (frameMenuPanel != null)
                {
                    frameMenuPanel.Dispose();
                    frameMenuPanel = null;
                }

                if (quickMenuPanel != null)
                {
                    quickMenuPanel.Dispose();
                    quickMenuPanel = null;
                }

                if (frameTitlePanel != null)
                {
                    frameTitlePanel.Dispose();
                    frameTitlePanel = null;
                }

                FrameWindowRef = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// ID에 해당하는 ITalretecView를 찾아서 반환합니다(지정된 View, descendant가 true 일경우 모든 Child).
        /// </summary> 
        public override ITalretecView Find(string id, bool descendant)
        {
            if (Id == id)
                return this;

            // Any panel not yet built is created just so it can be searched.
            return Find(id, descendant, GetFrameMenuPanel(), GetQuickMenuPanel(), GetFrameTitlePanel());
        }

        public override void Update(int flag)
        {
            // Hidden title bars skip updating all three panels.
            if (!(this.Visibility == AttrType.Visibility.Visible))
                return;

            GetFrameMenuPanel().Update(flag);
            GetQuickMenuPanel().Update(flag);
            GetFrameTitlePanel().Update(flag);
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }
        #endregion

        #region private ...

        public Linear GetFrameMenuPanel()
        {
            if (frameMenuPanel == null)
            {
                frameMenuPanel = Linear.Create(Engine);
                frameMenuPanel.Vert = false;
            }

            return frameMenuPanel;
        }

        public Linear GetQuickMenuPanel()
        {
            if (quickMenuPanel == null)
            {
                quickMenuPanel = Linear.Create(Engine);
                quickMenuPanel.Vert = false;
            }

            return quickMenuPanel;
        }

        private Linear GetFrameTitlePanel()
        {
            if (frameTitlePanel == null)
            {
                frameTitlePanel = Linear.Create(Engine);
                frameTitlePanel.Vert = false;
            }

            return frameTitlePanel;
        }

        private TitleBarImpl GetImpl()
        {
            if (impl == null)
            {
                // All three panels are created here if needed and their native elements handed to
                // the bar, so widgets added to them at any time show up in it.
                impl = new TitleBarImpl(Engine, FrameWindowRef.GetNativeImpl());
                impl.FrameMenuPanel = GetFrameMenuPanel().GetNativeImpl();
                impl.QuickMenuPanel = GetQuickMenuPanel().GetNativeImpl();
                impl.FrameTitlePanel = GetFrameTitlePanel().GetNativeImpl();
            }
            return impl;
        }
        
        #endregion

        #region internal ...

        /// <summary>
        /// Frame 오른쪽 상단 Control Button(QuickCommand) 영역에 Widget을 추가합니다. 
        /// </summary> 
        public void AddQuickMenu(Widget widget)
        { 
            if (widget == null)
                return;

            GetQuickMenuPanel().Add(widget); 
        }

        public void AddFrameMenu(Widget widget)
        {
            if (widget == null)
                return;

            // Every frame menu widget except separators is centred vertically before it is placed.
            if (!(widget is Separator))
                widget.VertAlign = AttrType.VertAlign.Center;

            GetFrameMenuPanel().Add(widget);
        }

        /// <summary>
        /// Frame Title영역에 Widget 을 추가합니다. 
        /// </summary>  
        public void AddFrameTitle(Widget widget)
        {
            if (widget == null)
                return;

            GetFrameTitlePanel().Add(widget);
        }
        #endregion

        /// <summary>
        /// View Layout을 갱신합니다. 
        /// </summary> 
        public void UpdateLayout()
        {
            // Measure is invalidated first so the following UpdateLayout re-measures the bar right
            // away instead of reusing the old size.
            GetImpl().InvalidateMeasure();
            GetImpl().UpdateLayout(); 
        }
    }
}
