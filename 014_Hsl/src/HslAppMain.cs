/*
 * Starts a WPF desktop program. It parses the command line, may show a splash screen, and uses
 * named mutexes keyed by the executable path so that one process serves each install location.
 * When OpenMutex succeeds in a single-instance launch, the arguments go into a memory-mapped file
 * and a message is posted to a matching process's frame window, and this launch returns without
 * starting WPF. Otherwise a WPF Application runs, and its Startup handler calls StartApp once with
 * isForce. StartApp initializes the engines only on its first run, picks a frame mode from the
 * shell command, creates a frame and runs the command. Later StartApp calls, such as those from
 * OpenFromOtherInstance, are requeued on the dispatcher while startup or another StartApp is still
 * in progress, and the program shuts down when all frames have closed.
 */
using Talretec;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO.MemoryMappedFiles;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Bt = Talretec.Builder.Task;
using HslDef = Hsl.Define.HslDef;

namespace Hsl {
  internal sealed class HslAppMain {
    /// <summary>
    /// These three names are passed to the frame engine and used to look up the saved frame
    /// position, theme, culture and memory-mapped files.
    /// </summary>
    public const string ProductName = "hoffice";
    public const string VersionName = "120";
    public const string AppName = "HShow";

    /// <summary>
    /// Set in Run to the Application instance that Run then blocks on.
    /// </summary>
    public static Application Global_Application { get; private set; }

    /// <summary>
    /// The executable path is appended to both names with backslashes removed and lowercased, so
    /// copies installed in different folders never share a mutex.
    /// </summary>
    private const string AppMutexName = "HslAppMain_120";
    private const string AppFrameMutexName = "HslAppMain_120_Frame";

    private Application application;
    private HslIdleManager idleManager;
    private HslCommandParser AppStartCommandLineParser;
    /// <summary>
    /// Set at the end of OnApplicationStartup; until then, every non-forced StartApp call is
    /// requeued on the dispatcher.
    /// </summary>
    private bool isStartUp;
    /// <summary>
    /// True while a StartApp call is running, so that a request arriving in the meantime is
    /// requeued rather than entering StartApp again.
    /// </summary>
    private bool lockStartApp;
    /// <summary>
    /// Guards InitApp against being entered again while an initialization is still in progress.
    /// </summary>
    private bool IsInitializingAppEngine { get; set; }

    private static Talretec.SplashScreen.SplashScreen splash = null;
    /// <summary>
    /// Once set, ShowSplash returns at once, so at most one splash window is ever built.
    /// </summary>
    private static bool isShowSplash = false;
    /// <summary>
    /// Static and set only after a successful InitApp, so later StartApp calls skip engine
    /// initialization.
    /// </summary>
    private static bool isInitApp = false;
    private static Mutex appMutex = null;
    public static Mutex FrameMutex = null;

    /// <summary>
    /// This message is posted to an existing frame window to hand it an open request.
    /// </summary>
    public static uint UM_FILE_OPEN = Talretec.Util.OSUtil.AddUACWindowMessageFilter(1226u);

    /// <summary>
    /// The splash is placed inside the working area computed from the last saved frame rectangle,
    /// or from an empty Rect when none is saved. It uses the theme's UX XML or the default, and the
    /// culture decides right-to-left layout.
    /// </summary>
    public static void ShowSplash(double progress = 0) {
      if (isShowSplash)
        return;

      Size size = new Size();
      Point pos = new Point();
      Rect rect = new Rect();
      if (Talretec.Controls.Manager.RecentManager.GetFramePositionInfo(AppName, VersionName, ref pos, ref size))
        rect = new Rect(pos, size);

      Rect workingRect = Talretec.Controls.CoordinateUtil.GetWorkingRect(rect);
      Talretec.Controls.ThemeInfo themeInfo = Talretec.Controls.ThemeInfo.CreateThemeInfo(AppName, VersionName);
      string cultureName = Talretec.Controls.Manager.PathManager.GetRealCultureName(null, themeInfo, AppName, VersionName);
      splash = new Talretec.SplashScreen.SplashScreen(AppName, themeInfo.UxXmlName == null ? Talretec.Controls.Manager.PathManager.DefaultUxXmlName : themeInfo.UxXmlName, Talretec.Controls.Manager.PathManager.DefaultUxXmlName, cultureName, Talretec.Controls.Manager.PathManager.IsRtlCulture(cultureName), Talretec.Controls.Manager.PathManager.ExeDir, workingRect);
      splash.Show(progress);
      isShowSplash = true;
    }

    /// <summary>
    /// Progress only moves while below 100. DoEvents pumps pending messages so the splash repaints
    /// while the UI thread is busy initializing.
    /// </summary>
    public static void UpdateSplashProgress(double value) {
      if (splash != null && splash.Progress < 100) {
        splash.Progress = value;
        System.Windows.Forms.Application.DoEvents();
      }
    }

    /// <summary>
    /// HideSplash and RestoreSplash are handed to the framework as delegates in InitApp and are
    /// used around the usability dialog. RestoreSplash reloads the image if the framework reports a
    /// change, then shows the splash at progress 0.
    /// </summary>
    private void HideSplash() {
      if (splash != null && isShowSplash)
        splash.Hide();
    }

    private void RestoreSplash() {
      if (splash != null && isShowSplash) {
        if (HslApp.Framework.SplashChanged)
          splash.ChangeSplashImage();
        splash.Show(0);
      }
    }

    [STAThread]
    public static void Main(string[] args) {
      HslCommandParser commandParse = new HslCommandParser();
      commandParse.ExecuteParsing(args);
      // The splash is shown only when OpenMutex returns false for this path. A single-process
      // launch also creates the frame mutex here, initially owned, so that a later launch waits on
      // it in Run.
      if (!isInitApp && commandParse.ShowLogo) {
        string appPath = Process.GetCurrentProcess().MainModule.FileName.Replace("\\", string.Empty).ToLower();
        if (!Talretec.Util.OSUtil.OpenMutex(AppMutexName + appPath, out appMutex)) {
          if (commandParse.IsSingleProcessType())
            FrameMutex = new Mutex(true, AppFrameMutexName + appPath);
          ShowSplash(1);
        }
      }
      // The multicore JIT profile is keyed by AppName.
      Talretec.Static.StartupOptimization.ActivateMultiCoreJit(AppName);
      UpdateSplashProgress(5);
      AppStart(args, commandParse);
    }

    /// <summary>
    /// Returns false without creating anything when a reboot is pending. Otherwise the parsed
    /// command line is kept on the instance for OnApplicationStartup.
    /// </summary>
    public static bool AppStart(string[] args, HslCommandParser commandParser) {
      if (Talretec.Static.CommonUtil.IsRequiredReboot())
        return false;

      HslAppMain hslAppMain = new HslAppMain();
      hslAppMain.AppStartCommandLineParser = commandParser;
      return hslAppMain.Run(hslAppMain.AppStartCommandLineParser.IsSingleProcessType(), args);
    }

    private string unhandledExceptionMessage = "An error occured while running the program.\nDo you want to exit?";

    public HslAppMain() {
      isInitApp = false;
      IsInitializingAppEngine = false;
    }

    /// <summary>
    /// Only single-instance launches check the mutex. Any other launch, or a failed OpenMutex, goes
    /// straight to running WPF.
    /// </summary>
    private bool Run(bool isSingleInstance, string[] commandline) {
      if (isSingleInstance) {
        Process currentProcess = Process.GetCurrentProcess();

        // check same process path
        string appPath = currentProcess.MainModule.FileName.Replace("\\", string.Empty).ToLower();
        if (Talretec.Util.OSUtil.OpenMutex(AppMutexName + appPath, out appMutex)) {
          try {
            // WaitOne blocks while another process owns the frame mutex, so forwarding waits until
            // that process has created its window. If the owner ended without releasing it,
            // AbandonedMutexException is swallowed and forwarding continues.
            FrameMutex = new Mutex(true, AppFrameMutexName + appPath);
            // 윈도우 생성 이전에 프로세스가 중단되는 경우가 발생할 수 있어서 
            // 윈도우 생성 이전에 Frame Mutex를 잡고 있다가 윈도우 생성 후 release 한다
            FrameMutex.WaitOne();
            FrameMutex.ReleaseMutex();
            FrameMutex.Dispose();
            FrameMutex = null;
          }
          catch (AbandonedMutexException) {
          }
          // The current process id becomes the key under which the arguments are written. It stays
          // 0 when there are no arguments, and it is passed by ref, so the key posted is whatever
          // the call leaves in it.
          long ThreadId = 0;
          if (commandline.Length > 0) {
            ThreadId = currentProcess.Id;
            Talretec.Util.OSUtil.CreateOpenMemoryMappedFile(AppName, VersionName, commandline, ref ThreadId);
          }

          // The loop looks for another process with the same name and the same module path,
          // compared case-insensitively. Processes whose module cannot be read because they exited
          // or access is denied are skipped.
          Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);
          foreach (Process process in processes) {
            try {
              if (process.Id == currentProcess.Id)
                continue;
              if (String.Compare(process.MainModule.FileName, currentProcess.MainModule.FileName, true) != 0)
                continue;
            }
            catch (InvalidOperationException) {
              continue;
            }
            catch (System.ComponentModel.Win32Exception) {
              continue;
            }

            // A process with no frame window is passed over and the search continues.
            IntPtr mainWindowHandle = Talretec.Frame.FrameManager.FindFirstFrameWindowImplHandle(process, "Brief", true);

            if (mainWindowHandle != System.IntPtr.Zero) {
              // 마지막으로 열었던 프레임이 닫히지 않아 호출되면, 프로세스가 종료된 것처럼 보일 수 있다.
              if (commandline.Length == 0) {
                // An lParam of zero tells the receiver that no arguments were written.
                Talretec.Controls.Native.NativeMethods.PostMessage(mainWindowHandle, UM_FILE_OPEN, System.IntPtr.Zero, System.IntPtr.Zero);
              }
              else
                Talretec.Controls.Native.NativeMethods.PostMessage(mainWindowHandle, UM_FILE_OPEN, System.IntPtr.Zero, new IntPtr(ThreadId));
              return false; // same work has finished in other process
            }
          }
          // Even when no frame window is found, this launch ends without starting WPF.
          return false;
        }
      }

      UpdateSplashProgress(10);

      application = new Application();
      Global_Application = application;
      application.Startup += this.OnApplicationStartup;
      application.Exit += this.OnApplicationExit;
      application.DispatcherUnhandledException += this.OnApplicationDispatcherUnhandledException;
      // With explicit shutdown the program does not end when windows close. It ends only through
      // the Shutdown calls after a failed startup or in FrameManager_AllFrameClosed.
      application.ShutdownMode = ShutdownMode.OnExplicitShutdown;
      // Run blocks until shutdown, and only then are the handlers detached.
      application.Run();
      application.Startup -= this.OnApplicationStartup;
      application.Exit -= this.OnApplicationExit;
      application.DispatcherUnhandledException -= this.OnApplicationDispatcherUnhandledException;

      return false;
    }

    /// <summary>
    /// A zero threadId, or arguments that cannot be read, leave the parser empty. StartApp is not
    /// forced here, so the request is deferred while startup or another StartApp is in progress.
    /// </summary>
    public void OpenFromOtherInstance(long threadId) {
      HslCommandParser commandParser = new HslCommandParser();
      if (threadId != 0) {
        string[] commands = Talretec.Util.OSUtil.ReadOpenMemoryMappedFile(AppName, VersionName, threadId);
        if (commands != null)
          commandParser.ExecuteParsing(commands);
      }
      StartApp(commandParser);
    }

    /// <summary>
    /// isStartUp is still false here, so StartApp must be forced or it would requeue itself. A
    /// failed preprocess shuts down before any engine is initialized.
    /// </summary>
    private void OnApplicationStartup(object sender, StartupEventArgs e) {
      HslAppModule.HslLogProfiler.GetInstance().Log("App - Start");
      bool PreProcessResult = HslApp.PreProcessShellCommand(AppStartCommandLineParser);
      UpdateSplashProgress(15);
      if (!PreProcessResult) {
        application.Shutdown();
        return;
      }

      if (!StartApp(AppStartCommandLineParser, true)) {
        if (splash != null) {
          splash.Close();
          splash = null;
        }
        application.Shutdown();
      }
      // isStartUp is set even after a failed start, so that deferred requests are no longer
      // requeued indefinitely.
      isStartUp = true;
    }

    /// <summary>
    /// Teardown runs after the splash and idle manager are stopped. It clears the saved positions
    /// of three named frames, then resets recent files and exits the app engine, frame engine and
    /// environment in that order.
    /// </summary>
    private void OnApplicationExit(object sender, ExitEventArgs e) {
      if (splash != null) {
        splash.Close();
        splash = null;
      }

      if (idleManager != null) {
        idleManager.End();
        idleManager = null;
      }

      HslApp.ControlEngine.RecentManager.ClearFramePosition("HPhoto");
      HslApp.ControlEngine.RecentManager.ClearFramePosition("TextTo3D");
      HslApp.ControlEngine.RecentManager.ClearFramePosition("TalretecFinder");
      HslApp.Instance.ResetRecentFile();
      HslApp.Instance.ExitAppEngine();
      HslApp.Instance.FrameEngine.Exit();
      HslApp.Instance.ResetEnv();
      HslAppModule.HslLogProfiler.GetInstance().Log("App - End");
    }

    /// <summary>
    /// Nothing is done before the engines exist. The listed exception types are marked handled and
    /// ignored, OutOfMemoryException after a forced GC. For any other exception the user is asked,
    /// and answering No marks it handled so the program keeps running, while Yes leaves it
    /// unhandled for WPF's default handling.
    /// </summary>
    private void OnApplicationDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e) {
      if (HslApp.ControlEngine == null || HslApp.Framework == null)
        return;

      if (HslApp.Framework.IsOption("EnableExceptionLog"))
        HslApp.ControlEngine.LogManager.SaveExceptionLog(e);

      if (e.Exception is System.ArgumentOutOfRangeException && e.Exception.Source.Equals("WindowsBase")) {
        e.Handled = true;
      }
      else if (e.Exception is System.InsufficientMemoryException) {
        e.Handled = true;
      }
      else if (e.Exception is System.Runtime.InteropServices.COMException) {
        e.Handled = true;
      }
      else if (e.Exception is System.OutOfMemoryException) {
        System.GC.Collect();
        e.Handled = true;
      }
      else if (MessageBoxResult.Yes != System.Windows.MessageBox.Show(string.Format("{0}\n\n{1}", this.unhandledExceptionMessage, e.Exception.Message), "Brief", MessageBoxButton.YesNo, MessageBoxImage.Error))
        e.Handled = true;
    }

    /// <summary>
    /// Registers this instance as AppMain before Init so the engines can reach it. The frame events
    /// are subscribed only after a successful Init.
    /// </summary>
    private bool InitFrameEngine() {
      HslApp.Instance.AppMain = this;
      if (!HslApp.Instance.FrameEngine.Init(ProductName, VersionName, AppName))
        return false;

      HslApp.Instance.FrameEngine.FrameManager.FirstFrameLoaded += FrameManager_FirstFrameLoaded;
      HslApp.Instance.FrameEngine.FrameManager.AllFrameClosed += FrameManager_AllFrameClosed;

      return true;
    }

    /// <summary>
    /// Returns true at once once initialized. A call made while initialization is in progress
    /// returns false, and StartApp then returns false as well.
    /// </summary>
    private bool InitApp(HslCommandParser commandParser) {
      if (isInitApp)
        return true;

      if (IsInitializingAppEngine)
        return false;
      IsInitializingAppEngine = true;

      if (!InitFrameEngine()) {
        IsInitializingAppEngine = false;
        return false;
      }
      UpdateSplashProgress(20);

      // Old asset data is migrated on a background worker that nothing waits for.
      if (Talretec.Office.Controls.Manager.DramezaAssetInfoManager.IsExistOldIniFile()) {
        BackgroundWorker worker = new BackgroundWorker();
        worker.DoWork += (sender, e) => {
          Talretec.Office.Controls.Manager.DramezaAssetInfoManager.UpdateOldAssetFileInfo(HslApp.Instance.FrameEngine.ControlEngine);
        };
        worker.RunWorkerAsync();
      }
      UpdateSplashProgress(25);
      bool result = false;
      HslAppModule.HslLogProfiler.GetInstance().Log("CreateAppEngine - Start");
      HslApp.Instance.CreateAppEngine();
      HslAppModule.HslLogProfiler.GetInstance().Log("CreateAppEngine - End");

      UpdateSplashProgress(30);
      {
        // InitAppEngine runs on a worker while the UI thread initializes the string, skin, culture
        // font, command and data source managers in parallel. The event is set in finally so that
        // WaitOne cannot hang. If InitAppEngine throws, BackgroundWorker captures the exception
        // and result stays false.
        System.Threading.AutoResetEvent InitAppEngineEvent = new System.Threading.AutoResetEvent(false);
        BackgroundWorker worker = new BackgroundWorker();
        worker.DoWork += (sender, e) => {
          try {
          HslAppModule.HslLogProfiler.GetInstance().Log("InitAppEngine - Start");
          result = HslApp.Instance.InitAppEngine();
          HslAppModule.HslLogProfiler.GetInstance().Log("InitAppEngine - End");
          if (result == false) {
            HslAppModule.HslLogProfiler.GetInstance().Log("엔진 초기화 실패");
          }
          }
          finally {
            InitAppEngineEvent.Set();
          }
        };
        worker.RunWorkerAsync();

        UpdateSplashProgress(35);
        HslAppModule.HslLogProfiler.GetInstance().Log("StringManager.InitInternal");
        HslApp.Instance.FrameEngine.ControlEngine.StringManager.InitInternal();
        UpdateSplashProgress(40);
        // From here on, unhandled-exception prompts use the localized text.
        unhandledExceptionMessage = HslApp.StringManager.GetString("IDS_UnhandledException");
        HslAppModule.HslLogProfiler.GetInstance().Log("SkinManager.InitInternal_NoFrame");
        HslApp.Instance.FrameEngine.ControlEngine.SkinManager.InitInternal_NoFrame();
        UpdateSplashProgress(45);
        HslAppModule.HslLogProfiler.GetInstance().Log("CultureFontManager.InitInternal");
        (HslApp.Instance.FrameEngine.ControlEngine as Talretec.Office.Controls.OfficeControlEngine).CultureFontManager.InitInternal();
        UpdateSplashProgress(50);
        
        HslAppModule.HslLogProfiler.GetInstance().Log("CommandManager.InitInternal");
        HslApp.Instance.FrameEngine.CommandManager.InitInternal();
        UpdateSplashProgress(55);
        
        HslAppModule.HslLogProfiler.GetInstance().Log("DataSourceManager.InitInternal");
        HslApp.Instance.FrameEngine.DataSourceManager.InitInternal();
        UpdateSplashProgress(60);
        
        // After this wait, result holds the worker's outcome.
        InitAppEngineEvent.WaitOne();
      }
      UpdateSplashProgress(65);
      HslAppModule.HslLogProfiler.GetInstance().Log("RegisterDRMModule");
      // DRM registration happens before the result is checked, so it also runs when engine
      // initialization failed.
      HslApp.Instance.RegisterDRMModule();
      UpdateSplashProgress(70);

      // Clearing the in-progress flag on failure lets a later StartApp try InitApp again.
      if (!result) {
        HslAppModule.HslLogProfiler.GetInstance().Log("InitApp - Fail");
        IsInitializingAppEngine = false;
        return false;
      }
      HslAppModule.HslLogProfiler.GetInstance().Log("InitApp - Success");

      HslApp.Framework.SettingAppSplashDelegate(new Talretec.Controls.Framework.AppSplashHideDelegate(HideSplash), new Talretec.Controls.Framework.AppSplashRestoreDelegate(RestoreSplash));

      HslAppModule.HslLogProfiler.GetInstance().Log("PostInitAppEngine - Start");
      if (!HslApp.Instance.PostInitAppEngine())
        return false;
      HslAppModule.HslLogProfiler.GetInstance().Log("PostInitAppEngine - End");
      IsInitializingAppEngine = false;
      isInitApp = true;
      return true;
    }

    /// <summary>
    /// Returns true when a sub-modal frame was only activated, or when the request was requeued. It
    /// returns false when initialization failed or when no current frame remains afterwards.
    /// </summary>
    private bool StartApp(HslCommandParser commandParser, bool isForce = false) {
      HslAppModule.HslLogProfiler.GetInstance().Log("Start App - Start");
      if (HslApp.FrameManager.ActivateSubModalFrame()) {
        return true;
      }
      if (!isForce) {
        // Requests arriving before startup completes, or during another StartApp, are retried at
        // idle priority.
        if (!isStartUp || lockStartApp) {
          Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => {
            StartApp(commandParser);
          }));
          return true;
        }

        // While a system dialog is open on the current frame, the request is retried at background
        // priority.
        if (isInitApp && HslApp.ControlEngine != null && HslApp.ControlEngine.FrameSite != null && HslApp.ControlEngine.FrameSite.GetSystemDialogHandle(HslApp.ControlEngine.FrameSite.CurrentFrame) != IntPtr.Zero) {
          Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => {
            StartApp(commandParser);
          }));
          return true;
        }

      }
      lockStartApp = true;

      if (!isInitApp && commandParser.ShowLogo) {
        HslAppModule.HslLogProfiler.GetInstance().Log("ShowSplash");
        ShowSplash(0);
      }

      // Only the StartApp call that performs initialization may recover autosaved documents. Later
      // calls clear any modal dialogs instead.
      bool isUpdateAsset = true;
      if (isInitApp) {
        isUpdateAsset = false;
        if (HslApp.ControlEngine != null && HslApp.ControlEngine.DlgManager != null)
          HslApp.ControlEngine.DlgManager.ClearModal();
      }
      else {
        if (!InitApp(commandParser)) {
          lockStartApp = false;
          return false;
        }
      }
      AgreeUsabilityDataUsage(HslApp.ControlEngine);
      // Example of the frame-mode mapping: Open with one source path gives NormalNoLauncher, while
      // Open with no paths stays Normal and may show the launcher. Preview commands give None,
      // which creates no frame.
      HslDef.FrameModeFlag frameMode = HslDef.FrameModeFlag.Normal;
      if (commandParser.HslShellCommand == (int)Bt.CommandId.OpenAsOleBrief)
        frameMode = HslDef.FrameModeFlag.Ole;
      else if (commandParser.HslShellCommand == (int)Bt.CommandId.ConvertDocumentFileTo || commandParser.HslShellCommand == (int)Bt.CommandId.ConvertTemplateFileTo || commandParser.HslShellCommand == (int)Bt.CommandId.ConvertPDFFileTo)
        frameMode = HslDef.FrameModeFlag.NormalNoLauncher;
      else if (commandParser.HslShellCommand == (int)Bt.CommandId.Open) {
        if (commandParser.HslSourcePaths.Count > 0)
          frameMode = HslDef.FrameModeFlag.NormalNoLauncher;
      } // 런쳐에서 열기 등, 추가 미리보기
      else if (commandParser.HslShellCommand == (int)Bt.CommandId.Preview || commandParser.HslShellCommand == (int)Bt.CommandId.OverridePreview || commandParser.HslShellCommand == (int)Bt.CommandId.PreviewCache || commandParser.HslShellCommand == (int)Bt.CommandId.OverridePreviewCache)
        frameMode = HslDef.FrameModeFlag.None;
      else if (commandParser.HslShellCommand == (int)Bt.CommandId.ConvertClientOpenGet || commandParser.HslShellCommand == (int)Bt.CommandId.New)
        frameMode = HslDef.FrameModeFlag.NormalNoLauncher;

      // NormalNoLauncher reuses an existing current frame and creates one only when there is none.
      HslFrame frame = null;
      switch (frameMode) {
        case HslDef.FrameModeFlag.Normal:
          HslAppModule.HslLogProfiler.GetInstance().Log("Normal - CreateFrame - Start");
          frame = HslApp.Instance.CreateFrame(frameMode);
          HslAppModule.HslLogProfiler.GetInstance().Log("Normal - CreateFrame - End");
          // The launcher is shown unless the user chose not to see it again.
          if (!HslApp.RecentManager.GetLauncherDontShowAgain(HslApp.PathManager.AppName))
            frame.IsShowLauncher = true;
          break;

        case HslDef.FrameModeFlag.NormalNoLauncher:
          if (HslApp.Instance.Current == null)
            frame = HslApp.Instance.CreateFrame(frameMode);
          break;

        case HslDef.FrameModeFlag.Ole:
          frame = HslApp.Instance.CreateFrame(frameMode);
          break;
      }
      Boolean isShowLauncher = false;

      if (frame != null) {
        // An idle manager is started only when this call created a frame.
        idleManager = new HslIdleManager();
        idleManager.Init();
        isShowLauncher = frame.IsShowLauncher;
      }
      // 애드뷰를 닫습니다.
      HslApp.Instance.FrameEngine.ControlEngine.SetShowAdView(false);

      HslAppModule.HslLogProfiler.GetInstance().Log("Process Shell Command - Start");
      // A conversion from the command line (export, import) is the whole job: once its result has
      // been reported, its frame is closed as a failed command's is, and the program ends with it.
      bool isConversion = commandParser.HslShellCommand >= (int)HslCommandParser.HslShellCommandType.ExportJson && commandParser.HslShellCommand <= (int)HslCommandParser.HslShellCommandType.ExportPdf;
      // A failed shell command, or any conversion, force-closes the frame created here.
      if (HslApp.Instance.ProcessShellCommand(commandParser, isShowLauncher) && !isConversion) {
        if (frame != null) {
          if (isShowLauncher) {
            HslAppModule.HslLogProfiler.GetInstance().Log("Process Shell Command - ShowFrame");
            frame.ShowFrame(true);
          }
          // Autosave recovery runs only for Start or Open on the initializing call.
          if (isUpdateAsset) {
            switch (commandParser.HslShellCommand) {
              case (int)Bt.CommandId.Start:
              case (int)Bt.CommandId.Open:
                HslApp.Instance.RecoverAutoSave();
                break;
            }
          }
        }
      }
      else if (frame != null)
        frame.CloseForceFrame();
      HslAppModule.HslLogProfiler.GetInstance().Log("Process Shell Command - End");

      if (splash != null) {
        splash.Close();
        splash = null;
      }

      lockStartApp = false;
      HslAppModule.HslLogProfiler.GetInstance().Log("Start App - End");
      // The result reflects whether a current frame exists after the command, not whether the
      // command succeeded.
      if (HslApp.Instance.Current == null)
        return false;
      return true;
    }

    /// <summary>
    /// Once the first frame has loaded, the splash is closed and the framework's splash delegates
    /// are removed.
    /// </summary>
    private void FrameManager_FirstFrameLoaded(object sender, EventArgs e) {
      if (sender == null)
        return;

      if (splash != null) {
        splash.Close();
        splash = null;
      }

      HslApp.Framework.RemoveAppSplashDelegate();
    }

    /// <summary>
    /// ReleaseMutex throws ApplicationException when this thread does not own the mutex, and that
    /// exception is swallowed. The Shutdown call then raises Exit.
    /// </summary>
    private void FrameManager_AllFrameClosed(object sender, EventArgs e) {
      if (appMutex != null) {
        try {
          appMutex.ReleaseMutex();
        }
        catch (System.ApplicationException) {
        }
        appMutex.Dispose();
        appMutex = null;
      }

      application.Shutdown();
    }

    /// <summary>
    /// Consent is asked for only when usability logging is enabled, neither blocking option is set,
    /// and all three log options are still empty. The answer writes "1" or "0" to all three, so the
    /// dialog is not shown again. Closing the dialog without confirming counts as declining.
    /// </summary>
    private void AgreeUsabilityDataUsage(Talretec.Controls.Engine engine) {
      if (engine == null || engine.Framework == null) return;
      if (!engine.LogManager.IsEnableUsabilityLog()) return;
      if (!engine.Framework.IsOption("TalroTo") && !engine.Framework.IsOption("DisableOnlineService") &&
          engine.Framework.GetOptionString("EnableExceptionLog") == "" && engine.Framework.GetOptionString("EnableLog") == "" && engine.Framework.GetOptionString("EnableLogServer") == "") {
        Talretec.Office.Dlg.UsabilityDataDlg dlg = new Talretec.Office.Dlg.UsabilityDataDlg(engine);
        HideSplash();
        bool? result = dlg.ShowDialog();
        if (result == true) {
          engine.Framework.SetOptionString("EnableExceptionLog", "1", true);
          engine.Framework.SetOptionString("EnableLog", "1", true);
          engine.Framework.SetOptionString("EnableLogServer", "1", true);
        }
        else {
          engine.Framework.SetOptionString("EnableExceptionLog", "0", true);
          engine.Framework.SetOptionString("EnableLog", "0", true);
          engine.Framework.SetOptionString("EnableLogServer", "0", true);
        }
        RestoreSplash();
      }
    }
  }
}
