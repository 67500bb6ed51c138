namespace Talretec.Office.Dlg
{
    /// <summary>
    /// One item the asset store downloaded: its category ("HWORD_FORM", "HSHOW_FORM", ...), its
    /// title and where it was saved.
    /// </summary>
    public class DownloadInfo
    {
        public string category;
        public string title;
        public string filePath;
    }
}
