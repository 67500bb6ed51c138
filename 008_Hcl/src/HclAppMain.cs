/*
 * Starts the spreadsheet application and keeps it to a single running instance per executable
 * path. Main parses the command line, may show a splash screen, and calls Run through AppStart.
 * When a named mutex shows that another instance is running, Run hands over the command line
 * through a memory-mapped file and a posted window message, and then returns without starting.
 * Otherwise Run builds a WPF Application that has to be shut down explicitly. Its startup handler
 * goes through StartApp, which re-queues itself on the dispatcher while startup or another
 * StartApp call is still in progress. The process ends once every frame window has closed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

using Talretec.Util;
using Talretec.Static;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;
using Talretec.Controls.Native;
using Talretec.Controls.Views;

namespace Hcl
{
    internal sealed partial class HclAppMain
    {
        public const string ProductName = "hoffice";
        public const string VersionName = "120";
        public const string AppName = "HCell";
        private const string AppMutexName = "HclAppMain_120";
        private const string AppFrameMutexName = "HclAppMain_120_Frame";

        #region ### For Uac Filter ###
        /// <summary>
        /// Worked out once, when the type is initialized. Run posts this message to a running
        /// instance's frame window, with lParam either zero or the sending process id that keys the
        /// memory-mapped command line.
        /// </summary>
        public static uint UM_FILE_OPEN = OSUtil.AddUACWindowMessageFilter(1226u);
        #endregion

        /// <summary>
        /// The splash fields are static, so the static Main path and the instance event handlers
        /// share one splash window. Each place that closes it sets splash back to null.
        /// </summary>
        private static Talretec.SplashScreen.SplashScreen splash = null;
        private static bool isShowSplash = false;
        private static bool isInitApp = false;
        /// <summary>
        /// Filled by OSUtil.OpenMutex. It is released and disposed in FrameManager_AllFrameClosed.
        /// </summary>
        private static Mutex appMutex = null;
        /// <summary>
        /// In single-instance mode, the first instance creates this as owned in Main. A later
        /// instance waits on the same name in Run before it contacts the running process.
        /// </summary>
        public static Mutex FrameMutex = null;
        public enum HCLAUTO_MODE
        {
            HCLAUTO_HCELL_MODE = 1,
            HCLAUTO_EXCEL_MODE = 2,
        }

        /// <summary>
        /// Starts as HCell mode. OpenFromOtherInstance ignores a request whose Excel-mode flag does
        /// not match this value.
        /// </summary>
        private HCLAUTO_MODE automationMode { get; set; }

        public HclAppMain()
        {
            automationMode = HCLAUTO_MODE.HCLAUTO_HCELL_MODE;
        }

        /// <summary>
        /// isShowSplash makes every call after the first a no-op. The window is placed from the
        /// last saved frame position of this app and version. When none is saved, an empty Rect
        /// goes to GetWorkingRect. The theme's UX XML falls back to the default name when it is
        /// null.
        /// </summary>
        public static void ShowSplash(double progress = 0)
        {
            if (isShowSplash == true)
                return;

            ProfileUtil.Current("스플래쉬 출력 직전");
            ProfileUtil.Begin("스플래쉬 출력 - 위치정보 획득");

            Size frameSize = new Size();
            Point framePoint = new Point();
            Rect rect = new Rect();
            if (RecentManager.GetFramePositionInfo(AppName, VersionName, ref framePoint, ref frameSize))
                rect = new Rect(framePoint, frameSize);
            Rect workingRect = CoordinateUtil.GetWorkingRect(rect);

            ThemeInfo sd = ThemeInfo.CreateThemeInfo(AppName, VersionName);
            string strCulture = PathManager.GetRealCultureName(null, sd, AppName, VersionName);

            ProfileUtil.End("스플래쉬 출력 - 위치정보 획득");
            
            ProfileUtil.Begin("스플래쉬 출력 - Splash 윈도우 생성");

            splash = new Talretec.SplashScreen.SplashScreen(AppName, sd.UxXmlName == null ? PathManager.DefaultUxXmlName : sd.UxXmlName,
                PathManager.DefaultUxXmlName, strCulture,
                PathManager.IsRtlCulture(strCulture), PathManager.ExeDir, workingRect);

            ProfileUtil.End("스플래쉬 출력 - Splash 윈도우 생성");
            ProfileUtil.Begin("스플래쉬 출력 - Show()");

            splash.Show(progress);
            isShowSplash = true;

            ProfileUtil.End("스플래쉬 출력 - Show()");
            ProfileUtil.Current("스플래쉬 출력");
        }

        /// <summary>
        /// Does nothing without a splash or once its Progress has reached 100. DoEvents pumps
        /// messages so the splash can repaint while startup blocks the UI thread. Startup reports
        /// 1, 5, 10, 15 and then 20.
        /// </summary>
        public static void UpdateSplashProgress(double value)
        {
			if (splash != null)
			{
				if (splash.Progress < 100)
				{
					ProfileUtil.Begin("UpdateSplashProgress(" + value.ToString() + ")");
					splash.Progress = value;
					System.Windows.Forms.Application.DoEvents();
					ProfileUtil.End("UpdateSplashProgress(" + value.ToString() + ")");
				}
			}
        }

        /// <summary>
        /// Used with RestoreSplash around the modal usability dialog so the splash does not cover
        /// it.
        /// </summary>
        private void HideSplash()
        {
            if (splash != null)
            {
                if (isShowSplash == true)
                    splash.Hide();
            }
        }

        /// <summary>
        /// Reloads the image when the framework reports a splash change, then shows the splash
        /// again at progress 0.
        /// </summary>
        private void RestoreSplash()
        {
            if (splash != null)
            {
                if (isShowSplash == true)
                {
                    if (HclApp.Framework.SplashChanged)
                        splash.ChangeSplashImage();
                    splash.Show(0);
                }
            }
        }

        [STAThread]
        static public void Main(string[] args)
        {
            HclCommandParser commandParser = new HclCommandParser();
            commandParser.ExecuteParsing(args);
            bool isSingleInstance = commandParser.IsSingleProcessType();

            // The mutex name is the app prefix plus the full executable path with backslashes
            // removed, in lower case. For example, C:\Apps\HCell.exe gives the suffix
            // "c:appshcell.exe". Run treats a true result from OpenMutex as another instance
            // already running, so the splash appears only when this process will start.
            if (isInitApp == false && commandParser.ShowLogo == true)
            {
                string strMutexName = Process.GetCurrentProcess().MainModule.FileName.Replace("\\", string.Empty).ToLower();
                if (OSUtil.OpenMutex(AppMutexName + strMutexName, out appMutex) == false)
                {
                    if (isSingleInstance == true)
                        FrameMutex = new Mutex(true, AppFrameMutexName + strMutexName);

                    ShowSplash(1);
                }
            }

            ProfileUtil.Begin("Main - ActivateMultiCoreJit");
            StartupOptimization.ActivateMultiCoreJit(AppName);
            ProfileUtil.End("Main - ActivateMultiCoreJit");
            UpdateSplashProgress(5);

            AppStart(args, isSingleInstance);
            ProfileUtil.Exit();
        }

        /// <summary>
        /// Returns false at once when a reboot is pending. Otherwise it returns Run's result, which
        /// is false on every path.
        /// </summary>
        static public bool AppStart(string[] args, bool isSingleProcess)
        {
            ProfileUtil.Current("HclAppMain::AppStart 진입");
            if (CommonUtil.IsRequiredReboot() == true)
                return false;

            HclAppMain appMain = new HclAppMain();
            return appMain.Run(isSingleProcess, args);
        }

        private bool Run(bool isSingleInstance, string[] commandline)
        {
            if (isSingleInstance == true)
            {
                Process currentProcess = Process.GetCurrentProcess();
                string strMutexName = currentProcess.MainModule.FileName.Replace("\\", string.Empty).ToLower();

                // True here means an instance of the same executable exists, so this process
                // forwards its request and ends instead of starting.
                if (OSUtil.OpenMutex(AppMutexName + strMutexName, out appMutex) == true)
                {
                    try
                    {
                        FrameMutex = new Mutex(true, AppFrameMutexName + strMutexName);
                        // Blocks until the first instance releases its frame mutex. An abandoned
                        // mutex from an owner that ended is caught so forwarding still goes ahead.
                        FrameMutex.WaitOne();
                        FrameMutex.ReleaseMutex();
                        FrameMutex.Dispose();
                        FrameMutex = null;
                    }
                    catch (AbandonedMutexException)
                    {
                    }

                    // Holds the current process id, which keys the memory-mapped command line. It
                    // stays 0 when there are no arguments, so the receiver has nothing to read.
                    long threadId = 0;
                    if (commandline.Length > 0)
                    {
                        threadId = currentProcess.Id;
                        OSUtil.CreateOpenMemoryMappedFile(AppName, VersionName, commandline, ref threadId);
                    }

                    // Only other processes that run the same executable file qualify. Processes
                    // whose MainModule cannot be read throw and are skipped.
                    Process[] processList = Process.GetProcessesByName(currentProcess.ProcessName);
                    foreach (Process procItem in processList)
                    {
                        try
                        {
                            if ((procItem.Id == currentProcess.Id) || string.Compare(procItem.MainModule.FileName, currentProcess.MainModule.FileName, true) != 0)
                                continue;
                        }
                        catch (InvalidOperationException)
                        {
                            continue;
                        }
                        catch (Win32Exception)
                        {
                            continue;
                        }

                        // The message goes to the first process that has a frame window, and then
                        // this process returns. If no window is found, it also returns without
                        // opening anything.
                        IntPtr hWnd = Talretec.Frame.FrameManager.FindFirstFrameWindowImplHandle(procItem, "Table", false);
                        if (hWnd != IntPtr.Zero)
                        {
                            if (commandline.Length == 0)
                                NativeMethods.PostMessage(hWnd, UM_FILE_OPEN, IntPtr.Zero, IntPtr.Zero);
                            else
                                NativeMethods.PostMessage(hWnd, UM_FILE_OPEN, IntPtr.Zero, new IntPtr(threadId));

                            return false;
                        }
                    }

                    return false;
                }
            }

            UpdateSplashProgress(10);

            ProfileUtil.Begin("HclAppMain::Run - new Application");
            // With OnExplicitShutdown, closing windows does not end the application. Only Shutdown
            // does, from AllFrameClosed or a failed startup. Run blocks until that happens and
            // only then detaches the handlers.
            application = new Application();
            application.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            application.Startup += new StartupEventHandler(OnApplicationStartup);
            application.Exit += new ExitEventHandler(OnApplicationExit);
            application.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(OnApplicationDispatcherUnhandledException);
            ProfileUtil.End("HclAppMain::Run - new Application");
            application.Run();
            application.Startup -= new StartupEventHandler(OnApplicationStartup);
            application.Exit -= new ExitEventHandler(OnApplicationExit);
            application.DispatcherUnhandledException -= new DispatcherUnhandledExceptionEventHandler(OnApplicationDispatcherUnhandledException);
            return false;
        }

        /// <summary>
        /// Called with the id a second instance posted. An id of 0 leaves the parser without
        /// arguments, so StartApp runs with defaults. A command line whose Excel-mode flag differs
        /// from this instance's mode is dropped.
        /// </summary>
        public void OpenFromOtherInstance(long threadId)
        {
            HclCommandParser commandParser = new HclCommandParser();
            commandParser.IsOpenFromOtherInstance = true;
            if (threadId != 0)
            {
                string[] commandline = OSUtil.ReadOpenMemoryMappedFile(AppName, VersionName, threadId);
                if (commandline != null)
                {
                    commandParser.ExecuteParsing(commandline);
                    if (commandParser.IsXlMode != (automationMode == HCLAUTO_MODE.HCLAUTO_EXCEL_MODE))
                        return;
                }
            }

            StartApp(commandParser);
        }

        private void OnApplicationStartup(object sender, StartupEventArgs e)
        {
            ProfileUtil.Begin("HclAppMain::OnApplicationStartup - HclCommandParser::ExecuteParsing");
            HclCommandParser commandParser = new HclCommandParser();
            commandParser.ExecuteParsing(e.Args);
            ProfileUtil.End("HclAppMain::OnApplicationStartup - HclCommandParser::ExecuteParsing");
            UpdateSplashProgress(15);
            ProfileUtil.Begin("HclAppMain::OnApplicationStartup - PreProcessShellCommand");
            HclApp.Instance.PreProcessShellCommand(commandParser);
            ProfileUtil.End("HclAppMain::OnApplicationStartup - PreProcessShellCommand");
            UpdateSplashProgress(20);

            // isForce skips the deferral checks in StartApp, because isStartUp is still false at
            // this point. If startup fails, the splash is closed and the application shut down.
            if (StartApp(commandParser, true) == false)
            {
                if (splash != null)
                {
                    splash.Close();
                    splash = null;
                }
                application.Shutdown();
            }
            // Set only after the forced start, so non-forced StartApp calls made before this keep
            // re-queuing themselves.
            isStartUp = true;
        }

        /// <summary>
        /// Closes any remaining splash, clears the saved positions of three windows that are not
        /// tracked per frame, resets recent files, and then exits the engines before clearing the
        /// registry.
        /// </summary>
        private void OnApplicationExit(object sender, ExitEventArgs e)
        {
            if (splash != null)
            {
                splash.Close();
                splash = null;
            }

            // 종료 과정에서 프레임별로 관리되지 않는 최근 문서 창 위치를 재설정한다
            HclApp.ControlEngine.RecentManager.ClearFramePosition("HPhoto");
            HclApp.ControlEngine.RecentManager.ClearFramePosition("TextTo3D");
            HclApp.ControlEngine.RecentManager.ClearFramePosition("TalretecFinder");
            HclApp.Instance.ResetRecentFile();

            HclApp.Instance.ExitAppEngine();

            HclApp.Instance.FrameEngine.Exit();

            HclApp.Instance.ClearAppRegistry();
        }

        private Application application;
        private bool isStartUp = false;
        private bool lockStartApp = false;
        /// <summary>
        /// Reentrancy guard. An exception raised while one is being handled, for example inside the
        /// message box's nested loop, is marked handled without any prompt.
        /// </summary>
        private bool inDispatcherUnhandledException = false;
        private string unhandledExceptionMessage = "An error occured while running the program.\nDo you want to exit?";

        /// <summary>
        /// Memory, COM and Win32 exceptions are swallowed, and OutOfMemoryException also forces a
        /// collection first. For any other exception the user is asked whether to exit. Answering
        /// Yes leaves Handled false, so the exception keeps propagating out of the dispatcher.
        /// </summary>
        private void OnApplicationDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (inDispatcherUnhandledException == true)
            {
                e.Handled = true;
                return;
            }
            inDispatcherUnhandledException = true;

            if (HclApp.Framework.IsOption("EnableExceptionLog") == true)
                HclApp.ControlEngine.LogManager.SaveExceptionLog(e);

            if (e.Exception is InsufficientMemoryException)
            {
                // 메모미 문제 발생시 대처...
                e.Handled = true;
            }
            else if (e.Exception is COMException)
            {
                e.Handled = true;
            }
            else if (e.Exception is OutOfMemoryException)
            {
                // 메모미 문제 발생시 대처...
                GC.Collect();
                e.Handled = true;
            }
            else if (e.Exception is Win32Exception)
            {
                e.Handled = true;
            }
            else
            {
                MessageBoxResult result = System.Windows.MessageBox.Show(unhandledExceptionMessage + "\n\n" + e.Exception.Message, "Table", MessageBoxButton.YesNo, MessageBoxImage.Hand);
                if (result != MessageBoxResult.Yes)
                {
                    e.Handled = true;
                }
            }
            inDispatcherUnhandledException = false;
        }

        /// <summary>
        /// Returns true both when the request is done and when it has been deferred, and false only
        /// when initialization or shell command processing fails. lockStartApp is held while a
        /// start is running and cleared on each return after it is set.
        /// </summary>
        private bool StartApp(HclCommandParser commandParser, bool isForce = false)
        {
            // After initialization, an active sub-modal frame takes the request: it is brought
            // forward and nothing else is processed.
            if (isInitApp == true && HclApp.FrameManager.ActivateSubModalFrame() == true)
                return true;

            if (isForce == false)
            {
                if (isStartUp == false || lockStartApp == true)
                {
                    // Re-posted at ApplicationIdle until the forced startup call has finished and
                    // no other StartApp is running.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                        new Action(() => { StartApp(commandParser); }));

                    return true;
                }

                // A system dialog open in the current frame defers the request at Background
                // priority until the dialog goes away.
                if (isInitApp == true && HclApp.ControlEngine != null && HclApp.ControlEngine.FrameSite != null &&
                    HclApp.ControlEngine.FrameSite.GetSystemDialogHandle(HclApp.ControlEngine.FrameSite.CurrentFrame) != IntPtr.Zero)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                        new Action(() => { StartApp(commandParser); }));

                    return true;
                }
            }

            lockStartApp = true;

            // Clears the modal state first, so that opening documents is not blocked by a modal
            // loop still in progress.
            if (System.Windows.Interop.ComponentDispatcher.IsThreadModal == true)
                HclApp.ControlEngine.DlgManager.ClearModal();

            // A deferred cold start can show the splash here. ShowSplash does nothing if it is
            // already shown.
            if (isInitApp == false && commandParser.ShowLogo == true)
                ShowSplash();

            if (InitApp(commandParser) == false)
            {
                lockStartApp = false;
                return false;
            }

            AgreeUsabilityDataUsage(HclApp.ControlEngine);
            HclApp.Instance.FrameEngine.ControlEngine.SetShowAdView(false);

            if (HclApp.Instance.ProcessShellCommand(commandParser, isForce) == false)
            {
                lockStartApp = false;
                return false;
            }

            lockStartApp = false;
            return true;
        }

        /// <summary>
        /// Registers this object as the app's AppMain and hooks the frame lifetime events that
        /// close the splash and end the application.
        /// </summary>
        private bool InitFrameEngine()
        {
            HclApp.Instance.AppMain = this;

            ProfileUtil.Begin("HclAppMain::InitFrameEngine - FrameEngine.Init");
            if (HclApp.Instance.FrameEngine.Init(ProductName, VersionName, AppName) == false)
                return false;
            ProfileUtil.End("HclAppMain::InitFrameEngine - FrameEngine.Init");

            HclApp.Instance.FrameEngine.FrameManager.FirstFrameLoaded += new EventHandler(FrameManager_FirstFrameLoaded);
            HclApp.Instance.FrameEngine.FrameManager.AllFrameClosed += new EventHandler(FrameManager_AllFrameClosed);

            return true;
        }

        /// <summary>
        /// Closes the splash once the first frame exists. DelayInitialize is queued at Background
        /// priority on that frame's dispatcher, so it runs after input and rendering work.
        /// </summary>
        void FrameManager_FirstFrameLoaded(object sender, EventArgs e)
        {
            ProfileUtil.Current("프레임 출력");
            if (sender != null)
            {
                if (splash != null)
                {
                    splash.Close();
                    splash = null;
                }

                HclApp.Framework.RemoveAppSplashDelegate();

                (sender as FrameWindow).GetNativeImpl().Dispatcher.BeginInvoke(new Action(() =>
                {
                    HclApp.Instance.DelayInitialize();
                }), DispatcherPriority.Background, null);
            }
        }

        /// <summary>
        /// ReleaseMutex throws ApplicationException when this thread does not own the mutex, and
        /// that case is ignored. Shutdown then raises OnApplicationExit.
        /// </summary>
        void FrameManager_AllFrameClosed(object sender, EventArgs e)
        {
            if (appMutex != null)
            {
                try
                {
                    appMutex.ReleaseMutex();
                }
                catch (ApplicationException) { }
                appMutex.Dispose();
                appMutex = null;
            }
            application.Shutdown();
        }

        /// <summary>
        /// Asks only when usability logging is enabled, neither blocking option is set, and all
        /// three log options are still empty strings, which means the user has never answered. The
        /// answer is stored as "1" or "0", so later runs see non-empty values and skip the dialog.
        /// </summary>
        private void AgreeUsabilityDataUsage(Talretec.Controls.Engine engine)
        {
            if (engine != null && engine.Framework != null)
            {
                if (engine.LogManager.IsEnableUsabilityLog() == false)
                    return;

                if (engine.Framework.IsOption("TalroTo") == false &&
                    engine.Framework.IsOption("DisableOnlineService") == false &&
                    engine.Framework.GetOptionString("EnableExceptionLog") == "" &&
                    engine.Framework.GetOptionString("EnableLog") == "" &&
                    engine.Framework.GetOptionString("EnableLogServer") == "")
                {
                    UsabilityDataDlg usabilityDataDlg = new UsabilityDataDlg(engine);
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
    }
}
