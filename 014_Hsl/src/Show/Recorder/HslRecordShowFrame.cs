/*
 * Creates and runs a separate frame window, with no visible title bar, for recording a slide show,
 * and links the recording view with the owner frame's rehearsal manager. The constructor builds
 * the window and view and registers this object as the rehearsal manager's site. Callers then
 * drive it through the On update methods, Show and CloseFrame. Window events flow back: Loaded
 * attaches the view, Activated and Deactivated reach the rehearsal manager, and Closing sends the
 * close command to the owner. Two flags stop a close started on one side from looping back into
 * the other.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using HslAppModule;


namespace Hsl.Show.Recorder
{
    /// <summary>
    /// 演示放映窗口 只用于录制
    /// </summary>
    public sealed class HslRecordShowFrame : IDisposable, IHslRecordShowSiteCli
    {
        /// <summary>
        /// 关闭录制放映的命令
        /// </summary>
        private const int RecordShowCloseCommand = 34501;

        /// <summary>
        /// 开始录制放映的命令
        /// </summary>
        private const int RecordShowStartCommand = 34506;

        /// <summary>
        /// 放映窗口
        /// </summary>
        public FrameWindow recordShowFrame { get; private set; }

        /// <summary>
        /// 演示放映view
        /// </summary>
        private HslRecordShowView view;

        /// <summary>
        /// 拥有者Frame
        /// </summary>
        private HslFrame ownerFrame;

        /// <summary>
        /// Set when the window's own close began; the owner then receives the close command, and
        /// CloseFrame returns without closing a second time.
        /// </summary>
        private bool isClosing = false;

        /// <summary>
        /// Set when CloseFrame closes the window, so the resulting Closing event does not send the
        /// close command back to the owner.
        /// </summary>
        private bool isCloseFrame = false;

        private HslFrameProxy frameProxy;

        private bool disposed;

        /// <summary>
        /// 初始化HslRecordShowFrame类的新实例
        /// </summary>
        /// <param name="showMode">放映类型</param>
        /// <param name="owner">拥有者Frame</param>
        public HslRecordShowFrame(int showMode, HslFrame owner)
        {
            ownerFrame = owner;
            FrameWindow frameWindow = null;
            if (owner != null)
            {
                frameWindow = owner.FrameWindow;
            }
            // Owned by the owner's frame window when there is one; otherwise created with no owner
            // window.
            recordShowFrame = HslApp.FrameManager.CreateFrame(null, true, false, false, false, frameWindow);
            recordShowFrame.IgnoreTaskbarOnMaximize = true;
            recordShowFrame.IsResizable = false;
            recordShowFrame.TitleBar.Caption = HslApp.StringManager.GetString("IDS_RecordSlideShow", false);
            recordShowFrame.AppTitle = HslApp.StringManager.GetString("IDS_RecordSlideShow", false);
            // Caption and app title share one string, but the title bar is collapsed, so no title
            // bar is shown.
            recordShowFrame.TitleBar.Visibility = AttrType.Visibility.Collapsed;
            // The view needs the new frame's window handle, so the frame must exist first.
            view = new HslRecordShowView(showMode, owner, recordShowFrame.GetWindowHandle(true));
            recordShowFrame.View = view;
            // Registers this object as the rehearsal manager's site, and Dispose sets it back to
            // null; owner is dereferenced here, so it must not be null.
            owner.GetRehearsalManager().SetSite(this);
            // Subscribed after the view is assigned, so Loaded finds the view in place.
            RegisterEvent();

            /// 关闭所有任务栏弹出
            HslApp.ControlEngine.FloatingPopupManager.CloseAll();
            isClosing = false;
            isCloseFrame = false;
        }

        /// <summary>
        /// 释放Handle
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                // Handlers are removed first, so none runs while the frame and view are torn down.
                UnregisterEvent();
                // Still uses ownerFrame, which is why that reference is cleared last.
                ownerFrame.GetRehearsalManager().SetSite(null);
                if (recordShowFrame != null)
                {
                    if (recordShowFrame.TitleBar != null)
                    {
                        recordShowFrame.TitleBar.Dispose();
                        recordShowFrame.TitleBar = null;
                    }
                    // The view is detached from the frame before being disposed below.
                    recordShowFrame.View = null;
                }
                if (view != null)
                {
                    view.Dispose();
                    view = null;
                }
                if (recordShowFrame != null)
                {
                    recordShowFrame = null;
                }
                ownerFrame = null;
            }
            disposed = true;
        }

        /// <summary>
        /// 切换页面
        /// </summary>
        public void OnChangePage(int index)
        {
            /// 切页
            if (view != null)
            {
                view.ChangePage(index);
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void OnUpdate()
        {
            if (recordShowFrame == null)
            {
                return;
            }
            if (recordShowFrame.Visibility != AttrType.Visibility.Visible)
            {
                return;
            }
            // Skipped while the frame is missing or not visible. Otherwise the refresh is queued
            // on the window's dispatcher at Loaded priority, so it runs after pending layout and
            // render work rather than inside the caller.
            recordShowFrame.Dispatcher.BeginInvoke(new Action(() => { UpdateControl(); }), System.Windows.Threading.DispatcherPriority.Loaded);
        }

        public void OnUpdateTime(uint pageTime, uint totalTime)
        {
            if (view != null)
            {
                view.UpdateTime(pageTime, totalTime);
            }

        }

        public void OnUpdateCreateMovieInfo(long size, uint time)
        {
            if (view != null)
                view.UpdateCreateMovieInfo(size, time);
        }

        public void OnUpdateViewSize(float width, float height)
        {
            if (view != null)
                view.UpdateViewSize(new System.Windows.Size(width, height));
        }

        public void OnUpdateSaveQuality(uint quality)
        {
            if (view != null)
                view.UpdateSaveQuality(quality);
        }

        private void frameWindow_Loaded(object sender, EventArgs e)
        {
            // The view is attached only once the window has loaded, and is then refreshed once.
            view.AttachView();
            OnUpdate();
        }

        private void frameWindow_Closing(object sender, CancelEventArgs e)
        {
            // A close started by CloseFrame returns here without notifying the owner.
            if (isCloseFrame)
            {
                return;
            }
            if (ownerFrame != null)
            {
                //准备关闭标记
                isClosing = true;
                // Sends the close command to the owner; e.Cancel is never set, so the window
                // closes anyway.
                ownerFrame.ExecuteAction(RecordShowCloseCommand);
            }
        }

        private void recordShowFrame_Activated(object sender, EventArgs e)
        {
            // GetRehearsalManager may return null, in which case nothing is forwarded.
            HslRehearsalManagerProxy rehearsalManager = ownerFrame.GetRehearsalManager();
            if (rehearsalManager != null)
            {
                rehearsalManager.Activate();
            }
        }

        private void recordShowFrame_Deactivated(object sender, EventArgs e)
        {
            HslRehearsalManagerProxy rehearsalManager = ownerFrame.GetRehearsalManager();
            if (rehearsalManager != null)
            {
                rehearsalManager.Deactivate();
            }
        }

        public void CreateRecordShowFrame(HslFrameProxy FrameProxy)
        {
            frameProxy = FrameProxy;
        }

        /// <summary>
        /// Does nothing unless the owner, this frame and the owner's window all exist. The
        /// rectangle is given in pixels and converted to device-independent units; width is right
        /// minus left, e.g. 0 to 1920 gives 1920 pixels before conversion.
        /// </summary>
        public void Show(int left, int top, int right, int bottom)
        {
            if (ownerFrame == null)
            {
                return;
            }
            if (recordShowFrame == null)
            {
                return;
            }
            if (ownerFrame.FrameWindow == null)
            {
                return;
            }

            recordShowFrame.Left = CoordinateUtil.PixelToDip(left, true);
            recordShowFrame.Top = CoordinateUtil.PixelToDip(top, false);
            recordShowFrame.Width = CoordinateUtil.PixelToDip(right - left, true);
            recordShowFrame.Height = CoordinateUtil.PixelToDip(bottom - top, false);
            recordShowFrame.Show();
            // Maximizes right after placement, so the rectangle decides where the window sits
            // before it is maximized.
            recordShowFrame.Maximize();

            // The start command is queued at Background priority on the owner's dispatcher, so it
            // runs after that dispatcher's higher-priority work. ownerFrame is checked again
            // because Dispose may have cleared it before the action runs.
            ownerFrame.FrameWindow.Dispatcher.BeginInvoke
                (
                    new Action(
                        () =>
                        {
                            if (ownerFrame != null)
                            {
                                ownerFrame.ExecuteAction(RecordShowStartCommand);

                                HslRehearsalManagerProxy rehearsalManager = ownerFrame.GetRehearsalManager();
                                if (rehearsalManager != null)
                                    rehearsalManager.NotifyStartShow();
                            }
                        }
                    ),
                    System.Windows.Threading.DispatcherPriority.Background
                );
        }

        public void CloseFrame()
        {
            // A close already started from the window's Closing handler is not repeated.
            if (isClosing)
            {
                return;
            }
            if (recordShowFrame != null)
            {
                //准备关闭标记
                isCloseFrame = true;
                recordShowFrame.Close();
            }
        }

        public IntPtr GetHslRecordShowFrameWindowHandle()
        {
            // Reads the frame directly, so it must not be called after Dispose has cleared it.
            return recordShowFrame.GetWindowHandle(true);
        }

        public Size GetViewSize()
        {
            return view.GetViewSize();
        }

        private void RegisterEvent()
        {
            recordShowFrame.Loaded += frameWindow_Loaded;
            recordShowFrame.Closing += frameWindow_Closing;
            recordShowFrame.Activated += recordShowFrame_Activated;
            recordShowFrame.Deactivated += recordShowFrame_Deactivated;
        }

        private void UnregisterEvent()
        {
            recordShowFrame.Loaded -= frameWindow_Loaded;
            recordShowFrame.Closing -= frameWindow_Closing;
            recordShowFrame.Activated -= recordShowFrame_Activated;
            recordShowFrame.Deactivated -= recordShowFrame_Deactivated;
        }

        /// <summary>
        /// Runs later on the dispatcher, so it checks view again in case Dispose ran in between.
        /// </summary>
        private void UpdateControl()
        {
            if (view == null)
            {
                return;
            }
            view.Update();
        }
    }
}
