namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Hands a created actor the marker (target object) it runs on.
    /// </summary>
    public interface IMarkerSetter
    {
    }
}
