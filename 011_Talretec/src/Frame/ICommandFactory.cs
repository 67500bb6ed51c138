using Talretec.Controls;

namespace Talretec.Frame
{
    /// <summary>
    /// Makes the Command object for a command name read from the UxXml command list. A program
    /// hands in its own factory (CommandManager.CommandFactory) to make its own Command subclass.
    /// </summary>
    public interface ICommandFactory
    {
        Command Create(string commandName);
    }
}
