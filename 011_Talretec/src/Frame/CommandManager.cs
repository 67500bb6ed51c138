/*
 * Keeps the name-to-Command dictionary for a FrameEngine, filled in two stages from its
 * UxXmlLoader. The always-loaded commands are read on first access. Delayed commands are then
 * merged in, either at once or on a background thread started by the first
 * FrameManager.FirstFrameLoaded event. A lookup that misses before the delayed stage has run loads
 * that stage synchronously, and readers join a running background loader before reading the
 * dictionary. Static maps of forced IsCustom values and disabled names are shared by every
 * instance; DRM checks go to an optional AppDRMManager and numeric lookups to an optional
 * AppCommandManager.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Text;

using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using System.Threading;
using System.Windows;
using Talretec.Util;
using System.IO;

namespace Talretec.Frame
{
    public sealed class CommandManager : ICommandManagerSite, IDisposable
    {
        /// <summary>
        /// Created lazily by the CommandFactory getter; only the setter can replace it, and the
        /// setter ignores null.
        /// </summary>
        ICommandFactory commandFactory = null;
        /// <summary>
        /// Static, so overrides recorded by SetIsCustom are shared across instances and survive
        /// Init; Dispose on any instance sets it to null.
        /// </summary>
        static Dictionary<string, bool> forcedIsCustomData = null;
        /// <summary>
        /// Static list of names that DeleteCommands removes; shared across instances and kept
        /// across Init, so a name disabled before loading is removed once the delayed stage runs.
        /// </summary>
        static List<string> disabledCommands = null;
        /// <summary>
        /// Set only by FrameManager_FirstFrameLoaded; WaitForDelayLoad joins it and Dispose aborts
        /// it if it is still running.
        /// </summary>
        Thread delayLoadThread = null;

        /// <summary>
        /// True once delayed commands have been merged; GetCommand uses it to decide whether a miss
        /// justifies a synchronous delayed load, and Init clears it.
        /// </summary>
        bool isLoadedDelayCommands = false;
        /// <summary>
        /// Null until first read through Commands, and null again after Init or Dispose.
        /// </summary>
        Dictionary<string, Command> commands;
        bool disposed = false;

        private FrameEngine FrameEngine { get; set; }

        public IDictionary<string, Command> Commands
        {
            get
            {
                // A null dictionary triggers a full reload through InitInternal, which is how a
                // call to Init takes effect.
                if (commands == null)
                {
                    InitInternal();
                }
                // Waits for the background delayed load, except on the loader thread itself,
                // because joining it would deadlock.
                WaitForDelayLoad();
                return commands;
            }
        }

        public ICommandFactory CommandFactory
        {
            // The getter is private, so only CreateCommand uses the factory; when none was
            // assigned it falls back to CommonCommandFactory.
            private get
            {
                if (commandFactory == null)
                {
                    commandFactory = new CommonCommandFactory();
                }
                return commandFactory;
            }
            set
            {
                if (value != null)
                {
                    commandFactory = value;
                }
            }
        }

        public IAppCommandManager AppCommandManager { get; set; }
        public IAppDRMManager AppDRMManager { get; set; }

        public CommandManager(FrameEngine engine)
        {
            FrameEngine = engine;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed == false)
            {
                if (disposing == true)
                {
                    // Managed 객체 해제
                    WaitForDelayLoad();
                    AppCommandManager = null;
                    AppDRMManager = null;

                    // The loader was joined just above, so the dictionary is not being merged into
                    // while its commands are disposed and cleared.
                    if (commands != null)
                    {
                        foreach (Command command in commands.Values)
                        {
                            command.Dispose();
                        }
                        commands.Clear();
                        commands = null;
                    }
                    commandFactory = null;
                    // These fields are static, so clearing them here also drops the overrides and
                    // disabled names seen by any other CommandManager.
                    forcedIsCustomData = null;
                    disabledCommands = null;
                    FrameEngine = null;
                    // The join above returns only once the loader has ended, except when Dispose
                    // runs on the loader thread itself; any exception thrown by Abort is
                    // swallowed.
                    if (delayLoadThread != null)
                    {
                        if (delayLoadThread.IsAlive)
                        {
                            try
                            {
                                delayLoadThread.Abort();
                            }
                            catch
                            {

                            }
                        }
                        delayLoadThread = null;
                    }
                }

                // Set even for Dispose(false), so repeated calls do nothing.
                disposed = true;
            }
        }

        /// <summary>
        /// Returns null for a null or empty name. On a miss while delayed commands are not yet
        /// merged, they are loaded synchronously on this thread and the lookup is retried once, so
        /// a delayed command requested before the first frame loads is still found.
        /// </summary>
        public Command GetCommand(string commandName)
        {
            if (string.IsNullOrEmpty(commandName))
            {
                return null;
            }

            Command result;
            if (Commands.TryGetValue(commandName, out result))
            {
                return result;
            }

            if (!isLoadedDelayCommands)
            {
                LoadDelayCommands();
                if (Commands.TryGetValue(commandName, out result))
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Numeric ids are resolved only by AppCommandManager, after any running delayed load has
        /// finished; without a manager the result is null.
        /// </summary>
        public Command GetCommand(int actionId)
        {
            if (AppCommandManager != null)
            {
                WaitForDelayLoad();
                return AppCommandManager.GetCommand(actionId);
            }

            return null;
        }

        public string GetActorName(string commandName)
        {
            Command c = GetCommand(commandName);
            if (c != null)
            {
                return c.Actor;
            }

            return null;
        }

        /// <summary>
        /// Unknown names report disabled instead of failing.
        /// </summary>
        bool ICommandManagerSite.IsEnabled(string commandName)
        {
            Command c = GetCommand(commandName);
            if (c == null)
            {
                return false;
            }

            return c.IsEnabled;
        }

        /// <summary>
        /// A missing DRM manager or a null command means execution is allowed; only the manager can
        /// deny it.
        /// </summary>
        public bool CheckDRMExecute(Command command, FrameWindow currentFrame)
        {
            if (AppDRMManager == null)
            {
                return true;
            }

            if (command == null)
            {
                return true;
            }

            return AppDRMManager.CheckExecute(command, currentFrame);
        }

        /// <summary>
        /// Same rule as CheckDRMExecute: no manager or no command means enabled.
        /// </summary>
        public bool CheckDRMEnable(Command command, int flag, FrameWindow currentFrame)
        {
            if (AppDRMManager == null)
            {
                return true;
            }

            if (command == null)
            {
                return true;
            }

            return AppDRMManager.CheckEnable(command, flag, currentFrame);
        }

        /// <summary>
        /// No manager or a null filename means insertion is allowed.
        /// </summary>
        public bool CheckDRMInsertEnabled(string filename)
        {
            if (AppDRMManager == null)
            {
                return true;
            }

            if (filename == null)
            {
                return true;
            }

            return AppDRMManager.CheckInsertEnabled(filename);
        }

        /// <summary>
        /// Drops the dictionary and clears the delayed flag, so the next Commands read reloads both
        /// stages; the static overrides and disabled names are kept.
        /// </summary>
        public void Init()
        {
            if (commands != null)
            {
                commands = null;
            }
            isLoadedDelayCommands = false;
        }

        /// <summary>
        /// 정적으로 콘솔 앱으로 사용하는 경우는 이 명령을 호출해줘야함.
        /// </summary>
        public void InitInternal()
        {
            // Always-loaded commands come first, because LoadDelayCommands merges into this
            // dictionary and needs it to exist.
            LoadCommands();

            if (isLoadedDelayCommands)
            {
                return;
            }
            // When the main window is already a FrameWindowImpl, or in ActiveX mode, delayed
            // commands load at once on this thread; otherwise they wait for the first frame and
            // then load in the background.
            if ((Application.Current != null && Application.Current.MainWindow is Talretec.Controls.Native.FrameWindowImpl)
                || FrameEngine.ControlEngine.ActiveXMode == true)
            {
                // Frame이 우선 생성해 놓은 command들이 있으므로 무시하면 이상하게 됨.
                LoadDelayCommands();
            }
            else
            {
                // Removing the handler before adding it keeps a single subscription when
                // InitInternal runs more than once, for example after Init.
                FrameEngine.FrameManager.FirstFrameLoaded -= FrameManager_FirstFrameLoaded;
                FrameEngine.FrameManager.FirstFrameLoaded += FrameManager_FirstFrameLoaded;
            }
        }

        /// <summary>
        /// 명령 이름을 받아 Command를 생성해 리턴한다.
        /// </summary>
        /// <param name="commandName"> 생성할 명령 이름 </param>
        /// <returns></returns>
        public Command CreateCommand(string commandName)
        {
            // The factory builds the command, and the command is bound to the engine's
            // ControlEngine before it is returned.
            Command command = CommandFactory.Create(commandName);
            command.Engine = FrameEngine.ControlEngine;

            return command;
        }

        public void SetIsCustom(string commandName, bool isCustom)
        {
            if (string.IsNullOrEmpty(commandName))
            {
                return;
            }

            // forcedIsCustomData
            if (forcedIsCustomData != null && forcedIsCustomData.ContainsKey(commandName))
            {
                // An existing override is replaced; the first override for any name creates the
                // static map.
                forcedIsCustomData[commandName] = isCustom;
            }
            else
            {
                if (forcedIsCustomData == null)
                {
                    forcedIsCustomData = new Dictionary<string, bool>();
                }
                forcedIsCustomData.Add(commandName, isCustom);
            }

            // commands
            if (commands != null)
            {
                // The value is also applied to the loaded command; this lookup can itself trigger
                // the synchronous delayed load on a miss.
                var command = GetCommand(commandName);
                if (command != null)
                {
                    command.IsCustom = isCustom;
                }
            }
        }
        public void SetDisableCommand(string commandName)
        {
            if (string.IsNullOrEmpty(commandName))
            {
                return;
            }

            // Waits for a background merge so that DeleteCommands below does not modify the
            // dictionary while the loader is still adding to it.
            WaitForDelayLoad();

            if (disabledCommands == null)
            {
                disabledCommands = new List<string>();
            }

            // Each name is recorded once. Loaded commands are removed immediately below, and names
            // recorded before loading are removed at the end of LoadDelayCommands.
            if (disabledCommands != null && !disabledCommands.Contains(commandName))
            {
                disabledCommands.Add(commandName);
            }

            if (commands != null)
            {
                DeleteCommands();
            }
        }

        /// <summary>
        /// Null means no override was recorded, which is distinct from a recorded false.
        /// </summary>
        public bool? GetForcedIsCustom(string commandName)
        {
            if (string.IsNullOrEmpty(commandName))
            {
                return null;
            }

            if (forcedIsCustomData != null && forcedIsCustomData.ContainsKey(commandName))
            {
                return forcedIsCustomData[commandName];
            }

            return null;
        }

        /// <summary>
        /// 명령 로드 (상시 로드)
        /// </summary>
        private void LoadCommands()
        {
            // Replaces the dictionary wholesale, then lets AppCommandManager initialize against
            // the always-loaded set.
            commands = FrameEngine.UxXmlLoader.LoadCommands();
            if (AppCommandManager != null)
            {
                AppCommandManager.InitCommands();
            }
        }

        /// <summary>
        /// 명령 로드 (지연 로드)
        /// </summary>
        private void LoadDelayCommands()
        {
            // Runs on the caller's thread or on the background loader. A null result returns early
            // and leaves the flag false, so a later miss in GetCommand tries again.
            var dictionary = FrameEngine.UxXmlLoader.LoadDelayCommands();
            if (dictionary == null)
            {
                return;
            }
            foreach (KeyValuePair<string, Command> item in dictionary)
            {
                // Names already present win, so an always-loaded command is not replaced by a
                // delayed one.
                if (commands.ContainsKey(item.Key) == false)
                {
                    commands.Add(item.Key, item.Value);
                }
            }

            // Properties are applied over the whole merged dictionary, not only the new entries.
            FrameEngine.UxXmlLoader.LoadCommandProperty(commands, null);

            // Set before InitDelayCommands runs, so GetCommand misses from this point on no longer
            // start a delayed load.
            isLoadedDelayCommands = true;

            if (AppCommandManager != null)
            {
                AppCommandManager.InitDelayCommands();
            }

            // delete
            DeleteCommands();

            // The logged count is the size of the delayed list, including entries skipped as
            // duplicates.
            ProfileUtil.Current(dictionary.Count.ToString() + "개의 Command가 지연 목록으로부터 로드됨");
        }

        /// <summary>
        /// 명령 삭제
        /// </summary>
        private void DeleteCommands()
        {
            // disabledCommands
            if (disabledCommands == null)
            {
                return;
            }
            
            // Each disabled name still present is disposed and then removed; names that were never
            // loaded are skipped.
            foreach (string name in disabledCommands)
            {
                if (commands != null && commands.ContainsKey(name))
                {
                    Command wasteCommand = null;
                    commands.TryGetValue(name, out wasteCommand);
                    wasteCommand.Dispose();
                    commands.Remove(name);
                }
            }
        }

        private void WaitForDelayLoad()
        {
            // The field is copied once, so the checks and the Join use the same thread even if
            // Dispose clears the field in the meantime.
            Thread loader = delayLoadThread;
            if (loader != null && loader.IsAlive && Thread.CurrentThread != loader)
            {
                loader.Join();
            }
        }

        private void FrameManager_FirstFrameLoaded(object sender, EventArgs e)
        {
            if (isLoadedDelayCommands == false)
            {
                // The merge runs on a background thread instead of the thread raising the event;
                // as a background thread it does not keep the process alive.
                delayLoadThread = new Thread(LoadDelayCommands);
                delayLoadThread.IsBackground = true;
                delayLoadThread.Start();
            }
            // Unsubscribes so the loader starts at most once per subscription.
            FrameEngine.FrameManager.FirstFrameLoaded -= FrameManager_FirstFrameLoaded;
        }

        // 콘솔 앱에서 호출 하는 등.. 테스트용..
        private void ExportCommandList()
        {
            if(commands == null)
            {
                return;
            }

            // Written as AppName_CommandList.txt in the current working directory, in UTF-8,
            // overwriting any earlier file.
            string filename = @".\" + FrameEngine.ControlEngine.PathManager.AppName + "_CommandList.txt";

            StringBuilder builder = new StringBuilder();

            string caption = null;
            string desc = null;

            using (StreamWriter writer = new StreamWriter(filename, false, Encoding.UTF8))
            {
                writer.WriteLine("명령 이름\t캡션\t상세설명");

                foreach (Command command in commands.Values)
                {
                    builder.Clear();
                    caption = command.Caption;
                    // Commands whose caption contains IDS_ are left out. A description containing
                    // IDS_ is replaced by a placeholder, and newlines become spaces so each
                    // command stays on one tab-separated row.
                    if(caption.Contains("IDS_"))
                    {
                        continue;
                    }
                    desc = command.Desc;
                    desc = desc.Replace("\n", " ");
                    if(desc.Contains("IDS_"))
                    {
                        desc = "없음";
                    }
                    
                    builder.AppendFormat("{0}\t{1}\t{2}", command.Name, caption, desc);
                    writer.WriteLine(builder.ToString());
                }
            }
        }

        private class CommonCommandFactory : ICommandFactory
        {
	        /// <summary>
	        /// Delegates to Command.Create; CreateCommand then sets the engine.
	        /// </summary>
	        public Command Create(string commandName)
	        {
		        return Command.Create(commandName);
	        }
        }
    }
}
