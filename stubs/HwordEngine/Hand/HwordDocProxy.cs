// Stand-in for the engine's document: path, title, modified and read-only state kept in memory; the document model itself is not rebuilt.
using System.IO;
using System.Threading;

namespace HwordAppModule
{
    public partial class HwordDocProxy
    {
        private static int untitledCount;
        private string filePath;
        private readonly string title;
        private bool modified;
        private HwordMarkerProxy marker;

        public HwordDocProxy(string path)
        {
            filePath = path ?? string.Empty;
            title = string.IsNullOrEmpty(filePath) ? "Document" + Interlocked.Increment(ref untitledCount) : Path.GetFileNameWithoutExtension(filePath);
        }

        public string GetFilePath()
        {
            return filePath;
        }

        public void SetFilePath(string path)
        {
            filePath = path ?? string.Empty;
        }

        public string GetTitle()
        {
            return title;
        }

        public bool IsModified()
        {
            return modified;
        }

        public void SetModified(bool value)
        {
            modified = value;
        }

        public bool GetReadOnlyMode()
        {
            return filePath.Length != 0 && File.Exists(filePath) && (File.GetAttributes(filePath) & FileAttributes.ReadOnly) != 0;
        }

        /// <summary>
        /// DRM rights bits of the document; a document without DRM grants all (edit is bit 2).
        /// </summary>
        public int GetDRMAuthority()
        {
            return 0xFF;
        }

        public HwordMarkerProxy GetMarker()
        {
            if (marker == null)
            {
                marker = new HwordMarkerProxy();
            }
            return marker;
        }

        public HwordViewProxy CreateView(IHwordAppViewSiteProxy site)
        {
            return new HwordViewProxy();
        }

        public bool Close()
        {
            marker = null;
            return true;
        }

        public void Print(string printerName, bool isDefaultSetting)
        {
        }

        public void ConvertBetweenFileAndJson(string path)
        {
        }
    }

    public partial class HwordViewProxy
    {
        public bool HasFocus { get; private set; }

        public void SetFocus()
        {
            HasFocus = true;
        }

        public void OnSkinChange()
        {
        }
    }
}

namespace HwordAppModule
{
    /// <summary>
    /// What the engine's view calls back on the program's view (Hword.HwordAppView).
    /// </summary>
    public partial interface IHwordAppViewSiteProxy
    {
        HwordViewProxy GetViewProxy();
        HwordMarkerProxy GetMarkerProxy();
        void FocusViewHost();
    }
}
