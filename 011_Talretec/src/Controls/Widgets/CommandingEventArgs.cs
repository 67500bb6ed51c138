/*
 * Event data carrying one CommandType, set at construction and still writable afterwards.
 */
using System;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Talretec.Controls.Widgets
{
    public sealed class CommandingEventArgs : System.EventArgs
    {
        public CommandType CommandType
        {
            get;
            set;
        }

        public CommandingEventArgs(CommandType commandType)
        {
            CommandType = commandType;
        }
    }
}
