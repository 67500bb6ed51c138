using Talretec.Controls;
using Talretec.Controls.Manager;

namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// A DLL add-in's workspace item that implements this is told about every command the host
    /// runs, after it has run (DllAddinAdapter listens to ActorManager.AfterRunActor).
    /// </summary>
    public interface ICommandObserver
    {
        void OnCommandExecuted(Command command, ActorManager.RunningSourceType sourceType);
    }
}
