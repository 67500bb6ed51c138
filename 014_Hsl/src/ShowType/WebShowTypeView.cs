using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace Hsl.ShowType
{
    /// <summary>
    /// Show modes of the web show window: PRESENT_MODE_MOVIE (7) records the show as a movie
    /// (HslFrameShowManager.CreateWebShowType treats it apart).
    /// </summary>
    public enum WebShowType_ShowMode
    {
        PRESENT_MODE_MOVIE = 7,
    }

    /// <summary>
    /// Content of the web show window: a black panel into which AttachView (called when the
    /// window has loaded) puts the host of the engine's native show window.
    /// </summary>
    public sealed class WebShowTypeView : Grid, IDisposable
    {
        private readonly int slideShowMode;
        private HslFrame owner;
        private HslWebShowTypeViewHost host;
        private bool disposed;

        public WebShowTypeView(int showMode, HslFrame owner)
        {
            this.slideShowMode = showMode;
            this.owner = owner;
            this.Background = Brushes.Black;
        }

        /// <summary>
        /// Creates the host once; WPF builds the native window when the host enters the tree.
        /// </summary>
        public void AttachView()
        {
            if (disposed || host != null)
            {
                return;
            }

            host = new HslWebShowTypeViewHost(slideShowMode, owner);
            Children.Add(host);
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            if (host != null)
            {
                Children.Remove(host);
                host.DestroyView();
                host.Dispose();
                host = null;
            }
            owner = null;
            disposed = true;
        }
    }
}
