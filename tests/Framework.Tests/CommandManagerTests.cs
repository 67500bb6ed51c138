/*
 * Checks what the command manager answers by itself and what it hands to the program's hooks. It
 * keeps forced custom flags by command name until disposed. It makes commands through a factory
 * that can be set. It asks the program's command table and document-rights table for action ids
 * and permissions, and falls back to its defaults when none is set. The private classes play the
 * program's part: a Command subclass, a factory that makes it, and one table with fixed answers
 * that implements both hook interfaces.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame;
using Xunit;

namespace Framework.Tests
{
    /// <summary>
    /// What a program registers with CommandManager before the command files are read
    /// (FrameEngine.Init forces flags and removes commands by option; HslFrameEngine and
    /// HwordApp hand in their factory and command tables).
    /// </summary>
    public class CommandManagerTests
    {
        /// <summary>
        /// A separate subclass lets the tests tell the factory's commands from the manager's own;
        /// Init gives the command its name.
        /// </summary>
        private sealed class AppCommand : Command
        {
            public static AppCommand Make(string name)
            {
                var command = new AppCommand();
                command.Init(name);
                return command;
            }
        }

        private sealed class AppFactory : ICommandFactory
        {
            public Command Create(string commandName)
            {
                return AppCommand.Make(commandName);
            }
        }

        private sealed class AppTable : IAppCommandManager, IAppDRMManager
        {
            /// <summary>
            /// The only command the table returns, and only for action id 33000.
            /// </summary>
            public Command Saved = AppCommand.Make("Save");

            public void InitCommands() { }

            public void InitDelayCommands() { }

            public Command GetCommand(int actionId)
            {
                return actionId == 33000 ? Saved : null;
            }

            public bool CheckExecute(Command command, FrameWindow currentFrame)
            {
                // Every command may execute except one named "Print".
                return command.Name != "Print";
            }

            public bool CheckEnable(Command command, int flag, FrameWindow currentFrame)
            {
                // Only flag 0 counts as enabled.
                return flag == 0;
            }

            public bool CheckInsertEnabled(string filename)
            {
                // Names ending in ".locked" may not be inserted. EndsWith would throw on null, yet
                // the null check below returns true, so the manager answers null without calling
                // this method.
                return !filename.EndsWith(".locked");
            }
        }

        [Fact]
        public void ForcedCustomFlagsAreKeptUntilTheManagerIsDisposed()
        {
            var manager = new CommandManager(TestEngine.WithoutWpf());

            // The later call for the same name wins, leaving the forced flag true.
            manager.SetIsCustom("DropboxDlg", false);
            manager.SetIsCustom("DropboxDlg", true);
            manager.SetIsCustom("", false);

            // The flag is a nullable bool, where null means nothing is forced for that name,
            // including a null name.
            Assert.Equal(true, manager.GetForcedIsCustom("DropboxDlg"));
            Assert.Null(manager.GetForcedIsCustom("GoogleDriveDlg"));
            Assert.Null(manager.GetForcedIsCustom(null));

            manager.Dispose();
            // After Dispose, a new manager reports no forced flag for the same name.
            Assert.Null(new CommandManager(TestEngine.WithoutWpf()).GetForcedIsCustom("DropboxDlg"));
        }

        [Fact]
        public void CommandsAreMadeByTheProgramsFactory()
        {
            var manager = new CommandManager(TestEngine.WithoutWpf());
            // Without a factory the manager makes a plain command, not an AppCommand.
            Command plain = manager.CreateCommand("Copy");
            Assert.Equal("Copy", plain.Name);
            Assert.IsNotType<AppCommand>(plain);

            manager.CommandFactory = new AppFactory();
            // Setting null after a factory leaves the factory in place: the next command is still
            // an AppCommand.
            manager.CommandFactory = null;
            Command own = manager.CreateCommand("Paste");
            Assert.IsType<AppCommand>(own);
            Assert.Equal("Paste", own.Name);
        }

        [Fact]
        public void ActionIdsAndDocumentRightsAreAnsweredByTheProgram()
        {
            var manager = new CommandManager(TestEngine.WithoutWpf());
            Command print = AppCommand.Make("Print");

            // With no program tables, every action id gives null, and both rights checks below
            // answer true.
            Assert.Null(manager.GetCommand(33000));
            Assert.Null(manager.GetCommand(null));
            Assert.True(manager.CheckDRMExecute(print, null));
            Assert.True(manager.CheckDRMInsertEnabled("a.locked"));

            var table = new AppTable();
            // One object serves as both the command table and the rights table.
            manager.AppCommandManager = table;
            manager.AppDRMManager = table;

            Assert.Same(table.Saved, manager.GetCommand(33000));
            Assert.Null(manager.GetCommand(1));
            Assert.False(manager.CheckDRMExecute(print, null));
            // A null command is allowed without reaching the table, whose check would read
            // command.Name.
            Assert.True(manager.CheckDRMExecute(null, null));
            // The table refuses any flag other than 0.
            Assert.False(manager.CheckDRMEnable(print, 1, null));
            Assert.False(manager.CheckDRMInsertEnabled("a.locked"));
            Assert.True(manager.CheckDRMInsertEnabled(null));
        }
    }
}
