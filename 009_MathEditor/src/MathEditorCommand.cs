/*
 * Command subclass carrying an action ID, a parameter set ID and a dialog name; Create makes one
 * and runs the base Init on its name.
 */
using Talretec.Controls;

namespace MathEditor
{
    internal sealed class MathEditorCommand : Command
    {
        public int ActionId { get; set; }
        public int ParameterSetId { get; set; }
        public string DlgName { get; set; }

        public new static MathEditorCommand Create(string commandName)
        {
            MathEditorCommand command = new MathEditorCommand();
            command.Init(commandName);
            return command;
        }
    }
}
