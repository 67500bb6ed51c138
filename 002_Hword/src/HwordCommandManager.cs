using System;
using System.Collections.Generic;
using System.Reflection;
using Talretec.Controls;
using Talretec.Frame;
using Hword.Actor;

namespace Hword
{
    /// <summary>
    /// Gives the word processor's commands their engine data once the command table is loaded: the
    /// action id an actor class names in its HwordActorType attribute, and, for a command whose
    /// name is a dialog class of this program, that dialog's name. GetCommand finds a command by
    /// action id for the framework's Run/GetDefault/Modify/Execute.
    /// </summary>
    internal sealed class HwordCommandManager : IAppCommandManager
    {
        private readonly Dictionary<string, int> actionIdByActor = new Dictionary<string, int>();
        private readonly HashSet<string> dlgNames = new HashSet<string>();

        public HwordCommandManager()
        {
            foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
            {
                HwordActorTypeAttribute attr = type.GetCustomAttribute<HwordActorTypeAttribute>(false);
                if (attr != null && attr.HwordCommand is int actionId && actionId >= 0)
                {
                    actionIdByActor[type.Name] = actionId;
                }
                if (typeof(Talretec.Office.Dlg.ParameterSetDlg).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    dlgNames.Add(type.Name);
                }
            }
        }

        public void InitCommands()
        {
            foreach (Command command in HwordApp.CommandManager.Commands.Values)
            {
                HwordCommand hwordCommand = command as HwordCommand;
                if (hwordCommand == null)
                {
                    continue;
                }
                Configure(hwordCommand);
            }
        }

        public void InitDelayCommands()
        {
            InitCommands();
        }

        /// <summary>
        /// Null for an unknown action id (and for ids of 0 or below, which name no action).
        /// </summary>
        public Command GetCommand(int actionId)
        {
            if (actionId <= 0)
            {
                return null;
            }
            foreach (Command command in HwordApp.CommandManager.Commands.Values)
            {
                HwordCommand hwordCommand = command as HwordCommand;
                if (hwordCommand != null && hwordCommand.ActionId == actionId)
                {
                    return hwordCommand;
                }
            }
            return null;
        }

        private void Configure(HwordCommand command)
        {
            int actionId;
            string actorName = command.Actor ?? string.Empty;
            int dot = actorName.LastIndexOf('.');
            if (dot >= 0)
            {
                actorName = actorName.Substring(dot + 1);
            }
            if (command.ActionId <= 0 && actionIdByActor.TryGetValue(actorName, out actionId))
            {
                command.ActionId = actionId;
            }
            if (string.IsNullOrEmpty(command.DlgName) && dlgNames.Contains(command.Name))
            {
                command.DlgName = command.Name;
            }
        }
    }
}
