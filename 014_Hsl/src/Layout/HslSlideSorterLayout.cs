using System;
using System.Windows;
using System.Windows.Controls;

using Hsl.Define;
using Hsl.View;

namespace Hsl.Layout
{
    public partial class HslSlideSorterLayout : Grid, IHslViewLayout, IHslThumbnailViewSite, IDisposable
    {
        private HslLayoutManager m_LayoutManager;
        private HslSlideSorterView m_View;
        /// <summary>
        /// Guards Dispose so a second call does nothing.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// 构造方法
        /// </summary>
        public HslSlideSorterLayout()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="layoutManager">布局管理器全局唯一实例</param>
        public HslSlideSorterLayout(HslLayoutManager layoutManager)
        {
            this.InitializeComponent();
            m_LayoutManager = layoutManager;
            Loaded += HslSlideSorterLayout_Loaded;
        }

        #region Implementation of IDisposable

        /// <summary>
        /// 内部释放资源方法
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing">是否由foreign类调用</param>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // The manager is dropped before the view is disposed; any later call that needs it
                // returns early or fails.
                m_LayoutManager = null;
                // The host is detached from the pane before disposing the view that owns it.
                ViewPane.Children.Clear();

                if (m_View != null)
                {
                    m_View.Dispose();
                    m_View = null;
                }
            }

            disposed = true;
        }

        #endregion

        private void HslSlideSorterLayout_Loaded(object sender, RoutedEventArgs e)
        {
            SetFocusEditorView();
        }

        #region Implementation of IHslViewLayout
        /// <summary>
        /// 初始化布局
        /// </summary>
        public void InitLayout()
        {
            // Builds the host only once; later calls keep the existing child.
            if (ViewPane.Children.Count == 0)
            {
                this.ViewPane.Children.Add(this.CreateViewHost());
                this.ViewPane.Children[0].Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 刷新当前布局
        /// </summary>
        public void ResetLayout()
        {
            if (m_View != null)
            {
                m_View.ResetView();
            }
        }

        /// <summary>
        /// 序列化布局设置
        /// </summary>
        /// <param name="isSave">true 保存 false 读取</param>
        public void Serialize(bool isSave)
        {
            if (isSave)
            {
                this.SaveViewProperty();
            }
            else
            {
                this.LoadViewProperty();
            }
        }

        /// <summary>
        /// 恢复布局
        /// </summary>
        /// <returns>是否恢复布局</returns>
        public bool IsRestoreLayout()
        {
            return false;
        }

        /// <summary>
        /// 恢复布局
        /// </summary>
        public void RestoreLayout()
        {
        }

        /// <summary>
        /// 销毁媒体控制
        /// </summary>
        public void DestroyMediaController()
        {
        }

        /// <summary>
        /// 刷新显示当前布局
        /// </summary>
        public void InvalidateView()
        {
        }

        /// <summary>
        /// 改变布局皮肤，需要重画主视图
        /// </summary>
        public void ChangedSkin()
        {
        }

        /// <summary>
        /// 激活布局
        /// </summary>
        /// <param name="isRTLView">RTL</param>
        public void SetActiveLayout(bool isRTLView)
        {
            // Closes the paste smart tag and scrolls to the working slide (or the selected
            // section's first slide) before taking focus.
            if (m_View != null)
            {
                m_View.Hide();
                m_View.ResetScrollPos();
            }

            if (m_View != null)
            {
                m_View.SetFocus();
            }

            SetRTLView(isRTLView);
        }

        /// <summary>
        /// 刷新RTL布局
        /// </summary>
        /// <param name="isRTLView">RTL</param>
        public void UpdateLayoutFrame(bool isRTLView)
        {
            SetRTLView(isRTLView);
        }

        /// <summary>
        /// 通知尺寸改变
        /// </summary>
        public void UpdateSizeLayout()
        {
        }

        #endregion

        #region Implementation of IHslThumbnailViewSite

        /// <summary>
        /// 设置缩略视图大小
        /// </summary>
        /// <param name="width">大小</param>
        public void SetThumbnailViewWidth(double width)
        {
        }

        #endregion

        /// <summary>
        /// 激活编辑窗口
        /// </summary>
        public void SetFocusEditorView()
        {
            if (m_View == null)
            {
                return;
            }

            m_View.SetFocus();
        }

        /// <summary>
        /// 激活当前视图
        /// </summary>
        public void SetFocusActiveView()
        {
            if (m_LayoutManager == null)
            {
                return;
            }

            if (m_LayoutManager.FrameProxy == null)
            {
                return;
            }

            // Focuses only when this layout's style is the frame's active style, so an inactive
            // layout does not take focus.
            if (GetViewStyle() == m_LayoutManager.FrameProxy.GetActiveViewStyle())
            {
                if (m_View != null)
                {
                    m_View.SetFocus();
                }
            }
        }

        /// <summary>
        /// 备用方法
        /// </summary>
        public void SetFocusNextView()
        {
        }

        /// <summary>
        /// 备用方法
        /// </summary>
        public void SetFocusPrevView()
        {
        }

        /// <summary>
        /// 获取当前布局内容
        /// </summary>
        /// <param name="viewStyle">视图样式</param>
        /// <returns>当前布局内容</returns>
        public object GetView(int viewStyle)
        {
            return m_View;
        }

        /// <summary>
        /// 获取当前滚动位置
        /// </summary>
        /// <param name="pageIndex">页序号</param>
        /// <returns>滚动位置</returns>
        public Point GetScrollDevicePos(int pageIndex)
        {
            // This layout has no page scroll positions, so it returns (0,0) for any page.
            return default(Point);
        }

        /// <summary>
        /// 静态处理
        /// </summary>
        public void OnIdle()
        {
        }

        /// <summary>
        /// 进入拖动
        /// </summary>
        /// <returns>是否进入</returns>
        public bool OnEnterSizeMove()
        {
            // Always allows the size move to begin.
            return true;
        }

        /// <summary>
        /// 处理鼠标滚动条事件
        /// </summary>
        /// <param name="msg">当前消息</param>
        /// <param name="wParam">凯用键</param>
        /// <param name="lParam">结合键</param>
        /// <param name="handled">是否处理</param>
        public void OnMouseWheel(int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
        }

        /// <summary>
        /// 开始改变大小
        /// </summary>
        public void ResizingStarted()
        {
        }

        /// <summary>
        /// 结束改变大小过程
        /// </summary>
        public void ResizingCompleted()
        {
        }

        /// <summary>
        /// 结束改变大小过程
        /// </summary>
        public void ResizingDelta()
        {
        }

        /// <summary>
        /// 显示隐藏备注文本视图
        /// </summary>
        public void ToggleShowHideNoteTextView()
        {
        }

        /// <summary>
        /// 是否显示备注文本视图
        /// </summary>
        /// <returns>结果</returns>
        public bool IsShowSlideNoteTextView()
        {
            return false;
        }

        /// <summary>
        /// 改变分割线(水平方向的或者垂直方向的)的位置
        /// [注]必须放到锁定UI的临界区内调用
        /// </summary>
        /// <param name="vert">vert == true 表示对垂直分割条操作, vert == false 表示对水平分割条操作</param>
        /// <param name="ratio">分割条位置比率</param>
        public void OnChangedSplitter(bool vert, float ratio)
        {
        }

        /// <summary>
        /// 获取分割线位置
        /// </summary>
        /// <param name="vert">vert == true 表示对垂直分割条操作, vert == false 表示对水平分割条操作</param>
        /// <returns>分割线位置</returns>
        public float GetSplitterRatio(bool vert)
        {
            return 0.00f;
        }

        /// <summary>
        /// 通知开始拖拉
        /// </summary>
        public void NotifyStartDrag()
        {
        }

        /// <summary>
        /// 通知结束拖拉
        /// </summary>
        public void NotifyEndDrag()
        {
        }

        /// <summary>
        /// 设置大小
        /// </summary>
        /// <param name="size">大小</param>
        public void SetThumbnailSize(Size size)
        {
        }

        /// <summary>
        /// 以当前设置最大大小
        /// </summary>
        /// <param name="max">最大值</param>
        /// <param name="min">最小值</param>
        public void SetThumbnailMaxMinSize(double max, double min)
        {
        }

        /// <summary>
        /// HslSlideSorterView
        /// </summary>
        /// <returns>HslSlideSorterView</returns>
        public virtual int GetViewStyle()
        {
            // Virtual so subclasses can report another style; CreateViewHost still always passes
            // the sorter style.
            return (int)HslDef.ViewStyle.eViewSilideSorter;
        }

        /// <summary>
        /// CreateViewHost
        /// </summary>
        /// <returns>FrameworkElement</returns>
        private FrameworkElement CreateViewHost()
        {
            if (m_View == null)
            {
                // Needs the layout manager from the parameterized constructor; on the
                // parameterless path it is null.
                m_View = new HslSlideSorterView(m_LayoutManager.FrameProxy, (int)HslDef.ViewStyle.eViewSilideSorter, this);
            }

            // Returns the view's visual, which InitLayout adds to ViewPane.
            return m_View.View;
        }

        private void SaveViewProperty()
        {
            if (m_View != null)
            {
                m_View.Serialize(true);
            }
        }

        private void LoadViewProperty()
        {
            if (m_View != null)
            {
                m_View.Serialize(false);
            }
        }

        private void SetRTLView(bool isRTLView)
        {
            if (isRTLView)
            {
                FlowDirection = FlowDirection.RightToLeft;
            }
            else
            {
                FlowDirection = FlowDirection.LeftToRight;
            }
        }
    }
}
