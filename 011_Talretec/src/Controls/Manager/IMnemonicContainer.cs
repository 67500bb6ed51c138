namespace Talretec.Controls.Manager
{
    /// <summary>
    /// A view whose children take part in mnemonic (key tip) mode.
    /// </summary>
    public interface IMnemonicContainer
    {
    }
}
