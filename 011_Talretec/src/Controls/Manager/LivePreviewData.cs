namespace Talretec.Controls.Manager
{
    /// <summary>
    /// What a live preview shows and the state of the event that started it.
    /// </summary>
    public class LivePreviewData
    {
    }
}
