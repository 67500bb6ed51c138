namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A widget that exposes its flow document.
    /// </summary>
    public interface IDocumentable
    {
        System.Windows.Documents.FlowDocument Document { get; set; }
    }
}
