// Stand-in: the advertisement web view of dialogs and the launcher shows no ad and loads nothing.
using System;
using Talretec.Controls.Panels;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Advertisement banner placed in a dialog's ad panel. The ad service is not part of this
    /// build: the view keeps its placement and URL but loads nothing, so the panel stays empty.
    /// </summary>
    public sealed class WebViewAD : IDisposable
    {
        /// <summary>
        /// Ad placement. PathManager.GetAdUrl uses the number of a value as the banner zone.
        /// </summary>
        public enum AdType
        {
            None,
            LauncherAdHwp,
            LauncherAdHword,
            LauncherAdHcell,
            LauncherAdHshow,
            LauncherAdHpdf,
            ToolBoxAdHwp,
            ToolBoxAdHword,
            ToolBoxAdHcell,
            ToolBoxAdHshow,
            ToolBoxAdHpdf,
            PreviewAdHwp,
            PreviewAdHword,
            PreviewAdHcell,
            PreviewAdHshow,
            PrintDlgAdHwp,
            PrintDlgAdHword,
            PrintDlgAdHcell,
            PrintDlgAdHshow,
            PrintDlgAdHpdf,
            PageSetupDlgAdHwp,
            PageSetupDlgAdHword,
            PageSetupDlgAdHcell,
            PageSetupDlgAdHshow
        }

        private WebViewAD()
        {
        }

        public string Id { get; private set; }

        public string Url { get; private set; }

        public Linear Panel { get; private set; }

        public double Width { get; private set; }

        public double Height { get; private set; }

        public IntPtr OwnerHandle { get; private set; }

        public static WebViewAD Create(Engine engine, string id, Linear panel, double width, double height, string url, IntPtr ownerHandle)
        {
            WebViewAD view = new WebViewAD();
            view.Id = id;
            view.Panel = panel;
            view.Width = width;
            view.Height = height;
            view.Url = url;
            view.OwnerHandle = ownerHandle;
            return view;
        }

        public void Dispose()
        {
            this.Panel = null;
            this.OwnerHandle = IntPtr.Zero;
        }
    }
}
