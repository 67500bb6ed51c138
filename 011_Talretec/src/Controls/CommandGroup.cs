using System;
using System.Collections.Generic;

namespace Talretec.Controls
{
    /// <summary>
    /// A named group of command names from the command property file, shown as one category in
    /// the user configuration dialog.
    /// </summary>
    public sealed class CommandGroup : IDisposable
    {
        private List<string> commandNames = new List<string>();

        public string Name { get; set; }

        public string Caption { get; set; }

        public IList<string> CommandNames
        {
            get { return this.commandNames; }
        }

        public void Add(string commandName)
        {
            if (string.IsNullOrEmpty(commandName) || this.commandNames.Contains(commandName))
                return;

            this.commandNames.Add(commandName);
        }

        public void Dispose()
        {
            if (this.commandNames != null)
            {
                this.commandNames.Clear();
                this.commandNames = null;
            }
        }
    }
}
