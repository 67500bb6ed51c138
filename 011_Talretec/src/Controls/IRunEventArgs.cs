using Talretec.Controls.Widgets;

namespace Talretec.Controls
{
    /// <summary>
    /// Read side of the arguments an actor runs with.
    /// </summary>
    public interface IRunEventArgs
    {
        Engine Engine { get; }

        Command Command { get; }

        Widget Sender { get; }

        CommandType CommandType { get; set; }
    }
}
