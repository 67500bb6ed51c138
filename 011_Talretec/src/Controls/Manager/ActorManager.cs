/*
 * Turns named commands into actor objects from an ActorFactory and runs them, recording which kind
 * of UI container started each run. All Run overloads build a RunEventArgs and end in
 * Run(RunEventArgs). There an add-in actor from the sender's AddinAdapter is tried first.
 * Otherwise the factory's actor gets its marker, a usability log entry when logging is on, the
 * BeforeRunActor event that may cancel, the run itself, AfterRunActor, and disposal. Callers set
 * the source with SetRunningSourceType before running, and the factory path resets it to None
 * after the actor runs and on each failed lookup.
 */
using System;

using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;

namespace Talretec.Controls.Manager
{
    public sealed class ActorManager : IDisposable
    {
        /// <summary>
        /// Run writes the numeric values to the usability log as text, so renumbering members
        /// changes the logged data.
        /// </summary>
        public enum RunningSourceType
        {
            None = 0,
            Menu = 1,
            Shortcut = 2,
            Mnemonic = 3,
            Workspace = 4,
            ToolBar = 5,
            ToolBox = 6,
            StatusBar = 7,
            Launcher = 8,
            TitleBar = 9,
            Addin = 10,
        }

        #region Private Member Variables
        ActorFactory actorFactory = null;
        private bool disposed = false;
        #endregion

        #region Properties
        private Talretec.Controls.Engine Engine { get; set; }
        private RunningSourceType SourceType { get; set; }
        public IMarkerSetter MarkerSetter { get; set; }
        #endregion

        #region Public Events
        public event BeforeActorRunEventHandler BeforeRunActor;
        public event ActorRunEventHandler AfterRunActor;
        #endregion

        public ActorManager(Talretec.Controls.Engine engine)
        {
            this.actorFactory = new ActorFactory();
            this.Engine = engine;
            SourceType = RunningSourceType.None;
        }

        /// <summary>
        /// Setting null is ignored, so the setter can replace the factory but not clear it.
        /// </summary>
        public ActorFactory ActorFactory
        {
            get
            {
                return this.actorFactory;
            }
            set
            {
                if (value == null)
                    return;

                this.actorFactory = value;
            }
        }

        #region IDisposable Implementation
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// A second call does nothing; the disposing branch unhooks the events and drops the
        /// references to the marker setter, factory and engine.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                this.UnregisterEvent();

                this.MarkerSetter = null;
                this.actorFactory = null;
                this.Engine = null;
            }

            this.disposed = true;
        }
        #endregion

        private void UnregisterEvent()
        {
            BeforeRunActor.Dispose();
            AfterRunActor.Dispose();
        }

        public IActor Create(string commandName, object marker = null)
        {
            // An unknown command name gives null; when a MarkerSetter is set, the marker is passed
            // with the new actor even if it is null.
            Command command = Engine.FrameSite.GetCommand(commandName);
            if (command != null)
            {
                IActor actor = this.actorFactory.Create(command.Actor);
                if (this.MarkerSetter != null)
                    this.MarkerSetter.SetMarker(actor, marker);

                return actor;
            }
            return null;
        }

        public IActor Create(Command command, object marker = null)
        {
            if (command == null)
                return null;

            IActor actor = this.actorFactory.Create(command.Actor);
            if (this.MarkerSetter != null)
                this.MarkerSetter.SetMarker(actor, marker);

            return actor;
        }

        /// <summary>
        /// 마지막으로 명령이 수행된 Container를 셋팅한다.
        /// </summary>
        /// <param name="type"></param>
        public void SetRunningSourceType(RunningSourceType type)
        {
            SourceType = type;
        }

        /// <summary>
        /// 마지막으로 명령이 수행된 Container Type을 셋팅한다.
        /// </summary>
        /// <param name="type"></param>
        public void SetRunningSourceType(ContainerType type)
        {
            // Once the source is Mnemonic, container updates are ignored until a run resets it to
            // None, so a container reported afterwards cannot overwrite it.
            if (SourceType == RunningSourceType.Mnemonic)
                return;

            switch (type)
            {
                case ContainerType.Submenu:
                    SourceType = RunningSourceType.Menu;
                    break;

                case ContainerType.ToolBar:
                    SourceType = RunningSourceType.ToolBar;
                    break;

                case ContainerType.Launcher:
                    SourceType = RunningSourceType.Launcher;
                    break;

                // All three tool box sizes log as the same ToolBox source.
                case ContainerType.ToolBox:
                case ContainerType.ToolBoxSmall:
                case ContainerType.ToolBoxHorizSmall:
                    SourceType = RunningSourceType.ToolBox;
                    break;

                case ContainerType.TitleBar:
                    SourceType = RunningSourceType.TitleBar;
                    break;

                case ContainerType.Workspace:
                    SourceType = RunningSourceType.Workspace;
                    break;

                case ContainerType.StatusBar:
                    SourceType = RunningSourceType.StatusBar;
                    break;

                // Container types not listed, such as Dialog, map to None.
                default:
                    SourceType = RunningSourceType.None;
                    break;
            }
        }

        public bool Run(Widget sender, object marker = null)
        {
            return Run(new RunEventArgs(Engine, sender, CommandType.Done_Click), marker);
        }

        public bool Run(Command command, object marker = null)
        {
            return Run(new RunEventArgs(Engine, command, CommandType.Done_Click), marker);
        }

        public bool Run(string commandName, object marker = null)
        {
            if (String.IsNullOrEmpty(commandName))
                return false;

            // An unknown name yields a null command, which Run(RunEventArgs) rejects by returning
            // false.
            return Run(new RunEventArgs(Engine,
                                        Engine.FrameSite.GetCommand(commandName),
                                        CommandType.Done_Click), marker);
        }

        public bool Run(RunEventArgs args, object marker = null)
        {
            // With neither a sender nor a command there is nothing to run, so the source is
            // cleared before returning false.
            if (args == null || (args.Sender == null && args.Command == null))
            {
                SourceType = RunningSourceType.None;
                return false;
            }

            // A sender's CommandRef takes precedence over args.Command when both are set.
            Command command = args.Sender != null ? args.Sender.CommandRef : args.Command;
            if (command == null)
            {
                SourceType = RunningSourceType.None;
                return false;
            }

            // When the sender's adapter supplies an add-in actor for command.Actor, that actor
            // runs instead of a factory actor. This path raises neither run event and returns
            // without changing SourceType. If the adapter returns null, the factory path below is
            // used.
            if (args.Sender != null && args.Sender.AddinAdapter != null)
            {
                ITalretecAddinActor addinActor = args.Sender.AddinAdapter.GetAddinActor(command.Actor);
                if (addinActor != null)
                {
                    bool result = addinActor.Run(
                        args.Sender,
                        args.Sender.AddinAdapter.TalretecFrameEngine,
                        args.Sender.AddinAdapter.AddinMain);

                    // Add-in runs log the actor name and the word Addin, rather than the command
                    // name and a numeric source.
                    if (Engine.FrameSite.CurrentFrame != null &&
                    Engine.Framework.IsOption("EnableLog") == true)
                    {
                        Engine.LogManager.AddUsabilityLog(
                            LogManager.UsabilityLogType.Actor_Executed, command.Actor,
                            Engine.FrameSite.CurrentFrame.Id,
                            RunningSourceType.Addin.ToString());
                    }

                    return result;
                }
            }

            IActor actor = this.actorFactory.Create(command.Actor);
            if (actor == null)
            {
                SourceType = RunningSourceType.None;
                return false;
            }

            if (this.MarkerSetter != null)
                this.MarkerSetter.SetMarker(actor, marker);

            if (Engine.FrameSite.CurrentFrame != null &&
                    Engine.Framework.IsOption("EnableLog") == true)
            {
                // Selectable senders also log their Id and SelectedIndex, except a Button that is
                // not a group, which logs like a plain widget.
                bool isAddSelected = args.Sender is ITalretecSelectable;
                if (isAddSelected && (args.Sender is Button) && !(args.Sender as Button).IsGroup)
                    isAddSelected = false;

                if (isAddSelected)
                {
                    Engine.LogManager.AddUsabilityLog(
                        LogManager.UsabilityLogType.Actor_Executed, command.Name,
                        Engine.FrameSite.CurrentFrame.Id,
                        ((int)SourceType).ToString(),
                        (args.Sender as ITalretecSelectable).Id,
                        (args.Sender as ITalretecSelectable).SelectedIndex.ToString());
                }
                else if (args.Sender is ITalretecNumberable)
                {
                    // Numberable senders are logged only when the entry differs from the last one,
                    // so repeated runs with the same value add a single entry.
                    if (!Engine.LogManager.EqualsWithLastLog(LogManager.UsabilityLogType.Actor_Executed,
                        command.Name,
                        Engine.FrameSite.CurrentFrame.Id,
                        ((int)SourceType).ToString(),
                        (args.Sender as ITalretecNumberable).Value.ToString()))
                    {
                        Engine.LogManager.AddUsabilityLog(
                        LogManager.UsabilityLogType.Actor_Executed, command.Name,
                        Engine.FrameSite.CurrentFrame.Id,
                        ((int)SourceType).ToString(),
                        (args.Sender as ITalretecNumberable).Value.ToString());
                    }
                }
                else
                {
                    Engine.LogManager.AddUsabilityLog(
                        LogManager.UsabilityLogType.Actor_Executed, command.Name,
                        Engine.FrameSite.CurrentFrame.Id,
                        ((int)SourceType).ToString());
                }
            }

            // Set before BeforeRunActor so handlers can read where the command came from.
            args.RunningSourceType = SourceType;

            if (BeforeRunActor != null)
            {
                BeforeRunActor(this, args);
                // A cancel returns false before the actor runs, so AfterRunActor is not raised.
                if (args.IsCancel == true)
                    return false;
            }

            bool result2 = actor.Run(args);

            if (AfterRunActor != null)
                AfterRunActor(this, args);

            // Each run gets a fresh actor from the factory, which is disposed here after
            // AfterRunActor handlers have seen the args.
            actor.Dispose();
            SourceType = RunningSourceType.None;

            return result2;
        }
    }
}
