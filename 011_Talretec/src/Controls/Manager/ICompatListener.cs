namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Receives compatibility-mode changes.
    /// </summary>
    public interface ICompatListener
    {
    }
}
