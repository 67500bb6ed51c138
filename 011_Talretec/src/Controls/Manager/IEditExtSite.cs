namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Dialogs and input-method queries the edit extensions use.
    /// </summary>
    public interface IEditExtSite
    {
    }
}
