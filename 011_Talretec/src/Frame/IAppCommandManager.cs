using Talretec.Controls;

namespace Talretec.Frame
{
    /// <summary>
    /// A program's own part of the command table: it fills in what the UxXml list does not hold
    /// (action ids, parameter sets, dialog names) once the commands are loaded, and looks a
    /// command up by action id.
    /// </summary>
    public interface IAppCommandManager
    {
        /// <summary>Called by CommandManager after the regular commands are loaded.</summary>
        void InitCommands();

        /// <summary>Called by CommandManager after the delayed commands are merged in.</summary>
        void InitDelayCommands();

        Command GetCommand(int actionId);
    }
}
