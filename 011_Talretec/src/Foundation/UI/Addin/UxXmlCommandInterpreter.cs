using System;
using Talretec.Controls;
using Talretec.Frame;

namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// Runs a UxXml command expression of an add-in: "{CommandName}" runs the host command of that
    /// name, the way a menu item naming it would. The command name is the text between the
    /// braces, trimmed.
    /// </summary>
    public sealed class UxXmlCommandInterpreter : IDisposable
    {
        private bool disposed;

        /// <summary>
        /// Returns false for an expression that is not braced, names no command, or whose command
        /// did not run, and always once the interpreter is disposed.
        /// </summary>
        public bool Interpret(FrameEngine frameEngine, AddinAdapter adapter, string expression)
        {
            if (disposed || frameEngine == null || frameEngine.CommandManager == null || frameEngine.ControlEngine == null)
                return false;

            string commandName = GetCommandName(expression);
            if (string.IsNullOrEmpty(commandName))
                return false;

            Command command = frameEngine.CommandManager.GetCommand(commandName);
            if (command == null)
                return false;

            return frameEngine.ControlEngine.ActorManager.Run(command);
        }

        /// <summary>
        /// "{ FileSave }" gives "FileSave"; text that is not wrapped in braces gives null.
        /// </summary>
        public static string GetCommandName(string expression)
        {
            if (expression == null)
                return null;

            string trimmed = expression.Trim();
            if (trimmed.Length > 2 && trimmed[0] == '{' && trimmed[trimmed.Length - 1] == '}')
                return trimmed.Substring(1, trimmed.Length - 2).Trim();

            return null;
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}
