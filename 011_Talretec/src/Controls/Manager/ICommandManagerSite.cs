/*
 * Lets controls look up commands by name or action id, get a command's actor and ask whether a
 * command is enabled or allowed under DRM checks before it runs or is offered.
 */
using System.Collections.Generic;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Command lookup and DRM checks the controls reach through FrameSite.
    /// </summary>
    public interface ICommandManagerSite
    {
        IDictionary<string, Command> Commands { get; }

        Command GetCommand(string commandName);

        Command GetCommand(int actionId);

        string GetActorName(string commandName);

        bool IsEnabled(string commandName);

        bool CheckDRMExecute(Command command, FrameWindow currentFrame);

        bool CheckDRMEnable(Command command, int flag, FrameWindow currentFrame);

        /// <summary>
        /// This check takes a file name rather than a command and is used before a file is
        /// inserted.
        /// </summary>
        bool CheckDRMInsertEnabled(string filename);
    }
}
