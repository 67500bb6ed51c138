/*
 * Runs the application as one shared instance that owns the list of open frames, drives the native
 * engine through an AppProxy, and hands out services kept on HclDlgApp.Instance. Start-up has a
 * fixed order: PreProcessShellCommand for register commands, then CreateAppEngine, InitAppEngine,
 * PostInitAppEngine and DelayInitialize, then ProcessShellCommand; ExitAppEngine tears this down.
 * After PostInitAppEngine, every thread message passes through OnThreadFilterMessage, which
 * decides when the thread is idle and then calls OnIdle repeatedly. OnIdle forwards to the native
 * side and to each frame. Frames are added by CreateFrame, removed by RemoveFrame and looked up by
 * proxy, document path, window or index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Interop;
using System.Text;
using Microsoft.Win32;

using Talretec.Util;
using Talretec.Controls.Native;
using Talretec.Static;
using Talretec.Controls.Manager;
using Talretec.Frame;
using Talretec.Office.Dlg;

using Hcl.Define;
using Hcl.Widgets;

using Hwnd = System.Int64;
using DWORD = System.UInt32;
using BOOL = System.Int32;
using HRESULT = System.Int32;
using LPVOID = System.IntPtr;
using HCURSOR = System.UInt32;
using HINSTANCE = System.IntPtr;
using HicWinType;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation;
using HclAppModule;

namespace Hcl
{
    /// 한글공통컨트롤 응용 프로그램 클래스.
    internal sealed class HclApp : 
        IHclAppSiteCli
    {
        #region PRIVATE Method / Fields.

        /// <summary>
        /// Created lazily by the Instance getter; the constructor is private, so that getter is the
        /// only way in.
        /// </summary>
        private static HclApp s_Instance = null;//singleton
        /// <summary>
        /// Frames in creation order. Idle handling, lookups and CheckOnlyVisibleWindow all read
        /// this list, and an empty list turns off idle handling.
        /// </summary>
        private List<HclFrame> hclFrames;
        /// <summary>
        /// Set again by each qualifying message in OnThreadFilterMessage, and cleared when OnIdle
        /// reports there is no more idle work.
        /// </summary>
        private bool isIdle = false;
        /// <summary>
        /// Counts OnIdle calls since the last qualifying message and is passed to OnIdle as its
        /// index.
        /// </summary>
        private int idleCount = 0;
        /// <summary>
        /// Output buffer for PeekMessage. It is only checked for whether a message is waiting, not
        /// read.
        /// </summary>
        MSG tempMsg;
        /// <summary>
        /// Set by the first ClearNativeMemory call that reaches the proxy, so a later isFirst call
        /// does nothing.
        /// </summary>
        private bool clearMemory = false;
        /// <summary>
        /// Makes the very first OnIdle call request a one-time native memory clear.
        /// </summary>
        private bool firstIdle = true;
        /// <summary>
        /// OnIdle returns true while its index is at most this value, so one idle run makes four
        /// calls (indexes 0 to 3).
        /// </summary>
        private static int MAX_IDLE_COUNT = 2;

        // MainWindow에 의한 재초기화 스킵.
        private string appName = String.Empty;
        /// <summary>
        /// Filled in PostInitAppEngine. ResetRecentFile and ClearAppRegistry read these two fields,
        /// so those methods belong after that call.
        /// </summary>
        private string recentInfoPath = String.Empty;

        #endregion
        #region PUBLIC Method / Fields.

        /// Singleton HclApp 에 대한 객체를 얻는다.
        public static HclApp Instance
        {
            // Builds the instance on first access, which also runs the constructor's setup of
            // HclDlgApp.Instance.
            get
            {
                if (s_Instance == null)
                    s_Instance = new HclApp();
                return s_Instance;
            }
        }
        public HclAppProperty AppProperty
        {
            get
            {
                // Reads through to HclDlgApp.Instance, so this and the dialog-side app see the
                // same object.
                return HclDlgApp.Instance.AppProperty;
            }
        }

        /// FrameEngine를 얻는다.
        public FrameEngine FrameEngine
        {
            get
            {
                return HclDlgApp.Instance.FrameEngine;
            }
            // Stores into HclDlgApp.Instance instead of a field; the constructor uses this to
            // install HclFrameEngine there.
            private set
            {
                HclDlgApp.Instance.FrameEngine = value;
            }
        }

        /// <summary>
        /// Set in CreateAppEngine or PreProcessShellCommand. Most methods call into it, and several
        /// do so without a null check.
        /// </summary>
        public HclAppProxy AppProxy 
        { 
            private set; 
            get; 
        }

        /// AppTitle을 설정/얻는다.
        public string Caption
        {
            get
            {
                // With no proxy yet, the getter falls back to the IDS_AppTitle string resource and
                // the setter does nothing.
                if (AppProxy != null)
                {
                    return AppProxy.GetCaption();
                }
                return StringManager.GetString("IDS_AppTitle", false);
            }

            set
            {
                if (AppProxy != null)
                {
                    AppProxy.SetCaption(value);
                }
            }
        }

        /// Current Frame을 얻는다.
        public HclFrame Current { get { return this.Get(FrameManager.CurrentFrame); } }

        /// <summary>
        /// Replaced each time CreateSmartTag runs.
        /// </summary>
        public HclSmartTag SmartTag
        {
            get;
            set;
        }

        public static CommandManager CommandManager
        {
            get
            {
                return HclDlgApp.CommandManager;
            }
        }


        /// <summary>
        /// These static accessors read services held by HclDlgApp. They are not stored here, so any
        /// change made there is seen through them.
        /// </summary>
        public static Talretec.Frame.Loader.UxXmlLoader UxXmlLoader { get { return HclDlgApp.UxXmlLoader; } }
        public static FrameManager FrameManager { get { return HclDlgApp.FrameManager; } }
        public static DataSourceManager DataSourceManager { get { return HclDlgApp.DataSourceManager; } }
        public static Engine ControlEngine { get { return HclDlgApp.ControlEngine; } }

        public static OfficeFramework Framework { get { return HclDlgApp.Framework; } }
        public static ContextMenuManager ContextMenuManager { get { return HclDlgApp.ContextMenuManager; } }
        public static ActorManager ActorManager { get { return HclDlgApp.ActorManager; } }
        public static UpdaterManager UpdaterManager { get { return HclDlgApp.ControlEngine.UpdaterManager; } }
        public static StringManager StringManager { get { return HclDlgApp.StringManager; } }
        public static PathManager PathManager { get { return HclDlgApp.PathManager; } }
        public static ImageManager ImageManager { get { return HclDlgApp.ImageManager; } }
        public static SkinManager SkinManager { get { return HclDlgApp.SkinManager; } }
        public static HclRecentManager RecentManager { get { return HclDlgApp.RecentManager as HclRecentManager; } }

        public ShapeEngineResSite ShapeEngineResSite { get; set; }
        public UIEngineResSite UIEngineResSite { get; set; }
        public EditorResSite EditorResSite { get; set; }
        public TableResSite TableResSite { get; set; }
        public ChartResSite ChartResSite { get; set; }
        public DiagramEngineResSite DiagramEngineResSite { get; set; }

        public HclAppMain AppMain { get; set; }

        #endregion

        /// <summary>
        /// Puts the frame engine, current-maker getter and documents manager into
        /// HclDlgApp.Instance, so other code reading them there gets the Hcl versions.
        /// </summary>
        private HclApp()
            : base()
        {
            this.hclFrames = new List<HclFrame>();
            this.FrameEngine = new HclFrameEngine();
            HclDlgApp.Instance.CurrentMakerGetter = new HclCurrentMakerGetter();
            HclDlgApp.Instance.DocumentsManager = new HclDocumentsManager();
            this.clearMemory = false;
        }

        /// <summary>
        /// Hooked to ComponentDispatcher.ThreadFilterMessage by PostInitAppEngine. It never sets
        /// handled, so each message still goes on to normal dispatch. It first runs any pending
        /// idle work while the queue is empty, then decides whether the current message restarts
        /// idle work.
        /// </summary>
        public void OnThreadFilterMessage(ref MSG msg, ref bool handled)
        {
            // App 에 Frame 이 없으면 Idle 로 처리하지 않는다.
            if (hclFrames.Count == 0)
                return;

            // 대화 상자가 열려 있을 때는 Idle 로 처리하지 않는다.
            // IsThreadModal 속성만으로는 ThreadFilterMessage 으로 Push 된 것 이외에
            // DispatcherQueue 로 Push 된 것까지 판단하기 때문에, 다른 이유로 Modal 상태인
            // 경우에도 참을 반환하여, Idle 처리가 되지 않는 문제 발생.
            if (ComponentDispatcher.IsThreadModal && !AppProxy.IsRangePickerRunning()) // RangePicker는 Idle 로 처리. 
                return;

            // 아직 처리할 메시지가 있으면 Idle 로 처리하지 않는다.
            while (isIdle && NativeMethods.PeekMessage(ref tempMsg, IntPtr.Zero, 0, 0, 0) == false)
            {
                // OnIdle 이 FALSE 를 리턴할 때까지 반복.
                isIdle = OnIdle(idleCount++);
            }

            // Idle 메시지인 경우 Idle 처리 재개.
            if (IsIdleMessage(msg))
            {
                // The reset takes effect from the next filtered message. The while loop above has
                // already run for this one.
                isIdle = true;
                idleCount = 0;
            }
        }

        /// 인자로 전달된 메시지가 Idle 상태에서 발생하는 메시지인지 판단한다.
        /// 메시지
        /// Idle 상태에서 발생하는 메시지인 경우 true, 그렇지 않은 경우 false.
        bool IsIdleMessage(MSG msg)
        {
            // WM_TIMER 메시지이지만, 마우스 왼쪽 버튼이 눌러지지 않은 경우.
            if (msg.message == (int)WM.WM_TIMER 
                && (NativeMethods.GetKeyState((int)VK.VK_LBUTTON) & 0xFF00) == 0)
                return false;

            // 다음 메시지는 IDLE 로 처리하지 않는다.
            if (msg.message == (int)WM.WM_MOUSEMOVE
                || msg.message == (int)WM.WM_NCMOUSEMOVE
                || msg.message == (int)WM.WM_PAINT
                || msg.message == (int)WM.WM_SYSTIMER)
                return false;

            // Any other message restarts idle work, keyboard and button messages included.
            return true;
        }

        /// <summary>
        /// Builds the resource sites and passes them to the native engine through the proxy.
        /// SetSite links the native side back to this object only when the native instance is
        /// valid; otherwise it returns false and the site is never set.
        /// </summary>
        public bool CreateAppEngine()
        {
            this.ShapeEngineResSite = new ShapeEngineResSite(HclApp.ControlEngine);
            this.UIEngineResSite = new UIEngineResSite(HclApp.ControlEngine);
            this.EditorResSite = new EditorResSite(HclApp.ControlEngine);
            this.TableResSite = new TableResSite(HclApp.ControlEngine);
            this.ChartResSite = new ChartResSite(HclApp.ControlEngine);
            this.DiagramEngineResSite = new DiagramEngineResSite(HclApp.ControlEngine);

            // Reuses a proxy that PreProcessShellCommand may already have created for a register
            // or unregister command.
            if (this.AppProxy == null)
            {
                this.AppProxy = new HclAppModule.HclAppProxy();
            }
            this.AppProxy.CreateInstance(this.FrameEngine.ControlEngine.Framework as TalretecOfficeModule.IOfficeFrameworkSiteCli,
                (TalretecOfficeModule.IShapeEngineResSiteCli)ShapeEngineResSite, (TalretecOfficeModule.IUIEngineResSiteCli)UIEngineResSite,
                (TalretecOfficeModule.IEditorResSiteCli)EditorResSite, (TalretecOfficeModule.ITableResSiteCli)TableResSite,
                (TalretecOfficeModule.IChartResSiteCli)ChartResSite, (TalretecOfficeModule.IDiagramEngineResSiteCli)DiagramEngineResSite);

            if (this.AppProxy.IsValidNativeInstance() == true)
                this.AppProxy.SetSite(this);
            else
                return false;

            return true;
        }
        /// <summary>
        /// Expects CreateAppEngine to have succeeded, because AppProxy is used without a null
        /// check.
        /// </summary>
        public void InitAppEngine(bool embedded, int automationMode)
        {
            this.AppProxy.InitInstance(embedded, automationMode);
        }

        /// <summary>
        /// Hooks the message filter before the native post-init. From here on, idle processing runs
        /// as soon as at least one frame exists.
        /// </summary>
        public bool PostInitAppEngine()
        {
            if (this.AppProxy == null) return false;

            //Thread Filter Message
            ComponentDispatcher.ThreadFilterMessage += OnThreadFilterMessage; 

            // MainWindow에 의한 재초기화 스킵.
            this.appName = PathManager.AppName;
            this.recentInfoPath = HclApp.ControlEngine.PathManager.RecentInfoPath;

            return (this.AppProxy.PostInitInstance());
        }

        public void DelayInitialize()
        {
            this.AppProxy.DelayInitialize();
        }

        /// <summary>
        /// Unhooks the filter before disposing the proxy so that no later message triggers OnIdle
        /// against a disposed proxy. The web-browser helper is shut down last.
        /// </summary>
        public void ExitAppEngine()
        {
            AppMain = null;

            ComponentDispatcher.ThreadFilterMessage -= OnThreadFilterMessage;

            if (this.AppProxy != null)
            {
                this.AppProxy.Dispose();
            }

            Talretec.Util.TalretecWebBrowserUtil.Shutdown();
            Talretec.Util.TalretecWebBrowserUtil.Close();
        }
        /// <summary>
        /// The FrameManager flag is true only while the close-all runs. The result is false when
        /// there is no proxy or the native close declines.
        /// </summary>
        public bool Exit()
        {
            FrameManager.isAsyncAllClose = true;
            bool nResult = CloseAllFrames();
            FrameManager.isAsyncAllClose = false;
            return nResult;
        }

        /// <summary>
        /// Runs the start-up or forwarded shell command and returns whether it succeeded; an
        /// unknown command returns false at once. Several commands first create a frame and then a
        /// new document, and a null frame from CreateFrame gives false. Auto-saved files are loaded
        /// only on a successful, non-automated start for file-open commands.
        /// </summary>
        public bool ProcessShellCommand(CommandParser commandParser, bool isStart)
        {
            bool nResult = false;
            bool isEmbedded = false;
            bool isAutomated = false;

            HclCommandParser cliCommandParser = commandParser as HclCommandParser;
            switch (commandParser.ShellCommand)
            {
                case CommandParser.ShellCommandType.FileOpen:		// 파일 열기 명령
                    nResult = HclFileManager.Instance.OpenDocumentByShell(commandParser.SourcePaths);
                    // Opening succeeded but no frame exists yet, so a frame with a new document is
                    // created. The IsOpenFromOtherInstance flag is used only when the parser is an
                    // HclCommandParser; otherwise false is passed.
                    if (nResult == true && this.hclFrames.Count == 0)
                    {
                        if (HclApp.Instance.CreateFrame() == null)
                            nResult = false;
                        else
                            nResult = HclFileManager.Instance.NewDocument(HclDef.FrameMode.Frame, cliCommandParser != null ? cliCommandParser.IsOpenFromOtherInstance : false);
                    }
                    break;
                case CommandParser.ShellCommandType.FileTempleteOpen:		// 템플릿 파일 열기
                    // When template paths are given, the flow matches FileOpen. With none, only a
                    // Shell-mode frame and document are created.
                    if (commandParser.SourcePaths.Length > 0)
                    {
                        nResult = HclFileManager.Instance.OpenDocumentByShellForTemplete(commandParser.SourcePaths);
                        if (nResult == true && this.hclFrames.Count == 0)
                        {
                            if (HclApp.Instance.CreateFrame() == null)
                                nResult = false;
                            else
                                nResult = HclFileManager.Instance.NewDocument(HclDef.FrameMode.Frame, cliCommandParser != null ? cliCommandParser.IsOpenFromOtherInstance : false);
                        }
                    }
                    else
                    {
                        if (HclApp.Instance.CreateFrame() == null)
                            nResult = false;
                        else
                            nResult = HclFileManager.Instance.NewDocument(HclDef.FrameMode.Shell, cliCommandParser != null ? cliCommandParser.IsOpenFromOtherInstance : false);
                    }
                    break;
                case CommandParser.ShellCommandType.FileNew:	// 새 파일 만들기 명령
                case CommandParser.ShellCommandType.FileDDE:	// DDE 열기 명령
                    if (HclApp.Instance.CreateFrame() == null)
                        nResult = false;
                    else
                        nResult = HclFileManager.Instance.NewDocument(HclDef.FrameMode.Frame, cliCommandParser != null ? cliCommandParser.IsOpenFromOtherInstance : false);
                    break;
                case CommandParser.ShellCommandType.appAutomated:// Automation으로 실행 명령
                    // Creates the frame as automated, makes its document, then registers class
                    // objects. isAutomated also stops the later auto-save load.
                    if (HclApp.Instance.CreateFrame(true) == null)
                    {
                        nResult = false;
                    }
                    else
                    {
                        nResult = HclFileManager.Instance.NewDocument(HclDef.FrameMode.Automated, false);
                        RegisterClassObjects();
                        isAutomated = true;
                    }
                    break;
                case CommandParser.ShellCommandType.appEmbedded:    // 문서 내장 실행 명령
                    if (HclApp.Instance.CreateFrame() == null)
                    {
                        nResult = false;
                    }
                    else
                    {
                        // Unlike the automated case, the doc object is registered before the new
                        // document is made.
                        RegisterDocObject();
                        nResult = HclFileManager.Instance.NewDocument(HclDef.FrameMode.Automated, false);
                        isEmbedded = true;
                    }
                    break;
                case CommandParser.ShellCommandType.AppRegister:
                case CommandParser.ShellCommandType.AppUnregister:
                    if (HclApp.Instance.CreateFrame() == null)
                        nResult = false;
                    else
                        nResult = HclFileManager.Instance.NewDocument(HclDef.FrameMode.Shell, cliCommandParser != null ? cliCommandParser.IsOpenFromOtherInstance : false);
                    break;
                // Both print commands print and then exit, even when printing fails. nResult still
                // reports the print result.
                case CommandParser.ShellCommandType.FilePrint:		// 응용 프로그램을 숨겨진 화면으로 실행값으로
                    nResult = HclFileManager.Instance.PrintDocFromShell(commandParser.SourcePath, null, null, null);
                    Exit();
                    break;
                case CommandParser.ShellCommandType.FilePrintTo:	// 응용 프로그램을 숨겨진 화면으로 실행값으로
                    nResult = HclFileManager.Instance.PrintDocFromShell(commandParser.SourcePath, commandParser.PrinterName, commandParser.PrinterDriver, commandParser.PrinterPort);
                    Exit();
                    break;
                case CommandParser.ShellCommandType.FileVfs:   // VFS로부터 열고자 할 때.
                    // The VFS source path is decoded by the native proxy before it is opened.
                    nResult = HclFileManager.Instance.OpenDocument(null, Instance.AppProxy.DecodeVfsPath(commandParser.SourcePath, true), false);
                    break;

                default:	// 잘못된 명령.
                    return false;
            }

            // 일반 실행의 경우에만 자동저장으로 불러온다.
            if (nResult && !isAutomated && isStart)
            {
                if ((commandParser.ShellCommand == CommandParser.ShellCommandType.FileOpen) || commandParser.ShellCommand == CommandParser.ShellCommandType.Normal)
                {
                    HclFileManager.Instance.LoadAutoSaveFiles(isEmbedded);
                }
            }

            return nResult;
        }
        /// <summary>
        /// Handles only register and unregister. It creates the proxy if needed so that
        /// registration can run before CreateAppEngine; every other command is ignored here.
        /// </summary>
        public void PreProcessShellCommand(CommandParser commandParser)
        {
            switch (commandParser.ShellCommand)
            {
                case CommandParser.ShellCommandType.AppRegister:
                    if (AppProxy == null)
                    {
                        AppProxy = new HclAppModule.HclAppProxy();
                    }
                    AppProxy.RegisterServer(true);
                    break;
                case CommandParser.ShellCommandType.AppUnregister:
                    if (AppProxy == null)
                    {
                        AppProxy = new HclAppModule.HclAppProxy();
                    }
                    AppProxy.RegisterServer(false);
                    break;
                default:
                    break;
            }
        }

        /// Idle Message 핸들러.
        /// 한번의 메시지 처리 주기시 최초 호출되는지를 나타내는 인덱스.
        /// Idle 처리를 계속할지 여부.
        public bool OnIdle(int idleCount)
        {
            // Forwards every idle pass to the native side, whatever the index.
            AppProxy.OnIdle(idleCount);

            // Runs once in the app's lifetime. The clear itself is also skipped if an earlier
            // ClearNativeMemory call already set clearMemory.
            if (firstIdle)
            {
                ClearNativeMemory(true);
                firstIdle = false;
            }

            // Frames are told only on the first pass of each idle run, not on later passes.
            if (idleCount == 0)
            {
                foreach (HclFrame frame in hclFrames)
                {
                    frame.OnIdle();
                }
            }

            return (idleCount <= MAX_IDLE_COUNT);
        }

        public bool CloseAllFrames()
        {
            return (this.AppProxy != null && this.AppProxy.CloseAllFrames());
        }

        /// <summary>
        /// Returns null without a proxy or when the native side refuses a new frame. Otherwise the
        /// frame is added to the list before its automated flag is set, and that flag is set only
        /// when the frame has a window.
        /// </summary>
        public HclFrame CreateFrame(bool isAutomated = false)
        {
            if (this.AppProxy == null || this.AppProxy.CanCreateNewFrame() == false)
                return null;

            HclFrame frame = new HclFrame();
            if (frame != null)
            {
                this.hclFrames.Add(frame);

                if (frame.FrameWindow != null)
                    frame.FrameWindow.IsAutomated = isAutomated;
            }
            return frame;
        }

        /// <summary>
        /// Removing a frame that is not in the list does nothing.
        /// </summary>
        public void RemoveFrame(HclFrame frame)
        {
            this.hclFrames.Remove(frame);
        }

        /// <summary>
        /// Matches by reference equality of the proxy and returns the first match, or null.
        /// </summary>
        public HclFrame GetFrame(HclAppModule.HclFrameProxy frameProxy)
        {
            foreach (HclFrame frame in this.hclFrames)
            {
                if (frame.FrameProxy == frameProxy)
                    return frame;
            }
            return null;
        }

        /// <summary>
        /// Uses exact, case-sensitive string Equals on each frame's document path. A null or empty
        /// path gives null without searching.
        /// </summary>
        public HclFrame GetFrame(string filePath)
        {
            if (String.IsNullOrEmpty(filePath) == true)
                return null;

            foreach (HclFrame frame in this.hclFrames)
            {
                string docPath = frame.GetDocumentPath() as string;
                if (filePath.Equals(docPath) == true)
                    return frame;
            }
            return null;
        }

        /// <summary>
        /// No bounds check of its own, so an index outside 0 to GetFrameCount()-1 makes the list
        /// throw.
        /// </summary>
        public HclFrame GetAt(int index)
        {
            return this.hclFrames[index];
        }

        public int GetFrameCount()
        {
            return this.hclFrames.Count;
        }

        /// <summary>
        /// Does nothing unless HclDlgApp allows clearing app registry data. It clears the recent
        /// list under the appName captured at post-init.
        /// </summary>
        public void ResetRecentFile()
        {
            // 예외 OS 들의 MainWindow 초기화를 원천 차단.
            if (HclDlgApp.Instance.isClearAppRegistry == false)
                return;

            HclApp.ControlEngine.RecentManager.ClearRecentFileList(appName);
        }

        /// <summary>
        /// Under the same gate, clears the appName section of the recent-info INI file at the
        /// captured path.
        /// </summary>
        public void ClearAppRegistry()
        {
            // 예외 OS 들의 MainWindow 초기화를 원천 차단.
            if (HclDlgApp.Instance.isClearAppRegistry == false)
                return;

            IniManager iniManager = new IniManager(recentInfoPath, false);
            iniManager.Clear(appName, null, null, false);
        }

        public void RegisterDRMModule()
        {
            this.AppProxy.RegisterDRMModule();
        }

        /// 네이티브의 메모리 정리(GlobalMemoryStatusEx함수는 한글 기본OCX에서는 잘못된 정보를 제공하는 버그가 있음.RAM이 4기가일경우
        /// 2기가 정도이상의 사용이 되지 않으므로 메모리를 최적화 하지 못한다. 강제로 메모리를 정리하는 방법을 이용함.)
        /// isFirst : 최초한번 정리여부 : 최초 정리 후 한번만 가능.
        public void ClearNativeMemory(bool isFirst)
        {
            // With isFirst set, the clear is skipped once any clear has reached the proxy. With
            // isFirst false, the clear runs on every call that has a proxy.
            if (isFirst && clearMemory)
                return;

            // 메모리 청소.
            if (this.AppProxy != null)
            {
                clearMemory = true;
                this.AppProxy.ClearMemory();
            }
        }

        /// Child Frame 을 포함하여 현재 Frame 이 유일한 Visible Frame 인지 체크한다.
        public bool CheckOnlyVisibleWindow(HclFrame frame)
        {
            // Needs at least two frames. A single frame returns false even when it is visible.
            if (frame == null || !frame.IsWindowVisible() || hclFrames == null || hclFrames.Count <= 1)
                return false;

            // Example: three frames where only the given one is visible gives true; if any other
            // frame is visible, the loop stops and gives false.
            bool isOnlyVisibleWindow = true;
            foreach (HclFrame srcFrame in hclFrames)
            {
                if (srcFrame != null && srcFrame != frame && srcFrame.IsWindowVisible())
                {
                    isOnlyVisibleWindow = false;
                    break;
                }
            }

            return isOnlyVisibleWindow;
        }

        #region PRIVATE Method.

        private void ClearFrame()
        {
            this.hclFrames.Clear();
        }

        /// <summary>
        /// Maps a framework FrameWindow to its HclFrame; Current uses this, and it returns null
        /// when nothing matches.
        /// </summary>
        private HclFrame Get(FrameWindow frameWindow)
        {
            if (frameWindow == null)
                return null;

            foreach (HclFrame frame in this.hclFrames)
            {
                if (frame.FrameWindow == frameWindow)
                    return frame;
            }
            return null;
        }

        public void RegisterClassObjects()
        {
            this.AppProxy.RegisterClassObjects();
        }

        public void RegisterDocObject()
        {
            this.AppProxy.RegisterDocObject();
        }

        /// <summary>
        /// A NewDocument result of zero counts as success. nCmdShow 0 keeps the frame hidden and
        /// any other value shows it. On failure the frame is closed without saving, but its proxy
        /// is still returned.
        /// </summary>
        public HclAppModule.HclFrameProxy CreateNewFrame(int nCmdShow)
        {
            HclFrame frame = this.CreateFrame();
            if (frame == null)
                return null;

            if (frame.NewDocument(false) == 0)
            {
                if (nCmdShow == 0)
                {
                    frame.ShowFrame(false);
                }
                else
                {
                    frame.ShowFrame(true);
                }
            }
            else
            {
                frame.CloseFrame(HclDef.FrameSaveOption.NoSave);
            }

            return frame.FrameProxy;
        }

        #endregion //PRIVATE Method.

        #region Widget..

        /// <summary>
        /// Keeps the new smart tag in SmartTag and returns it as its native site interface.
        /// </summary>
        public HclAppModule.IHclSmartTagSiteCli CreateSmartTag()
        {
            this.SmartTag = new HclSmartTag();
            return this.SmartTag;
        }

        #endregion
    }
}
