namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Document side of live preview: draws and removes a preview.
    /// </summary>
    public interface ILivePreviewSite
    {
    }
}
