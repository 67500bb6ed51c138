namespace Talretec.Base.Type
{
    /// <summary>
    /// Told by a Publisher when something it publishes changed.
    /// </summary>
    public interface Observer
    {
        void Update(ObserverArg arg);
    }
}
