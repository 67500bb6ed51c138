/*
 * Starts the program: it parses the command line, may show a splash screen, and then either passes
 * the request to an instance already running from the same executable or starts a WPF Application
 * that initializes the engines. Instances coordinate through a named mutex keyed by the executable
 * path and a second "Frame" mutex, which a later instance waits on before it looks for a window.
 * Arguments go to the running instance through a memory-mapped block, announced by posting
 * UM_FILE_OPEN, and OpenFromOtherInstance reads them back. StartApp uses StartUpAppLocking to push
 * overlapping start requests to idle dispatcher time. The static splash advances through fixed
 * percentages and closes when the first frame loads or the application exits.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Frame;
using Talretec.Office.Dlg;
using Talretec.Static;
using Talretec.Util;

namespace Hword
{
	public sealed partial class HwordAppMain
	{
		/// <summary>
		/// Callback type registered with the native HwordApp.dll through SetInitFontCallbackFunc;
		/// it receives an integer percentage.
		/// </summary>
		public delegate void InitFontCallbackFunc(int initPercentage);

		/// <summary>
		/// Shown in the Yes/No box of the dispatcher exception handler, followed by a blank line
		/// and the exception's message.
		/// </summary>
		private string unhandledExceptionMessage = "An error occured while running the program.\nDo you want to exit?";

		public static readonly string ProductName = "hoffice";

		public static readonly string VersionName = "120";

		public static readonly string AppName = "Hword";

		/// <summary>
		/// Static so that Main can show the splash before any HwordAppMain instance exists.
		/// </summary>
		private static Talretec.SplashScreen.SplashScreen Splash = null;

		/// <summary>
		/// Set by ShowSplash and not cleared by HideSplash, so ShowSplash builds the splash at most
		/// once while RestoreSplash can show it again after a hide.
		/// </summary>
		private static bool IsShowSplash = false;

		/// <summary>
		/// While false, the startup paths show the splash when the command line asks for the logo;
		/// once true, StartApp first tries to activate a sub-modal frame.
		/// </summary>
		private static bool IsInitApp = false;

		private const string AppMutexName = "HwordAppMain_120";

		private const string AppFrameMutexName = "HwordAppMain_120_Frame";

		private static Mutex appMutex = null;

		public static Mutex FrameMutex = null;

		private Application application;

		/// <summary>
		/// True while StartApp is initializing; any StartApp call that arrives during that time is
		/// queued at ApplicationIdle instead of running.
		/// </summary>
		private bool StartUpAppLocking;

		private InitFontCallbackFunc initFontCallbackFunc;

		/// <summary>
		/// Message id from OSUtil.AddUACWindowMessageFilter; another instance posts it to a frame
		/// window with lParam zero when it has no arguments, or the id of the memory-mapped
		/// argument block.
		/// </summary>
		public static uint UM_FILE_OPEN = OSUtil.AddUACWindowMessageFilter(1226u);

		[DllImport("HwordApp.dll", EntryPoint = "SetInitFontCallbackFunc")]
		private static extern void SetInitFontCallbackFunc(InitFontCallbackFunc func);

		/// <summary>
		/// Places the splash in the working area of the last saved frame position, or of a default
		/// Rect when none is saved; a null theme UX XML name falls back to the default name.
		/// </summary>
		public static void ShowSplash(double progress = 0.0)
		{
			if (IsShowSplash)
			{
				return;
			}
			Size size = default(Size);
			Point point = default(Point);
			Rect framePosition = default(Rect);
			if (RecentManager.GetFramePositionInfo(AppName, VersionName, ref point, ref size))
			{
				framePosition = new Rect(point, size);
			}
			Rect workingRect = CoordinateUtil.GetWorkingRect(framePosition);
			ThemeInfo theme = ThemeInfo.CreateThemeInfo(AppName, VersionName);
			string realCultureName = PathManager.GetRealCultureName(null, theme, AppName, VersionName);
			Splash = new Talretec.SplashScreen.SplashScreen(AppName, (theme.UxXmlName == null) ? PathManager.DefaultUxXmlName : theme.UxXmlName, PathManager.DefaultUxXmlName, realCultureName, PathManager.IsRtlCulture(realCultureName), PathManager.ExeDir, workingRect);
			Splash.Show(progress);
			IsShowSplash = true;
		}

		/// <summary>
		/// Progress only moves while it is below 100; DoEvents pumps the Windows Forms message loop
		/// so the splash can repaint during blocking startup work. Startup sets it to 1, 5, 10, 15
		/// and then 20.
		/// </summary>
		public static void UpdateSplashProgress(double value)
		{
			if (Splash != null && IsShowSplash && Splash.Progress < 100.0)
			{
				Splash.Progress = value;
				System.Windows.Forms.Application.DoEvents();
			}
		}

		public void HideSplash()
		{
			if (Splash != null && IsShowSplash)
			{
				Splash.Hide();
			}
		}

		/// <summary>
		/// Shows the splash again after a dialog has hidden it, reloading the image first if the
		/// framework reports a change, and restarts progress at 0.
		/// </summary>
		private void RestoreSplash()
		{
			if (Splash != null && IsShowSplash)
			{
				if (HwordApp.Framework.SplashChanged)
				{
					Splash.ChangeSplashImage();
				}
				Splash.Show(0.0);
			}
		}

		[STAThread]
		public static void Main(string[] args)
		{
			CommandParser commandParser = new CommandParser();
			commandParser.ExecuteParsing(args);
			bool isSingleInstance = commandParser.IsSingleProcessType();
			if (!IsInitApp && commandParser.ShowLogo)
			{
				Process currentProcess = Process.GetCurrentProcess();
				// Mutex names are keyed by the lowercased executable path with its backslashes
				// removed, e.g. "C:\App\Hword.exe" becomes "c:apphword.exe", so copies installed
				// in different folders do not share a mutex.
				string appKeyWord = currentProcess.MainModule.FileName.Replace("\\", string.Empty).ToLower();
				// Only when OpenMutex fails does this process claim the Frame mutex (in
				// single-instance mode) and show the splash at 1%.
				if (!OSUtil.OpenMutex("HwordAppMain_120" + appKeyWord, out appMutex))
				{
					if (isSingleInstance)
					{
						FrameMutex = new Mutex(true, "HwordAppMain_120_Frame" + appKeyWord);
					}
					ShowSplash(1.0);
				}
			}
			StartupOptimization.ActivateMultiCoreJit(AppName);
			UpdateSplashProgress(5.0);
			// The return value of AppStart is ignored; the process ends when Main returns.
			AppStart(args, isSingleInstance);
		}

		public static bool AppStart(string[] args, bool isSingleProcess)
		{
			// A pending reboot stops startup before any window or Application is created.
			if (CommonUtil.IsRequiredReboot())
			{
				return false;
			}
			HwordAppMain hwordAppMain = new HwordAppMain();
			return hwordAppMain.Run(isSingleProcess, args);
		}

		private bool Run(bool isSingleInstance, string[] commandline)
		{
			if (isSingleInstance)
			{
				Process currentProcess = Process.GetCurrentProcess();
				string appKeyWord = currentProcess.MainModule.FileName.Replace("\\", string.Empty).ToLower();
				// When OpenMutex succeeds in single-instance mode, this process forwards its
				// request and never creates an Application.
				if (OSUtil.OpenMutex("HwordAppMain_120" + appKeyWord, out appMutex))
				{
					try
					{
						// If another process already owns this mutex, initiallyOwned does not
						// grant ownership, so WaitOne blocks until that owner releases it; an
						// owner that exits without releasing raises AbandonedMutexException, which
						// is ignored.
						FrameMutex = new Mutex(true, "HwordAppMain_120_Frame" + appKeyWord);
						FrameMutex.WaitOne();
						FrameMutex.ReleaseMutex();
						FrameMutex.Dispose();
						FrameMutex = null;
					}
					catch (AbandonedMutexException)
					{
					}
					long pipeId = 0L;
					if (commandline.Length != 0)
					{
						// The process id keys the memory-mapped block that holds the arguments;
						// the call may change pipeId through its ref parameter, and the final
						// value is what gets posted.
						pipeId = currentProcess.Id;
						OSUtil.CreateOpenMemoryMappedFile(AppName, VersionName, commandline, ref pipeId);
					}
					Process[] processesByName = Process.GetProcessesByName(currentProcess.ProcessName);
					foreach (Process process in processesByName)
					{
						try
						{
							// Skips itself and same-named processes from a different executable
							// path; MainModule can throw for processes that have exited or cannot
							// be read, and those are skipped.
							if (process.Id == currentProcess.Id || string.Compare(process.MainModule.FileName, currentProcess.MainModule.FileName, true) != 0)
							{
								continue;
							}
						}
						catch (InvalidOperationException)
						{
							continue;
						}
						catch (Win32Exception)
						{
							continue;
						}
						IntPtr framePtr = FrameManager.FindFirstFrameWindowImplHandle(process, "Doc", true);
						if (framePtr != IntPtr.Zero)
						{
							if (commandline.Length == 0)
							{
								NativeMethods.PostMessage(framePtr, UM_FILE_OPEN, IntPtr.Zero, IntPtr.Zero);
							}
							else
							{
								NativeMethods.PostMessage(framePtr, UM_FILE_OPEN, IntPtr.Zero, new IntPtr(pipeId));
							}
							// Posting is asynchronous, so false is returned immediately, whether
							// or not a "Doc" frame window was found.
							return false;
						}
					}
					return false;
				}
			}
			UpdateSplashProgress(10.0);
			application = new Application();
			application.Startup += OnApplicationStartup;
			application.Exit += OnApplicationExit;
			application.DispatcherUnhandledException += OnApplicationDispatcherUnhandledException;
			// The lifetime is not tied to windows; shutdown comes only from
			// FrameManager_AllFrameClosed or a failed startup.
			application.ShutdownMode = ShutdownMode.OnExplicitShutdown;
			application.Run();
			// Run blocks until shutdown, and the handlers are detached only afterwards.
			application.Startup -= OnApplicationStartup;
			application.Exit -= OnApplicationExit;
			application.DispatcherUnhandledException -= OnApplicationDispatcherUnhandledException;
			return false;
		}

		public void OpenFromOtherInstance(long threadId)
		{
			CommandParser commandParser = new CommandParser();
			// Zero means no arguments; a null read leaves the parser empty, and StartApp still
			// runs.
			if (threadId != 0)
			{
				string[] array = OSUtil.ReadOpenMemoryMappedFile(AppName, VersionName, threadId);
				if (array != null)
				{
					commandParser.ExecuteParsing(array);
				}
			}
			StartApp(commandParser);
		}

		private void OnApplicationStartup(object sender, StartupEventArgs e)
		{
			CommandParser commandParser = new CommandParser();
			commandParser.ExecuteParsing(e.Args);
			UpdateSplashProgress(15.0);
			// The first start passes isForce true; if it fails, the splash is closed and the
			// application shuts down, since nothing else would end it.
			if (!StartApp(commandParser, true))
			{
				if (Splash != null)
				{
					Splash.Close();
					Splash = null;
				}
				application.Shutdown();
			}
		}

		private void OnApplicationExit(object sender, ExitEventArgs e)
		{
			// The finally block makes sure both engines exit even if the splash or recent-list
			// cleanup throws.
			try
			{
				if (Splash != null)
				{
					Splash.Close();
					Splash = null;
				}
				HwordApp.Instance.AddSecurityLevel();
				// Clears the saved window positions of three other application names.
				HwordApp.ControlEngine.RecentManager.ClearFramePosition("HPhoto");
				HwordApp.ControlEngine.RecentManager.ClearFramePosition("TextTo3D");
				HwordApp.ControlEngine.RecentManager.ClearFramePosition("TalretecFinder");
			}
			finally
			{
				HwordApp.Instance.ExitAppEngine();
				HwordApp.Instance.FrameEngine.Exit();
			}
		}

		private void OnApplicationDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			// Without the engine or framework, the exception is left unhandled and WPF's default
			// behaviour applies.
			if (HwordApp.ControlEngine == null || HwordApp.Framework == null)
			{
				return;
			}
			if (HwordApp.Framework.IsOption("EnableExceptionLog"))
			{
				HwordApp.ControlEngine.LogManager.SaveExceptionLog(e);
			}
			// Memory and COM errors are marked handled without a prompt; for OutOfMemoryException
			// a GC.Collect runs first.
			if (e.Exception is InsufficientMemoryException)
			{
				e.Handled = true;
				return;
			}
			if (e.Exception is COMException)
			{
				e.Handled = true;
				return;
			}
			if (e.Exception is OutOfMemoryException)
			{
				GC.Collect();
				e.Handled = true;
				return;
			}
			MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(unhandledExceptionMessage + "\n\n" + e.Exception.Message, "Doc", MessageBoxButton.YesNo, MessageBoxImage.Hand);
			// Yes leaves Handled false so the application terminates; any other answer keeps it
			// running.
			if (messageBoxResult != MessageBoxResult.Yes)
			{
				e.Handled = true;
			}
		}

		private bool InitFrameEngine()
		{
			// AppMain is assigned before FrameEngine.Init, and the frame events are hooked only
			// when Init succeeds.
			HwordApp.Instance.AppMain = this;
			if (!HwordApp.Instance.FrameEngine.Init(ProductName, VersionName, AppName))
			{
				return false;
			}
			HwordApp.Framework.InitImageMap();
			HwordApp.Instance.FrameEngine.FrameManager.FirstFrameLoaded += FrameManager_FirstFrameLoaded;
			HwordApp.Instance.FrameEngine.FrameManager.AllFrameClosed += FrameManager_AllFrameClosed;
			return true;
		}

		private bool StartApp(CommandParser commandParser, bool isForce = false)
		{
			// In a running app, activating a sub-modal frame counts as handling the request.
			if (IsInitApp && HwordApp.FrameManager.ActivateSubModalFrame())
			{
				return true;
			}
			if (StartUpAppLocking)
			{
				// The queued retry omits isForce, so it runs with false.
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)delegate
				{
					StartApp(commandParser);
				});
				return true;
			}
			if (ComponentDispatcher.IsThreadModal)
			{
				// While a modal loop is active, an open system dialog defers the request;
				// otherwise the leftover modal state is cleared and startup continues.
				IntPtr systemDialogHandle = HwordApp.ControlEngine.FrameSite.GetSystemDialogHandle(HwordApp.ControlEngine.FrameSite.CurrentFrame);
				if (systemDialogHandle != IntPtr.Zero)
				{
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)delegate
					{
						StartApp(commandParser);
					});
					return true;
				}
				HwordApp.ControlEngine.DlgManager.ClearModal();
			}
			// Set before the splash and InitApp so that requests arriving while they pump messages
			// are queued.
			StartUpAppLocking = true;
			if (!IsInitApp && commandParser.ShowLogo)
			{
				ShowSplash();
			}
			if (IsInitApp && HwordApp.ControlEngine != null && HwordApp.ControlEngine.DlgManager != null)
			{
				HwordApp.ControlEngine.DlgManager.ClearModal();
			}
			UpdateSplashProgress(20.0);
			if (!InitApp(commandParser))
			{
				// On failure, StartUpAppLocking is cleared so later requests are not deferred.
				StartUpAppLocking = false;
				return false;
			}
			AgreeUsabilityDataUsage(HwordApp.ControlEngine);
			HwordApp.Instance.FrameEngine.ControlEngine.SetShowAdView(false);
			// The lock is cleared only after the shell command has been processed.
			bool processed = HwordApp.Instance.ProcessShellCommand(commandParser, isForce);
			StartUpAppLocking = false;
			return processed;
		}

		private void FrameManager_FirstFrameLoaded(object sender, EventArgs e)
		{
			// A null sender is ignored; otherwise the splash closes for good and the framework's
			// splash delegate is removed.
			if (sender == null)
			{
				return;
			}
			if (Splash != null)
			{
				Splash.Close();
				Splash = null;
			}
			HwordApp.Framework.RemoveAppSplashDelegate();
		}

		private void FrameManager_AllFrameClosed(object sender, EventArgs e)
		{
			if (appMutex != null)
			{
				try
				{
					// ReleaseMutex throws ApplicationException when the calling thread does not
					// own the mutex; it is ignored so that disposal and shutdown still happen.
					appMutex.ReleaseMutex();
				}
				catch (ApplicationException)
				{
				}
				appMutex.Dispose();
				appMutex = null;
			}
			application.Shutdown();
		}

		private void AgreeUsabilityDataUsage(Engine engine)
		{
			// The dialog appears only if the engine and framework exist, usability logging is
			// enabled, neither TalroTo nor DisableOnlineService is set, and all three log options
			// are still empty; either answer writes all three, so later runs skip it while they
			// stay set.
			if (engine == null || engine.Framework == null || !engine.LogManager.IsEnableUsabilityLog() || engine.Framework.IsOption("TalroTo") || engine.Framework.IsOption("DisableOnlineService") || !(engine.Framework.GetOptionString("EnableExceptionLog") == string.Empty) || !(engine.Framework.GetOptionString("EnableLog") == string.Empty) || !(engine.Framework.GetOptionString("EnableLogServer") == string.Empty))
			{
				return;
			}
			UsabilityDataDlg usabilityDataDlg = new UsabilityDataDlg(engine);
			// The splash is hidden so that it does not cover the dialog.
			HideSplash();
			if (usabilityDataDlg.ShowDialog() == true)
			{
				engine.Framework.SetOptionString("EnableExceptionLog", "1", true);
				engine.Framework.SetOptionString("EnableLog", "1", true);
				engine.Framework.SetOptionString("EnableLogServer", "1", true);
			}
			else
			{
				engine.Framework.SetOptionString("EnableExceptionLog", "0", true);
				engine.Framework.SetOptionString("EnableLog", "0", true);
				engine.Framework.SetOptionString("EnableLogServer", "0", true);
			}
			RestoreSplash();
		}
	}
}
