namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Remote file protocol behind the virtual file system.
    /// </summary>
    public interface IProtocolManager
    {
    }
}
