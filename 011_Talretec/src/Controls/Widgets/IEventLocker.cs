namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// While IsEventLock is set, value changes made by code raise no commanding events.
    /// </summary>
    public interface IEventLocker
    {
        bool IsEventLock { get; set; }
    }
}
