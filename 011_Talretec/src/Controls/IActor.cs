using System;

namespace Talretec.Controls
{
    /// <summary>
    /// Runs one command. ActorManager creates an actor per run by name through ActorFactory,
    /// calls Run and disposes it afterwards.
    /// </summary>
    public interface IActor : IDisposable
    {
        bool Run(RunEventArgs args);
    }
}
