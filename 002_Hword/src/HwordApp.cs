/*
 * Runs the word-processor application as one lazily created object that owns the frame engine, the
 * native proxies and the shell-command handling. The first read of Instance builds it and
 * registers widget event handlers, and the static accessors all go through Instance and then
 * FrameEngine or its ControlEngine. Native startup is meant to run in order: CreateNativeInstance
 * (stop if it returns false), InitAppEngine, then PostInitAppEngine, with ExitAppEngine releasing
 * the proxies. ProcessShellCommand turns a parsed command line into frames, opened documents,
 * printing or server registration, and reports whether activation succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Talretec.Util;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Static;
using Talretec.Controls.Native;
using Talretec.Office.Controls.Widgets;
using TalretecOfficeModule;
using HwordAppModule;

namespace Hword
{
    public sealed partial class HwordApp : IHwordAppSiteProxy
    {
        #region single tone
        /// <summary>
        /// Holds the single instance; it is assigned only inside the Instance getter.
        /// </summary>
        private static HwordApp s_Instance;
        /// <summary>
        /// Reads the marker of the active frame, so it needs an active frame to exist when read.
        /// </summary>
        public static HwordMarkerProxy Marker
        {
            get
            {
                return HwordFrameManager.Instance.ActiveFrame.Marker;
            }
        }

        /// <summary>
        /// s_Instance is assigned before Init runs because Init registers handlers through static
        /// accessors that read Instance again; with the field already set, those reads return this
        /// object instead of building a second one.
        /// </summary>
        public static HwordApp Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HwordApp();
                    s_Instance.Init();
                }
                return s_Instance;
            }
        }
        #endregion

        #region core object
        /// <summary>
        /// Created in CreateNativeInstance and cleared in ExitAppEngine; methods that call it
        /// directly expect it to be set.
        /// </summary>
        public HwordAppProxy AppProxy
        { get; private set; }
        /// <summary>
        /// Created by InitAppEngine; the security and macro settings methods return early while it
        /// is null.
        /// </summary>
        public CHwordEngineSiteProxy EngineSiteProxy { get; private set; }
        public HwordAppProperty AppProperty { get; set; }
        public HwordFrameEngine FrameEngine { get; private set; }
        public Talretec.Frame.FrameEngine BaseFrameEngine { get; set; }
        public HwordAppMain AppMain { get; set; }

        /// <summary>
        /// This and the following static accessors resolve through Instance, so the first use of
        /// any of them creates the application object.
        /// </summary>
        public static CommandManager CommandManager
        {
            get { return Instance.FrameEngine.CommandManager; }
        }
        public static UxXmlLoader UxXmlLoader
        {
            get { return Instance.FrameEngine.UxXmlLoader; }
        }

        public static FrameManager FrameManager
        {
            get { return Instance.FrameEngine.FrameManager; }
        }
        public static DataSourceManager DataSourceManager
        {
            get { return Instance.FrameEngine.DataSourceManager; }
        }
        public static Engine ControlEngine
        {
            get { return Instance.FrameEngine.ControlEngine; }
        }
        /// <summary>
        /// Uses an as-cast, so this yields null if the control engine's framework is not the Hword
        /// framework type.
        /// </summary>
        public static HwordOfficeFramework Framework
        {
            get { return Instance.FrameEngine.ControlEngine.Framework as HwordOfficeFramework; }
        }
        public static ContextMenuManager ContextMenuManager
        {
            get { return Instance.FrameEngine.ControlEngine.ContextMenuManager; }
        }
        public static ActorManager ActorManager
        {
            get { return Instance.FrameEngine.ControlEngine.ActorManager; }
        }
        public static UpdaterManager UpdaterManager
        {
            get { return Instance.FrameEngine.ControlEngine.UpdaterManager; }
        }
        public static StringManager StringManager
        {
            get { return Instance.FrameEngine.ControlEngine.StringManager; }
        }
        public static PathManager PathManager
        {
            get { return Instance.FrameEngine.ControlEngine.PathManager; }
        }
        public static ImageManager ImageManager
        {
            get { return Instance.FrameEngine.ControlEngine.ImageManager; }
        }
        public static SkinManager SkinManager
        {
            get { return Instance.FrameEngine.ControlEngine.SkinManager; }
        }
        /// <summary>
        /// Also an as-cast; null when the recent manager is not the Hword-specific type.
        /// </summary>
        public static HwordRecentManager RecentManager
        {
            get { return Instance.FrameEngine.ControlEngine.RecentManager as HwordRecentManager; }
        }
        #endregion

        #region native resource
        /// <summary>
        /// These resource sites and proxies are all filled by CreateNativeInstance and stay null
        /// until it runs.
        /// </summary>
        public ShapeEngineResSite ShapeEngineResSite { get; private set; }
        public UIEngineResSite UIEngineResSite { get; private set; }
        public EditorResSite EditorResSite { get; private set; }
        public ChartResSite ChartResSite { get; private set; }
        public DiagramEngineResSite DiagramResSite { get; private set; }
        public CHwordEngineProxy EngineProxy { get; private set; }
        public HwordVBAMacroMgrProxy VBAMacroMgrProxy { get; private set; }
        #endregion

        #region member
        /// <summary>
        /// Shared error slot that ProcessShellCommand reads after a failed open and resets to
        /// no-error when it handles the too-many-windows case.
        /// </summary>
        public static HwordDefine.FrameErrorType LastError { get; set; }

        /// <summary>
        /// Records whether ClearNativeMemory has run once, so a first-time request can be skipped
        /// after that.
        /// </summary>
        private bool m_ClearMemory;
        #endregion

        /// <summary>
        /// The constructor creates only managed objects: properties, the frame engine, and the edit
        /// extension started on the frame engine's control engine. The native side is left to
        /// CreateNativeInstance.
        /// </summary>
        private HwordApp()
        {
            m_ClearMemory = false;

            AppProperty = new HwordAppProperty();
            FrameEngine = new HwordFrameEngine();
            EditExt.Instance.Start(FrameEngine.ControlEngine, new Talretec.Office.Dlg.OfficeEditExtSite(FrameEngine.ControlEngine));
        }

        /// <summary>
        /// Builds one resource site per native engine on the control engine, then passes them to a
        /// new AppProxy. If the proxy reports an invalid native instance, it returns false before
        /// SetAppSite, so the proxy never receives this object as its site.
        /// </summary>
        public bool CreateNativeInstance(bool embedded)
        {
            ShapeEngineResSite = new ShapeEngineResSite(ControlEngine);
            UIEngineResSite = new UIEngineResSite(ControlEngine);
            EditorResSite = new EditorResSite(ControlEngine);
            ChartResSite = new ChartResSite(ControlEngine);
            DiagramResSite = new DiagramEngineResSite(ControlEngine);
            EngineProxy = new CHwordEngineProxy();
            VBAMacroMgrProxy = new HwordVBAMacroMgrProxy();

            AppProxy = new HwordAppProxy(ControlEngine.Framework as IOfficeFrameworkSiteCli, ShapeEngineResSite, UIEngineResSite, EditorResSite, ChartResSite, DiagramResSite);

            if (!AppProxy.IsValidNativeInstance())
            {
                return false;
            }
            AppProxy.SetAppSite(this);

            return true;
        }

        /// <summary>
        /// InitInstance runs first, then EngineSiteProxy is created, and only then the settings
        /// initialisers run. InitSecurityLevel and InitMacroVisibility return early while
        /// EngineSiteProxy is null, so calling them before its creation would apply nothing.
        /// </summary>
        public void InitAppEngine()
        {
            AppProxy.InitInstance();

            EngineSiteProxy = new CHwordEngineSiteProxy();

            InitSecurityLevel();
            InitMacroVisibility();
            InitOnlineAutoSave();
        }

        /// <summary>
        /// Returns the native post-initialisation result unchanged, for the caller to decide
        /// whether startup continues.
        /// </summary>
        public bool PostInitAppEngine()
        {
            return AppProxy.PostInitInstance();
        }

        /// <summary>
        /// ExitInstance is called before Dispose so the native side shuts down while the proxy is
        /// still alive. Each proxy is nulled after disposal, and the null checks let a second call
        /// skip them. The web browser utility is shut down and closed in every case.
        /// </summary>
        public void ExitAppEngine()
        {
            AppMain = null;

            if (AppProxy != null) AppProxy.ExitInstance();
            if (AppProxy != null) { AppProxy.Dispose(); AppProxy = null; }
            if (EngineSiteProxy != null) { EngineSiteProxy.Dispose(); EngineSiteProxy = null; }

            TalretecWebBrowserUtil.Shutdown();
            TalretecWebBrowserUtil.Close();
        }

        /// <summary>
        /// A first-time request (isFirst true) runs only if nothing has been cleared yet, while a
        /// later request always clears. For example, the calls true, true, false clear memory on
        /// the first and third calls only.
        /// </summary>
        public void ClearNativeMemory(bool isFirst)
        {
            if (isFirst && m_ClearMemory) return;
            m_ClearMemory = true;
            AppProxy.ClearMemory();
        }

        #region RegisterEvent
        /// <summary>
        /// Binds widget IDs and event names from the UI definition to the static handlers below. It
        /// runs once from Init, when the singleton is created.
        /// </summary>
        public void RegisterEvent()
        {
            FrameManager.RegisterEventHandler("IDC_Clipboard", "Initialized", new ViewEventHandler(clipboard_Initialized));
            FrameManager.RegisterEventHandler("IDC_Clipboard", "Uninitialized", new ViewEventHandler(clipboard_Uninitialized));

            // 개체
            FrameManager.RegisterEventHandler("IDC_InsertShapeToolBoxGallery", "ExecuteContextMenu", new ViewEventHandler(InsertShapeToolBoxGallery_ExecuteContexMenu));
            FrameManager.RegisterEventHandler("IDC_FontNameCombo", "DropDownOpened", new ViewEventHandler(FontNameCombo_DropDownOpened));
            FrameManager.RegisterEventHandler("IDC_FormatStyleToolBoxGallery", "ExecuteContextMenu", new ViewEventHandler(FormatStyleList_ExecuteContexMenu));
            FrameManager.RegisterEventHandler("IDC_FormatStyleList", "ExecuteContextMenu", new ViewEventHandler(FormatStyleList_ExecuteContexMenu));
            FrameManager.RegisterEventHandler("IDC_WS_StyleList", "ExecuteContextMenu", new ViewEventHandler(WSStyleList_ExecuteContexMenu));
        }

        /// <summary>
        /// Passes module registration straight to the native app proxy, which must already exist.
        /// </summary>
        public void RegisterDRMModule()
        {
            AppProxy.RegisterDRMModule();
        }

        #region Event Handler
        /// <summary>
        /// Registers the widget as the native clipboard site only when the sender really is the
        /// Clipboard widget; other senders are ignored.
        /// </summary>
        public static void clipboard_Initialized(object sender, EventArgs eventArgs)
        {
            Talretec.Office.Controls.Widgets.Clipboard widget = sender as Talretec.Office.Controls.Widgets.Clipboard;
            if (widget != null)
            {
                Instance.AppProxy.RegisterClipboardSite(widget as IClipboardSiteCli);
            }
        }

        /// <summary>
        /// Uses a direct cast, so the sender must be the Clipboard widget, or an
        /// InvalidCastException is thrown instead of the event being skipped.
        /// </summary>
        static void clipboard_Uninitialized(object sender, EventArgs eventArgs)
        {
            Instance.AppProxy.UnregisterClipboardSite((IClipboardSiteCli)(Talretec.Office.Controls.Widgets.Clipboard)sender);
        }

        /// <summary>
        /// Opens the insert-shape context menu anchored to the first added data item. It acts only
        /// when the arguments are ViewEventArgs.
        /// </summary>
        private static void InsertShapeToolBoxGallery_ExecuteContexMenu(object sender, EventArgs eventArgs)
        {
            Widget widget = sender as Widget;
            ViewEventArgs viewEventArgs = eventArgs as ViewEventArgs;
            if (viewEventArgs != null) ContextMenuManager.Open("IDC_InsertShapeMenu", widget, viewEventArgs.AddedDatas[0] as Widget, false);
        }

        /// <summary>
        /// When the sender is not itself a List, the list is taken from the first added data item.
        /// Before the menu opens, property 113 is set to -1 and property 112 to the list's execute
        /// index.
        /// </summary>
        private static void FormatStyleList_ExecuteContexMenu(object sender, EventArgs eventArgs)
        {
            Widget widget = sender as Widget;
            var list = widget as List;
            if (list == null)
            {
                ViewEventArgs viewEventArgs = eventArgs as ViewEventArgs;
                list = viewEventArgs.AddedDatas[0] as List; //KeyEventArgs의 경우 남은 sender를 아래에서 찾는다.
            }
            if (list != null)
            {
                // The style-list handler below sets the same two properties with their roles
                // swapped, so whichever list opened the menu is the one that carries the index.
                Instance.EngineSiteProxy.SetProperty(113, -1);
                Instance.EngineSiteProxy.SetProperty(112, list.ExecuteIndex);
                ContextMenuManager.Open("IDC_FormatStyleMenu", widget, list, false);
            }
        }

        /// <summary>
        /// Mirrors FormatStyleList_ExecuteContexMenu: it resolves the list the same way but sets
        /// 112 to -1 and 113 to the execute index, then opens the same menu.
        /// </summary>
        private static void WSStyleList_ExecuteContexMenu(object sender, EventArgs eventArgs)
        {
            Widget widget = sender as Widget;
            var list = widget as List;
            if (!(widget is List))
            {
                var viewEventArgs = eventArgs as ViewEventArgs;
                list = viewEventArgs.AddedDatas[0] as List; //KeyEventArgs의 경우 남은 sender를 아래에서 찾는다.
            }
            else
            {
                list = widget as List;
            }

            if (list != null)
            {
                Instance.EngineSiteProxy.SetProperty(112, -1);
                Instance.EngineSiteProxy.SetProperty(113, list.ExecuteIndex);
                ContextMenuManager.Open("IDC_FormatStyleMenu", widget, list, false);
            }
        }
        #endregion
        #endregion

        #region application
        /// <summary>
        /// Handles only registration, unregistration and embedded mode ahead of full startup; every
        /// other command type falls through with no effect here. ProcessShellCommand deals with
        /// these three command types again later.
        /// </summary>
        public void PreProcessShellCommand(CommandParser commandParser)
        {
            switch (commandParser.ShellCommand)
            {
                case CommandParser.ShellCommandType.AppRegister:
                    AppProxy.RegisterServer(true);
                    break;
                case CommandParser.ShellCommandType.AppUnregister:
                    AppProxy.RegisterServer(false);
                    break;
                case CommandParser.ShellCommandType.appEmbedded: // appEmbedded
                    AppProxy.SetEmbedded(true);
                    break;
            }
        }

        /// <summary>
        /// Restores a minimized window before activating it, then moves focus to the main view.
        /// </summary>
        public void RestoreAndActiveFrame(HwordFrame frame)
        {
            if (frame.FrameWindow.WindowState == WindowState.Minimized)
                frame.FrameWindow.WindowState = WindowState.Normal;
            frame.FrameWindow.Activate();
            frame.SetFocusMainView();
        }

        /// <summary>
        /// Returns whether the command activated anything. The returned value also gates the
        /// auto-save reload at the end.
        /// </summary>
        public bool ProcessShellCommand(CommandParser commandParser, bool isStart)
        {
            // Stays false unless a case sets it. The register and unregister cases never set it to
            // true, and FilePrint never does either, so those commands always return false.
            bool shellActivitionSuccess = false;
            // Set only in automation mode, to suppress the auto-save reload at the end.
            bool process2003OldReg = false;

            switch (commandParser.ShellCommand)
            {
                case CommandParser.ShellCommandType.FileNone:
                case CommandParser.ShellCommandType.FileNew:
                    {
                        // A new frame is created unless there is exactly one active frame that has
                        // no document and no launcher showing. Only that frame is reused, either
                        // by showing the launcher or by creating a new document in it.
                        HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                        if (frame == null || HwordFrameManager.Instance.GetFrameCount() > 1)
                        {
                            frame = HwordFrameManager.Instance.CreateFrame();
                        }
                        else if (frame.FrameWindow.Launcher.IsShow())
                        {
                            frame = HwordFrameManager.Instance.CreateFrame();
                        }
                        else if (frame.Document == null)
                        {
                            RestoreAndActiveFrame(frame);
                            // When the user has not turned off the launcher, it is shown and the
                            // frame listens for its Closed event. Otherwise a new document is
                            // created directly.
                            if (!RecentManager.GetLauncherDontShowAgain(PathManager.AppName))
                            {
                                if (FrameManager.CurrentFrame.Launcher != null)
                                {
                                    FrameManager.CurrentFrame.Launcher.Closed += frame.CurrentFrameLauncher_Closed;
                                    FrameManager.CurrentFrame.Launcher.Show(null, true);
                                }
                            }
                            else
                            {
                                shellActivitionSuccess = frame.NewDocument();
                            }
                        }
                        else
                        {
                            frame = HwordFrameManager.Instance.CreateFrame();
                        }
                        // Any non-null frame is activated and focused, and success is then set to
                        // true whatever NewDocument returned.
                        if (frame != null)
                        {
                            frame.FrameWindow.Activate();
                            if (frame.ActiveView != null)
                                frame.ActiveView.FocusViewHost();
                            frame.SetFocusMainView();
                            shellActivitionSuccess = true;
                        }
                    }
                    break;
                case CommandParser.ShellCommandType.FileOpen:
                    {
                        // Open flag 0 is passed for every path of this command.
                        int openFlag = 0;
                        // Set only when this command created the frame, so a failed open closes
                        // just that frame and never a frame that was already open.
                        HwordFrame createdFrame = null;
                        HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                        if (HwordFrameManager.Instance.GetFrameCount() == 0)//active frame이 없을 경우
                        {
                            // With no frames at all, the frame is created in the no-launcher mode;
                            // otherwise the active frame receives the documents.
                            frame = HwordFrameManager.Instance.CreateFrame(HwordDefine.FrameModeFlag.NormalNoRuncher);
                            createdFrame = frame;
                        }
                        // The frame is marked as opening, and its launcher is closed before any
                        // path is processed.
                        frame.IsOpeningDocument = true;
                        if (frame.FrameWindow != null)
                        {
                            frame.FrameWindow.Launcher.Close();
                        }

                        string[] argPaths = commandParser.SourcePaths;
                        // Each argument starts with an empty path and attribute 0; a failed
                        // protocol conversion leaves path empty, so nothing is opened for it.
                        foreach (string argPath in argPaths)
                        {
                            string path = string.Empty;
                            int attribute = 0;
                            if (HwordNativeUtilFuncCaller.IsNetfficeProtocol(argPath))
                            {
                                // Result 1 is the only case that produces a path to open, with
                                // attribute 8. Results 2 and 3 and any other value show an error
                                // and leave path empty.
                                uint NetfficeProtocolResult = HwordNativeUtilFuncCaller.ConvertNetfficeProtocolToUrl(argPath, ref path);
                                if (NetfficeProtocolResult == 1u)
                                {
                                    attribute = 8;
                                }
                                else if (NetfficeProtocolResult == 2u)
                                {
                                    Framework.ErrorMessageUsingKey("IDS_NETFFICE_PROTOCOL_ACCOUNT_NOT_MATCH");
                                }
                                else if (NetfficeProtocolResult == 3u)
                                {
                                    Framework.ErrorMessageUsingKey("IDS_NETFFICE_PROTOCOL_CONVERTING_USER_CANCEL");
                                }
                                else
                                {
                                    Framework.ErrorMessageUsingKey("IDS_NETFFICE_PROTOCOL_CONVERTING_FAIL");
                                }
                            }
                            else
                            {
                                // Paths without the protocol are mapped through the virtual file
                                // system and opened with attribute 0.
                                path = ControlEngine.VfsManager.ConvertProtocolToFilePath(argPath);
                            }

                            // A document that is already open counts as success without being
                            // opened again.
                            if (!String.IsNullOrEmpty(path))
                            {
                                if (!frame.IsOpenedDoc(path))
                                {
                                    //열려있는 문서가 아닌 경우 문서를 엽니다.
                                    if (!frame.OpenDocument(path, openFlag, attribute))
                                    {
                                        // Hitting the window limit resets LastError and breaks out
                                        // of the loop, so the remaining paths are not opened while
                                        // those already opened remain.
                                        if (LastError == HwordDefine.FrameErrorType.FrameError_TooManyWindow)
                                        {
                                            //에러 메시지 확인 후 가능한 만큼 새창 열기
                                            LastError = HwordDefine.FrameErrorType.FrameError_NoError;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        shellActivitionSuccess = true;
                                    }
                                }
                                else
                                {
                                    shellActivitionSuccess = true;
                                }
                            }

                            // The active frame is read again after each path, so layout refresh,
                            // focus and the final ShowFrame apply to whichever frame is active
                            // after the open.
                            frame = HwordFrameManager.Instance.ActiveFrame;
                            if (frame != null)
                            {
                                frame.FrameWindow.UpdateLayout();
                                frame.UpdateRullerInfo();
                                frame.FrameProxy.UpdateAllWindow();
                                NativeMethods.UpdateWindow(frame.FrameWindow.GetWindowHandle(true));
                                frame.FrameWindow.Activate();
                                if (frame.ActiveView != null)
                                    frame.ActiveView.FocusViewHost();
                                frame.SetFocusMainView();
                            }
                        }
                        // If no path opened, a frame created for this command is closed and false is returned,
                        // so the auto-save reload below never runs for a failed open.
                        if (!shellActivitionSuccess)
                        {
                            //pwc로 열시 아무 동작을 하지 않고 프로세스가 종료 되는 경우,
                            //active frame 이 있는 상태에서 프로세스가 종료 되면 문제를 일으키므로
                            //Root frame 에서 생성한 frame 이면 닫아준다.
                            if (createdFrame != null)
                            {
                                createdFrame.CloseFrame();
                            }
                            return false;
                        }
                        // Reached only when at least one path opened or was already open.
                        frame.ShowFrame(true);
                    }
                    break;
                case CommandParser.ShellCommandType.FileVfs:
                    {
                        // VFS paths are decoded in place and opened with flag and attribute 0, in
                        // the active frame or in a new FileOpen-mode frame when none exist.
                        HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                        if (HwordFrameManager.Instance.GetFrameCount() == 0)
                        {
                            frame = HwordFrameManager.Instance.CreateFrame(HwordDefine.FrameModeFlag.FileOpen);
                        }
                        string path = commandParser.SourcePath;
                        HwordNativeUtilFuncCaller.DecodeVfsPath(ref path);
                        shellActivitionSuccess = frame.OpenDocument(path, 0, 0);
                        frame = HwordFrameManager.Instance.ActiveFrame;
                        frame.ShowFrame(true);
                    }
                    break;
                // Registers the class and document objects only if a frame could be created.
                // process2003OldReg keeps this mode from loading auto-saved files.
                case CommandParser.ShellCommandType.appAutomated: // Automation server mode
                    if (HwordFrameManager.Instance.CreateFrame() != null)
                    {
                        AppProxy.RegisterClassObjects();
                        AppProxy.RegisterDocObject();
                        process2003OldReg = true;
                        shellActivitionSuccess = true;
                    }
                    else
                    {
                        shellActivitionSuccess = false;
                    }
                    break;
                // Embedded mode is set before the OLE-server frame is created. The document object
                // is registered even when frame creation fails, but success is true only when it
                // succeeds.
                case CommandParser.ShellCommandType.appEmbedded:
                    {
                        AppProxy.SetEmbedded(true);
                        HwordFrame frame = HwordFrameManager.Instance.CreateFrame(HwordDefine.FrameModeFlag.OleServerView);
                        if (frame != null)
                        {
                            shellActivitionSuccess = true;
                            frame.StartOleServerMode();
                        }
                        AppProxy.RegisterDocObject();
                    }
                    break;
                // Creates a frame and then registers the server; success is not set on either
                // branch.
                case CommandParser.ShellCommandType.AppRegister:
                    if (HwordFrameManager.Instance.CreateFrame() != null)
                    {
                        AppProxy.RegisterServer(true);
                    }
                    else
                    {
                        shellActivitionSuccess = false;
                    }
                    break;
                // Same as registration but with RegisterServer(false).
                case CommandParser.ShellCommandType.AppUnregister:
                    if (HwordFrameManager.Instance.CreateFrame() != null)
                    {
                        AppProxy.RegisterServer(false);
                    }
                    else
                    {
                        shellActivitionSuccess = false;
                    }
                    break;
                // A temporary frame opens the document with flag 1 and prints to the default
                // printer. The frame is closed afterwards whether or not the open succeeded.
                case CommandParser.ShellCommandType.FilePrint:
                    {
                        // !! Dialog가 Show를 호출하여 Frame이 보이게 되면 Print Dialog 아래로 Frame onpaint가 발생함. 
                        //이를 방지하기위해 printing중에는 paint를 그리지 않도록 Frame 에서 처리함.
                        HwordFrame frame = HwordFrameManager.Instance.CreateFrame();
                        if (frame != null)
                        {
                            string path = commandParser.SourcePath;
                            if (frame.OpenDocument(path, 1, 0))
                            {
                                frame.PrintDocFromShell(null, commandParser.PrintDefaultSetting);
                            }
                            frame.CloseFrame();
                        }
                    }
                    break;
                // Like FilePrint but prints to the named printer, and sets success when the
                // document opened.
                case CommandParser.ShellCommandType.FilePrintTo:
                    {
                        HwordFrame frame = HwordFrameManager.Instance.CreateFrame();
                        if (frame != null)
                        {
                            string path = commandParser.SourcePath;
                            if (frame.OpenDocument(path, 1, 0))
                            {
                                shellActivitionSuccess = true;
                                frame.PrintDocFromShell(commandParser.PrinterName, commandParser.PrintDefaultSetting);
                            }
                            frame.CloseFrame();
                        }
                    }
                    break;
                // An existing template file is opened as a template; a missing path creates a new
                // document instead. The frame is shown only when this case created it.
                case CommandParser.ShellCommandType.FileTempleteOpen:
                    {
                        bool newFrame = false;
                        HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                        if (HwordFrameManager.Instance.GetFrameCount() == 0)
                        {
                            newFrame = true;
                            frame = HwordFrameManager.Instance.CreateFrame(HwordDefine.FrameModeFlag.FileOpen);
                        }
                        string path = commandParser.SourcePath;

                        if (File.Exists(path))
                        {
                            shellActivitionSuccess = frame.OpenDocument(path, HwordDefine.OpenType.OPEN_NEWFRAME, HwordDefine.OpenAttr.TEMPLATEFILE_OPEN, false);
                        }
                        else
                        {
                            shellActivitionSuccess = frame.OpenNewDocument(false);
                        }
                        if (newFrame)
                        {
                            frame.ShowFrame(true);
                        }
                    }
                    break;
            }

            // Auto-saved files are loaded only at startup, after success, outside automation mode,
            // and only for FileOpen or FileNone. For example, FileNew at startup returns true but
            // skips the reload, and FileOpen with isStart false also skips it.
            if (shellActivitionSuccess && !process2003OldReg && isStart)
            {
                if (commandParser.ShellCommand == CommandParser.ShellCommandType.FileOpen || commandParser.ShellCommand == CommandParser.ShellCommandType.FileNone)
                {
                    if (HwordFrameManager.Instance.ActiveFrame != null && HwordFrameManager.Instance.ActiveFrame.FrameProxy != null)
                    {
                        HwordFrameManager.Instance.ActiveFrame.FrameProxy.LoadAutoSaveFiles();
                    }
                }
            }

            return shellActivitionSuccess;
        }
        #endregion

        #region Bridge API
        /// <summary>
        /// Bridge methods like this one give the native side read access to the frame list.
        /// </summary>
        public int GetFrameCount()
        {
            return HwordFrameManager.Instance.GetFrameCount();
        }

        /// <summary>
        /// An index with no frame gives null rather than a proxy.
        /// </summary>
        public HwordFrameProxy GetFrameByIndex(int index)
        {
            HwordFrame frame = HwordFrameManager.Instance.GetAt(index);
            if (frame == null) return null;
            return frame.FrameProxy;
        }
        #endregion

        /// <summary>
        /// Called exactly once, right after the singleton is assigned.
        /// </summary>
        private void Init()
        {
            RegisterEvent();
        }

        /// <summary>
        /// Null when no frame is active.
        /// </summary>
        public HwordFrameProxy GetActiveFrameProxy()
        {
            if (HwordFrameManager.Instance.ActiveFrame != null)
            {
                return HwordFrameManager.Instance.ActiveFrame.FrameProxy;
            }
            return null;
        }

        /// <summary>
        /// Copies the stored security level to the engine only when it lies between 0 and 3. For
        /// example, a stored 5 is ignored and the engine keeps its own level.
        /// </summary>
        public void InitSecurityLevel()
        {
            if (EngineSiteProxy == null) return;
            int securityLevel = RecentManager.GetSecurityLevel();
            if (0 <= securityLevel && securityLevel <= 3)
            {
                EngineSiteProxy.SetSecurityLevel(securityLevel);
            }
        }

        /// <summary>
        /// The reverse of InitSecurityLevel: the engine's current level is saved to recent settings
        /// only when it lies between 0 and 3.
        /// </summary>
        public void AddSecurityLevel()
        {
            if (EngineSiteProxy == null) return;
            int securityLevel = EngineSiteProxy.GetSecurityLevel();

            if (0 <= securityLevel && securityLevel <= 3)
            {
                RecentManager.AddSecurityLevel(securityLevel);
            }
        }

        /// <summary>
        /// Macro controls are visible (1) only when the option does not disable them and both VBA
        /// libraries exist in the application folder. Failing any one of these three checks gives
        /// 0.
        /// </summary>
        public void InitMacroVisibility()
        {
            if (EngineSiteProxy == null) return;
            int bShowHwpCtrl = Framework.IsOption("DisableHwordMacro") ? 0 : 1;
            // fb1135 기능 VBA Off일 경우 VBA 메뉴 숨김
            string path = TalretecOfficeModule.PathUtil.PathToAbsolute("${App}") + "\\TalretecVBAHI.dll";
            if (!File.Exists(path))
                bShowHwpCtrl = 0;
            path = TalretecOfficeModule.PathUtil.PathToAbsolute("${App}") + "\\TalretecVBA.dll";
            if (!File.Exists(path))
                bShowHwpCtrl = 0;
            EngineSiteProxy.SetMacroVisibility(bShowHwpCtrl);
        }

        /// <summary>
        /// Shuts down the whole WPF application, not a single frame.
        /// </summary>
        public void Quit()
        {
            Application.Current.Shutdown();
        }

        #region Agent
        public void BeginAgent(string message)
        {
        }

        public void EndAgent(string message)
        {
        }
        #endregion

        /// <summary>
        /// Runs the named actor with no argument object.
        /// </summary>
        public void RunActor(string actorName)
        {
            ActorManager.Run(actorName, null);
        }

        /// <summary>
        /// Detaches itself on the first close so it fires once per subscription. It then reapplies
        /// the online auto-save setup, and ignores senders that are not the views ContextMenu.
        /// </summary>
        public void DramezaSpaceTitleBarButtonMenuContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            if (!(sender is Talretec.Controls.Views.ContextMenu))
                return;

            var contextMenu = sender as Talretec.Controls.Views.ContextMenu;
            contextMenu.Closed -= DramezaSpaceTitleBarButtonMenuContextMenu_Closed;

            InitOnlineAutoSave();
        }
    }
}
