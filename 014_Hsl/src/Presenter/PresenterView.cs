/*
 * Builds the presenter screen as a Grid that holds a main slide view, a notes view and a thumbnail
 * strip, along with timer labels, a page-number box and zoom controls for the notes. The
 * constructor only fills the button panel. The three child views are created later by AttachView.
 * AttachView must run before InitControl, UpdateTime or any zoom handler, because those use
 * m_MainView and m_NoteView without null checks. ChangePage sends a page index to all three views
 * and then refreshes the labels through InitControl. Actions go to the owning frame, and Dispose
 * unhooks the handlers, empties the areas and disposes the views.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HslAppModule;
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hsl.View;

namespace Hsl.Presenter
{
	/// <summary>
	/// PresenterView 类.
	/// </summary>
	public partial class PresenterView : Grid, IHslPresenterThumbnailView, IDisposable
	{
        /// <summary>
        /// Owning frame that ExecuteAction routes to. Dispose clears it, so ExecuteAction returns
        /// false after disposal.
        /// </summary>
        private HslFrame m_Frame = null;
        private HslPresenterViewHost m_MainView = null;
        private HslPresenterThumbnailView m_ThumbnailView = null;
        private HslPresenterScrollView m_NoteView = null;
        /// <summary>
        /// Supplied by AttachView and passed to each child view's constructor. It also receives
        /// page-number edits from the slide area.
        /// </summary>
        private HslPresenterProxy m_PresenterProxy = null;

        /// <summary>
        /// Set by the first Dispose call, so any later call returns at once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Constructor of class PresenterView.
        /// </summary>
        /// <param name="owner">Owner frame of the presenter view, i.e. m_Frame</param>
        public PresenterView(HslFrame owner)
        {
            InitializeComponent();

            // Interface part initialization
            m_Frame = owner;
            // Removes whatever the markup placed in the panel, leaving the tray button as its only
            // child.
            PART_ButtonPanel.Children.Clear();

            Talretec.Controls.Widgets.Button trayButton = Talretec.Controls.Widgets.Button.Create(HslApp.ControlEngine);

            trayButton.ContainerType = ContainerType.StatusBar;
            trayButton.Caption = HslApp.StringManager.GetString("IDS_ShowTaskbar", false);
            trayButton.Image = HslApp.ControlEngine.ImageManager.GetImage("sm_viewdock.xaml");
            trayButton.Commanding += new EventHandler(trayButton_Commanding);

            PART_ButtonPanel.Children.Add(trayButton.GetNativeImpl() as FrameworkElement);
        }

        private void trayButton_Commanding(object sender, EventArgs e)
        {
            // Uses the application's current frame instead of m_Frame. If there is no current
            // frame, or it is not an HslFrame, the click is ignored.
            HslFrame frame = HslApp.Instance.Current as HslFrame;

            if (null == frame)
            {
                return;
            }
            frame.ExecuteAction(Hsl.Define.HslAID.HSLAID_SHOW_TRAY_WINDOW);
        }


        /// <summary>
        /// release unmanaged resource.
        /// </summary>
        public void Dispose()
        {
            // Dispose(bool) is only reached from here, so disposing is always true.
            Dispose(true);
        }

        /// <summary>
        /// release managed and unmanaged resource.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(Boolean disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are removed first, so no control event reaches a view that is being
                // torn down.
                UnregisterEvent();

                // The hosts are detached from the three layout areas before they are disposed
                // below.
                PART_SlideArea.Children.Clear();
                PART_NoteArea.Children.Clear();
                PART_ThumbnailArea.Children.Clear();
                // Dispose main view
                if (null != m_MainView)
                {
                    // DestroyView is called only when the host reports a zero Handle. Dispose runs
                    // in either case.
                    if (m_MainView.Handle == System.IntPtr.Zero)
                    {
                        m_MainView.DestroyView();
                    }
                    m_MainView.Dispose();
                    m_MainView = null;
                }

                // Dispose thumbnail view
                if (null != m_ThumbnailView)
                {
                    m_ThumbnailView.Dispose();
                    m_ThumbnailView = null;
                }

                // Dispose note view
                if (null != m_NoteView)
                {
                    m_NoteView.Dispose();
                    m_NoteView = null;
                }

                // The proxy is only dropped, not disposed here, because it was supplied from
                // outside through AttachView.
                m_PresenterProxy = null;

                m_Frame = null;
            }

            disposed = true;
        }

        /// <summary>
        /// Execute action
        /// </summary>
        public bool ExecuteAction(int actionID, TalretecParameterSet set)
        {
            // Returns false when the view has been disposed or was built with a null owner.
            if (null == m_Frame)
            {
                return false;
            }

            return m_Frame.ExecuteSetAction(actionID, set);
        }

        #region IHslPresenterThumbnailView会调用的接口

        /// <summary>
        /// The proxy must be stored before the Create calls, because each one passes
        /// m_PresenterProxy to the new view.
        /// </summary>
        public void AttachView(HslPresenterProxy presenterProxy)
        {
            m_PresenterProxy = presenterProxy;

            PART_SlideArea.Children.Add(CreateMainViewHost());
            PART_NoteArea.Children.Add(CreateNoteViewHost());
            PART_ThumbnailArea.Children.Add(CreateThumbnailViewHost());

            RegisterEvent();
        }

        public void InitControl(int pageIndex)
        {
            // For an empty page the timer labels are Hidden, which keeps their layout space, while
            // the page edit box and page count are Collapsed and take no space.
            if (m_MainView.IsNullPage())//是否为空白页面
            {
                this.PART_SlideArea_Top_Label1.Visibility = Visibility.Hidden;
                this.PART_SlideArea_Top_Label2.Visibility = Visibility.Hidden;
                this.PART_SlideArea_Top_Label3.Visibility = Visibility.Hidden;
                this.PART_SlideArea_Bottom_Edit1.Visibility = Visibility.Collapsed;
                this.PART_SlideArea_Bottom_Label2.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.PART_SlideArea_Top_Label1.Visibility = Visibility.Visible;
                this.PART_SlideArea_Bottom_Edit1.Visibility = Visibility.Visible;
                this.PART_SlideArea_Bottom_Label2.Visibility = Visibility.Visible;
                // The current-time and transition-time labels appear only when the main view
                // reports a transition delay.
                if (m_MainView.IsTransitionDelay())//判断是否设置了翻页延时
                {
                    this.PART_SlideArea_Top_Label2.Visibility = Visibility.Visible;
                    this.PART_SlideArea_Top_Label3.Visibility = Visibility.Visible;
                }
                else
                {
                    this.PART_SlideArea_Top_Label2.Visibility = Visibility.Hidden;
                    this.PART_SlideArea_Top_Label3.Visibility = Visibility.Hidden;
                }
            }

            string strTimerTitle = m_MainView.GetTimerTitle();//时间标签
            string strCurTime = m_MainView.GetCurrentTimeString();//当前时间
            string strTransTime = m_MainView.GetTransitionTimeString();//翻页时间
            string strPreTime = m_MainView.GetPresentationTimeString();//演示总用时
            string strPreSlide = m_MainView.GetPresentationSlide();//“幻灯片”标签字符串
            string strTime = HslApp.StringManager.GetString("IDS_Presenter_Total_Timer", false);//“计时”标签字符串
            string strTotalPageCount = m_MainView.GetTotalPageCount();//总页数字符串

            // These captions hold times and numbers, so they stay left-to-right even when
            // SetRTLView flips the whole grid.
            this.PART_SlideArea_Top_Label2.FlowDirection = System.Windows.FlowDirection.LeftToRight;
            this.PART_SlideArea_Top_Label3.FlowDirection = System.Windows.FlowDirection.LeftToRight;
            this.PART_SlideArea_Top_Label5.FlowDirection = System.Windows.FlowDirection.LeftToRight;
            this.PART_SlideArea_Bottom_Label2.FlowDirection = System.Windows.FlowDirection.LeftToRight;
            this.PART_NoteArea_Bottom_Button3.FlowDirection = System.Windows.FlowDirection.LeftToRight;

            this.PART_SlideArea_Top_Label1.Caption = strTimerTitle;
            this.PART_SlideArea_Top_Label2.Caption = strCurTime;
            this.PART_SlideArea_Top_Label3.Caption = strTransTime;
            this.PART_SlideArea_Top_Label4.Caption = strTime;
            this.PART_SlideArea_Top_Label5.Caption = strPreTime;
            this.PART_SlideArea_Bottom_Label1.Caption = strPreSlide;
            this.PART_SlideArea_Bottom_Label2.Caption = strTotalPageCount;
            // pageIndex is zero-based and is shown one-based, so index 0 displays "1".
            // SlideArea_KeyDown subtracts the one again.
            this.PART_SlideArea_Bottom_Edit1.Text = (pageIndex + 1).ToString();//第几页
            this.PART_SlideArea_Bottom_Edit1.TextAlignment = TextAlignment.Right;

            // Wall-clock time in the current culture's short time format.
            this.PART_Time.Caption = DateTime.Now.ToShortTimeString();
            this.PART_NoteArea_Bottom_Button1.Image = HslApp.ImageManager.GetImage("sm_viewexpand.png");
            this.PART_NoteArea_Bottom_Button1.CaptionVisibility = Visibility.Collapsed;
            this.PART_NoteArea_Bottom_Button1.ContainerType = Talretec.Controls.ContainerType.ToolBar;
            this.PART_NoteArea_Bottom_Button2.Image = HslApp.ImageManager.GetImage("sm_viewreduce.png");
            this.PART_NoteArea_Bottom_Button2.CaptionVisibility = Visibility.Collapsed;
            this.PART_NoteArea_Bottom_Button2.ContainerType = Talretec.Controls.ContainerType.ToolBar;
            this.PART_NoteArea_Bottom_Button3.Image = HslApp.ImageManager.GetImage("sm_zoomdlg.png");

            // Makes the slider and the percentage caption match the notes view's current zoom.
            UpdateNoteViewZoomCtrl();
        }

        /// <summary>
        /// Refreshes only the three time captions. Visibility and page labels stay as InitControl
        /// left them.
        /// </summary>
        public void UpdateTime()
        {
            /*当前时间*/
            string curTime = m_MainView.GetCurrentTimeString();
            /*演示总用时*/
            string presentTime = m_MainView.GetPresentationTimeString();
            this.PART_SlideArea_Top_Label2.Caption = curTime;
            this.PART_SlideArea_Top_Label5.Caption = presentTime;
            this.PART_Time.Caption = DateTime.Now.ToShortTimeString();
        }
        /// <summary>
        /// Both spacer labels get the same width.
        /// </summary>
        public void UpdateControl(int width)
        {
            this.PART_SlideArea_Top_Label_Empty1.Width = width;
            this.PART_SlideArea_Top_Label_Empty2.Width = width;
        }
        public void UpdateZoomControl()
        {
            UpdateNoteViewZoomCtrl();
        }

        public void SetFocusMainView()
        {
            if (null != m_MainView)
            {
                m_MainView.SetFocus();
            }
        }

        /// <summary>
        /// Each view is null-checked here, but InitControl at the end reads m_MainView
        /// unconditionally, so AttachView must already have run.
        /// </summary>
        public void ChangePage(int pageIndex)
        {
            if (null != m_MainView)
            {
                m_MainView.ChangePage(pageIndex);
            }
            if (null != m_NoteView)
            {
                m_NoteView.ViewHost.ChangePage(pageIndex);
            }
            if (null != m_ThumbnailView)
            {
                m_ThumbnailView.ChangePage(pageIndex);
            }
            InitControl(pageIndex);
        }

        /// <summary>
        /// Flips the whole grid. The captions forced left-to-right in InitControl keep their own
        /// direction.
        /// </summary>
        public void SetRTLView(bool isRTLView)
        {
            if (isRTLView)
            {
                this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }
            else
            {
                this.FlowDirection = System.Windows.FlowDirection.LeftToRight;
            }
        }

        #endregion

        #region 创建控件

        /// <summary>
        /// Created only once and reused afterwards. It depends on m_PresenterProxy being set, and
        /// the host itself is the element returned.
        /// </summary>
        private FrameworkElement CreateMainViewHost()
        {
            if (null == m_MainView)
            {
                m_MainView = new HslPresenterViewHost(m_PresenterProxy, 1, null);
            }

            return m_MainView;
        }

        private FrameworkElement CreateNoteViewHost()
        {
            if (null == m_NoteView)
            {
                // Unlike the thumbnail, the scroll view itself is returned as the element to
                // insert.
                m_NoteView = new HslPresenterScrollView(m_PresenterProxy, 3, false, false);
            }

            return m_NoteView;
        }

        private FrameworkElement CreateThumbnailViewHost()
        {
            if (null == m_ThumbnailView)
            {
                // Passing this lets the thumbnail view call back through
                // IHslPresenterThumbnailView. Its View, not the object itself, is what goes into
                // the layout.
                m_ThumbnailView = new HslPresenterThumbnailView(m_PresenterProxy, 2, this);
            }

            return m_ThumbnailView.View;
        }
        #endregion

        #region 注册与卸载事件
        /// <summary>
        /// Preview (tunnelling) events are used, so these handlers run before the controls' own
        /// handling of the same input.
        /// </summary>
        private void RegisterEvent()
        {
            this.PART_SlideArea_Bottom_Edit1.PreviewKeyDown += new KeyEventHandler(SlideArea_KeyDown);
            this.PART_NoteArea_Bottom_Button1.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(ZoomOut_MouseLeftButtonDown);
            this.PART_NoteArea_Bottom_Button2.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(ZoomIn_MouseLeftButtonDown);
            this.PART_NoteArea_Bottom_Slider1.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(ZoomSlider_MouseLeftButtonUp);
            this.PART_NoteArea_Bottom_Button3.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(ZoomDlg_MouseLeftButtonDown);

            this.PART_ThumbnailArea.SizeChanged += new SizeChangedEventHandler(PART_ThumbnailArea_SizeChanged);
        }

        /// <summary>
        /// Removing a freshly created delegate still works, because delegates compare equal by
        /// target and method.
        /// </summary>
        private void UnregisterEvent()
        {
            this.PART_SlideArea_Bottom_Edit1.PreviewKeyDown -= new KeyEventHandler(SlideArea_KeyDown);
            this.PART_NoteArea_Bottom_Button1.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(ZoomOut_MouseLeftButtonDown);
            this.PART_NoteArea_Bottom_Button2.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(ZoomIn_MouseLeftButtonDown);
            this.PART_NoteArea_Bottom_Slider1.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(ZoomSlider_MouseLeftButtonUp);
            this.PART_NoteArea_Bottom_Button3.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(ZoomDlg_MouseLeftButtonDown);

            this.PART_ThumbnailArea.SizeChanged -= new SizeChangedEventHandler(PART_ThumbnailArea_SizeChanged);
        }
        #endregion

        #region 缩放控件
        private void UpdateNoteViewZoomCtrl()
        {
            // The zoom is a whole percentage. For example, 150 sets the slider to 150 and the
            // caption to "150%".
            int zoom = m_NoteView.ViewHost.GetZoomValue();
            this.PART_NoteArea_Bottom_Slider1.Cur = zoom;
            this.PART_NoteArea_Bottom_Button3.Caption = zoom.ToString() + "%";
        }
        #endregion

        #region 响应控件消息
        void SlideArea_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return commits the edit, and text that is not an integer is ignored. For
            // example, "3" calls PageEditClick(2), while "0" passes -1, since no range check is
            // made here.
            if(e.Key == Key.Return)
            {
                string pageText = PART_SlideArea_Bottom_Edit1.Text;
                int page = 0;
                if(int.TryParse(pageText, out page))
                {
                    m_PresenterProxy.PageEditClick(page-1);
                }
            }
        }

        void ZoomOut_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The view's zoom is read back afterwards, so the slider and caption show the value
            // the view actually applied.
            m_NoteView.ViewHost.SetZoomOut();
            UpdateNoteViewZoomCtrl();
        }

        void ZoomIn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_NoteView.ViewHost.SetZoomIn();
            UpdateNoteViewZoomCtrl();
        }

        void ZoomSlider_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The slider value is truncated to an int and applied only on mouse release, so
            // dragging does not re-zoom on every move.
            int zoom = (int)this.PART_NoteArea_Bottom_Slider1.Cur;
            m_NoteView.ViewHost.SetZoomValue(zoom);
            UpdateNoteViewZoomCtrl();
        }

        void ZoomDlg_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // If any step of looking up the command, creating the actor or initialising it fails,
            // the dialog is silently skipped.
            HslCommand command = HslApp.CommandManager.GetCommand(Hsl.Define.HslAID.HSLAID_ZOOM) as HslCommand;

            if (null == command)
            {
                return;
            }

            Hsl.Actor.IHslActor actor = HslApp.ControlEngine.ActorManager.Create(command, null) as Hsl.Actor.IHslActor;

            if (null == actor)
            {
                return;
            }

            if (actor.Init(command) == false)
            {
                return;
            }

            // Builds the parameter set the zoom actor edits. The current zoom goes under key
            // 28674, which is read back after Modify.
            TalretecParameterSet set = new TalretecParameterSet(12318);
            int zoom = m_NoteView.ViewHost.GetZoomValue();

            set.SetUInt(28672, 6, 0);
            set.SetUInt(28673, 8, 0);
            set.SetUInt(28674, 8, zoom);
            set.SetUInt(28675, 8, 7);
            set.SetUInt(28677, 6, 1);

            // A result of 0 from Modify leaves the zoom untouched.
            if (actor.Modify(ref set) == 0)
            {
                return;
            }

            int newZoom = set.GetUInt(28674);
            // The zoom is reapplied only when the dialog returned a different value, which avoids
            // a redundant view update.
            if (newZoom != zoom)
            {
                m_NoteView.ViewHost.SetZoomValue(newZoom);
                UpdateNoteViewZoomCtrl();
            }
        }

        void PART_ThumbnailArea_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Size changes are ignored while the splitter is being dragged. The drag-completed
            // handler below resizes the thumbnails once, when the drag ends.
            if (this.PART_GridSplitter.IsDragging == false)
            {
                if (null != m_ThumbnailView)
                {
                    m_ThumbnailView.UpdateThumbnailSize();
                }
            }
        }

        private void PART_GridSplitter_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            if (null != m_ThumbnailView)
            {
                m_ThumbnailView.UpdateThumbnailSize();
            }
        }
        #endregion
    }
}
