namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A document widget that binds to a data tag.
    /// </summary>
    public interface IDocumentEditable : IDocumentable
    {
        object BindTag { get; set; }
    }
}
