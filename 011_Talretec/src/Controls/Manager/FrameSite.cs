namespace Talretec.Controls.Manager
{
    #region Using Directives
    
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using Talretec.Controls;
    using Talretec.Controls.Views;

    using Talretec.Foundation.UI.Addin;

    #endregion
    
    /// <summary>
    /// FrameSite
    /// </summary>
    public sealed class FrameSite : IUxXmlLoaderSite, IFrameManagerSite, ICommandManagerSite, IDisposable
    {
        //Data Member
        #region Private Data Member

        private IFrameManagerSite frameManagerSite;
        private ICommandManagerSite commandManagerSite;
        private IUxXmlLoaderSite uxXmlLoaderSite;
        private bool disposed = false;
        #endregion
        //constructors
        #region Constructors and Destructor

        public AddinManager AddinManager { get; private set; }

        /// <summary>
        /// Only managed teardown happens here; there is no finalizer. After this call every
        /// forwarding member except AddinManager throws NullReferenceException, because the three
        /// site references are cleared.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated calls a no-op. AddinManager is left as it is.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.frameManagerSite = null;
                this.commandManagerSite = null;
                this.uxXmlLoaderSite = null;
            }

            this.disposed = true;
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Initialize function.
        /// </summary>
        /// <param name="uxXmlLoaderSite">IUxXmlLoaderSite</param>
        /// <param name="frameManager">IFrameManagerSite</param>
        /// <param name="commandManager">ICommandManagerSite</param>
        /// 
        public void Init( IUxXmlLoaderSite uxXmlLoaderSite, IFrameManagerSite frameManager, ICommandManagerSite commandManager)
        {
            // Init must run before any other member. Until then the site fields are null and every
            // forwarding call throws. A second call replaces the sites without releasing the old
            // ones.
            frameManagerSite = frameManager;
            commandManagerSite = commandManager;
            this.uxXmlLoaderSite = uxXmlLoaderSite;
        }

        /// <summary>
        /// Every loader member passes straight to the IUxXmlLoaderSite given to Init. Null and
        /// failure handling is whatever that site does.
        /// </summary>
        public Talretec.Controls.Views.View LoadView(string fileName, ContainerType containerType)
        {
            return this.uxXmlLoaderSite.LoadView(fileName, containerType);
        }

        public Talretec.Controls.Views.View LoadView(
            System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            return this.uxXmlLoaderSite.LoadView(node, containerType, args);
        }

        public void LoadDialog(Talretec.Controls.Views.Dialog dialog)
        {
            this.uxXmlLoaderSite.LoadDialog(dialog);
        }

        public ShortCut LoadShortCut(ShortCutMode mode, System.Xml.XmlNode node)
        {
            return this.uxXmlLoaderSite.LoadShortCut(mode, node);
        }

        public IList<ShortCutMap> LoadShortCutMaps()
        {
            return this.uxXmlLoaderSite.LoadShortCutMaps();
        }

        public IDictionary<string, Talretec.Controls.Views.ContextMenu> LoadContextMenus()
        {
            return this.uxXmlLoaderSite.LoadContextMenus();
        }

        public IDictionary<string, Talretec.Controls.Views.SmartTag> LoadSmartTags()
        {
            return this.uxXmlLoaderSite.LoadSmartTags();
        }

        public void LoadCommandAttr(string outerXml, Command command)
        {
            this.uxXmlLoaderSite.LoadCommandAttr(outerXml, command);
        }

        public void LoadCommandPropertyAttr(string outerXml, Command command)
        {
            this.uxXmlLoaderSite.LoadCommandPropertyAttr(outerXml, command);
        }

        public void LoadDataSourceChildren(string xml, DataSource dataSource)
        {
            this.uxXmlLoaderSite.LoadDataSourceChildren(xml, dataSource);
        }

        /// <summary>
        /// 전역으로 사용하는 FontFamily
        /// 실행 중 Dialog 가 생성될 때마다 이 설정값으로 FontFamily를 지정함.
        /// </summary>
        public FontFamily CurrentFontFamily
        {
            // The value lives on the frame manager site, not here. DlgManager.LoadDialog reads it
            // when each dialog is loaded, so a change affects dialogs loaded afterwards.
            get
            {
                return this.frameManagerSite.CurrentFontFamily;
            }
            set
            {
                this.frameManagerSite.CurrentFontFamily = value;
            }
        }

        /// <summary>
        /// Gets current frame.
        /// </summary>
        public FrameWindow CurrentFrame
        {
            get
            {
                return this.frameManagerSite.CurrentFrame;
            }
        }

        /// <summary>
        /// Gets or sets whether using RTL mode.
        /// </summary>
        public bool IsRtlLayout
        {
            // DlgManager.LoadDialog reads this flag to set each new dialog's FlowDirection.
            // Windows that are already open only change through DlgManager.UseRtlLayout.
            get { return this.frameManagerSite.IsRtlLayout; }
            set { this.frameManagerSite.IsRtlLayout = value; }
        }

        /// <summary>
        /// Gets or sets whether using ToolTip Mode.
        /// </summary>
        public bool IsBallonTip
        {
            get { return this.frameManagerSite.IsBallonTip; }
            set { this.frameManagerSite.IsBallonTip = value; }
        }

        /// <summary>
        /// Gets or sets whether using ToastTip.
        /// </summary>
        public bool IsShowToastTip
        {
            get { return this.frameManagerSite.IsShowToastTip; }
            set { this.frameManagerSite.IsShowToastTip = value; }
        }

        /// <summary>
        /// Gets or sets whether using RecentFileList.
        /// </summary>
        public bool IsShowRecentFileList
        {
            get { return this.frameManagerSite.IsShowRecentFileList; }
            set { this.frameManagerSite.IsShowRecentFileList = value; }
        }

        /// <summary>
        /// Gets or sets whether using RecentFileList to other program.
        /// </summary>
        public bool UseOtherAppRecentFileList
        {
            get { return this.frameManagerSite.UseOtherAppRecentFileList; }
            set { this.frameManagerSite.UseOtherAppRecentFileList = value; }
        }

        /// <summary>
        /// Gets or sets whether using RecentFileList File.
        /// </summary>
        public bool UseTempFileRecentFileList
        {
            get { return this.frameManagerSite.UseTempFileRecentFileList; }
            set { this.frameManagerSite.UseTempFileRecentFileList = value; }
        }

        /// <summary>
        /// Gets or sets whether showing font name's preview while scroll
        /// </summary>
        public bool IsFontNamePreview
        {
            get { return this.frameManagerSite.IsFontNamePreview; }
            set { this.frameManagerSite.IsFontNamePreview = value; }
        }

        /// <summary>
        /// Gets or sets whether showing category of font name.
        /// </summary>
        public bool IsCategoryFontNameCombo
        {
            get { return this.frameManagerSite.IsCategoryFontNameCombo; }
            set { this.frameManagerSite.IsCategoryFontNameCombo = value; }
        }

        /// <summary>
        /// Gets or sets whether showing recent font name.
        /// </summary>
        public bool HasRecentFontName
        {
            get { return this.frameManagerSite.HasRecentFontName; }
            set { this.frameManagerSite.HasRecentFontName = value; }
        }

        /// <summary>
        /// Gets or sets whether showing drameza fonts on top.
        /// </summary>
        public bool DramezaFontsOnTop
        {
            get { return this.frameManagerSite.DramezaFontsOnTop; }
            set { this.frameManagerSite.DramezaFontsOnTop = value; }
        }

        /// <summary>
        /// Gets or sets recent file mas amount
        /// </summary>
        public int MaxRecentFileCount
        {
            get { return this.frameManagerSite.MaxRecentFileCount; }
            set { this.frameManagerSite.MaxRecentFileCount = value; }
        }

        /// <summary>
        /// Gets or sets recent font name max amount
        /// </summary>
        public int MaxRecentFontCount
        {
            get { return this.frameManagerSite.MaxRecentFontCount; }
            set { this.frameManagerSite.MaxRecentFontCount = value; }
        }

        /// <summary>
        /// Gets or sets whether enabling SmartTag
        /// </summary>
        public bool IsEnabledSmartTag
        {
            get { return this.frameManagerSite.IsEnabledSmartTag; }
            set { this.frameManagerSite.IsEnabledSmartTag = value; }
        }

        /// <summary>
        /// Gets or sets whether user prefer warning when show real file with unlicensed font.
        /// </summary>
        public bool IsNotifyUnLicenseFont
        {
            get { return this.frameManagerSite.IsNotifyUnLicenseFont; }
            set { this.frameManagerSite.IsNotifyUnLicenseFont = value; }
        }

        /// <summary>
        /// Gets ShortCutMaps.
        /// </summary>
        public IDictionary<ShortCutMode, ShortCutMap> ShortCutMaps
        {
            get
            {
                return this.frameManagerSite.ShortCutMaps;
            }
        }

        /// <summary>
        /// Align FrameWindow in Tile
        /// </summary>
        public void WindowAlignTile(int type)
        {
            this.frameManagerSite.WindowAlignTile(type);
        }

        /// <summary>
        /// Align FrameWindow in Cascade
        /// </summary>
        public void WindowAlignCascade()
        {
            this.frameManagerSite.WindowAlignCascade();
        }

        /// <summary>
        /// Minimize all FrameWindow
        /// </summary>
        public void WindowMinimizeAll()
        {
            this.frameManagerSite.WindowMinimizeAll();
        }

        /// <summary>
        /// Occurs when a all child frame closed.
        /// </summary>
        public event EventHandler AllFrameClosed
        {
            // Handlers are attached to the frame manager site itself, so they stay attached to
            // that object even after this wrapper is disposed. Remove handlers before Dispose,
            // because after it the remove accessor throws.
            add
            {
                this.frameManagerSite.AllFrameClosed += value;
            }
            remove
            {
                this.frameManagerSite.AllFrameClosed -= value;
            }
        }

        /// <summary>
        /// Change skin
        /// </summary>
        /// <param name="skinName">skin name</param>
        public void ChangeSkin(string skinName, bool isPreview = false)
        {
            frameManagerSite.ChangeSkin(skinName, isPreview);
        }

        /// <summary>
        /// Change culture
        /// </summary>
        /// <param name="cultureName">culture name</param>
        public void ChangeCulture(string cultureName)
        {
            frameManagerSite.ChangeCulture(cultureName);
        }

        /// <summary>
        /// Change uxml
        /// </summary>
        /// <param name="uxXmlName">uxXmlName name</param>
        public void ChangeUxXml(string uxXmlName, bool restoreWorkspace = false)
        {
            frameManagerSite.ChangeUxXml(uxXmlName, restoreWorkspace);
        }

        /// <summary>
        /// Update Frame.
        /// </summary>
        /// <param name="flag">UpdateFlag</param>
        public void Update(int flag, Talretec.Controls.Views.FrameWindow.UpdatePriority updatePriority = Talretec.Controls.Views.FrameWindow.UpdatePriority.Loaded)
        {
            this.frameManagerSite.Update(flag, updatePriority);
        }

        /// <summary>
        /// Update controls with the given CommandName
        /// </summary>
        /// <param name="id">CommandName</param>
        public void UpdateWorkspace(string id)
        {
            this.frameManagerSite.UpdateWorkspace(id);
        }

        /// <summary>
        /// Returns Frames
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, FrameWindow> GetFrames()
        {
            return this.frameManagerSite.GetFrames();
        }

        /// <summary>
        /// Gets first shortcut string
        /// </summary>
        /// <param name="commandName">command name</param>
        /// <returns>FirstShortCutKey</returns>
        public string GetFirstShortCutString(string commandName)
        {
            return this.frameManagerSite.GetFirstShortCutString(commandName);
        }

        /// <summary>
        /// frame을 활성화 한다.
        /// </summary>
        /// <param name="frameId">frameId</param>
        /// <returns>활성화 성공 여부.</returns>
        public bool Activate(string frameId)
        {
            return this.frameManagerSite.Activate(frameId);
        }

        /// <summary>
        /// Last actived windows.
        /// </summary>
        public List<FrameWindow> GetSortedFrames()
        {
            return this.frameManagerSite.GetSortedFrames();
        }
        #endregion
        #region Native Function
        /// <summary>
        /// Gets or sets whether auto frame activate.
        /// </summary>
        public bool IsEnabledAutoActivate
        {
            get { return this.frameManagerSite.IsEnabledAutoActivate; }
            set { this.frameManagerSite.IsEnabledAutoActivate = value; }
        }

        /// <param name="frameWindow">frame window</param>
        /// <returns>result</returns>
        public bool ActivateEnabledWindow(FrameWindow frameWindow)
        {
            return this.frameManagerSite.ActivateEnabledWindow(frameWindow);
        }

        /// <summary>
        /// Find huipmain handle.
        /// </summary>
        /// <returns>handle</returns>
        public IntPtr FindSystemDialogHandle()
        {
            return this.frameManagerSite.FindSystemDialogHandle();
        }

        /// <summary>
        /// Gets system dialog handle.
        /// </summary>
        /// <param name="frameWindow">frame wnd</param>
        /// <returns>handle</returns>
        public IntPtr GetSystemDialogHandle(FrameWindow frameWindow)
        {
            // A null frame returns IntPtr.Zero here and never reaches the frame manager site. This
            // is the only argument check in the class.
            if (frameWindow == null)
            {
                return IntPtr.Zero;
            }

            return this.frameManagerSite.GetSystemDialogHandle(frameWindow);
        }

        /// <summary>
        /// Enables native views
        /// </summary>
        /// <param name="enable">true/false</param>
        public void EnableNativeViews(bool enable)
        {
            this.frameManagerSite.EnableNativeViews(enable);
        }

        /// <summary>
        /// Allows drop or not
        /// </summary>
        /// <param name="allowDrop">Allow drop or not</param>
        public void AllowDrop(bool allowDrop)
        {
            this.frameManagerSite.AllowDrop(allowDrop);
        }

        /// <summary>
        /// Gets Frames
        /// </summary>
        public IDictionary<string, FrameWindow> Frames
        {
            get
            {
                return this.frameManagerSite.Frames;
            }
        }
        #endregion
        #region Command
        #region Public Methods
        /// <summary>
        /// 등록된 모든 Commands.
        /// </summary>
        public IDictionary<string, Command> Commands
        {
            // This and all later command members forward to the ICommandManagerSite given to Init,
            // with no checks of their own.
            get
            {
                return this.commandManagerSite.Commands;
            }
        }

        /// <summary>
        /// 명령어 이름으로 Command 객체를 검색한다.
        /// </summary>
        /// <param name="commandName">명령어 이름</param>
        /// <returns>찾은 Command 객체</returns>
        public Command GetCommand(string commandName)
        {
            return this.commandManagerSite.GetCommand(commandName);
        }

        /// <summary>
        /// 액션 ID로 Command 객체를 검색한다.
        /// </summary>
        /// <param name="actionId">액션 ID</param>
        /// <returns>찾은 Command 객체</returns>
        public Command GetCommand(int actionId)
        {
            return this.commandManagerSite.GetCommand(actionId);
        }

        /// <summary>
        /// 액터 이름을 가져온다.
        /// </summary>
        /// <param name="commandName">명령어 이름</param>
        /// <returns>액터 이름</returns>
        public string GetActorName(string commandName)
        {
            return this.commandManagerSite.GetActorName(commandName);
        }

        /// <summary>
        /// 해당 명령어가 Disable 되었는지 검사
        /// </summary>
        /// <param name="commandName">명령어 이름</param>
        /// <returns>검사 결과.</returns>
        public bool IsEnabled(string commandName)
        {
            return this.commandManagerSite.IsEnabled(commandName);
        }

        /// <summary>
        /// 실행전 도큐먼트 DRM 체크.
        /// </summary>
        public bool CheckDRMExecute(Command command, FrameWindow currentFrame)
        {
            return this.commandManagerSite.CheckDRMExecute(command, currentFrame);
        }

        /// <summary>
        /// UI 표시전 도큐먼트 DRM 체크.
        /// </summary>
        /// <param name="command">호출한 커맨드.</param>
        /// <param name="flag">UI 표시 옵션.</param>
        /// <returns>true/false</returns>
        public bool CheckDRMEnable(Command command, int flag, FrameWindow currentFrame)
        {
            return this.commandManagerSite.CheckDRMEnable(command, flag, currentFrame);
        }

        /// <summary>
        /// 실행전 도큐먼트 DRM 체크.
        /// </summary>
        /// <param name="filename">파일이름. 확장자 포함.</param>
        /// <returns>true/false</returns>
        public bool CheckDRMInsertEnabled(string filename)
        {
            return this.commandManagerSite.CheckDRMInsertEnabled(filename);
        }

        /// <summary>
        /// AddinManager을 설정한다.
        /// </summary>
        /// <param name="addinManager">AddinManager</param>
        public void SetAddinManager(AddinManager addinManager)
        {
            // This is the only place AddinManager is set. It is independent of Init and is not
            // cleared by Dispose.
            this.AddinManager = addinManager;
        }

        #endregion
        #endregion
    }
}
