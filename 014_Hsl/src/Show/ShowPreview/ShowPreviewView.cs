using System;
using System.Windows;
using Hsl.View;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.ShowPreview
{
    /// <summary>
    /// The slide list shown beside a running show (the outline preview on the right): a tool
    /// window on the primary screen's right edge (left edge for right-to-left) holding a
    /// HslShowPreviewThumbnailView of the frame's slides; clicking a slide runs its jump action
    /// on the frame. Create makes or refreshes the window, Close hides it, Dispose releases it.
    /// </summary>
    public sealed class ShowPreviewView : IHslShowPreviewThumbnailView, IDisposable
    {
        private const double PreviewWidth = 240d;

        private HslFrame frameUI;
        private Window window;
        private HslShowPreviewThumbnailView thumbnailView;
        private bool disposed;

        public ShowPreviewView(HslFrame frameUI)
        {
            this.frameUI = frameUI;
        }

        /// <summary>
        /// Shows the list; isRTL docks it on the left and mirrors it, isFixed keeps the user from
        /// resizing or moving it.
        /// </summary>
        public void Create(bool isRTL, bool isFixed)
        {
            if (disposed || frameUI == null || frameUI.FrameProxy == null)
            {
                return;
            }

            if (thumbnailView == null)
            {
                HslShowPreviewProxy proxy = new HslShowPreviewProxy(frameUI.FrameProxy);
                thumbnailView = new HslShowPreviewThumbnailView(proxy, frameUI.FrameProxy.GetMarker(), this);
            }

            if (window == null)
            {
                window = new Window
                {
                    WindowStyle = WindowStyle.ToolWindow,
                    ShowInTaskbar = false,
                    Topmost = true,
                    Content = thumbnailView.View,
                };
                if (frameUI.FrameWindow != null)
                {
                    window.Title = frameUI.FrameWindow.AppTitle;
                }
            }

            Rect area = SystemParameters.WorkArea;
            window.Width = PreviewWidth;
            window.Height = area.Height;
            window.Top = area.Top;
            window.Left = isRTL ? area.Left : area.Right - PreviewWidth;
            window.FlowDirection = isRTL ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            window.ResizeMode = isFixed ? ResizeMode.NoResize : ResizeMode.CanResize;
            window.Show();
            thumbnailView.ChangePage(-1);
        }

        public void Close()
        {
            if (window != null)
            {
                window.Hide();
            }
        }

        /// <summary>
        /// A slide chosen in the list: the frame runs the action with the given set.
        /// </summary>
        public bool ExecuteAction(int actionID, TalretecParameterSet set)
        {
            return frameUI != null && frameUI.ExecuteSetAction(actionID, set);
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            if (window != null)
            {
                window.Content = null;
                window.Close();
                window = null;
            }
            if (thumbnailView != null)
            {
                thumbnailView.Dispose();
                thumbnailView = null;
            }
            frameUI = null;
            disposed = true;
        }
    }
}
