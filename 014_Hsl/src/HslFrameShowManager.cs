/*
 * Owns the show-related windows attached to one HslFrame: the presenter window, the outline
 * preview panel, the web show window, the recording show window and the remote-control manager.
 * Each Create method builds its object on first use and reuses it after that, but runs the
 * object's own create step on every call. Each Destroy method closes, disposes and clears its
 * object, so the next Create starts from a new instance. The remote-control manager is created in
 * the constructor, and Dispose releases the presenter, the remote-control manager and the preview
 * panel.
 */
using System;
using Hsl.Show.Recorder;
using Hsl.ShowType;
using Hsl.RemoteControl;
using Talretec.Controls.Views;
using System.Windows.Threading;

namespace Hsl
{
    /// <summary>
    /// 动画播放管理类
    /// </summary>
    public sealed class HslFrameShowManager : IDisposable
    {
        /// <summary>
        /// 右侧大纲预览视图
        /// </summary>
        private Hsl.ShowPreview.ShowPreviewView showPreview;
        /// <summary>
        /// Set by the first Dispose call, so later calls return at once instead of disposing
        /// already cleared members again.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Read by the Create methods. After Dispose clears it, any of those methods that reads
        /// FrameUI.FrameProxy or FrameUI.FrameWindow fails with a NullReferenceException.
        /// </summary>
        private HslFrame FrameUI { get; set; }

        /// <summary>
        /// 演示者窗口
        /// </summary>
        public Hsl.Presenter.Presenter Presenter { get; private set; }

        /// <summary>
        /// Web放映
        /// </summary>
        public Hsl.ShowType.WebShowType WebShowType { get; set; }

        /// <summary>
        /// 录制放映窗口
        /// </summary>
        public HslRecordShowFrame RecordShowFrame { get; private set; }

        /// <summary>
        /// 遥控管理类
        /// </summary>
        private Hsl.RemoteControl.HslShowControlManager ShowControlManager { get; set; }

        /// <summary>
        /// The frame must be non-null, because the remote-control manager is created here and reads
        /// frame.FrameProxy straight away. This is why GetShowControlManager returns an instance
        /// from construction until Dispose.
        /// </summary>
        public HslFrameShowManager(HslFrame frame)
        {
            this.FrameUI = frame;
            this.CreateShowControlManager();
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Releases the presenter, then the remote-control manager, then the preview panel, and
        /// then drops the frame reference. The web and recording show windows are released only
        /// through their own Destroy methods.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                if (this.Presenter != null)
                {
                    this.Presenter.Dispose();
                    this.Presenter = null;
                }

                if (this.ShowControlManager != null)
                {
                    this.ShowControlManager.Dispose();
                    this.ShowControlManager = null;
                }

                if (this.showPreview != null)
                {
                    this.showPreview.Dispose();
                    this.showPreview = null;
                }

                this.FrameUI = null;
            }

            this.disposed = true;
        }

        /// <summary>
        /// 创建演示者窗口
        /// </summary>
        public void CreatePresentator(bool isRTLView)
        {
            // Reuses an existing presenter, so repeated calls keep the isRTLView value from the
            // first construction. The CreatePresenter step below still runs on each call.
            if (this.Presenter == null)
            {
                this.Presenter = new Hsl.Presenter.Presenter(this.FrameUI, isRTLView);
            }

            this.Presenter.CreatePresenter(this.FrameUI.FrameProxy);
        }

        /// <summary>
        /// 销毁演示者窗口
        /// </summary>
        public void DestroyPresentator()
        {
            if (this.Presenter != null)
            {
                // Closes the window before disposing it. Clearing the reference makes
                // ShowPresenterFrame return IntPtr.Zero and lets the next CreatePresentator build
                // a new presenter.
                this.Presenter.CloseFrame();
                this.Presenter.Dispose();
                this.Presenter = null;
            }
        }

        /// <summary>
        /// 创建右侧大纲预览容器
        /// </summary>
        /// <param name="bFixed">是否固定</param>
        public void CreateShowPreview(bool bRTL, bool bFixed)
        {
            // The instance is built once and kept until DestroyShowPreview, while bRTL and bFixed
            // reach it through Create on every call.
            if (this.showPreview == null)
            {
                this.showPreview = new Hsl.ShowPreview.ShowPreviewView(this.FrameUI);
            }
            this.showPreview.Create(bRTL, bFixed);
        }

        /// <summary>
        /// 销毁右侧大纲预览容器
        /// </summary>
        public void DestroyShowPreview()
        {
            if (this.showPreview != null)
            {
                this.showPreview.Close();
                this.showPreview.Dispose();
                this.showPreview = null;
            }
        }

        /// <summary>
        ///  Show演示者窗体，返回窗口句柄
        /// </summary>
        /// <param name="left">x坐标</param>
        /// <param name="top">y坐标</param>
        /// <param name="right">值宽度</param>
        /// <param name="bottom">值高度</param>
        public IntPtr ShowPresenterFrame(int left, int top, int right, int bottom)
        {
            // Returns IntPtr.Zero if CreatePresentator has not run, or if DestroyPresentator has
            // run since. The four coordinates are passed to Presenter.Show unchanged.
            if (this.Presenter == null)
            {
                return IntPtr.Zero;
            }

            this.Presenter.Show(left, top, right, bottom);

            return this.Presenter.GetPresentWindowHandle();
        }

        /// <summary>
        /// 创建Web放映窗口
        /// </summary>
        /// <param name="showMode">放映模式</param>
        public void CreateWebShowType(int showMode, int left, int top, int right, int bottom)
        {
            this.FrameUI.FrameWindow.UpdateUsingPriority(-1, FrameWindow.UpdatePriority.Loaded);
            // Mode 7 queues creation on the frame window's dispatcher at Send priority and adds
            // the InitCreateMovieValue step. BeginInvoke returns before the action runs, so
            // WebShowType can still be null when this method returns, and a SetWebShowTypeCaption
            // call made in between does nothing. Other modes build and show the window
            // synchronously.
            if (showMode == 7)
            {
                this.FrameUI.FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (this.WebShowType == null)
                    {
                        this.WebShowType = new WebShowType(showMode, this.FrameUI);
                    }

                    this.WebShowType.CreateWebShowType(this.FrameUI.FrameProxy);
                    this.WebShowType.InitCreateMovieValue();
                    this.WebShowType.Show(left, top, right, bottom);
                }), DispatcherPriority.Send);
            }
            else
            {
                if (this.WebShowType == null)
                {
                    this.WebShowType = new WebShowType(showMode, this.FrameUI);
                }

                this.WebShowType.CreateWebShowType(this.FrameUI.FrameProxy);
                this.WebShowType.Show(left, top, right, bottom);
            }
        }

        /// <summary>
        /// 销毁Web放映窗口
        /// </summary>
        public void DestroyWebShowType()
        {
            if (this.WebShowType != null)
            {
                this.WebShowType.CloseFrame();
                this.WebShowType.Dispose();
                this.WebShowType = null;
            }
        }

        /// <summary>
        /// 设置Web放映窗口标题
        /// </summary>
        public void SetWebShowTypeCaption(string caption)
        {
            // Does nothing when no web show window exists, which includes the time while a mode 7
            // creation is still queued.
            if (this.WebShowType != null)
            {
                this.WebShowType.webShowTypeFrame.Title = caption;
            }
        }

        /// <summary>
        /// 创建录制放映窗口
        /// </summary>
        public void CreateRecordShowFrame(int showMode, int left, int top, int right, int bottom, bool isRTLView)
        {
            this.FrameUI.FrameWindow.UpdateUsingPriority(-1, FrameWindow.UpdatePriority.Loaded);
            // Unlike the web show path, creation is queued for every show mode, so RecordShowFrame
            // stays null until the dispatcher runs the action.
            this.FrameUI.FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.RecordShowFrame == null)
                {
                    this.RecordShowFrame = new HslRecordShowFrame(showMode, this.FrameUI);
                }

                this.RecordShowFrame.CreateRecordShowFrame(this.FrameUI.FrameProxy);
                this.RecordShowFrame.Show(left, top, right, bottom);
            }), DispatcherPriority.Send);
        }

        /// <summary>
        /// 销毁录制放映窗口
        /// </summary>
        public void DestroyRecordShowFrame()
        {
            if (this.RecordShowFrame != null)
            {
                this.RecordShowFrame.CloseFrame();
                this.RecordShowFrame.Dispose();
                this.RecordShowFrame = null;
            }
        }

        /// <summary>
        /// 停止演示窗口（包含幻灯片子窗口）
        /// </summary>
        public void StopPreviewShow()
        {
            // Skipped after Dispose has cleared the frame.
            if (this.FrameUI != null)
            {
                this.FrameUI.StopPreviewShow();
            }
        }

        /// <summary>
        /// 创建遥控管理类
        /// </summary>
        public void CreateShowControlManager()
        {
            // Builds the manager only once per instance, but repeats its CreateShowControlManager
            // step against the frame proxy on each call.
            if (this.ShowControlManager == null)
            {
                this.ShowControlManager = new HslShowControlManager(this.FrameUI);
            }

            this.ShowControlManager.CreateShowControlManager(this.FrameUI.FrameProxy);
        }

        /// <summary>
        /// 获取遥控管理类
        /// </summary>
        public HslShowControlManager GetShowControlManager()
        {
            // Returns null after Dispose.
            return this.ShowControlManager;
        }
    }
}
