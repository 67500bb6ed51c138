using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Office.Dlg;
using HclEngineWrapper;

namespace Hcl
{
    /// <summary>
    /// What the spreadsheet program shares with its dialogs and the engine wrapper: the frame
    /// engine and its managers, the session values, and the program's answers to the wrapper
    /// (the current frame's marker, the open workbooks and their sheets). HclApp fills it when it
    /// is created.
    /// </summary>
    public sealed class HclDlgApp
    {
        private static HclDlgApp s_Instance = null;

        public static HclDlgApp Instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = new HclDlgApp();
                return s_Instance;
            }
        }

        private HclDlgApp()
        {
            AppProperty = new HclAppProperty();
        }

        public HclAppProperty AppProperty { get; private set; }

        public FrameEngine FrameEngine { get; set; }

        public ICurrentMakerGetter CurrentMakerGetter { get; set; }

        public IDocumentsManager DocumentsManager { get; set; }

        /// <summary>
        /// Whether the program's recent-file list and recent-info section are cleared on exit
        /// (HclApp.ResetRecentFile, ClearAppRegistry); off unless set.
        /// </summary>
        public bool isClearAppRegistry = false;

        public static CommandManager CommandManager { get { return Instance.FrameEngine.CommandManager; } }
        public static UxXmlLoader UxXmlLoader { get { return Instance.FrameEngine.UxXmlLoader; } }
        public static FrameManager FrameManager { get { return Instance.FrameEngine.FrameManager; } }
        public static DataSourceManager DataSourceManager { get { return Instance.FrameEngine.DataSourceManager; } }
        public static Engine ControlEngine { get { return Instance.FrameEngine.ControlEngine; } }
        public static OfficeFramework Framework { get { return ControlEngine.Framework as OfficeFramework; } }
        public static ContextMenuManager ContextMenuManager { get { return ControlEngine.ContextMenuManager; } }
        public static ActorManager ActorManager { get { return ControlEngine.ActorManager; } }
        public static StringManager StringManager { get { return ControlEngine.StringManager; } }
        public static PathManager PathManager { get { return ControlEngine.PathManager; } }
        public static ImageManager ImageManager { get { return ControlEngine.ImageManager; } }
        public static SkinManager SkinManager { get { return ControlEngine.SkinManager; } }
        public static RecentManager RecentManager { get { return ControlEngine.RecentManager; } }
    }
}
