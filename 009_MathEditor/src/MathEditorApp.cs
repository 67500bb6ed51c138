using System;
using System.Windows;

using TalretecMA = TalretecOfficeModule;
using Talretec.Frame;
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;

namespace MathEditor
{
    /// <summary>
    /// Process-wide singleton. Run builds the engine, shows the modal frame and tears down, and
    /// ExitInstance clears the instance so the next Instance access builds a fresh one.
    /// </summary>
    public sealed class MathEditorApp
    {
        private static MathEditorApp s_Instance = null;

        /// <summary>
        /// Update flags the actors hand the updater manager once an action ran.
        /// </summary>
        public enum UpdaterID
        {
            aIDU_EQUATION_MAIN = Updater.MathEditorUpdateFlag.RunActor,
        }


        /// <summary>
        /// This getter is not thread-safe. It is meant to be used from the UI thread that runs the
        /// modal frame.
        /// </summary>
        public static MathEditorApp Instance
        {
            get
            {
                if(s_Instance == null)
                    s_Instance = new MathEditorApp();
                return s_Instance;
            }
        }

        /// <summary>
        /// Returns null if the control engine's recent manager is not a MathEditorRecentManager. It
        /// throws if Engine has not been set by InitInstance yet.
        /// </summary>
        public MathEditorRecentManager RecentManager
        {
            get { return Instance.Engine.ControlEngine.RecentManager as MathEditorRecentManager; }
        }

        public Talretec.Frame.FrameEngine Engine { get; private set; }

        public MathAppModule.MathAppProxy AppProxy { get; private set; }

        public MathEditorFrame Frame { get; private set; }

        // 프레임명(MathEditor), 수식에디터명("Editor"), 2007한셀수식
        public string AppName { get; private set; }

		
		public string CultureName { get; private set; }

		
        public static UpdaterManager UpdaterManager
        {
            get
            {
                return Instance.Engine.ControlEngine.UpdaterManager;
            }
        }

        public TalretecMA.CMathDataSet EngineSet { get; private set; }

		
		public MathEditorApp()
        {
        }

        /// <summary>
        /// 개체에 대해 초기화를 수행한다
        /// </summary>
        /// <param name="managedSet"> 관리될 데이터들이 swig를 통해 포인터가 넘겨저온 객체</param>
        /// <param name="ownerHandle"> 부모 윈도우핸들 넘겨저온 포인터(다른출처영역의 Window 객체핸들)</param>
        public bool InitInstance(TalretecMA.CMathDataSet managedSet, IntPtr ownerHandle)
        {
        
            // 기본적인 엔진과 실행에 필요한 사항들에 대해 다른 개체들을 생성한다
            Engine              = new Talretec.Frame.FrameEngine();

            // The factory and manager must be set before Engine.Init, so commands are created as
            // MathEditorCommand and their action IDs can be bound.
            Engine.CommandManager.CommandFactory        = new MathEditorCommandFactory();
            Engine.CommandManager.AppCommandManager     = new MathEditorCommandManager();

            Engine.ControlEngine = new OfficeDlgControlEngine(new Talretec.Office.Dlg.OfficeFramework(),true,true,true,false,false);
            Engine.ControlEngine.RecentManager              = new MathEditorRecentManager();
            Engine.ControlEngine.ActorManager.ActorFactory  = new Actor.MathEditorActorFactory();
            Engine.ControlEngine.UpdaterManager.UpdaterFactory = new Updater.MathEditorUpdaterFactory();

            // CultureName must already be set, which Run does before calling InitInstance.
            Engine.Init("hoffice", "120", "MathEditor", null, null, CultureName);

            Engine.ControlEngine.ContextMenuManager.RegisterFactory
                (new Talretec.Office.Controls.Manager.ContextMenuFactory(Engine.ControlEngine));

            Talretec.Office.Controls.LoaderRegister.Register(Engine);

            // EngineSet and AppProxy must exist before the frame is built, because the frame and
            // view call into AppProxy.
            EngineSet           = managedSet;
            AppProxy            = new MathAppModule.MathAppProxy();
            // The frame constructor creates the window but does not show it. The native frame and
            // view are created later, in its Loaded handler.
            Frame               = new MathEditorFrame(ownerHandle);

            // 실제 네이티브 부분에 대한 초기화를 수행
            return AppProxy.InitInstance(EngineSet);
        }

        /// <summary>
        /// 수식을 종료하는 명령어를 받았을때 이를 처리하는 곳
        /// </summary>
        public void ExitInstance()
        {
            // 네이티브 부분에 대해 종료 명령어를 전달
            AppProxy.ExitInstance();

            // 각 변수들을 초기화
            AppProxy.Dispose();
            // Frame and AppProxy are released here, so nothing may touch them after ExitInstance.
            AppProxy = null;
            Frame = null;
            // Instance is cleared before Engine.Init, but Engine is still read through this
            // object's own field, so the re-init here is unaffected.
            s_Instance = null;

            Engine.Init("hoffice", "120", AppName); // frame 데이터를 초기화
        }

        /// <param name="appName">한셀인지 한워드인지 프리젠테이션인지 한셀 수식인지 : 이름이 다른 이유
        /// ? MathCommander -> "MathEditor" : )한셀 수식
        /// ? HMathEditorXControl -> "Editor" : )한셀 수식
        /// ? HCell -> "HCell" : )한셀
        /// ? HWord -> "HWord" : )한워드
        /// ? HShow -> "HShow" : )한쇼</param>
        /// <param name="cultureName">국가 로케일</param>
        /// <param name="managedSet">수식에셋같은 관리 데이터 포인터</param>
        /// <param name="ownerHandle">부모 윈도우 핸들 전달 포인터</param>
        public void Run(string appName, string cultureName, TalretecMA.CMathDataSet managedSet, IntPtr ownerHandle)
        {
            AppName = appName;
			CultureName = cultureName;
			// If native initialisation fails, the frame is never shown and ExitInstance is
			// skipped.
			if (!InitInstance(managedSet, ownerHandle))
				return;

            // This blocks until the modal frame closes, and only then does teardown run.
            ShowFrame();

            ExitInstance();
        }

        private void ShowFrame()
        {
            Frame.ShowDialog();
        }

    }
}
