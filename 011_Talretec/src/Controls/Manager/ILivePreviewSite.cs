namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Document side of live preview: shows the effect of the item under the pointer on the
    /// document without applying it, and takes it back afterwards.
    /// </summary>
    public interface ILivePreviewSite
    {
        bool IsPreviewEnabled { get; set; }

        /// <summary>
        /// Delay in milliseconds before a preview of data is drawn; 0 draws it at once.
        /// </summary>
        double GetPreviewDelayTime(LivePreviewData data);

        /// <summary>
        /// Whether data can be previewed in the current state of the document.
        /// </summary>
        bool TestPreview(LivePreviewData data);

        bool StartPreview(LivePreviewData data);

        bool DrawPreview(LivePreviewData data);

        bool EndPreview(LivePreviewData data);
    }
}
