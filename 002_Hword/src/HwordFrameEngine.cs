/*
 * Builds the word processor's frame engine. The constructor puts the application's own command,
 * actor, updater, context-menu, recent-file and space-config components in place, and the override
 * of Init adds application setup on top of the base Init. After the base Init runs, Init creates
 * the watermark preview helper and registers the dialog preview widget loaders. It then registers
 * the workspace and context-menu factories. Last, it turns commands on or off through SetIsCustom
 * according to framework options. Most of those calls hide commands, so blocks that overlap only
 * repeat a hide, and BugBoard and LanguageDlg are each set in both branches of their option.
 */
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Office.Controls;
using Talretec.Office.Controls.Manager;
using Talretec.Office.Dlg;
using HwordAppModule;

namespace Hword
{
    public class HwordFrameEngine : FrameEngine
    {
        /// <summary>
        /// Assigned only in Init, so it stays null between construction and the call to Init.
        /// </summary>
        public HwordWaterMarkPreviewUtil WaterMarkPreviewUtil { get; private set; }

        /// <summary>
        /// The word processor's own command factory, office control engine and framework, actor
        /// and updater factories and managers are registered before Init, which reads them.
        /// </summary>
        public HwordFrameEngine()
            : base(false)
        {
            CommandManager.CommandFactory = new HwordCommandFactory();
            CommandManager.AppCommandManager = new HwordCommandManager();
            // The actor, updater, context-menu and recent managers below are all reached through
            // this engine, so it must be assigned before them.
            ControlEngine = new OfficeDlgControlEngine(new HwordOfficeFramework(), false, false, false, false, false);
            ControlEngine.ActorManager.ActorFactory = new Actor.HwordActorFactory();
            ControlEngine.UpdaterManager.UpdaterFactory = new Updater.HwordUpdaterFactory();
            // Init later registers a factory on this manager, so it must exist before Init runs.
            ControlEngine.ContextMenuManager = new HwordContextMenuManager(ControlEngine);
            ControlEngine.RecentManager = new HwordRecentManager();
            (ControlEngine as OfficeControlEngine).TalretecSpaceConfigManager = new HwordSpaceConfigManager();
        }
        /// <summary>
        /// Returns a new engine that has not been initialised; the caller still has to call Init on
        /// it.
        /// </summary>
        public override FrameEngine Create()
        {
            return new HwordFrameEngine();
        }
        public override bool Init(string productName, string versionName, string appName, string uxXmlName = null, string skinName = null, string cultureName = null, string helpMainUrl = null)
        {
            // The base Init must run first because it reads the factories and managers that the
            // constructor assigned.
            base.Init(productName, versionName, appName, uxXmlName, skinName, cultureName, helpMainUrl);
            WaterMarkPreviewUtil = new HwordWaterMarkPreviewUtil(this);
            // The watermark gallery's texts, colours and angles come from the data sources just readied.
            WaterMarkPreviewUtil.Init();

            //联机预览
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "FontDlgPreview", new Dlg.FontDlgPreviewLoader(this));
            // As with FontDlgPreview above, each registration maps a widget node name in the UX
            // XML to a loader that holds this engine, so the names here must match the widget
            // names used in the layout XML.
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "SetupPaperDlgPreview", new Dlg.SetupPaperDlgPreviewLoader(this));
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "ParaNumberStyleDlgPreview", new Dlg.ParaNumberStyleDlgPreviewLoader(this));
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "RubyTextPreview", new Dlg.RubyTextPreviewLoader(this));
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "ParaDlgPreview", new Dlg.ParaDlgPreviewLoader(this));
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "BorderDlgPreview", new Dlg.BorderDlgPreviewLoader(this));
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "PageBorderDlgPreview", new Dlg.PageBorderDlgPreviewLoader(this));
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "ShadingDlgPreview", new Dlg.ShadingDlgPreviewLoader(this));
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "MultiLevelListDlgPreview", new Dlg.MultiLevelListDlgPreviewLoader(this));
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "ChangeTextDirectionDlgPreview", new Dlg.ChangeTextDirectionDlgPreviewLoader(this));
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "BulletDlgPreview", new Dlg.BulletDlgPreviewLoader(this));
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "TwoLinesInOneDlgPreview", new Dlg.TwoLinesInOneDlgPreviewLoader(this));
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "CombineCharsDlgPreview", new Dlg.CombineCharsDlgPreviewLoader(this));
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "ColumnConfigDlgPreview", new Dlg.ColumnConfigDlgPreviewLoader(this));
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "StyleDlgPreview", new Dlg.StyleDlgPreviewLoader(this));
            UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "FileTemplateDlgPreview", new Dlg.FileTemplateDlgPreviewLoader(this));


            // 注册工作区的Item工厂
            UxXmlLoader.RegisterWorkspaceItemFactory(new HwordWorkspaceItemFactory());

            // 注册右键菜单的工厂
            ControlEngine.ContextMenuManager.RegisterFactory(new ContextMenuFactory(ControlEngine));

            // 注册controls库和模块的旧控件
            LoaderRegister.Register(this);

            // 默认隐藏AI相关的菜单（OfficeTalk 工作区和翻译命令）
            CommandManager.SetIsCustom("OfficeTalkWorkspace", false);
            //AI翻译功能
            CommandManager.SetIsCustom("TranslatePara", false);
            CommandManager.SetIsCustom("TranslateButton", false);
            CommandManager.SetIsCustom("TranslateDoc", false);
            CommandManager.SetIsCustom("TranslatePara", false);
            CommandManager.SetIsCustom("TranslateText", false);

            //禁用在线服务
            if (HwordApp.Framework.IsOption("DisableOnlineService"))
            {
                // Runs only when DisableOnlineService is set; without that option these commands
                // keep whatever visibility they already had.
                CommandManager.SetIsCustom("Online", false);
                CommandManager.SetIsCustom("MellevanConnectDlg", false);
                CommandManager.SetIsCustom("DropboxDlg", false);
                CommandManager.SetIsCustom("GoogleDriveDlg", false);
                CommandManager.SetIsCustom("YandexDiskDlg", false);
                CommandManager.SetIsCustom("SendButton", false);
                CommandManager.SetIsCustom("InsertMergeFieldButton", false);
                CommandManager.SetIsCustom("Rules", false);
                CommandManager.SetIsCustom("MoveRecord", false);
            }

            // BugBoard is set in both branches, so it ends up shown only when EnableBugBoard is
            // present.
            if (HwordApp.Framework.IsOption("EnableBugBoard"))
            {
                CommandManager.SetIsCustom("BugBoard", true);
            }
            else
            {
                CommandManager.SetIsCustom("BugBoard", false);
            }

            //界面多语言：TalroTo 选项下显示语言设置
            if (HwordApp.Framework.IsOption("TalroTo"))
            {
                // Under the TalroTo option the language dialog is shown while several other
                // commands are hidden.
                CommandManager.SetIsCustom("LanguageDlg", true);
                CommandManager.SetIsCustom("DropboxDlg", false);
                CommandManager.SetIsCustom("DownloadThemes", false);
                CommandManager.SetIsCustom("CollapseTalroTo", false);
                CommandManager.SetIsCustom("DocStatisticsDlg", false);
            }
            else
            {
                // Without TalroTo the language dialog is hidden, and LightSize alone changes
                // nothing, because the next block needs both options.
                CommandManager.SetIsCustom("LanguageDlg", false);
            }

            //隐藏部分菜单：去除第三方服务依赖后不可用的功能接口
            if (HwordApp.Framework.IsOption("TalroTo") && HwordApp.Framework.IsOption("LightSize"))
            {
                //快捷菜单功能
                CommandManager.SetIsCustom("SearchDic", false);
                //在线服务
                CommandManager.SetIsCustom("Online", false);
                // The TalroTo plus LightSize combination hides these services even when
                // DisableOnlineService is not set; hiding a command twice is harmless.
                CommandManager.SetIsCustom("MellevanConnectDlg", false);
                CommandManager.SetIsCustom("DropboxDlg", false);
                CommandManager.SetIsCustom("GoogleDriveDlg", false);
                CommandManager.SetIsCustom("YandexDiskDlg", false);
                //插入/产品库
                CommandManager.SetIsCustom("InsertClipartDlg", false);
                //图片编辑/人像照片
                CommandManager.SetIsCustom("EditPicHanPhoto", false);
                //插入并填充/产品库
                CommandManager.SetIsCustom("FillInsertClipartDlg", false);
                //工具/词典
                CommandManager.SetIsCustom("DicDlg", false);
            }

            // Returns true once every registration and visibility setting above has been applied.
            return true;
        }
    }
}
