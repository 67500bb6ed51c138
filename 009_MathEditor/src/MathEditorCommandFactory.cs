/*
 * Lets the frame's command manager build every named command as a MathEditorCommand.
 */
using Talretec.Frame;
using Talretec.Controls;

namespace MathEditor
{
    internal sealed class MathEditorCommandFactory : ICommandFactory
    {

        public Command Create(string commandName)
        {
            return MathEditorCommand.Create(commandName);
        }
    }
}
