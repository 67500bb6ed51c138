namespace Talretec.Controls.Manager
{
    /// <summary>
    /// What a live preview shows, and the state of the event that started or ended it. A program
    /// derives its own data from this class.
    /// </summary>
    public class LivePreviewData
    {
        /// <summary>
        /// Event states; every state up to PreviewExit ends a preview.
        /// </summary>
        public enum State
        {
            PreviewCancel,
            PreviewExit,
            PreviewEnter
        }

        public State EventState { get; set; }
    }
}
