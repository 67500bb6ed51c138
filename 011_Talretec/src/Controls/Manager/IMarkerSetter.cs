namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Hands a newly created actor the marker (the object it is to work on) given to
    /// ActorManager.Create or Run.
    /// </summary>
    public interface IMarkerSetter
    {
        void SetMarker(IActor actor, object marker);
    }
}
