namespace Talretec.Controls.Manager
{
    /// <summary>
    /// A view that can show a mnemonic key tip.
    /// </summary>
    public interface IMnemonic
    {
    }
}
