/*
 * Implements the user interface settings dialog: a theme selector with reset, a keyboard-sound
 * option, a tab for editing the toolbox (ribbon tabs, panels, separators, commands) and the
 * toolbars of the selected theme, and a tab for assigning keyboard shortcuts to commands.
 * Everything is keyed by the theme name stored in the Tag of the theme combo's selected item.
 * Per-theme frame engines, frame and shortcut XML handlers, command groups and command list data
 * sources are created on first request and cached in dictionaries. Each edit is applied first to
 * the XML handler by node Guid and mirrored into the tree views only when the handler reports
 * success. Handlers are written to per-user files on OK, or when switching themes after a
 * Yes/No/Cancel prompt, and Dispose releases the caches and exits the per-theme engines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using Talretec.Frame.UxXml;
using Talretec.Util;
using Panels = Talretec.Controls.Panels;
using Views = Talretec.Controls.Views;
using Widgets = Talretec.Controls.Widgets;

namespace Talretec.Frame.Dlg
{
#pragma warning disable CA1001 // 형식에 삭제 가능한 필드가 있음
    /// <summary>
    /// 사용자 인터페이스 설정 대화상자.
    /// </summary>
    public sealed class UserConfigDlg : Controls.Views.Dialog
#pragma warning restore CA1001 // 형식에 삭제 가능한 필드가 있음
    {
        /// <summary>
        /// UxXml Assembly.
        /// </summary>
        private Assembly? appUxXmlAssembly;

        /// <summary>
        /// 프레임 엔진.
        /// </summary>
        private Dictionary<string, FrameEngine>? frameEngines;

        /// <summary>
        /// 명령어 그룹 데이터.
        /// </summary>
        private Dictionary<string, Dictionary<string, Controls.CommandGroup>>? commandGroupData;

        /// <summary>
        /// 전체 명령어 그룹 이름 문자열 아이디.
        /// </summary>
        private string IDS_AllCommand;

        /// <summary>
        /// 수정된 UI 팔레트 구분용 문자열 아이디.
        /// </summary>
        private string IDS_Customized;

        /// <summary>
        /// "(구분선)" 문자열 아이디.
        /// </summary>
        private string IDS_Separator;

        /// <summary>
        /// 사용자 도구 메뉴 탭 이름에 추가할 문자열.
        /// </summary>
        private string IDS_CustomMenuTab;

        #region [First Tab] Controls

        /// <summary>
        /// 테마 이름 콤보박스 컨트롤.
        /// </summary>
        private Widgets.Combo? themeNameCombo;

        /// <summary>
        /// 테마 초기화 버튼 컨트롤.
        /// </summary>
        private Widgets.Button? resetThemeBtn;

        /// <summary>
        /// 키보드 소리 체크기 컨트롤.
        /// </summary>
        private Widgets.Check? keyboardSoundCheck;

        /// <summary>
        /// 명령어 목록 데이터 컨테이너.
        /// </summary>
        private Dictionary<string, IDictionary<string, Controls.DataSource>>? commandListDs;

        /// <summary>
        /// 프레임 UxXml 핸들러.
        /// </summary>
        private Dictionary<string, FrameUxXmlHandler>? userFrameUxXmls;

        /// <summary>
        /// 주 탭 컨트롤.
        /// </summary>
        private Widgets.Tab? mainTab;

        /// <summary>
        /// 명령어 그룹 이름 콤보박스 컨트롤.
        /// </summary>
        private Widgets.Combo? tab1GroupNameCombo;

        /// <summary>
        /// 명령어 목록 리스트 컨트롤.
        /// </summary>
        private Widgets.List? tab1CommandList;

        /// <summary>
        /// 명령어 목록 필터 에딧 컨트롤.
        /// </summary>
        private Widgets.Edit? tab1CommandFilterEdit;

        /// <summary>
        /// 도구 상자 라디오 컨트롤.
        /// </summary>
        private Widgets.Radio? toolBoxRadio;

        /// <summary>
        /// 도구 모음 라디오 컨트롤.
        /// </summary>
        private Widgets.Radio? toolBarRadio;

        /// <summary>
        /// 도구상자/도구모음 설정 탭 패널 컨트롤.
        /// </summary>
        private Panels.TabPanel? toolBoxToolBarPanel;

        /// <summary>
        /// 도구 상자 콤보박스 컨트롤.
        /// </summary>
        private Widgets.Combo? toolBoxStyleCombo;

        /// <summary>
        /// 도구 상자 트리 뷰 컨트롤.
        /// </summary>
        private Widgets.TreeView? toolBoxTree;

        /// <summary>
        /// 도구 모음 트리 뷰 컨트롤.
        /// </summary>
        private Widgets.TreeView? toolBarTree;

        /// <summary>
        /// 명령어 트리추가 버튼 컨트롤.
        /// </summary>
        private Widgets.Button? addCommandBtn;

        /// <summary>
        /// 항목 삭제 버튼 컨트롤.
        /// </summary>
        private Widgets.Button? deleteCommandBtn;

        /// <summary>
        /// 위로 이동 버튼 컨트롤.
        /// </summary>
        private Widgets.Button? moveUpBtn;

        /// <summary>
        /// 아래로 이동 버튼 컨트롤.
        /// </summary>
        private Widgets.Button? moveDownBtn;

        /// <summary>
        /// 새 탭 추가 버튼 컨트롤.
        /// </summary>
        private Widgets.Button? newTabBtn;

        /// <summary>
        /// 패널 추가 버튼 컨트롤.
        /// </summary>
        private Controls.Widgets.Button? addPanelBtn;

        /// <summary>
        /// 수평 패널 추가 버튼 컨트롤.
        /// </summary>
        private Widgets.Button? addHorizPanel;

        /// <summary>
        /// 수직 패널 추가 컨트롤.
        /// </summary>
        private Widgets.Button? addVertPanel;

        /// <summary>
        /// 사용자 지정 패널 추가 컨트롤.
        /// </summary>
        private Widgets.RowCol? addCustomPanel;

        /// <summary>
        /// 도구 구분선 추가 버튼 컨트롤.
        /// </summary>
        private Widgets.Button? addToolBoxSeparatorBtn;

        /// <summary>
        /// 캡션 수정 버튼 컨트롤.
        /// </summary>
        private Widgets.Button? editCaptionBtn;

        /// <summary>
        /// 도구 구분선 추가 버튼 컨트롤.
        /// </summary>
        private Widgets.Button? addToolBarSeparatorBtn;
        #endregion

        #region [Second Tab] Controls

        /// <summary>
        /// 명령어 단축키 목록이 생성되었는지 확인.
        /// </summary>
        private bool isLoadedShortcutTab;

        /// <summary>
        /// 단축키 UxXml 핸들러.
        /// </summary>
        private Dictionary<string, ShortCutUxXmlHandler>? userShortCutUxXmls;

        /// <summary>
        /// 명령어 그룹 이름 콤보박스 컨트롤.
        /// </summary>
        private Widgets.Combo? tab2GroupNameCombo;

        /// <summary>
        /// 명령어 목록 리스트 컨트롤.
        /// </summary>
        private Widgets.List? tab2CommandList;

        /// <summary>
        /// 명령어 목록 필터 에딧 컨트롤.
        /// </summary>
        private Widgets.Edit? tab2CommandFilterEdit;

        /// <summary>
        /// 현재 단축키 리스트 컨트롤.
        /// </summary>
        private Widgets.List? currentShortCutList;

        /// <summary>
        /// 단축키 삭제 버튼 컨트롤.
        /// </summary>
        private Widgets.Button? deleteShortCutBtn;

        /// <summary>
        /// 새 단축키 표시 에딧 컨트롤.
        /// </summary>
        private Widgets.Edit? newShortCutEdit;

        /// <summary>
        /// 새 단축키 편집기 문자열 아이디.
        /// </summary>
        private string IDS_InputShortCut;

        /// <summary>
        /// 입력된 단축키로 실행되는 명령어 에딧.
        /// </summary>
        private Widgets.Edit? currentMappingCommand;

        /// <summary>
        /// 단축키 추가 버튼 컨트롤.
        /// </summary>
        private Widgets.Button? addShortCutBtn;

        /// <summary>
        /// 명령어 설명 편집기.
        /// </summary>
        private ITalretecTextEditable? commandDesc;

        /// <summary>
        /// 입력된 단축키.
        /// </summary>
        private ShortCut? newShortCut;
        #endregion

        /// <summary>
        /// 소멸되었는지.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// 앱 UxXml 어셈블리 속성.
        /// </summary>
        private Assembly AppUxXmlAssembly
        {
            get
            {
                // The assembly is loaded from the path manager's path on the first read only;
                // every later read returns the same instance, which serves as the fallback source
                // of embedded frame and shortcut resources.
                this.appUxXmlAssembly ??= Assembly.LoadFile(Engine.PathManager.AppUxXmlAssemblyPath);

                // Never null once the load above has succeeded, so callers use it without a check.
                return this.appUxXmlAssembly;
            }
        }

        /// <summary>
        /// 앱 프레임 엔진.
        /// </summary>
        private FrameEngine AppFrameEngine { get; set; }

        /// <summary>
        ///  선택된 UxXml 프레임 엔진.
        /// </summary>
        private FrameEngine CurrentEngine
        {
            get
            {
                // Resolves through GetFrameEngine, so reading this property creates and
                // initializes an engine for the selected theme if none is cached yet.
                return this.GetFrameEngine(this.SelectedUxXmlName);
            }
        }

        /// <summary>
        /// 프레임 핸들러.
        /// </summary>
        private FrameUxXmlHandler CurrentFrameUxXml
        {
            get
            {
                // Reading this may construct and load a handler through GetFrameUxXmlHandler. The
                // result is cached per theme, so edits made through it persist until they are
                // saved or the theme is reloaded.
                return this.GetFrameUxXmlHandler(this.SelectedUxXmlName);
            }
        }

        /// <summary>
        /// 단축키 핸들러.
        /// </summary>
        private ShortCutUxXmlHandler CurrentShortCutUxXml
        {
            get
            {
                // The null-forgiving operator relies on GetShortCutUxXmlHandler returning null
                // only when no engine can be obtained, and GetFrameEngine here always returns an
                // engine.
                return this.GetShortCutUxXmlHandler(this.SelectedUxXmlName)!;
            }
        }

        /// <summary>
        /// 지정된 명령어 데이터.
        /// </summary>
        private CommandListItemData? SelectedCommandData
        {
            get
            {
                CommandData? cmdData = null;

                // Reads whichever command list belongs to the visible main tab: index 0 uses the
                // tool tab list and index 1 uses the shortcut tab list. Any other index leaves
                // cmdData null, so the getter returns null.
                if (this.mainTab!.SelectedIndex == 0)
                {
                    // Tab with Commands & Tab Hierarchy.
                    if (this.tab1CommandList!.SelectedItem == null)
                    {
                        // No selection in the tool tab list means there is no command to add.
                        return null;
                    }

                    // The cast yields null for items that are not CommandData, which the null
                    // check below turns into a null result.
                    cmdData = this.tab1CommandList.SelectedItem as CommandData;
                }
                else if (this.mainTab.SelectedIndex == 1)
                {
                    // Tab ShortCut.
                    if (this.tab2CommandList!.SelectedItem == null)
                    {
                        // No selection in the shortcut tab list means there is no command to show
                        // shortcuts for.
                        return null;
                    }

                    cmdData = this.tab2CommandList!.SelectedItem as CommandData;
                }

                // Reached when the list item was not a CommandData, or when the main tab index is
                // neither 0 nor 1.
                if (cmdData == null)
                {
                    return null;
                }

                // GetCommandListDs stores a CommandListItemData in each list entry's Tag. Any
                // other Tag content is treated as having no selected command.
                if (cmdData!.Tag is CommandListItemData)
                {
                    return cmdData!.Tag as CommandListItemData;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 지정된 트리 항목 Guid.
        /// </summary>
        private string? SelectedTreeItemGuid
        {
            get
            {
                // The checked radio decides which tree is consulted. SelectedItem is dereferenced
                // without a check, so callers must run only while that tree has a selection.
                if (this.toolBoxRadio!.IsChecked == true)
                {
                    if (this.toolBoxTree!.SelectedItem!.Tag is not TreeItemData itemData)
                    {
                        // Tree items without TreeItemData carry no Guid to address in the XML
                        // handler.
                        return null;
                    }

                    // This Guid identifies the XML node inside CurrentFrameUxXml that the tree
                    // item mirrors.
                    return itemData.Guid;
                }
                else if (this.toolBarRadio!.IsChecked == true)
                {
                    if (this.toolBarTree!.SelectedItem!.Tag is not TreeItemData itemData)
                    {
                        return null;
                    }

                    // Toolbar header items also carry a Guid, created in LoadToolBarTree with
                    // ToolBarTreeItemType.ToolBar.
                    return itemData.Guid;
                }

                // Neither radio is checked, so there is no tree to read from.
                return null;
            }
        }

        /// <summary>
        /// 선택된 UxXml 이름.
        /// </summary>
        public string? SelectedUxXmlName
        {
            get
            {
                // The Tag of each theme combo entry is the theme id string added in OnInitDialog.
                // The caption may carry the customized suffix and is not used as a key.
                var item = this.themeNameCombo!.GetSelectedItem();
                // Returns null when nothing is selected. Callers that pass the result on as a
                // dictionary key or path part use the null-forgiving operator and assume a
                // selection exists.
                return item == null ? null : item!.Tag as string;
            }
        }

#pragma warning disable CA1805 // 기본값으로 명시적으로 초기화되지 않음
        /// <summary>
        /// 이전에 선택된 테마 인덱스.
        /// </summary>
        private int prevSelectedThemeIndex = -1;
#pragma warning restore CA1805 // 기본값으로 명시적으로 초기화되지 않음

        /// <summary>
        /// Disposing 단계에 놓이는 TreeViewItem들.
        /// </summary>
        private List<Widgets.TreeViewItem> disposingTreeViewItems = new List<Widgets.TreeViewItem>();

        /// <summary>
        /// 생성자.
        /// </summary>
        public UserConfigDlg(Controls.Engine engine, FrameEngine appFrameEngine) : base(engine, "common_userconfig_dlg.xml")
        {
            // The application frame engine is kept as the template for the per-theme engines that
            // GetFrameEngine creates through Create().
            this.AppFrameEngine = appFrameEngine;
            // Theme-keyed caches start empty and are filled lazily by the Get* helpers below.
            this.frameEngines = new Dictionary<string, FrameEngine>();
            this.userFrameUxXmls = new Dictionary<string, FrameUxXmlHandler>();
            this.userShortCutUxXmls = new Dictionary<string, ShortCutUxXmlHandler>();
            // These strings are resolved once. IDS_AllCommand doubles as the display caption and
            // as the Tag that GetCommandListDs compares against to build the merged list.
            this.IDS_AllCommand = Engine.StringManager.GetString("IDS_AllCommand", false);
            this.IDS_Customized = Engine.StringManager.GetString("IDS_Customized", false);
            // The text is looked up under the key IDS_Separater and shown as the caption of
            // separator items in both trees.
            this.IDS_Separator = Engine.StringManager.GetString("IDS_Separater", false);
            this.IDS_InputShortCut = Engine.StringManager.GetString("IDS_InputShortCut", false);
            // This suffix is appended to custom tab captions in the toolbox tree and stripped
            // again before the caption is edited.
            this.IDS_CustomMenuTab = Engine.StringManager.GetString("IDS_CustomMenuTab", false);
        }

        /// <summary>
        /// 소멸시 호출.
        /// </summary>
        /// <param name="disposing">소멸할 상황인지 != GC에 의해서 소멸된다.</param>
        protected override void Dispose(bool disposing)
        {
            // Guards against a second call: the second call does nothing, including the base
            // Dispose.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers hooked on tree items are detached before the tracking list is cleared
                // further down. Otherwise the items could still call back into this dialog after
                // disposal.
                this.UnregisterEvent();

                // Each cached DataSource is disposed here because commandListDs owns them; the
                // command lists only point at these shared instances.
                if (this.commandListDs != null)
                {
                    foreach (var group in this.commandListDs.Values)
                    {
                        foreach (var item in group.Values)
                        {
                            item.Dispose();
                        }

                        group.Clear();
                    }

                    this.commandListDs.Clear();
                    this.commandListDs = null;
                }

                // Command groups loaded per theme by GetCommandGroups are disposed in the same
                // way: every group in every theme map.
                if (this.commandGroupData != null)
                {
                    foreach (var groupMap in this.commandGroupData.Values)
                    {
                        foreach (var commandGroup in groupMap.Values)
                        {
                            commandGroup.Dispose();
                        }

                        groupMap.Clear();
                    }

                    this.commandGroupData.Clear();
                    this.commandGroupData = null;
                }

                // These fields are non-nullable, hence the null-forgiving assignments that drop
                // the references during disposal.
                this.IDS_AllCommand = null!;
                this.IDS_Customized = null!;
                this.IDS_Separator = null!;
                this.IDS_InputShortCut = null!;
                this.IDS_CustomMenuTab = null!;
                this.themeNameCombo = null!;
                this.resetThemeBtn = null!;
                this.mainTab = null!;
                this.tab1GroupNameCombo = null!;
                this.tab1CommandList = null!;
                this.tab1CommandFilterEdit = null!;
                this.toolBoxRadio = null!;
                this.toolBarRadio = null!;
                this.toolBoxToolBarPanel = null!;
                this.toolBoxStyleCombo = null!;
                this.toolBoxTree = null!;
                this.toolBarTree = null!;
                this.addCommandBtn = null!;
                this.deleteCommandBtn = null!;
                this.moveUpBtn = null!;
                this.moveDownBtn = null!;
                this.newTabBtn = null!;
                this.addPanelBtn = null!;
                this.addHorizPanel = null!;
                this.addVertPanel = null!;
                this.addCustomPanel = null!;
                this.addToolBoxSeparatorBtn = null!;
                this.editCaptionBtn = null!;
                this.addToolBarSeparatorBtn = null!;
                this.tab2GroupNameCombo = null!;
                this.tab2CommandFilterEdit = null!;
                this.tab2CommandList = null!;
                this.currentShortCutList = null!;
                this.deleteShortCutBtn = null!;
                this.newShortCutEdit = null!;
                this.currentMappingCommand = null!;
                this.addShortCutBtn = null!;
                this.commandDesc = null!;

                // A shortcut still being typed in the shortcut editor is owned by the dialog and
                // disposed with it.
                if (this.newShortCut != null)
                {
                    this.newShortCut.Dispose();
                    this.newShortCut = null!;
                }

                this.appUxXmlAssembly = null!;

                // The handler caches are only cleared here; their entries are not disposed by this
                // method.
                if (this.userFrameUxXmls != null)
                {
                    this.userFrameUxXmls.Clear();
                    this.userFrameUxXmls = null!;
                }

                if (this.userShortCutUxXmls != null)
                {
                    this.userShortCutUxXmls.Clear();
                    this.userShortCutUxXmls = null!;
                }

                // The list is cleared only after UnregisterEvent has walked it at the top of this
                // branch.
                if (this.disposingTreeViewItems != null)
                {
                    this.disposingTreeViewItems.Clear();
                    this.disposingTreeViewItems = null!;
                }

                this.AppFrameEngine = null!;
            }

            // The base dialog is disposed before the per-theme engines are shut down. The engine
            // loop below runs whether or not disposing is true.
            base.Dispose(disposing);

            if (this.frameEngines != null)
            {
                foreach (var engine in this.frameEngines.Values)
                {
                    // Every engine made by GetFrameEngine gets Exit before the map is dropped.
                    engine.Exit();
                }

                this.frameEngines.Clear();
                this.frameEngines = null;
            }

            // Set last so that a repeat call returns at the guard at the top.
            this.disposed = true;
        }

        /// <summary>
        /// 대화상자 닫힐 때 이벤트 등록 해제.
        /// </summary>
        private void UnregisterEvent()
        {
            // Only items recorded in disposingTreeViewItems are unhooked. Both LoadToolBoxTree and
            // newTabBtn_Commanding add an item there whenever they attach
            // tabItem_IsCheckedChanged.
            if (this.disposingTreeViewItems != null)
            {
                foreach (var item in this.disposingTreeViewItems)
                {
                    item.IsCheckedChanged -= this.tabItem_IsCheckedChanged;
                }
            }
        }

        /// <summary>
        /// 대화 상자 컨트롤 초기화.
        /// </summary>
        protected override void OnInitDialog()
        {
            // Base initialization runs first; every control below is then located by its id in the
            // dialog's XML layout.
            base.OnInitDialog();

            // The main tab is looked up with false as the second argument, while every other
            // control uses true.
            this.mainTab = (Widgets.Tab)this.Find("IDC_MainTab", false);
            if (this.mainTab != null)
            {
                this.mainTab!.Commanding += this.mainTab_Commanding;
            }

            #region [First Tab] Integrate
            // Each control is hooked only if Find returned it. Later handlers dereference these
            // fields with null-forgiving operators, so the layout must supply them.
            this.themeNameCombo = (Widgets.Combo)this.Find("IDC_ThemeName", true);
            if (this.themeNameCombo != null)
            {
                this.themeNameCombo!.Commanding += this.themeName_Commanding;
            }

            this.resetThemeBtn = (Widgets.Button)this.Find("IDC_ResetTheme", true);
            if (this.resetThemeBtn != null)
            {
                this.resetThemeBtn!.Commanding += this.resetTheme_Commanding;
            }

            this.keyboardSoundCheck = (Widgets.Check)this.Find("IDC_KeyboardSound", true);
            if (this.keyboardSoundCheck != null)
            {
                // The stored option is inverted: DisableKeyboardSound equal to 0 shows the box
                // checked, so any other value shows it unchecked.
                this.keyboardSoundCheck!.IsChecked = Engine.Framework.GetOption("DisableKeyboardSound") == 0;
                this.keyboardSoundCheck!.Commanding += this.KeyboardSoundCheck_Commanding;
            }

            this.tab1GroupNameCombo = this.Find("IDC_CommandGroupCombo", true) as Widgets.Combo;
            if (this.tab1GroupNameCombo != null)
            {
                this.tab1GroupNameCombo!.Commanding += this.commandGroupCombo_Commanding;
            }

            this.tab1CommandFilterEdit = this.Find("IDC_SearchCommandEdit", true) as Widgets.Edit;
            if (this.tab1CommandFilterEdit != null)
            {
                this.tab1CommandFilterEdit!.TextChanged += this.searchCommandEdit_TextChanged;
            }

            this.tab1CommandList = this.Find("IDC_CommandList", true) as Widgets.List;
            if (this.tab1CommandList != null)
            {
                // Filtering of the command list ignores letter case, so typing "copy" also matches
                // "Copy".
                this.tab1CommandList.IsIgnoreCaseFilteringText = true;
                this.tab1CommandList.Commanding += this.commandList_Commanding;
            }

            this.toolBoxRadio = this.Find("IDC_RadioToolBox", true) as Widgets.Radio;
            if (this.toolBoxRadio != null)
            {
                this.toolBoxRadio.Commanding += this.toolBoxRadio_Commanding;
            }

            this.toolBarRadio = this.Find("IDC_RadioToolBar", true) as Widgets.Radio;
            if (this.toolBarRadio != null)
            {
                this.toolBarRadio.Commanding += this.toolBarRadio_Commanding;
            }

            // The panel hosts two child panels named IDC_ToolBoxPanel and IDC_ToolBarPanel,
            // switched by the radio handlers.
            this.toolBoxToolBarPanel = this.Find("IDC_ToolBoxToolBarPanel", true) as Panels.TabPanel;

            this.addCommandBtn = this.Find("IDC_AddCommand", true) as Widgets.Button;
            if (this.addCommandBtn != null)
            {
                this.addCommandBtn.Commanding += this.addCommandBtn_Commanding;
            }

            this.deleteCommandBtn = this.Find("IDC_DeleteCommand", true) as Widgets.Button;
            if (this.deleteCommandBtn != null)
            {
                this.deleteCommandBtn.Commanding += this.deleteCommandBtn_Commanding;
            }

            this.toolBoxStyleCombo = this.Find("IDC_ToolBoxStyleCombo", true) as Widgets.Combo;
            if (this.toolBoxStyleCombo != null)
            {
                this.toolBoxStyleCombo.Commanding += this.toolBoxStyleCombo_Commanding;
            }

            this.toolBoxTree = this.Find("IDC_ToolBoxTree", true) as Widgets.TreeView;
            if (this.toolBoxTree != null)
            {
                this.toolBoxTree.Commanding += this.toolBoxTree_Commanding;
            }

            this.toolBarTree = this.Find("IDC_ToolBarTree", true) as Widgets.TreeView;
            if (this.toolBarTree != null)
            {
                this.toolBarTree.Commanding += this.toolBarTree_Commanding;
            }

            this.moveUpBtn = this.Find("IDC_MoveUp", true) as Widgets.Button;
            if (this.moveUpBtn != null)
            {
                this.moveUpBtn.Commanding += this.moveUpBtn_Commanding;
            }

            this.moveDownBtn = this.Find("IDC_MoveDown", true) as Widgets.Button;
            if (this.moveDownBtn != null)
            {
                this.moveDownBtn.Commanding += this.moveDownBtn_Commanding;
            }

            this.newTabBtn = this.Find("IDC_NewTab", true) as Widgets.Button;
            if (this.newTabBtn != null)
            {
                this.newTabBtn.Commanding += this.newTabBtn_Commanding;
            }

            // This button gets no Commanding handler; EnableRibbonTabWidgets only toggles its
            // IsEnabled.
            this.addPanelBtn = this.Find("IDC_AddPanel", true) as Controls.Widgets.Button;

            this.addHorizPanel = this.Find("IDC_AddHorizPanel", true) as Widgets.Button;
            if (this.addHorizPanel != null)
            {
                this.addHorizPanel.Commanding += this.addHorizPanel_Commanding;
            }

            this.addVertPanel = this.Find("IDC_AddVertPanel", true) as Widgets.Button;
            if (this.addVertPanel != null)
            {
                this.addVertPanel.Commanding += this.addVertPanel_Commanding;
            }

            // The RowCol control supplies RowCount and ColCount, which addCustomPanel_Commanding
            // turns into a grid node.
            this.addCustomPanel = this.Find("IDC_CustomPanelRowCol", true) as Widgets.RowCol;
            if (this.addCustomPanel != null)
            {
                this.addCustomPanel.Commanding += this.addCustomPanel_Commanding;
            }

            this.addToolBoxSeparatorBtn = this.Find("IDC_AddToolBoxSeparater", true) as Widgets.Button;
            if (this.addToolBoxSeparatorBtn != null)
            {
                this.addToolBoxSeparatorBtn.Commanding += this.addToolBoxSeparatorBtn_Commanding;
            }

            this.editCaptionBtn = this.Find("IDC_EditCaption", true) as Widgets.Button;
            if (this.editCaptionBtn != null)
            {
                this.editCaptionBtn.Commanding += this.editCaptionBtn_Commanding;
            }

            this.addToolBarSeparatorBtn = this.Find("IDC_AddToolBarSeparater", true) as Widgets.Button;
            if (this.addToolBarSeparatorBtn != null)
            {
                this.addToolBarSeparatorBtn.Commanding += this.addToolBarSeparatorBtn_Commanding;
            }

            this.tab2GroupNameCombo = this.Find("IDC_ShortCutGroupCombo", true) as Widgets.Combo;
            if (this.tab2GroupNameCombo != null)
            {
                this.tab2GroupNameCombo!.Commanding += this.shortCutGroupCombo_Commanding;
            }

            this.tab2CommandFilterEdit = this.Find("IDC_ShortCutFilteringEdit", true) as Widgets.Edit;
            if (this.tab2CommandFilterEdit != null)
            {
                this.tab2CommandFilterEdit!.TextChanged += this.shortCutTabFilteringEdit_TextChanged;
            }

            this.tab2CommandList = this.Find("IDC_ShortCutCommandList", true) as Widgets.List;
            if (this.tab2CommandList != null)
            {
                // The shortcut tab list also filters without regard to letter case.
                this.tab2CommandList.IsIgnoreCaseFilteringText = true;
                this.tab2CommandList.Commanding += this.shortCutTabCommandList_Commanding;
            }
            #endregion

            #region [Second Tab] Integrate

            // The description editor is kept through its interface; text is set by casting to
            // ITalretecTextable.
            this.commandDesc = this.Find("IDC_CommandDesc", true) as ITalretecTextEditable;
            this.currentShortCutList = this.Find("IDC_CurrentShortCutList", true) as Widgets.List;
            if (this.currentShortCutList != null)
            {
                this.currentShortCutList.Commanding += this.currentShortCutList_Commanding;
            }

            this.newShortCutEdit = this.Find("IDC_NewShortCut", true) as Widgets.Edit;
            if (this.newShortCutEdit != null)
            {
                // PreviewKeyDown captures key presses before the edit would type them. The focus
                // handlers switch the dialog's mnemonic handling off while the editor has focus
                // and back on when it loses it.
                this.newShortCutEdit.PreviewKeyDown += this.newShortCutEdit_PreviewKeyDown;
                this.newShortCutEdit.GotFocus += this.newShortCutEdit_GotFocus;
                this.newShortCutEdit.LostFocus += this.newShortCutEdit_LostFocus;
            }

            this.addShortCutBtn = this.Find("IDC_AddShortCut", true) as Widgets.Button;
            if (this.addShortCutBtn != null)
            {
                this.addShortCutBtn.Commanding += this.addShortCutBtn_Commanding;
            }

            // This edit shows the commands that already use the shortcut being typed. Any text in
            // it blocks the Add button.
            this.currentMappingCommand = this.Find("IDC_CurrentMappingCommand", true) as Widgets.Edit;
            this.deleteShortCutBtn = this.Find("IDC_DeleteShortCut", true) as Widgets.Button;
            if (this.deleteShortCutBtn != null)
            {
                this.deleteShortCutBtn.Commanding += this.deleteShortCutBtn_Commanding;
            }
            #endregion

            // 테마 컴보에 지정된 테마 리스트를 추가
            foreach (var id in Engine.PathManager.GetValidUxXmlDirectoryNames(this.AppUxXmlAssembly))
            {
                // The Drameza2020EasterEgg theme is listed only while the app frame engine has an
                // EasterEgg object that reports IsStarted. Every other id is always listed.
                if (!Drameza2020EasterEgg.ThemeName.Equals(id) || (this.AppFrameEngine.EasterEgg != null && this.AppFrameEngine.EasterEgg.IsStarted))
                {
                    // The caption is looked up as "IDS_" plus the id, and the raw id is used when
                    // no string exists.
                    var caption = Engine.StringManager.GetString("IDS_" + id, false);
                    if (string.IsNullOrEmpty(caption))
                    {
                        caption = id;
                    }

                    // Themes with user files on disk get the customized suffix appended to their
                    // caption.
                    if (Engine.PathManager.ExistUserUxXml(id))
                    {
                        caption += this.IDS_Customized;
                    }

                    // The Tag holds the bare id, which is what SelectedUxXmlName returns and what
                    // all caches are keyed by.
                    this.themeNameCombo!.Add(new Controls.Data(caption, null, id));

                    // The currently applied theme is selected as soon as it is added. For example,
                    // with themes A, B and C where B is current, B becomes index 1 once Count is
                    // 2, and that index is also stored as prevSelectedThemeIndex.
                    if (Engine.PathManager.UxXmlName == id)
                    {
                        this.themeNameCombo.SelectedIndex = this.themeNameCombo.Count - 1;
                        this.prevSelectedThemeIndex = this.themeNameCombo.SelectedIndex;
                    }
                }
            }

            // Recomputes every caption's customized suffix from what is on disk.
            this.UpdateThemeCombo();

            // true lets the toolbox style combo and toolbox tree preselect the tab the running
            // frame has open.
            this.LoadToolTab(true);

            this.EnableKeyboardSoundCheck();

            // While the Drameza2020EasterEgg theme is the selected one, the theme combo is locked
            // so the user cannot switch away.
            if (Drameza2020EasterEgg.ThemeName.Equals(this.SelectedUxXmlName))
            {
                this.themeNameCombo!.IsEnabled = false;
            }

            var content = this.Find("IDC_MenusAndToolboxContent", true) as Controls.Panels.Grid;

            // The menus and toolbox editing area is disabled only when an EasterEgg object exists
            // and its theme is selected. Find is assumed to return the grid, since the result is
            // dereferenced in both branches.
            if (this.AppFrameEngine.EasterEgg != null && Drameza2020EasterEgg.ThemeName.Equals(this.SelectedUxXmlName))
            {
                content!.IsEnabled = false;
            }
            else
            {
                content!.IsEnabled = true;
            }
        }

        /// <summary>
        /// "리본 커맨드" 탭 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void mainTab_Commanding(object? sender, EventArgs e)
        {
            // Switching back to the tool tab reapplies the tool tab's filter text to its list.
            if (this.mainTab!.SelectedIndex == 0)
            {
                // Tab with Commands & Tab Hierarchy.
                this.FilteringCommand(this.tab1CommandFilterEdit!.Text, this.tab1CommandList!);
            }
            else if (this.mainTab.SelectedIndex == 1)
            {
                // Tab ShortCut.
                if (!this.isLoadedShortcutTab)
                {
                    // The shortcut tab is built lazily the first time it is shown. Later visits
                    // only reapply its filter.
                    this.LoadShortCutTab();
                    this.isLoadedShortcutTab = true;
                }
                else
                {
                    this.FilteringCommand(this.tab2CommandFilterEdit!.Text, this.tab2CommandList!);
                }
            }
        }

        /// <summary>
        /// 확인 버튼 처리기.
        /// </summary>
        protected override void OnOK()
        {
            // Only the currently selected theme's handlers are saved here. Edits to other themes
            // were either saved or dropped when the theme combo moved away from them.
            base.OnOK();

            if (this.CurrentFrameUxXml.IsModified)
            {
                this.SaveUserFrameUxXml();
            }

            if (this.CurrentShortCutUxXml.IsModified)
            {
                this.SaveUserShortCutUxXml();
            }

            // Applies the selected theme to the running frame even when nothing was modified.
            Engine.FrameSite.ChangeUxXml(this.SelectedUxXmlName!, true);
        }

        /// <summary>
        /// 테마콤보 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void themeName_Commanding(object? sender, EventArgs e)
        {
            // Keyboard sound visibility follows the newly selected theme immediately.
            this.EnableKeyboardSoundCheck();

            var loadNewTheme = true;
            // prevSelectedThemeIndex still holds the index that was selected before this change,
            // because it is updated only at the end of this method.
            var prevTheme = this.themeNameCombo!.GetItemAt(this.prevSelectedThemeIndex)!.Tag as string;
            var prevFrameUxXml = this.GetFrameUxXmlHandler(prevTheme!);
            var prevShortCutUxXml = this.GetShortCutUxXmlHandler(prevTheme!);

            // Returning here also leaves prevSelectedThemeIndex unchanged.
            if (prevFrameUxXml == null || prevShortCutUxXml == null)
            {
                return;
            }

            // Unsaved edits in either handler of the previous theme trigger a Yes/No/Cancel prompt
            // whose text begins with that theme's display caption.
            if (prevShortCutUxXml.IsModified || prevFrameUxXml.IsModified)
            {
                var themeCaption = Engine.StringManager.GetString("IDS_" + prevTheme, false);
                if (string.IsNullOrEmpty(themeCaption))
                {
                    themeCaption = prevTheme;
                }

                var result = Controls.MessageBox.Show(Engine, themeCaption + Engine.StringManager.GetString("IDS_ConfirmSavingTheme", false), this.Caption, Controls.MessageBox.ButtonStyle.YesNoCancel, Controls.MessageBox.IconStyle.Question);
                if (result == Controls.MessageBox.Result.Yes)
                {
                    // Yes writes both handlers of the previous theme to its user files, whichever
                    // of the two was modified.
                    this.SaveUserFrameUxXml(prevTheme);
                    this.SaveUserShortCutUxXml(prevTheme);
                }
                else if (result == Controls.MessageBox.Result.Cancel)
                {
                    // Cancel puts the combo back on the previous theme and skips the reload. The
                    // edits stay in the cached handlers.
                    this.themeNameCombo.SelectedIndex = this.prevSelectedThemeIndex;
                    loadNewTheme = false;
                }
            }

            // No proceeds without saving. Because every switch reloads the newly selected theme
            // from disk, the unsaved edits of the old theme are replaced by a fresh load the next
            // time it is selected.
            if (loadNewTheme)
            {
                // The PathManager of the selected theme's own engine is used, so paths resolve for
                // that theme and not for the theme currently applied to the app.
                var pathManager = this.CurrentEngine.ControlEngine.PathManager;

                // Load order: the user's customized frame file first, then the theme's frame file,
                // then the embedded resource in the app XML assembly.
                var fn = pathManager.GetUserFrameUxXmlPath(this.SelectedUxXmlName!);
                if (File.Exists(fn))
                {
                    this.CurrentFrameUxXml.Load(fn);
                }
                else if (File.Exists(pathManager.FrameUxXmlFilePath!))
                {
                    this.CurrentFrameUxXml.Load(pathManager.FrameUxXmlFilePath!);
                }
                else
                {
                    this.CurrentFrameUxXml.LoadFromAssembly(this.AppUxXmlAssembly, pathManager.FrameUxXmlResourceName);
                }

                // The shortcut handler is reloaded in the same order, with the user's shortcut
                // file loaded directly into the handler.
                var sfn = pathManager.GetUserShortcutUxXmlPath(this.SelectedUxXmlName!);
                if (File.Exists(sfn))
                {
                    this.CurrentShortCutUxXml.Load(sfn);
                }
                else if (File.Exists(pathManager.ShortcutUxXmlFilePath!))
                {
                    this.CurrentShortCutUxXml.Load(pathManager.ShortcutUxXmlFilePath!);
                }
                else
                {
                    this.CurrentShortCutUxXml.LoadFromAssembly(this.AppUxXmlAssembly, pathManager.ShortcutUxXmlResourceName);
                }

                // After a reload, captions, tool tab and shortcut tab are rebuilt from the
                // handlers. The shortcut tab is refreshed even if it has not been shown yet.
                this.UpdateThemeCombo();

                this.LoadToolTab(true);
                this.LoadShortCutTab();
            }

            var content = this.Find("IDC_MenusAndToolboxContent", true) as Controls.Panels.Grid;
            if (this.AppFrameEngine.EasterEgg != null && Drameza2020EasterEgg.ThemeName.Equals(this.SelectedUxXmlName))
            {
                content!.IsEnabled = false;
            }
            else
            {
                content!.IsEnabled = true;
            }

            // Recorded last, so the next change compares against the theme that is now shown.
            this.prevSelectedThemeIndex = this.themeNameCombo.SelectedIndex;
        }

        /// <summary>
        /// 초기화 버튼 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void resetTheme_Commanding(object? sender, EventArgs e)
        {
            // Nothing happens unless the user confirms with OK.
            if (Controls.MessageBox.Show(Engine, Engine.StringManager.GetString("IDS_ConfirmResetingTheme", false), this.Caption, Controls.MessageBox.ButtonStyle.OkCancel, Controls.MessageBox.IconStyle.Question) == Controls.MessageBox.Result.Ok)
            {
                // A wait cursor covers the directory delete and the reloads, and is cleared at the
                // end of this branch.
                Mouse.OverrideCursor = Cursors.Wait;

                var removeUserUxml = false;

                // The whole user directory of the selected theme is deleted recursively, which
                // removes both customized frame and shortcut files.
                var themeDir = Engine.PathManager.GetUserUxXmlDir(this.SelectedUxXmlName!);
                if (Directory.Exists(themeDir))
                {
                    Directory.Delete(themeDir, true);
                    removeUserUxml = true;
                }

                // Handlers are reloaded from the theme's own files, or from embedded resources,
                // skipping the user files that were just removed.
                var pathManager = this.CurrentEngine.ControlEngine.PathManager;

                if (File.Exists(pathManager.FrameUxXmlFilePath))
                {
                    this.CurrentFrameUxXml.Load(pathManager.FrameUxXmlFilePath!);
                }
                else
                {
                    this.CurrentFrameUxXml.LoadFromAssembly(this.AppUxXmlAssembly, pathManager.FrameUxXmlResourceName);
                }

                if (File.Exists(pathManager.ShortcutUxXmlFilePath))
                {
                    this.CurrentShortCutUxXml.Load(pathManager.ShortcutUxXmlFilePath!);
                }
                else
                {
                    this.CurrentShortCutUxXml.LoadFromAssembly(this.AppUxXmlAssembly, pathManager.ShortcutUxXmlResourceName);
                }

                // ChangeUxXml is called only when a directory was actually deleted; with false it
                // applies only to the theme currently in use.
                if (removeUserUxml)
                {
                    // 실제 파일을 변경한 경우만 호출.
                    Engine.FrameSite.ChangeUxXml(this.SelectedUxXmlName!, false); // 현재 적용되어 있던 것만.
                }

                // The theme caption loses its customized suffix here, since its user directory no
                // longer exists.
                this.UpdateThemeCombo();
                // false skips preselecting the running frame's current tab after a reset.
                this.LoadToolTab(false);
                this.LoadShortCutTab();

                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// 화면 키보드 소리 활성화.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void KeyboardSoundCheck_Commanding(object? sender, EventArgs e)
        {
            // Checked stores 0, which leaves keyboard sound to the OS setting; unchecked stores 1.
            if (this.keyboardSoundCheck!.IsChecked == true)
            {
                // OS 설정 값 그대로 사용
                Engine.Framework.SetOption("DisableKeyboardSound", 0);
            }
            else
            {
                Engine.Framework.SetOption("DisableKeyboardSound", 1);
            }
        }

        /// <summary>
        /// 명령어 그룹 콤보에서 명령어 목록 탭 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void commandGroupCombo_Commanding(object? sender, EventArgs e)
        {
            // Swaps in the cached list of the chosen group, keeps the current filter text, and
            // scrolls to the top, because the old scroll position does not apply to a different
            // list.
            this.LoadCommandList(this.tab1GroupNameCombo!, this.tab1CommandList!, this.tab1CommandFilterEdit!.Text);
            this.tab1CommandList!.ScrollToTop();
            this.EnableRibbonTabWidgets();
        }

        /// <summary>
        /// 명령어 목록 에딧 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void searchCommandEdit_TextChanged(object? sender, TextChangedEventArgs e)
        {
            // The list is re-filtered on every text change; FilteringCommand returns early when
            // the normalized text is unchanged.
            this.FilteringCommand(this.tab1CommandFilterEdit!.Text, this.tab1CommandList!);
        }

        /// <summary>
        /// 명령어 목록에서의 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void commandList_Commanding(object? sender, EventArgs e)
        {
            // Button availability depends on whether a command is selected, so it is recomputed on
            // every list command.
            this.EnableRibbonTabWidgets();
        }

        /// <summary>
        /// 툴박스 라디오 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void toolBoxRadio_Commanding(object? sender, EventArgs e)
        {
            // Shows the toolbox panel inside the shared tab panel.
            this.toolBoxToolBarPanel!.SelectChildPanel("IDC_ToolBoxPanel");

            // The tree is built lazily: a null Children collection means it was never loaded.
            if (this.toolBoxTree!.Children == null)
            {
                // The style combo must be filled before the tree, because LoadToolBoxTree filters
                // tabs by the combo's selected style and returns early without it.
                this.LoadToolBoxStyleCombo(false);
                this.LoadToolBoxTree(false);
            }

            this.EnableRibbonTabWidgets();
        }

        /// <summary>
        /// 툴바 라디오 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void toolBarRadio_Commanding(object? sender, EventArgs e)
        {
            this.toolBoxToolBarPanel!.SelectChildPanel("IDC_ToolBarPanel");

            // The toolbar tree is also built only on its first display.
            if (this.toolBarTree!.Children == null)
            {
                this.LoadToolBarTree();
            }

            this.EnableRibbonTabWidgets();
        }

        /// <summary>
        /// 툴박스 스타일 콤보 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void toolBoxStyleCombo_Commanding(object? sender, EventArgs e)
        {
            // A different style family shows a different set of tabs, so the tree is rebuilt from
            // the handler.
            this.LoadToolBoxTree(false);
            this.EnableRibbonTabWidgets();
        }

        /// <summary>
        /// 툴박스 트리 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void toolBoxTree_Commanding(object? sender, EventArgs e)
        {
            this.EnableRibbonTabWidgets();
        }

        /// <summary>
        /// 트리 항목 체크상태 바뀜.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void tabItem_IsCheckedChanged(object? sender, EventArgs e)
        {
            // Only toolbox tree items carrying TreeItemData can be mapped to a tab node by Guid.
            if (sender is not Widgets.TreeViewItem item)
            {
                return;
            }

            if (item.Tag is not TreeItemData itemData)
            {
                return;
            }

            // The handler enables or disables the tab node with that Guid. A false result puts the
            // checkbox back, so the tree never shows a state the XML did not take.
            if (!this.CurrentFrameUxXml.EnableMenuTab(itemData.Guid, item.IsChecked == true))
            {
                // 도구 모음에서 삭제되면 체크상태를 되돌린다.
                item.IsChecked = !(item.IsChecked == true);
            }
        }

        /// <summary>
        /// 도구모음 트리 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void toolBarTree_Commanding(object? sender, EventArgs e)
        {
            this.EnableRibbonTabWidgets();
        }

        /// <summary>
        /// 명령어 트리추가 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void addCommandBtn_Commanding(object? sender, EventArgs e)
        {
            // SelectedCommandData is recomputed on each read, so each check below reads the
            // current list selection again.
            if (this.SelectedCommandData == null)
            {
                return;
            }

            if (this.SelectedCommandData.Command == null)
            {
                return;
            }

            var bResult = false;
            // A command item node is built from the command name before the target tree is known;
            // it is then placed either through AddToolBoxChild or through the toolbar branch.
            var createdNode = this.CurrentFrameUxXml.CreateCommandItemNode(this.SelectedCommandData.Command.Name);
            if (this.toolBoxRadio!.IsChecked == true)
            {
                // AddToolBoxChild decides from the selected item's type whether the node becomes a
                // sibling, a tab child or a panel child.
                if (this.AddToolBoxChild(createdNode))
                {
                    bResult = true;
                }
            }
            else if (this.toolBarRadio!.IsChecked == true)
            {
                // Level 0 items are toolbar headers from LoadToolBarTree. A command added there is
                // appended as the toolbar's last child; otherwise it goes right after the selected
                // command.
                if (this.toolBarTree!.GetItemLevel(this.toolBarTree.SelectedItem!) == 0)
                {
                    var node = this.CurrentFrameUxXml.AppendChildNode(this.SelectedTreeItemGuid!, createdNode);
                    if (node != null)
                    {
                        // The node is loaded as a temporary widget only to build a tree item from
                        // it, and the using declaration disposes the widget afterwards.
                        using var widget = this.CurrentEngine.UxXmlLoader.LoadView(node, ContainerType.ToolBar) as Widgets.Widget;
                        var item = this.CreateToolBarChildItem(widget!);
                        if (item != null)
                        {
                            this.toolBarTree.SelectedItem!.AddItem(item, true);
                            bResult = true;
                        }
                    }
                }
                else
                {
                    var node = this.CurrentFrameUxXml.InsertAfter(this.SelectedTreeItemGuid!, createdNode);
                    if (node != null)
                    {
                        using var widget = this.CurrentEngine.UxXmlLoader.LoadView(node, ContainerType.ToolBar) as Widgets.Widget;
                        var item = this.CreateToolBarChildItem(widget!);
                        if (item != null)
                        {
                            // The new tree item goes directly after the selected item, matching
                            // InsertAfter in the XML.
                            this.toolBarTree.SelectedItem!.InsertAfter(this.toolBarTree.SelectedItem!, item, true);
                            bResult = true;
                        }
                    }
                }
            }

            if (bResult)
            {
                // On success the list moves to the next command, so several consecutive commands
                // can be added with repeated clicks.
                this.SelectNextCommand(this.tab1CommandList!);
                this.EnableRibbonTabWidgets();
            }
        }

        /// <summary>
        /// 항목 삭제 버튼 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void deleteCommandBtn_Commanding(object? sender, EventArgs e)
        {
            if (this.toolBoxRadio!.IsChecked == true && this.toolBoxTree!.SelectedItem != null)
            {
                if (this.toolBoxTree.SelectedItem!.Tag is TreeItemData itemData)
                {
                    // The XML node is removed first; the tree item is removed only if that
                    // succeeded.
                    if (this.CurrentFrameUxXml.RemoveNode(this.SelectedTreeItemGuid!))
                    {
                        // A custom tab also owns a separate toolbox node, referenced by
                        // LinkedToolBoxId, which is removed as well; its result is ignored.
                        if (itemData.ToolBoxTreeItemType == ToolBoxTreeItemType.MenuTab_Custom)
                        {
                            if (!string.IsNullOrEmpty(itemData.LinkedToolBoxId))
                            {
                                _ = this.CurrentFrameUxXml.RemoveNode(itemData.LinkedToolBoxId!);
                            }
                        }

                        this.toolBoxTree.RemoveItem(this.toolBoxTree.SelectedItem!);
                        this.toolBoxTree!.ScrollToSelectedItem();
                    }
                }
            }
            else if (this.toolBarRadio!.IsChecked == true)
            {
                // Toolbar headers (level 0) cannot be deleted, only the commands inside them.
                if (this.toolBarTree!.SelectedItem != null &&
                    this.toolBarTree.GetItemLevel(this.toolBarTree.SelectedItem) == 0)
                {
                    // 툴바 명령 삭제 불가능.
                    return;
                }

                if (this.CurrentFrameUxXml.RemoveNode(this.SelectedTreeItemGuid!))
                {
                    this.toolBarTree.RemoveItem(this.toolBarTree.SelectedItem!);

                    // If the selection falls back onto a header after the removal, it moves to
                    // that toolbar's first child so that Delete and Move stay usable.
                    if (this.toolBarTree.SelectedItem != null &&
                        this.toolBarTree.GetItemLevel(this.toolBarTree.SelectedItem) == 0 &&
                        this.toolBarTree.SelectedItem.Children.Count > 0)
                    {
                        this.toolBarTree.SelectedItem = this.toolBarTree.SelectedItem.Children[0];
                    }

                    this.toolBarTree!.ScrollToSelectedItem();
                }
            }

            // Runs for every branch, including when nothing was removed.
            this.EnableRibbonTabWidgets();
        }

        /// <summary>
        /// 항목 위로 이동 버튼 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void moveUpBtn_Commanding(object? sender, EventArgs e)
        {
            // The node moves one place up in the XML first. The tree mirrors the move only when
            // the handler succeeded, so both keep the same order.
            if (this.toolBoxRadio!.IsChecked == true)
            {
                if (this.CurrentFrameUxXml.MoveBefore(this.SelectedTreeItemGuid!))
                {
                    this.toolBoxTree!.MovePrevious(this.toolBoxTree!.SelectedItem);
                    this.toolBoxTree!.ScrollToSelectedItem();
                    this.EnableRibbonTabWidgets();
                }
            }
            else if (this.toolBarRadio!.IsChecked == true)
            {
                // The toolbar tree uses the same handler call; headers never reach here because
                // EnableRibbonTabWidgets disables Move for level 0 items.
                if (this.CurrentFrameUxXml.MoveBefore(this.SelectedTreeItemGuid!))
                {
                    this.toolBarTree!.MovePrevious(this.toolBarTree.SelectedItem);
                    this.toolBarTree!.ScrollToSelectedItem();
                    this.EnableRibbonTabWidgets();
                }
            }
        }

        /// <summary>
        /// 항목 아래로 이동 버튼 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void moveDownBtn_Commanding(object? sender, EventArgs e)
        {
            // Moves the node one place down, with the same handler-first order as moving up.
            if (this.toolBoxRadio!.IsChecked == true)
            {
                if (this.CurrentFrameUxXml.MoveAfter(this.SelectedTreeItemGuid!))
                {
                    this.toolBoxTree!.MoveNext(this.toolBoxTree.SelectedItem);
                    this.toolBoxTree!.ScrollToSelectedItem();
                    this.EnableRibbonTabWidgets();
                }
            }
            else if (this.toolBarRadio!.IsChecked == true)
            {
                if (this.CurrentFrameUxXml.MoveAfter(this.SelectedTreeItemGuid!))
                {
                    this.toolBarTree!.MoveNext(this.toolBarTree.SelectedItem);
                    this.toolBarTree!.ScrollToSelectedItem();
                    this.EnableRibbonTabWidgets();
                }
            }
        }

        /// <summary>
        /// 툴바 구분선 추가 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void addToolBarSeparatorBtn_Commanding(object? sender, EventArgs e)
        {
            // The button is enabled only for non-header items, so the new separator always lands
            // inside a toolbar, right after the selected item.
            var newNode = this.CurrentFrameUxXml.CreateSeparatorNode();
            var node = this.CurrentFrameUxXml.InsertAfter(this.SelectedTreeItemGuid!, newNode);
            if (node != null)
            {
                using var widget = this.CurrentEngine.UxXmlLoader.LoadView(node, ContainerType.ToolBar) as Widgets.Widget;
                // CreateToolBarChildItem turns the loaded separator widget into a tree item
                // captioned with the separator text.
                this.toolBarTree!.SelectedItem!.InsertAfter(this.toolBarTree.SelectedItem!, this.CreateToolBarChildItem(widget!), true);
            }
        }

        /// <summary>
        /// 새 탭 추가 버튼 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void newTabBtn_Commanding(object? sender, EventArgs e)
        {
            // A user menu tab node is inserted after the selected tab, captioned with the
            // IDS_UserTab string of the selected theme's engine.
            var node = this.CurrentFrameUxXml.InsertUserMenuTab(this.SelectedTreeItemGuid!, this.CurrentEngine.ControlEngine.StringManager.GetString("IDS_UserTab", false));
            if (node != null)
            {
                // The node is loaded as a menu bar item only to read its Caption, Guid and
                // IsEnabled for the tree item.
                using var item = this.CurrentEngine.UxXmlLoader.LoadView(node, ContainerType.MenuBar) as Widgets.MainMenuItem;
                if (item == null)
                {
                    return;
                }

                var treeItem = Widgets.TreeViewItem.Create(this.CurrentEngine.ControlEngine);
                treeItem.Style = Talretec.Controls.Widgets.TreeViewItemStyle.CheckableTextOnly;
                // The suffix marks user tabs in the tree; editCaptionBtn_Commanding strips it
                // before renaming.
                treeItem.Caption = item.Caption + this.IDS_CustomMenuTab;
                treeItem.Tag = new TreeItemData(item.Guid, ToolBoxTreeItemType.MenuTab_Custom);

                // The checkbox mirrors whether the new tab is enabled.
                if (item.IsEnabled)
                {
                    treeItem.IsChecked = true;
                }
                else
                {
                    treeItem.IsChecked = false;
                }

                // Tracked in disposingTreeViewItems so that UnregisterEvent can detach this
                // handler later.
                treeItem.IsCheckedChanged += this.tabItem_IsCheckedChanged;

                this.toolBoxTree!.InsertItemAfter(this.toolBoxTree.SelectedItem, treeItem);
                this.disposingTreeViewItems.Add(treeItem);

                // The new tab becomes the selection, so the next panel or command is added into
                // it.
                this.toolBoxTree.SelectedItem = treeItem;
                this.toolBoxTree!.ScrollToSelectedItem();

                item.Dispose();
                this.EnableRibbonTabWidgets();
            }
        }

        /// <summary>
        /// 수평 패널 추가 버튼 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void addHorizPanel_Commanding(object? sender, EventArgs e)
        {
            // false requests a horizontal linear panel and true a vertical one, matching
            // Linear.Vert as read in CreateToolBoxChildItem.
            if (this.AddToolBoxChild(this.CurrentFrameUxXml.CreateLinearNode(false)))
            {
                this.EnableRibbonTabWidgets();
            }
        }

        /// <summary>
        /// 수직 패널 추가 버튼 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void addVertPanel_Commanding(object? sender, EventArgs e)
        {
            if (this.AddToolBoxChild(this.CurrentFrameUxXml.CreateLinearNode(true)))
            {
                this.EnableRibbonTabWidgets();
            }
        }

        /// <summary>
        /// 사용자 지정 패널 추가 버튼 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void addCustomPanel_Commanding(object? sender, EventArgs e)
        {
            // A size with zero rows or zero columns is ignored.
            if (this.addCustomPanel!.RowCount == 0 || this.addCustomPanel!.ColCount == 0)
            {
                return;
            }

            // The grid node gets the selected size; its tree item later caps children at RowCount
            // times ColCount, for example 2 rows and 3 columns allow 6 children.
            if (this.AddToolBoxChild(this.CurrentFrameUxXml.CreateGridNode(this.addCustomPanel!.RowCount, this.addCustomPanel!.ColCount)))
            {
                this.EnableRibbonTabWidgets();
            }
        }

        /// <summary>
        /// 도구 구분선 추가 버튼 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void addToolBoxSeparatorBtn_Commanding(object? sender, EventArgs e)
        {
            // AddToolBoxChild places a separator node as a sibling of the selection, never inside
            // a panel.
            if (this.AddToolBoxChild(this.CurrentFrameUxXml.CreateSeparatorNode()))
            {
                this.EnableRibbonTabWidgets();
            }
        }

        /// <summary>
        /// 캡션 수정 버튼 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void editCaptionBtn_Commanding(object? sender, EventArgs e)
        {
            // Captions can be edited only in the toolbox tree.
            if (this.toolBoxRadio!.IsChecked == true)
            {
                using var dlg = new UserConfigRenameDlg(this.CurrentEngine.ControlEngine);

                dlg.SetOwner(this);

                if (this.toolBoxTree!.SelectedItem!.Caption != null)
                {
                    // The custom tab suffix is removed before editing. For example, a custom tab
                    // shown as "My Tab" plus the suffix opens the rename dialog with "My Tab".
                    dlg.Name = this.toolBoxTree!.SelectedItem!.Caption!.Replace(this.IDS_CustomMenuTab, "");

                    if (dlg.ShowDialog() == true)
                    {
                        // The new name is written to the node's Caption attribute, and the tree
                        // changes only if that write succeeded.
                        if (this.CurrentFrameUxXml.UpdateAttribute(this.SelectedTreeItemGuid!, AttributeName.Caption, dlg.Name))
                        {
                            this.toolBoxTree!.SelectedItem!.Caption = dlg.Name;
                            if (this.toolBoxTree!.SelectedItem!.Tag is TreeItemData treeItemData)
                            {
                                if (treeItemData.ToolBoxTreeItemType == ToolBoxTreeItemType.MenuTab_Custom)
                                {
                                    // Custom tabs get the suffix back so they stay recognizable in
                                    // the tree.
                                    this.toolBoxTree!.SelectedItem.Caption = this.toolBoxTree!.SelectedItem.Caption + this.IDS_CustomMenuTab;
                                }
                            }
                        }
                    }
                }
            }
        }
        #region [Second Tab] Functions

        /// <summary>
        /// 키 에딧 포커스 얻음.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void newShortCutEdit_GotFocus(object? sender, RoutedEventArgs e)
        {
            // Mnemonic handling is off while the shortcut editor has focus, so key combinations go
            // to the editor.
            this.EnableMnemonic = false;
        }

        /// <summary>
        /// 키 에딧 포커스 잃음.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void newShortCutEdit_LostFocus(object? sender, RoutedEventArgs e)
        {
            this.EnableMnemonic = true;
        }

        /// <summary>
        /// 명령어 그룹 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void shortCutGroupCombo_Commanding(object? sender, EventArgs e)
        {
            // Swaps in the chosen group's cached list with the current filter and scrolls to the
            // top.
            this.LoadCommandList(this.tab2GroupNameCombo!, this.tab2CommandList!, this.tab2CommandFilterEdit!.Text);
            this.tab2CommandList!.ScrollToTop();

            this.EnableShortCutTabWidgets();
        }

        /// <summary>
        /// 명령어 필터링 변경 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void shortCutTabFilteringEdit_TextChanged(object? sender, TextChangedEventArgs e)
        {
            this.FilteringCommand(this.tab2CommandFilterEdit!.Text, this.tab2CommandList!);
        }

        /// <summary>
        /// 명령어 목록 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void shortCutTabCommandList_Commanding(object? sender, EventArgs e)
        {
            // Selecting a command loads its mapped shortcuts and description.
            this.LoadCurrentShortCutInfo();
        }

        /// <summary>
        /// 현재 단축키 리스트에서의 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void currentShortCutList_Commanding(object? sender, EventArgs e)
        {
            // Only the Delete button depends on the current shortcut list's selection.
            this.EnableShortCutTabWidgets();
        }

        /// <summary>
        /// 단축키 입력기에서 미리보기 키다운.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
#pragma warning disable VSSpell001 // 오타인 듯 싶습니다. 진짜 단어라면 Add it to the spell checker dictionary.
        private void newShortCutEdit_PreviewKeyDown(object? sender, System.Windows.Input.KeyEventArgs e)
#pragma warning restore VSSpell001 // 오타인 듯 싶습니다. 진짜 단어라면 Add it to the spell checker dictionary.
        {
            // GetRealKey returns the key used for all checks below.
            var realKey = e.GetRealKey();

            // Ignored keys: a lone modifier, any key without modifiers except Backspace, keys with
            // only Shift held, and the IME mode keys. A shortcut therefore always includes Ctrl or
            // Alt.
            if (realKey.IsModifierKey() ||
                (e.KeyboardDevice.Modifiers == ModifierKeys.None && realKey != Key.Back) ||
                e.KeyboardDevice.Modifiers == ModifierKeys.Shift ||
                realKey == Key.JunjaMode || realKey == Key.KanaMode || realKey == Key.HanjaMode)
            {
                // The IME mode keys also show an information message, since they can never form a
                // shortcut.
                if (realKey == Key.JunjaMode || realKey == Key.KanaMode || realKey == Key.HanjaMode)
                {
                    // 영한변환키는 단축키로 사용할 수 없습니다.
                    _ = Controls.MessageBox.Show(this.Engine, this.Engine.StringManager.GetString("IDS_DuplicatedShortcut", false), this.Caption, Controls.MessageBox.ButtonStyle.Ok, Controls.MessageBox.IconStyle.Information);
                }

                return;
            }

            if (this.newShortCut == null)
            {
                // The first key press creates a custom shortcut for the selected command, with the
                // held modifiers and the key as PrevKey; with no command selected nothing is
                // created.
                if (this.SelectedCommandData != null && this.SelectedCommandData.Command != null)
                {
                    this.newShortCut = new ShortCut(ShortCutMode.Custom, this.SelectedCommandData.Command.Name, e.KeyboardDevice.Modifiers, realKey);
                }
            }
            else
            {
                // Backspace without modifiers undoes one step: it first clears the second key of a
                // chord, then drops the whole shortcut.
                if (e.KeyboardDevice.Modifiers == ModifierKeys.None && e.GetRealKey() == Key.Back)
                {
                    if (this.newShortCut.NextKey != Key.None)
                    {
                        this.newShortCut.NextKey = Key.None;
                    }
                    else
                    {
                        this.newShortCut = null!;
                    }
                }
                else
                {
                    // A change of modifiers, or a press after a full chord, restarts the chord.
                    // For example Ctrl+K then Ctrl+C gives PrevKey K and NextKey C, and a
                    // following Ctrl+D restarts with PrevKey D.
                    if (e.KeyboardDevice.Modifiers != this.newShortCut.Modifiers || this.newShortCut.NextKey != Key.None)
                    {
                        this.newShortCut.Modifiers = e.KeyboardDevice.Modifiers;
                        this.newShortCut.PrevKey = realKey;
                        this.newShortCut.NextKey = Key.None;
                    }
                    else
                    {
                        // Same modifiers and no second key yet: the key completes the two-key
                        // chord.
                        this.newShortCut.NextKey = realKey;
                    }
                }
            }

            // Conflict text is cleared first and shown again only if the current shortcut still
            // conflicts.
            this.currentMappingCommand!.Text = null;
            if (this.newShortCut == null)
            {
                this.newShortCutEdit!.Text = null;
            }
            else
            {
                this.newShortCutEdit!.Text = this.newShortCut.ToString();

                // Existing shortcuts of the selected theme that collide with the one typed are
                // listed one per line.
                var conflictedList = this.CurrentShortCutUxXml.GetConflictedShortCuts(this.newShortCut);
                if (conflictedList != null)
                {
                    if (conflictedList.Count > 0)
                    {
                        string? conflictedTexts = null;
                        for (var i = 0; i < conflictedList.Count; ++i)
                        {
                            // Each conflict is labeled with the app command's caption, else its
                            // sub-caption, else the raw command name, followed by the shortcut
                            // text in parentheses.
                            var cmd = this.AppFrameEngine.CommandManager.GetCommand(conflictedList[i].CommandName);

                            if (cmd != null && !string.IsNullOrEmpty(cmd.Caption))
                            {
                                conflictedTexts += $"{cmd.Caption}({conflictedList[i]})";
                            }
                            else
                            {
                                var subCaption = "";
                                if (cmd != null)
                                {
                                    subCaption = cmd.GetSubCaption();
                                }

                                if (!string.IsNullOrEmpty(subCaption))
                                {
                                    conflictedTexts += $"{subCaption}({conflictedList[i]})";
                                }
                                else
                                {
                                    conflictedTexts += $"{conflictedList[i].CommandName}({conflictedList[i]})";
                                }
                            }

                            // A line break goes between entries but not after the last one.
                            if (i < conflictedList.Count - 1)
                            {
                                conflictedTexts += Environment.NewLine;
                            }
                        }

                        // Non-empty conflict text makes EnableShortCutTabWidgets disable the Add
                        // button.
                        this.currentMappingCommand.Text = conflictedTexts;
                    }
                }
            }

            this.EnableShortCutTabWidgets();

            // Marked handled so the edit never types the pressed key itself; its text only shows
            // the formatted shortcut.
            e.Handled = true;
        }

        /// <summary>
        /// 단축키 추가 버튼 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void addShortCutBtn_Commanding(object? sender, EventArgs e)
        {
            if (this.SelectedCommandData == null)
            {
                return;
            }

            if (this.newShortCut == null)
            {
                return;
            }

            // The shortcut is bound to the command selected now, which may differ from the command
            // selected when typing began.
            this.newShortCut.CommandName = this.SelectedCommandData.Command.Name;

            // Only when the handler takes the shortcut under its mode is it listed, and the editor
            // cleared for the next entry.
            if (this.CurrentShortCutUxXml.Add(this.newShortCut.Mode, this.newShortCut))
            {
                // The list item keeps the ShortCut in its Tag so that Delete can pass it back to
                // the handler.
                this.currentShortCutList!.Add(new Data(this.newShortCut.ToString(), null, this.newShortCut));
                this.newShortCutEdit!.Text = null;
                this.newShortCut = null;
                this.EnableShortCutTabWidgets();
            }
        }

        /// <summary>
        /// 단축키 삭제 버튼 명령.
        /// </summary>
        /// <param name="sender">콘트롤 명령 보내는 인자.</param>
        /// <param name="e">명령에 대한 추가 인자.</param>
        private void deleteShortCutBtn_Commanding(object? sender, EventArgs e)
        {
            if (this.currentShortCutList!.SelectedItem == null)
            {
                return;
            }

            // The Tag is the ShortCut stored by LoadCurrentShortCutInfo or
            // addShortCutBtn_Commanding.
            var oldShortCut = (ShortCut?)this.currentShortCutList.SelectedItem.Tag;
            if (oldShortCut == null)
            {
                return;
            }

            // The list entry is removed only after the handler confirms the removal.
            if (this.CurrentShortCutUxXml.Remove(oldShortCut))
            {
                this.currentShortCutList.RemoveAt(this.currentShortCutList.SelectedIndex);
                this.EnableShortCutTabWidgets();
            }
        }
        #endregion

        #region Utils

        /// <summary>
        /// 지정된 UxXml 이름 프레임 엔진.
        /// </summary>
        /// <param name="uxXmlName">UxXml  이름.</param>
        /// <returns>프레임 엔진.</returns>
        private FrameEngine GetFrameEngine(string uxXmlName)
        {
            // One engine per theme name, created on first request and reused until Dispose exits
            // it.
            this.frameEngines ??= new Dictionary<string, FrameEngine>();
            if (this.frameEngines.ContainsKey(uxXmlName))
            {
                return this.frameEngines[uxXmlName];
            }

            // A new engine comes from the app frame engine's Create and is initialized with the
            // app's product, version, app, skin and culture names, but with the requested theme
            // name.
            var engine = this.AppFrameEngine.Create();
            engine.Init(Engine.PathManager.ProductName, Engine.PathManager.VersionName, Engine.PathManager.AppName, uxXmlName, Engine.PathManager.SkinName, Engine.PathManager.CultureName);
            this.frameEngines.Add(uxXmlName, engine);
            return engine;
        }

        /// <summary>
        /// 지정된 UxXml 이름 UxXml 핸들러.
        /// </summary>
        /// <param name="uxXmlName">UxXml  이름.</param>
        /// <returns>프레임 핸들러.</returns>
        private FrameUxXmlHandler GetFrameUxXmlHandler(string uxXmlName)
        {
            // Returns the cached handler when one exists, so edits persist across calls until the
            // theme is reloaded.
            this.userFrameUxXmls ??= new Dictionary<string, FrameUxXmlHandler>();
            if (this.userFrameUxXmls.ContainsKey(uxXmlName))
            {
                return this.userFrameUxXmls[uxXmlName];
            }

            var engine = this.GetFrameEngine(uxXmlName);
            if (engine == null)
            {
                return null!;
            }

            FrameUxXmlHandler frameUxXml = new FrameUxXmlHandler(engine);
            var userFrameUxXml = engine.ControlEngine.PathManager.GetUserFrameUxXmlPath(this.SelectedUxXmlName!);

            // Load order: the user's frame file from GetUserFrameUxXmlPath, then the theme's frame
            // file, then the embedded resource.
            if (File.Exists(userFrameUxXml))
            {
                frameUxXml.Load(userFrameUxXml);
            }
            else if (File.Exists(engine.ControlEngine.PathManager.FrameUxXmlFilePath!))
            {
                frameUxXml.Load(engine.ControlEngine.PathManager.FrameUxXmlFilePath!);
            }
            else
            {
                frameUxXml.LoadFromAssembly(this.AppUxXmlAssembly, engine.ControlEngine.PathManager.FrameUxXmlResourceName);
            }

            this.userFrameUxXmls.Add(uxXmlName, frameUxXml);
            return frameUxXml;
        }

        /// <summary>
        /// 지정된 UxXml 이름 단축키 핸들러.
        /// </summary>
        /// <param name="uxXmlName">UxXml  이름.</param>
        /// <returns>단축키 핸들러.</returns>
        private ShortCutUxXmlHandler? GetShortCutUxXmlHandler(string uxXmlName)
        {
            // Shortcut handlers are cached per theme like frame handlers, but built as a base set
            // with user customizations applied on top.
            this.userShortCutUxXmls ??= new Dictionary<string, ShortCutUxXmlHandler>();
            if (this.userShortCutUxXmls.ContainsKey(uxXmlName))
            {
                return this.userShortCutUxXmls[uxXmlName];
            }

            var engine = this.GetFrameEngine(uxXmlName);
            if (engine == null)
            {
                return null;
            }

            var shortCutUxXml = new ShortCutUxXmlHandler(engine);

            bool bLoadedShortcutUxXml = false;
            string loadedUxXmlName = uxXmlName;

            // The base set comes from the theme's shortcut file, or from the embedded resource
            // when that file is missing.
            if (File.Exists(engine.ControlEngine.PathManager.ShortcutUxXmlFilePath!))
            {
                bLoadedShortcutUxXml = shortCutUxXml.Load(engine.ControlEngine.PathManager.ShortcutUxXmlFilePath!);
            }
            else
            {
                bLoadedShortcutUxXml = shortCutUxXml.LoadFromAssembly(this.AppUxXmlAssembly, engine.ControlEngine.PathManager.ShortcutUxXmlResourceName);
            }

            // If the theme has no loadable shortcut definition, the default theme's file or
            // resource is used instead, and loadedUxXmlName switches to the default name.
            if (!bLoadedShortcutUxXml)
            {
                if (File.Exists(engine.ControlEngine.PathManager.DefaultShortCutFilePath))
                {
                    bLoadedShortcutUxXml = shortCutUxXml.Load(engine.ControlEngine.PathManager.DefaultShortCutFilePath);
                    loadedUxXmlName = PathManager.DefaultUxXmlName;
                }
                else
                {
                    bLoadedShortcutUxXml = shortCutUxXml.LoadFromAssembly(this.AppUxXmlAssembly, engine.ControlEngine.PathManager.DefaultShortcutUxXmlResourceName);
                    loadedUxXmlName = PathManager.DefaultUxXmlName;
                }
            }

            // User overrides are read from the user path of whichever theme supplied the base set.
            // For example, a theme without its own shortcuts takes user overrides from the default
            // theme's user file.
            var userShortCutUxXmlFilePath = engine.ControlEngine.PathManager.GetUserShortcutUxXmlPath(loadedUxXmlName);

            if (File.Exists(userShortCutUxXmlFilePath))
            {
                var userShortCutUxXml = new ShortCutUxXmlHandler(engine);
                userShortCutUxXml.Load(userShortCutUxXmlFilePath);

                // The user file is applied as custom changes over the base set instead of
                // replacing it. FindCustomShortCut later tells which entries were added or
                // modified.
                shortCutUxXml.ApplyCustomShortCut(userShortCutUxXml);
            }

            this.userShortCutUxXmls.Add(uxXmlName, shortCutUxXml);

            return shortCutUxXml;
        }

        /// <summary>
        /// 명령 그룹 리턴.
        /// </summary>
        /// <param name="uxXmlName">UxXml 이름.</param>
        /// <returns>명령 그룹.</returns>
        private Dictionary<string, Controls.CommandGroup> GetCommandGroups(string uxXmlName)
        {
            // Command groups are cached per theme after the first load through that theme engine's
            // UxXmlLoader.
            this.commandGroupData ??= new Dictionary<string, Dictionary<string, Controls.CommandGroup>>();

            Dictionary<string, Controls.CommandGroup>? cmdData = null;
            if (this.commandGroupData.ContainsKey(uxXmlName))
            {
                cmdData = this.commandGroupData[uxXmlName];
            }
            else
            {
                cmdData = this.GetFrameEngine(uxXmlName).UxXmlLoader.LoadCommandGroups(uxXmlName);
                this.commandGroupData.Add(uxXmlName, cmdData);
            }

            return cmdData;
        }

        /// <summary>
        /// 명령 리스트를 추가.
        /// </summary>
        /// <param name="uxXmlName">UxXml 이름.</param>
        /// <param name="groupName">그룹 이름.</param>
        /// <returns>명령 리스트</returns>
        private Controls.DataSource? GetCommandListDs(string uxXmlName, string groupName)
        {
            // Two-level cache, theme name then group name, holding the DataSource shown by the
            // command lists.
            this.commandListDs ??= new Dictionary<string, IDictionary<string, Controls.DataSource>>();

            // A cached source is returned as is; the lists share it and never copy it.
            if (this.commandListDs.ContainsKey(uxXmlName) && this.commandListDs[uxXmlName].ContainsKey(groupName))
            {
                return this.commandListDs[uxXmlName][groupName];
            }
            else
            {
                // The inner map for the theme is created even when no source ends up being built.
                if (!this.commandListDs.ContainsKey(uxXmlName))
                {
                    this.commandListDs.Add(uxXmlName, new Dictionary<string, Controls.DataSource>());
                }

                var cmdGroupList = this.GetCommandGroups(uxXmlName);
                if (cmdGroupList != null)
                {
                    // 전체 명령어 
                    if (groupName == this.IDS_AllCommand)
                    {
                        Controls.DataSource ds = new Controls.DataSource(this.GetFrameEngine(uxXmlName).ControlEngine);

                        var addedCommands = new HashSet<Controls.Command>();
                        CommandListItemData? cmdData = null;

                        foreach (var cmdGroupItem in cmdGroupList.Values)
                        {
                            foreach (CommandData item in this.GetCommandListDs(uxXmlName, cmdGroupItem.Name)!)
                            {
                                // Entries without a caption are left out of the merged list.
                                if (string.IsNullOrEmpty(item.Caption))
                                {
                                    continue;
                                }

                                cmdData = (CommandListItemData)item.Tag!;

                                // A command that appears in several groups is listed once. For
                                // example, a command found in groups A and B is added only while A
                                // is processed.
                                if (addedCommands.Contains(cmdData.Command))
                                {
                                    continue;
                                }

                                // A new CommandData is built for the merged list, so its entries
                                // are separate objects from those in the group lists.
                                var command = new CommandData(item.Caption, item.Image, this.GetWidgetStyleImage(cmdData.Type));

                                string? toolTip;
                                // The tooltip is the command description, or its caption when
                                // there is no description.
                                if (!string.IsNullOrEmpty(cmdData.Command.Desc))
                                {
                                    toolTip = cmdData.Command.Desc;
                                }
                                else
                                {
                                    toolTip = cmdData.Command.Caption;
                                }

                                command.ToolTip = toolTip;

                                command.Tag = new CommandListItemData(cmdData.Command, cmdData.Type);
                                ds.Add(command);

                                _ = addedCommands.Add(cmdData.Command);
                            }
                        }

                        // Empty results are not cached, so this method rebuilds them on the next
                        // call and returns null.
                        if (ds.Count > 0)
                        {
                            // The merged list is sorted by caption.
                            ds.SortByCaption();
                            this.commandListDs[uxXmlName].Add(groupName, ds);

                            return ds;
                        }
                    }
                    else
                    {
                        var cmdGroup = cmdGroupList![groupName];

                        Controls.DataSource ds = new Controls.DataSource(this.GetFrameEngine(uxXmlName).ControlEngine);

                        // Only commands marked IsCustom are listed for a group.
                        foreach (var item in cmdGroup.CommandNames)
                        {
                            var cmdItem = this.GetFrameEngine(uxXmlName).CommandManager.GetCommand(item);
                            if (cmdItem != null && cmdItem.IsCustom)
                            {
                                var widgetCaption = cmdItem.Caption!;

                                // Command names ending in "Dlg" get "..." appended to their
                                // caption.
                                if (!string.IsNullOrEmpty(cmdItem.Name) && cmdItem.Name.EndsWith("Dlg"))
                                {
                                    widgetCaption += "...";
                                }

                                // A caption still starting with "IDS_" is an unresolved string id
                                // and is treated as missing.
                                if (widgetCaption.StartsWith("IDS_"))
                                {
                                    widgetCaption = null!;
                                }

                                Controls.Image? widgetImage = null;
                                if (!string.IsNullOrEmpty(cmdItem.SmallImage))
                                {
                                    widgetImage = Engine.ImageManager.GetImage(cmdItem.SmallImage);
                                }

                                // Get command and default image from the widget's UI XML node text.
                                if (string.IsNullOrEmpty(widgetCaption) || widgetImage == null)
                                {
                                    if (!string.IsNullOrEmpty(cmdItem.XmlText))
                                    {
                                        var widgetNode = XmlUtil.CreateXmlNodeByText(cmdItem.XmlText);
                                        if (widgetNode != null)
                                        {
                                            Controls.Command? relatedCmd = null;
                                            // The widget's Command attribute names a related
                                            // command, used as a fallback source of caption and
                                            // image.
                                            if (widgetNode.Attributes[AttributeName.Command!] != null)
                                            {
                                                var relatedCmdname = widgetNode.Attributes[AttributeName.Command]!.Value;
                                                relatedCmd = this.GetFrameEngine(uxXmlName).CommandManager.GetCommand(relatedCmdname);
                                            }

                                            if (string.IsNullOrEmpty(widgetCaption))
                                            {
                                                // The Caption attribute is a string id; if it
                                                // resolves to nothing, the related command's caption
                                                // is used.
                                                if (widgetNode.Attributes[AttributeName.Caption!] != null)
                                                {
                                                    widgetCaption = Engine.StringManager.GetString(widgetNode.Attributes[AttributeName.Caption]!.Value, false);
                                                }

                                                if (string.IsNullOrEmpty(widgetCaption) && relatedCmd != null)
                                                {
                                                    widgetCaption = relatedCmd.Caption!;
                                                }
                                            }

                                            if (widgetImage == null)
                                            {
                                                if (widgetNode.Attributes[AttributeName.Image!] != null)
                                                {
                                                    var widgetImagename = widgetNode.Attributes[AttributeName.Image]!.Value;

                                                    // An Image value in braces names a command whose
                                                    // small image is used. For example "{X}" becomes "X"
                                                    // and looks up command X. Any other value is taken
                                                    // as an image name.
                                                    if (widgetImagename.StartsWith("{") && widgetImagename.EndsWith("}"))
                                                    {
                                                        widgetImagename = widgetImagename.Replace("{", "");
                                                        widgetImagename = widgetImagename.Replace("}", "");

                                                        relatedCmd = this.GetFrameEngine(uxXmlName).CommandManager.GetCommand(widgetImagename);
                                                        if (relatedCmd != null && !string.IsNullOrEmpty(relatedCmd.SmallImage))
                                                        {
                                                            widgetImage = Engine.ImageManager.GetImage(relatedCmd.SmallImage);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        widgetImage = Engine.ImageManager.GetImage(widgetImagename);
                                                    }
                                                }

                                                // As a last resort the image comes from the command
                                                // named in the Command attribute.
                                                if (widgetImage == null && relatedCmd != null)
                                                {
                                                    if (!string.IsNullOrEmpty(relatedCmd.SmallImage))
                                                    {
                                                        widgetImage = Engine.ImageManager.GetImage(relatedCmd.SmallImage);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // The widget type decides the style marker image and, later,
                                // whether shortcuts and toolbar placement are allowed.
                                var widgetType = this.GetCommandWidgetType(cmdItem);

                                var command = new CommandData(widgetCaption!, widgetImage, this.GetWidgetStyleImage(widgetType));

                                string toolTip;
                                if (!string.IsNullOrEmpty(cmdItem.Desc))
                                {
                                    toolTip = cmdItem.Desc;
                                }
                                else
                                {
                                    toolTip = cmdItem.Caption!;
                                }

                                command.ToolTip = toolTip;
                                command.Tag = new CommandListItemData(cmdItem, widgetType);
                                ds.Add(command);
                            }
                        }

                        // Group lists are cached only when non-empty, as for the merged list.
                        if (ds.Count > 0)
                        {
                            ds.SortByCaption();
                            this.commandListDs[uxXmlName].Add(groupName, ds);
                            return ds;
                        }
                    }
                }
                else
                {
                    return null;
                }
            }

            Mouse.OverrideCursor = null;

            return null;
        }

        private void SaveUserFrameUxXml(string? uxXmlName = null)
        {
            // Without an argument the selected theme is saved; theme switching passes the previous
            // theme name.
            var targetUxXmlName = uxXmlName;
            if (targetUxXmlName == null)
            {
                targetUxXmlName = this.SelectedUxXmlName;
            }

            var pathManager = this.GetFrameEngine(targetUxXmlName!)!.ControlEngine.PathManager;
            var fn = pathManager.GetUserFrameUxXmlPath(targetUxXmlName!);
            // A missing user file is created first, together with its directory, and seeded with
            // the theme's frame file or the embedded resource before the handler saves over it.
            if (!File.Exists(fn))
            {
                var saveDir = Path.GetDirectoryName(fn);
                if (!Directory.Exists(saveDir))
                {
                    _ = Directory.CreateDirectory(saveDir!);
                }

                if (File.Exists(pathManager.FrameUxXmlFilePath!))
                {
                    File.Copy(pathManager.FrameUxXmlFilePath!, fn);
                }
                else
                {
                    using var stm = this.AppUxXmlAssembly.GetManifestResourceStream(pathManager.FrameUxXmlResourceName);
                    using var file = File.Create(fn);
                    stm!.CopyTo(file);
                }
            }

            // The save writes the handler's current XML to the user file path computed above.
            var frameUxXml = this.GetFrameUxXmlHandler(targetUxXmlName!);
            frameUxXml!.Save(fn);
        }

        private void SaveUserShortCutUxXml(string? uxXmlName = null)
        {
            // Without an argument the selected theme's shortcuts are saved.
            var targetUxXmlName = uxXmlName;
            if (targetUxXmlName == null)
            {
                targetUxXmlName = this.SelectedUxXmlName;
            }

            var pathManager = this.GetFrameEngine(targetUxXmlName!)!.ControlEngine.PathManager;
            var fn = pathManager.GetUserShortcutUxXmlPath(targetUxXmlName!);

            // A missing user file is seeded, in order, from the theme's shortcut file, the default
            // shortcut file, the theme resource, or the default resource. If neither resource
            // exists, the handler saves without a seeded file.
            if (!File.Exists(fn))
            {
                var saveDir = Path.GetDirectoryName(fn);
                if (!Directory.Exists(saveDir))
                {
                    _ = Directory.CreateDirectory(saveDir!);
                }

                if (File.Exists(pathManager.ShortcutUxXmlFilePath!))
                {
                    File.Copy(pathManager.ShortcutUxXmlFilePath!, fn);
                }
                else if (File.Exists(pathManager.DefaultShortCutFilePath!))
                {
                    File.Copy(pathManager.DefaultShortCutFilePath!, fn);
                }
                else
                {
                    var stm = this.AppUxXmlAssembly.GetManifestResourceStream(pathManager.ShortcutUxXmlResourceName);
                    if (stm == null)
                    {
                        stm = this.AppUxXmlAssembly.GetManifestResourceStream(pathManager.DefaultShortcutUxXmlResourceName);
                    }

                    if (stm != null)
                    {
                        using var file = File.Create(fn);
                        stm!.CopyTo(file);
                        stm.Dispose();
                    }
                }
            }

            // The handler then writes its content to the user shortcut path.
            var uxXml = this.GetShortCutUxXmlHandler(targetUxXmlName!);
            uxXml!.Save(fn);
        }
        #endregion

        #region [First Tab] Functions

        /// <summary>
        /// 테마 콤보박스 갱신.
        /// </summary>
        private void UpdateThemeCombo()
        {
            // The customized suffix is first stripped and then re-added according to the disk, so
            // repeated calls never stack it. For example, "Blue" plus the suffix loses the suffix
            // once the user files are gone.
            foreach (Data item in this.themeNameCombo!.ItemsSource!)
            {
                if (item.Tag is not string itemName || string.IsNullOrEmpty(itemName))
                {
                    continue;
                }

                if (!string.IsNullOrEmpty(this.IDS_Customized))
                {
                    item.Caption = item.Caption.Replace(this.IDS_Customized, "");
                }

                if (Engine.PathManager.ExistUserUxXml(itemName))
                {
                    item.Caption = item.Caption + this.IDS_Customized;
                }
            }
        }

        /// <summary>
        /// 명령 그룹 콤보박스 로딩.
        /// </summary>
        /// <param name="combo">콤보박스 컨트롤.</param>
        private void LoadCommandGroupNameCombo(Widgets.Combo? combo)
        {
            // A null combo, which happens when the layout lacks the control, is ignored.
            if (combo == null)
            {
                return;
            }

            if (combo.Count > 0)
            {
                combo.Clear();
            }

            // Groups come from the selected theme's cache.
            var cmdGroupList = this.GetCommandGroups(this.SelectedUxXmlName!);
            if (cmdGroupList != null)
            {
                // The first entry is the all-commands item; its Tag equals IDS_AllCommand, which
                // GetCommandListDs tests for to build the merged list.
                combo.Add(new Data(this.IDS_AllCommand, null, this.IDS_AllCommand));

                // Each group is listed by caption with its name as Tag, which is the key passed to
                // GetCommandListDs.
                foreach (var item in cmdGroupList.Values)
                {
                    combo.Add(new Data(item.Caption, null, item.Name));
                }

                // The first entry, all commands, is selected whenever the combo is non-empty.
                if (0 < combo.Count)
                {
                    combo.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// 명령 리스트 로딩.
        /// </summary>
        /// <param name="commandGroupNameCombo">그룹 이름 콤보박스.</param>
        /// <param name="commandlist">명령 리스트박스.</param>
        private void LoadCommandList(Widgets.Combo commandGroupNameCombo, Widgets.List commandlist, string filteringText)
        {
            if (commandGroupNameCombo == null || commandlist == null)
            {
                return;
            }

            // The group name is read from the Tag of the combo's selected item.
            var groupNameData = commandGroupNameCombo.GetItemAt(commandGroupNameCombo.SelectedIndex);
            if (groupNameData == null || groupNameData.Tag is not string)
            {
                // Not loaded commandGroupNameCombo, or not support item data type.
                return;
            }

            var groupName = groupNameData.Tag as string;

            var ds = commandlist.ItemsSource;
            var refCount = ++(ds!.RefCount);

            // The list may receive null when the group has no commands. FilteringCommand then
            // returns early.
            commandlist.ItemsSource = this.GetCommandListDs(this.SelectedUxXmlName!, groupName!);
            // The filter is reapplied because the newly assigned source may carry captions marked
            // for a different filter.
            this.FilteringCommand(filteringText, commandlist);
        }

        /// <summary>
        /// 툴 탭 UI 로드.
        /// </summary>
        /// <param name="autoSelect">탭 컨트롤에 포커스 있는 경우만 자동 선택.</param>
        private void LoadToolTab(bool autoSelect = false)
        {
            // 커맨드 그룹 탭 로딩.
            this.LoadCommandGroupNameCombo(this.tab1GroupNameCombo);
            // The command group combo and command list are refreshed first; then only the tree of
            // the checked radio is rebuilt.
            this.LoadCommandList(this.tab1GroupNameCombo!, this.tab1CommandList!, this.tab1CommandFilterEdit!.Text);

            if (this.toolBoxRadio!.IsChecked == true)
            {
                // 도구 상자 스타일 콤보박스 로딩.
                this.LoadToolBoxStyleCombo(autoSelect);
                this.LoadToolBoxTree(autoSelect);
            }
            else if (this.toolBarRadio!.IsChecked == true)
            {
                // 도구 모음 로딩.
                this.LoadToolBarTree();
            }

            // Buttons are recomputed after the trees change.
            this.EnableRibbonTabWidgets();
        }

        /// <summary>
        /// 탭 리본 위젯들 활성화.
        /// </summary>
        private void EnableRibbonTabWidgets()
        {
            // In the toolbox case every button starts disabled and is enabled only by the branch
            // matching the selected item's type.
            if (this.toolBoxRadio!.IsChecked == true)
            {
                this.addCommandBtn!.IsEnabled = false;
                this.deleteCommandBtn!.IsEnabled = false;
                this.moveUpBtn!.IsEnabled = false;
                this.moveDownBtn!.IsEnabled = false;
                this.newTabBtn!.IsEnabled = false;
                this.addPanelBtn!.IsEnabled = false;
                this.addToolBoxSeparatorBtn!.IsEnabled = false;
                this.editCaptionBtn!.IsEnabled = false;

                if (this.toolBoxTree!.SelectedItem != null)
                {
                    var tag = (TreeItemData?)this.toolBoxTree.SelectedItem.Tag;
                    // Every toolbox tree item is created with TreeItemData, so the tag is assumed
                    // present.
                    var tttype = tag!.ToolBoxTreeItemType;

                    var cmbItem = this.toolBoxStyleCombo!.GetSelectedItem();

                    var isParentGrid = false;
                    var isParentLinear = false;

                    var curTreeViewItem = this.toolBoxTree.SelectedItem;

                    if (curTreeViewItem != null)
                    {
                        // The selected item's parent is expanded so the selection stays visible,
                        // and its type limits what may be added or moved.
                        var parent = curTreeViewItem.GetParent();
                        if (parent != null)
                        {
                            if (parent.IsExpanded == false)
                            {
                                // 확장 추가.
                                parent.IsExpanded = true;
                            }

                            var treeItemParentData = (TreeItemData?)parent.Tag;
                            if (treeItemParentData != null)
                            {
                                if (treeItemParentData.ToolBoxTreeItemType == ToolBoxTreeItemType.Grid)
                                {
                                    isParentGrid = true;
                                }
                                else if (treeItemParentData.ToolBoxTreeItemType == ToolBoxTreeItemType.VertLinear)
                                {
                                    isParentLinear = true;
                                }
                            }
                        }
                    }

                    // Panels and separators: Delete, panel add and, outside Grid or vertical
                    // parents, separator add. Add Command needs a command selected in the list.
                    if (tttype == ToolBoxTreeItemType.Grid ||
                        tttype == ToolBoxTreeItemType.VertLinear ||
                        tttype == ToolBoxTreeItemType.HorizLinear || tttype == ToolBoxTreeItemType.Spearater)
                    {
                        if (this.tab1CommandList!.SelectedItem != null)
                        {
                            this.addCommandBtn!.IsEnabled = true;
                        }

                        this.deleteCommandBtn!.IsEnabled = true;
                        this.addPanelBtn!.IsEnabled = true;
                        if (!isParentGrid && !isParentLinear)
                        {
                            // 구분선은 그리드나 버티컬의 자식이 되지 못하게 한다.
                            this.addToolBoxSeparatorBtn!.IsEnabled = true;
                        }
                    }
                    else if (tttype == ToolBoxTreeItemType.MenuTab)
                    {
                        if (this.tab1CommandList!.SelectedItem != null)
                        {
                            this.addCommandBtn!.IsEnabled = true;
                        }

                        // The style combo Tag is one of the three MainMenuItemStyle values set in
                        // LoadToolBoxStyleCombo.
                        if (cmbItem != null && (MainMenuItemStyle)cmbItem.Tag! == MainMenuItemStyle.Normal)
                        {
                            this.newTabBtn!.IsEnabled = true;
                        }
                        else
                        {
                            this.newTabBtn!.IsEnabled = false;
                        }

                        this.addPanelBtn!.IsEnabled = true;
                        this.editCaptionBtn!.IsEnabled = true;
                    }
                    else if (tttype == ToolBoxTreeItemType.MenuTab_Custom)
                    {
                        if (this.tab1CommandList!.SelectedItem != null)
                        {
                            this.addCommandBtn!.IsEnabled = true;
                        }

                        if (cmbItem != null && (MainMenuItemStyle)cmbItem.Tag! == MainMenuItemStyle.Normal)
                        {
                            this.newTabBtn!.IsEnabled = true;
                        }
                        else
                        {
                            this.newTabBtn!.IsEnabled = false;
                        }

                        this.addPanelBtn!.IsEnabled = true;
                        this.editCaptionBtn!.IsEnabled = true;

                        this.deleteCommandBtn!.IsEnabled = true;
                    }
                    else if (tttype == ToolBoxTreeItemType.Widget)
                    {
                        if (this.tab1CommandList!.SelectedItem != null)
                        {
                            this.addCommandBtn!.IsEnabled = true;
                        }

                        this.deleteCommandBtn!.IsEnabled = true;
                        this.addPanelBtn!.IsEnabled = true;

                        if (!isParentGrid && !isParentLinear)
                        {
                            // 구분선은 그리드나 버티컬의 자식이 되지 못하게 한다.
                            this.addToolBoxSeparatorBtn!.IsEnabled = true;
                        }

                        this.editCaptionBtn!.IsEnabled = true;
                    }

                    // Items inside a Grid and sub-menu items have no Move buttons. Otherwise Up is
                    // enabled unless the item is first and Down unless it is last.
                    if (!isParentGrid && tttype != ToolBoxTreeItemType.SubMenuItem)
                    {
                        // 부모가 Grid이거나 현재가 서브 메뉴 항목이면 순서를 이동 시키지 않는다.
                        var curItem = this.toolBoxTree.SelectedItem;

                        if (curItem != null && !this.toolBoxTree.IsFirstItem(curItem))
                        {
                            this.moveUpBtn!.IsEnabled = true;
                        }

                        if (curItem != null && !this.toolBoxTree.IsLastItem(curItem))
                        {
                            this.moveDownBtn!.IsEnabled = true;
                        }
                    }
                }
            }
            else if (this.toolBarRadio!.IsChecked == true)
            {
                // In the toolbar case every button starts disabled as well.
                this.addCommandBtn!.IsEnabled = false;
                this.deleteCommandBtn!.IsEnabled = false;
                this.moveUpBtn!.IsEnabled = false;
                this.moveDownBtn!.IsEnabled = false;
                this.addToolBarSeparatorBtn!.IsEnabled = false;

                if (this.SelectedCommandData != null && this.toolBarTree!.SelectedItem != null)
                {
                    var type = this.GetCommandWidgetType(this.SelectedCommandData.Command);
                    var tag = (TreeItemData?)this.toolBarTree.SelectedItem.Tag;
                    // Gallery commands cannot be placed on toolbars, and nothing is added onto a
                    // sub-menu item.
                    if (type != CommandWidgetType.Gallery && tag!.ToolBarTreeItemType != ToolBarTreeItemType.SubMenuItem)
                    {
                        this.addCommandBtn!.IsEnabled = true;
                    }
                }

                // Move, separator and Delete require a non-header (level above 0) item that is not
                // a sub-menu item.
                if (this.toolBarTree!.SelectedItem != null && this.toolBarTree.GetItemLevel(this.toolBarTree.SelectedItem) != 0 &&
                    (((TreeItemData?)this.toolBarTree.SelectedItem.Tag)!.ToolBarTreeItemType != ToolBarTreeItemType.SubMenuItem))
                {
                    var curItem = this.toolBarTree.SelectedItem;

                    if (curItem != null && !this.toolBarTree.IsFirstItem(curItem))
                    {
                        this.moveUpBtn!.IsEnabled = true;
                    }

                    if (curItem != null && !this.toolBarTree.IsLastItem(curItem))
                    {
                        this.moveDownBtn!.IsEnabled = true;
                    }

                    this.addToolBarSeparatorBtn!.IsEnabled = true;
                    this.deleteCommandBtn!.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// 툴박스 스타일 콤보 로딩.
        /// </summary>
        /// <param name="autoSelect">탭 컨트롤에 포커스 있는 경우만 자동 선택.</param>
        private void LoadToolBoxStyleCombo(bool autoSelect)
        {
            if (this.toolBoxStyleCombo == null)
            {
                return;
            }

            // The combo is refilled with up to three entries in fixed order: Normal, Case, Object.
            this.toolBoxStyleCombo.Clear();

            var menuTabItems = this.CurrentFrameUxXml.GetMenuTabItems();

            // 기본 탭들.
            Widgets.MainMenuItem? menuTab = null;
            // Each family is added at most once, on the first matching tab, and its Tag is the
            // family's representative style.
            foreach (var item in menuTabItems)
            {
                if (item is Widgets.MainMenuItem)
                {
                    menuTab = item as Widgets.MainMenuItem;
                    if (menuTab!.ItemStyle == MainMenuItemStyle.Normal ||
                        menuTab.ItemStyle == MainMenuItemStyle.User)
                    {
                        this.toolBoxStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_MenuTab", false), null, MainMenuItemStyle.Normal));
                        break;
                    }
                }
            }

            // "사례" 탭.
            foreach (var item in menuTabItems)
            {
                if (item is Widgets.MainMenuItem)
                {
                    menuTab = item as Widgets.MainMenuItem;
                    if (menuTab!.ItemStyle == MainMenuItemStyle.Case ||
                        menuTab.ItemStyle == MainMenuItemStyle.CaseFixed)
                    {
                        this.toolBoxStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_CaseTab", false), null, MainMenuItemStyle.Case));
                        break;
                    }
                }
            }

            // 개체 탭.
            foreach (var item in menuTabItems)
            {
                if (item is Widgets.MainMenuItem)
                {
                    menuTab = item as Widgets.MainMenuItem;
                    if (menuTab!.ItemStyle == MainMenuItemStyle.Object ||
                        menuTab.ItemStyle == MainMenuItemStyle.ObjectLeft ||
                        menuTab.ItemStyle == MainMenuItemStyle.ObjectRight)
                    {
                        this.toolBoxStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_ObjectTab", false), null, MainMenuItemStyle.Object));
                        break;
                    }
                }
            }

            // With autoSelect, the entry whose family contains the running frame's selected tab is
            // chosen by fixed index 0, 1 or 2.
            if (autoSelect && menuTabItems != null && Engine.FrameSite.CurrentFrame != null && !string.IsNullOrEmpty(Engine.FrameSite.CurrentFrame.SelectedMenuTabId))
            {
                Widgets.MainMenuItem? selectedMenuTab = null;
                foreach (var item in menuTabItems)
                {
                    if (item is Widgets.MainMenuItem && item.Id == Engine.FrameSite.CurrentFrame.SelectedMenuTabId)
                    {
                        selectedMenuTab = item as Widgets.MainMenuItem;
                        break;
                    }
                }

                if (selectedMenuTab != null)
                {
                    if (selectedMenuTab!.ItemStyle == MainMenuItemStyle.Normal ||
                        selectedMenuTab.ItemStyle == MainMenuItemStyle.User)
                    {
                        this.toolBoxStyleCombo.SelectedIndex = 0;
                    }
                    else if (selectedMenuTab.ItemStyle == MainMenuItemStyle.Case ||
                        selectedMenuTab.ItemStyle == MainMenuItemStyle.CaseFixed)
                    {
                        this.toolBoxStyleCombo.SelectedIndex = 1;
                    }
                    else if (selectedMenuTab.ItemStyle == MainMenuItemStyle.Object ||
                        selectedMenuTab.ItemStyle == MainMenuItemStyle.ObjectLeft ||
                        selectedMenuTab.ItemStyle == MainMenuItemStyle.ObjectRight)
                    {
                        this.toolBoxStyleCombo.SelectedIndex = 2;
                    }
                }
            }

            // Without an auto selection the first entry is chosen.
            if (this.toolBoxStyleCombo.SelectedIndex == -1)
            {
                this.toolBoxStyleCombo.SelectedIndex = 0;
            }

            // The tab widgets from GetMenuTabItems are disposed once they have been read.
            if (menuTabItems != null)
            {
                foreach (var item in menuTabItems)
                {
                    item.Dispose();
                }
            }
        }

        /// <summary>
        /// 툴박스 재귀 호출로 트리 생성.
        /// </summary>
        /// <param name="engine">Engine object of control.</param>
        /// <param name="parentTreeItem">부모 트리 항목.</param>
        /// <param name="children">하위 항목 위젯 리스트.</param>
        private void MakeToolBoxSubTree(Controls.Engine engine, Widgets.TreeViewItem parentTreeItem, IList<Widgets.Widget>? children)
        {
            // Null lists or parents are skipped. The parent must carry TreeItemData before
            // children are attached.
            if (children == null || parentTreeItem == null)
            {
                return;
            }

            if (parentTreeItem.Tag is not TreeItemData parentData)
            {
                return;
            }

            Widgets.TreeViewItem treeItem = null!;

            foreach (var child in children)
            {
                // CreateToolBoxChildItem returns null for hidden widgets, which are left out.
                // Panels recurse back into this method for their own children.
                treeItem = this.CreateToolBoxChildItem(child)!;
                if (treeItem != null)
                {
                    parentTreeItem.AddItem(treeItem);
                }
            }
        }

        /// <summary>
        /// 툴박스 트리 로딩.
        /// </summary>
        /// <param name="autoSelect">탭 컨트롤에 포커스 있는 경우만 자동 선택.</param>
        private void LoadToolBoxTree(bool autoSelect = false)
        {
            // The tree is rebuilt from scratch from the selected theme's handler.
            this.toolBoxTree!.RemoveAllItem();

            var menuTabItems = this.CurrentFrameUxXml.GetMenuTabItems();
            // Toolboxes are keyed by id and looked up through each tab's ToolBoxId.
            var toolBoxList = this.CurrentFrameUxXml.GetToolBoxes();

            if (menuTabItems != null && menuTabItems.Count > 0)
            {
                var comboData = this.toolBoxStyleCombo!.GetSelectedItem();
                // Without a selected style family the tree stays empty.
                if (comboData == null)
                {
                    // 툴박스 스타일 콤보박스 컨트롤이 로딩되지 않았음.
                    return;
                }

                var styleForTabFiltering = (MainMenuItemStyle)comboData.Tag!;
                foreach (var item in menuTabItems)
                {
                    if (item == null || item is not Widgets.MainMenuItem)
                    {
                        continue;
                    }

                    var menuTab = item as Widgets.MainMenuItem;

                    // Only tabs of the selected family are shown: Normal covers Normal and User,
                    // Case covers Case and CaseFixed, and Object covers Object, ObjectLeft and
                    // ObjectRight.
                    if (styleForTabFiltering == MainMenuItemStyle.Normal)
                    {
                        if (menuTab!.ItemStyle != MainMenuItemStyle.Normal && menuTab.ItemStyle != MainMenuItemStyle.User)
                        {
                            continue;
                        }
                    }
                    else if (styleForTabFiltering == MainMenuItemStyle.Case)
                    {
                        if (menuTab!.ItemStyle != MainMenuItemStyle.Case && menuTab.ItemStyle != MainMenuItemStyle.CaseFixed)
                        {
                            continue;
                        }
                    }
                    else if (styleForTabFiltering == MainMenuItemStyle.Object)
                    {
                        if (menuTab!.ItemStyle != MainMenuItemStyle.Object &&
                            menuTab.ItemStyle != MainMenuItemStyle.ObjectLeft &&
                            menuTab.ItemStyle != MainMenuItemStyle.ObjectRight)
                        {
                            continue;
                        }
                    }

                    Widgets.TreeViewItem tabTreeItem = Widgets.TreeViewItem.Create(this.CurrentEngine.ControlEngine);
                    if (styleForTabFiltering == MainMenuItemStyle.Normal ||
                        styleForTabFiltering == MainMenuItemStyle.User)
                    {
                        // The IDC_Edit tab gets no checkable style, so it cannot be turned off.
                        if (menuTab!.Id != "IDC_Edit")
                        {
                            // "편집" 탭은 사용자가 설정을 하지 못하게 한다.
                            tabTreeItem.Style = Widgets.TreeViewItemStyle.CheckableTextOnly;
                        }
                    }

                    // User-style tabs become MenuTab_Custom, which allows deletion and adds the
                    // suffix to their caption.
                    var type = menuTab!.ItemStyle == MainMenuItemStyle.User ? ToolBoxTreeItemType.MenuTab_Custom : ToolBoxTreeItemType.MenuTab;

                    var itemData = new TreeItemData(menuTab.Guid, type)
                    {
                        MenuTabId = menuTab.Id,
                        LinkedToolBoxId = menuTab.ToolBoxId,
                    };

                    tabTreeItem.Tag = itemData;
                    tabTreeItem.Caption = menuTab.Caption;
                    if (type == ToolBoxTreeItemType.MenuTab_Custom)
                    {
                        tabTreeItem.Caption = tabTreeItem.Caption + this.IDS_CustomMenuTab;
                    }

                    // The checkbox shows whether the tab is enabled in the XML.
                    if (menuTab.IsEnabled)
                    {
                        tabTreeItem.IsChecked = true;
                    }
                    else
                    {
                        tabTreeItem.IsChecked = false;
                    }

                    tabTreeItem.IsCheckedChanged += this.tabItem_IsCheckedChanged;

                    // Only tabs with a linked toolbox present in the dictionary are added to the
                    // tree.
                    if (!string.IsNullOrEmpty(menuTab.ToolBoxId) && toolBoxList.ContainsKey(menuTab.ToolBoxId))
                    {
                        var tbox = toolBoxList[menuTab.ToolBoxId];

                        // Only Widget children of the toolbox are turned into tree items.
                        List<Widgets.Widget> list = new List<Widgets.Widget>();
                        foreach (var widget in tbox.Children!)
                        {
                            if (widget is Widgets.Widget)
                            {
                                list.Add((widget as Widgets.Widget)!);
                            }
                        }

                        this.MakeToolBoxSubTree(this.CurrentEngine.ControlEngine, tabTreeItem, list);

                        this.toolBoxTree.AddItem(tabTreeItem);
                        // Recorded so UnregisterEvent can detach tabItem_IsCheckedChanged.
                        this.disposingTreeViewItems.Add(tabTreeItem);

                        // With autoSelect, the tab open in the running frame is selected and
                        // expanded.
                        if (autoSelect && Engine.FrameSite.CurrentFrame != null && Engine.FrameSite.CurrentFrame.SelectedMenuTabId == itemData.MenuTabId)
                        {
                            this.toolBoxTree.SelectedItem = tabTreeItem;
                            tabTreeItem.IsExpanded = true;
                        }
                    }
                }

                // 메모리 해제.
                foreach (var item in menuTabItems)
                {
                    item.Dispose();
                }
            }

            if (toolBoxList != null && toolBoxList.Count > 0)
            {
                // 메모리 해제.
                foreach (var item in toolBoxList.Values)
                {
                    item.Dispose();
                }
            }

            // If nothing was selected, the first tab is.
            if (this.toolBoxTree.ItemsCount > 0 && this.toolBoxTree.SelectedItem == null)
            {
                this.toolBoxTree.SelectedItem = this.toolBoxTree.Children![0];
            }
        }

        /// <summary>
        /// 툴바 트리 로딩.
        /// </summary>
        private void LoadToolBarTree()
        {
            // Rebuilds the toolbar tree: one group header per toolbar at level 0, with its
            // commands below.
            this.toolBarTree!.RemoveAllItem();

            var toolBarList = this.CurrentFrameUxXml.GetToolBars();
            if (toolBarList != null && toolBarList.Count > 0)
            {
                foreach (var item in toolBarList)
                {
                    Widgets.TreeViewItem subroot = Widgets.TreeViewItem.Create(this.Engine);
                    subroot.Style = Widgets.TreeViewItemStyle.GroupHeader;
                    subroot.Caption = item.Caption;
                    // Headers are tagged ToolBar, and their level 0 is what keeps them from being
                    // deleted or moved.
                    subroot.Tag = new TreeItemData(item.Guid, ToolBarTreeItemType.ToolBar);
                    Widgets.TreeViewItem treeItem = null!;

                    foreach (var child in item.Children!)
                    {
                        treeItem = this.CreateToolBarChildItem(child)!;

                        if (treeItem != null)
                        {
                            subroot.AddItem(treeItem);
                        }
                    }

                    this.toolBarTree.AddItem(subroot);
                    // Each toolbar widget is disposed after its tree items are built.
                    item.Dispose();
                }

                // Initial selection is the first command of the first toolbar, if that toolbar has
                // any.
                if (this.toolBarTree.SelectedItem == null && this.toolBarTree.ItemsCount > 0)
                {
                    if (this.toolBarTree.Children![0].ItemsCount > 0)
                    {
                        this.toolBarTree.SelectedItem = this.toolBarTree.Children[0].Children![0];
                    }
                }
            }
        }

        /// <summary>
        /// 항목을 가득찼는지확인.
        /// </summary>
        /// <param name="panelTreeItem">판넬 트리 항목.</param>
        /// <returns>가득채웠는지.</returns>
        private bool IsFulledPanel(Widgets.TreeViewItem panelTreeItem)
        {
            // Only Grid and vertical linear panels have a capacity. Horizontal panels and other
            // items are never reported full.
            if (panelTreeItem == null)
            {
                return false;
            }

            if (panelTreeItem.Tag is not TreeItemData itemData)
            {
                return false;
            }

            if (itemData.ToolBoxTreeItemType == ToolBoxTreeItemType.Grid ||
                itemData.ToolBoxTreeItemType == ToolBoxTreeItemType.VertLinear)
            {
                // Full when the child count has reached MaxChildCount. For example, a vertical
                // panel allows 3 children, so a 4th add shows the message formatted with 3 and
                // returns true.
                if (itemData.MaxChildCount <= panelTreeItem.ItemsCount)
                {
                    // 디자인 모드 시에도 자식은 Node && 아이템의 Widget과 카운드가 같음
                    _ = Controls.MessageBox.Show(this.Engine, this.Engine.StringManager.GetString("IDS_CantAddChildToPanel", false).ToCSharpFormat(itemData.MaxChildCount), this.Caption, Controls.MessageBox.ButtonStyle.Ok, Controls.MessageBox.IconStyle.Information);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 도구박스에 자식항목을 추가.
        /// </summary>
        /// <param name="newNode">새로운 XML 노드.</param>
        /// <returns>성공했는지.</returns>
        private bool AddToolBoxChild(XmlNode newNode)
        {
            // Without a selection nothing is added.
            if (this.toolBoxTree!.SelectedItem == null)
            {
                return false;
            }

            if (this.toolBoxTree.SelectedItem.Tag is not TreeItemData itemData)
            {
                return false;
            }

            // Separators, and any node added while a separator or widget is selected, go right
            // after the selection as a sibling, after checking the parent's capacity.
            if (newNode.Name == ElementName.Separator ||
                itemData.ToolBoxTreeItemType == ToolBoxTreeItemType.Spearater || itemData.ToolBoxTreeItemType == ToolBoxTreeItemType.Widget)
            {
                var parent = this.toolBoxTree.SelectedItem.GetParent();
                if (this.IsFulledPanel(parent))
                {
                    return false;
                }

                var node = this.CurrentFrameUxXml.InsertAfter(itemData.Guid, newNode);
                if (node != null)
                {
                    var treeItem = this.CreateToolBoxChildItem(node);
                    if (treeItem != null)
                    {
                        this.toolBoxTree.SelectedItem.InsertAfter(this.toolBoxTree.SelectedItem, treeItem, true);
                        return true;
                    }
                }
            }
            else if (itemData.ToolBoxTreeItemType == ToolBoxTreeItemType.MenuTab_Custom || itemData.ToolBoxTreeItemType == ToolBoxTreeItemType.MenuTab)
            {
                var node = this.CurrentFrameUxXml.AppendToolBoxChild(itemData.Guid, newNode);
                if (node != null)
                {
                    var treeItem = this.CreateToolBoxChildItem(node);
                    if (treeItem != null)
                    {
                        this.toolBoxTree.SelectedItem.AddItem(treeItem, true);
                        return true;
                    }
                }
            }
            else if (itemData.ToolBoxTreeItemType == ToolBoxTreeItemType.Grid ||
                itemData.ToolBoxTreeItemType == ToolBoxTreeItemType.HorizLinear ||
                itemData.ToolBoxTreeItemType == ToolBoxTreeItemType.VertLinear)
            {
                if (this.IsFulledPanel(this.toolBoxTree.SelectedItem))
                {
                    return false;
                }

                var node = this.CurrentFrameUxXml.AppendChildNode(itemData.Guid, newNode);
                if (node != null)
                {
                    var treeItem = this.CreateToolBoxChildItem(node);
                    if (treeItem != null)
                    {
                        this.toolBoxTree.SelectedItem.AddItem(treeItem, true);
                        return true;
                    }
                }
            }

            // Sub-menu items, and any failed insert, add nothing.
            return false;
        }

        /// <summary>
        /// 트리 항목으로서 보일지.
        /// </summary>
        /// <param name="widget">위젯.</param>
        /// <returns>보이는지.</returns>
        private bool IsVisibleTreeItem(Widgets.Widget widget)
        {
            if (widget == null)
            {
                return false;
            }

            // A widget is hidden only when its Updater implements IOptionalVisibility and reports
            // it not visible; all others are shown.
            if (widget.Updater != null)
            {
                var updater = widget.Updater as IUpdater;
                if (updater != null && updater as IOptionalVisibility != null)
                {
                    return (updater as IOptionalVisibility)!.IsVisible(widget);
                }
            }

            return true;
        }

        /// <summary>
        /// 툴박스 트리 신규 항목 만들기.
        /// </summary>
        /// <param name="view">뷰.</param>
        /// <returns>트리 아이템.</returns>
        private Widgets.TreeViewItem? CreateToolBoxChildItem(Views.View view)
        {
            // Hidden widgets produce no tree item, so their children are skipped as well.
            if (view is Widgets.Widget)
            {
                var widget = view as Widgets.Widget;
                if (!this.IsVisibleTreeItem(widget!))
                {
                    return null;
                }
            }

            Widgets.TreeViewItem treeItem = Widgets.TreeViewItem.Create(this.CurrentEngine.ControlEngine);
            treeItem.TreeView = this.toolBoxTree;

            treeItem.Style = Widgets.TreeViewItemStyle.IconText;

            // Menu item wrappers are unwrapped, and the item for the inner widget is returned
            // instead.
            if (view is Widgets.WidgetMenuItem)
            {
                return this.CreateToolBoxChildItem((view as Widgets.WidgetMenuItem)!.Widget);
            }

            if (view is Widgets.Separator)
            {
                treeItem.Tag = new TreeItemData(view.Guid, ToolBoxTreeItemType.Spearater);

                treeItem.Caption = this.IDS_Separator;
                treeItem.Style = Widgets.TreeViewItemStyle.FreeIconText;
            }
            else if (view is Panels.Grid)
            {
                var grid = view as Panels.Grid;

                TreeItemData itemData = new TreeItemData(view.Guid, ToolBoxTreeItemType.Grid);
                // A grid's capacity is rows times columns; IsFulledPanel enforces it.
                itemData.MaxChildCount = grid!.RowCount * grid.ColCount;
                treeItem.Tag = itemData;

                // The caption format comes from a string resource, with "%sx%s" as the default.
                // For example a 2 by 3 grid is shown as "2x3".
                var captionFormat = Engine.StringManager.GetString("IDS_GridTreeItemFormat", false);
                if (string.IsNullOrEmpty(captionFormat))
                {
                    captionFormat = "%sx%s";
                }

                var csharpFormat = captionFormat.ToCSharpFormat();
                if (csharpFormat != null)
                {
                    treeItem.Caption = string.Format(csharpFormat, grid.RowCount, grid.ColCount);
                }
                else
                {
                    // 비정상.
                    treeItem.Caption = grid.RowCount + "x" + grid.ColCount;
                }

                treeItem.Image = this.GetPanelStyleImage(itemData.ToolBoxTreeItemType);

                if (grid.Children != null)
                {
                    // Grid children are added through MakeToolBoxSubTree, which calls back into
                    // this method.
                    this.MakeToolBoxSubTree(this.CurrentEngine.ControlEngine, treeItem, grid.Children);
                }
            }
            else if (view is Panels.Linear)
            {
                var linear = view as Panels.Linear;

                TreeItemData itemData = new TreeItemData(view.Guid, linear!.Vert ? ToolBoxTreeItemType.VertLinear : ToolBoxTreeItemType.HorizLinear);
                if (linear!.Vert)
                {
                    // Vertical panels hold at most 3 children; horizontal ones keep MaxChildCount
                    // at 0.
                    itemData.MaxChildCount = 3;
                }

                treeItem.Tag = itemData;

                treeItem.Caption = linear.Vert ? Engine.StringManager.GetString("IDS_VertLinear", false) : Engine.StringManager.GetString("IDS_HorizLinear", false);

                treeItem.Image = this.GetPanelStyleImage(itemData.ToolBoxTreeItemType);

                if (linear.Children != null)
                {
                    this.MakeToolBoxSubTree(this.CurrentEngine.ControlEngine, treeItem, linear.Children);
                }
            }
            else
            {
                // widget.
                var widget = view as Widgets.Widget;
                if (widget == null)
                {
                    return null;
                }

                treeItem.Tag = new TreeItemData(widget.Guid, ToolBoxTreeItemType.Widget);

                // Caption order: the widget's Caption property, else its command's caption, else
                // the command selected in the list.
                treeItem.Caption = this.GetCaption(widget);

                if (treeItem.Caption == null)
                {
                    if (widget.CommandRef != null)
                    {
                        treeItem.Caption = widget.CommandRef.Caption;
                    }
                    else if (this.SelectedCommandData != null)
                    {
                        treeItem.Caption = this.SelectedCommandData.Command.Caption;
                    }
                }

                // Image order: the command's small image, else the widget's Image property.
                if (widget.CommandRef != null && !string.IsNullOrEmpty(widget.CommandRef.SmallImage))
                {
                    treeItem.Image = this.Engine.ImageManager.GetImage(widget.CommandRef.SmallImage);
                }

                if (treeItem.Image == null)
                {
                    treeItem.Image = this.GetImage(widget);
                }
            }

            if (view is Widgets.Button)
            {
                var button = view as Widgets.Button;
                // Combo and two-part buttons get their sub-menu buttons as child items. Find is
                // called with an empty id before Children is read.
                if (button!.ButtonStyle == ButtonStyle.Combo || button.ButtonStyle == ButtonStyle.TwoPart)
                {
                    _ = button.Find(string.Empty, true);
                    this.AddSubMenuTreeItem(treeItem, button.Children);
                }

                if (treeItem.Image == null)
                {
                    // Buttons still without an image get the generic icon.
                    treeItem.Image = this.CurrentEngine.ControlEngine.ImageManager.GetImage("sm_etcicon.png");
                }
            }
            else if (view is Widgets.ToolBoxGallery)
            {
                var gallary = view as Widgets.ToolBoxGallery;
                _ = gallary!.Find(string.Empty, true);
                this.AddSubMenuTreeItem(treeItem, gallary.Children);
            }

            return treeItem;
        }

        /// <summary>
        /// Xml 노드로 툴박스 트리 항목의 신규 항목 만들기.
        /// </summary>
        /// <param name="node">XML 노드.</param>
        /// <returns>툴박스 트리 항목.</returns>
        private Widgets.TreeViewItem? CreateToolBoxChildItem(XmlNode node)
        {
            // The view loaded from the node lives only while the tree item is built; the using
            // declaration disposes it afterwards.
            using var view = this.CurrentEngine.UxXmlLoader.LoadView(node, ContainerType.ToolBar);
            if (view == null)
            {
                return null;
            }

            return this.CreateToolBoxChildItem(view);
        }

        /// <summary>
        /// Widget으로 툴 모음 트리 항목의 신규 항목 만들기.
        /// </summary>
        /// <param name="child">위젯.</param>
        /// <returns>도구 모음 트리 항목.</returns>
        private Widgets.TreeViewItem? CreateToolBarChildItem(Widgets.Widget child)
        {
            // Only widgets bound to a command are checked for visibility.
            if (child.CommandRef != null && !this.IsVisibleTreeItem(child))
            {
                return null;
            }

            Widgets.TreeViewItem treeItem = Widgets.TreeViewItem.Create(this.Engine);
            treeItem.TreeView = this.toolBarTree;

            treeItem.Style = Widgets.TreeViewItemStyle.IconText;

            // The tag is built here but assigned only at the end, after sub-menu items are added.
            // AddSubMenuTreeItem therefore finds no TreeItemData on the parent and builds the
            // sub-items for the toolbar tree.
            TreeItemData itemData = new TreeItemData(child.Guid, ToolBarTreeItemType.None);

            if (child is Widgets.WidgetMenuItem)
            {
                // Menu item wrappers are unwrapped to their inner widget.
                return this.CreateToolBarChildItem((child as Widgets.WidgetMenuItem)!.Widget);
            }
            else if (child is Widgets.Separator)
            {
                treeItem.Caption = this.IDS_Separator;
                treeItem.Style = Widgets.TreeViewItemStyle.FreeIconText;
                itemData.ToolBarTreeItemType = ToolBarTreeItemType.Spearater;
            }
            else if (child.CommandRef != null)
            {
                treeItem.Caption = child.CommandRef.Caption;
                treeItem.Image = this.Engine.ImageManager.GetImage(child.CommandRef.SmallImage);
                itemData.ToolBarTreeItemType = ToolBarTreeItemType.Widget;
            }
            else
            {
                // Widgets without a command get their caption and image from properties.
                var caption = child.GetProperty("Caption") as string;
                if (caption != null)
                {
                    treeItem.Caption = caption;
                }

                var image = child.GetProperty("Image") as Controls.Image;
                if (image != null)
                {
                    treeItem.Image = image;
                }

                itemData.ToolBarTreeItemType = ToolBarTreeItemType.Widget;
            }

            if (child is Widgets.Button)
            {
                var button = child as Widgets.Button;
                if (button!.ButtonStyle == ButtonStyle.Combo || button.ButtonStyle == ButtonStyle.TwoPart)
                {
                    _ = button.Find(string.Empty, true);
                    this.AddSubMenuTreeItem(treeItem, button.Children);
                }

                if (treeItem.Image == null)
                {
                    treeItem.Image = this.CurrentEngine.ControlEngine.ImageManager.GetImage("sm_etcicon.png");
                }
            }
            else if (child is Widgets.ToolBoxGallery)
            {
                var gallary = child as Widgets.ToolBoxGallery;
                _ = gallary!.Find(string.Empty, true);
                this.AddSubMenuTreeItem(treeItem, gallary.Children);
            }

            // The tag is assigned last, as noted above.
            treeItem.Tag = itemData;

            return treeItem;
        }

        /// <summary>
        /// 도구상자와 도구모음에 서브 메뉴 항목 만들기.
        /// </summary>
        /// <param name="parentTreeItem">부모 트리 항목.</param>
        /// <param name="children">뷰 리스트.</param>
        private void AddSubMenuTreeItem(Widgets.TreeViewItem parentTreeItem, List<Views.View> children)
        {
            if (children == null || children.Count == 0)
            {
                return;
            }

            // Sub-items belong to the toolbox tree only when the parent's tag has a toolbox type
            // and no toolbar type; otherwise they go to the toolbar tree.
            bool bForToolBox = false;
            if (parentTreeItem.Tag is TreeItemData)
            {
                if ((parentTreeItem.Tag as TreeItemData)!.ToolBarTreeItemType == ToolBarTreeItemType.None)
                {
                    if ((parentTreeItem.Tag as TreeItemData)!.ToolBoxTreeItemType != ToolBoxTreeItemType.None)
                    {
                        bForToolBox = true;
                    }
                }
            }

            foreach (var child in children)
            {
                // Hidden widgets produce no sub-item.
                if (child is Widgets.Widget)
                {
                    // 보이지 않는 서브 메뉴 항목은 생성하지 않음.
                    if (!this.IsVisibleTreeItem((child as Widgets.Widget)!))
                    {
                        continue;
                    }
                }

                // Only buttons become sub-menu items; other child views are skipped.
                if (child is Widgets.Button)
                {
                    var button = child as Widgets.Button;
                    Widgets.TreeViewItem treeItem = Widgets.TreeViewItem.Create(this.CurrentEngine.ControlEngine);

                    treeItem.Style = Widgets.TreeViewItemStyle.IconText;
                    treeItem.Caption = this.GetCaption((child as Widgets.Widget)!);
                    treeItem.Image = this.GetImage((child as Widgets.Widget)!);

                    TreeItemData? itemData = null;

                    if (bForToolBox)
                    {
                        treeItem.TreeView = this.toolBoxTree;
                        itemData = new TreeItemData(child.Guid, ToolBoxTreeItemType.SubMenuItem);
                    }
                    else
                    {
                        treeItem.TreeView = this.toolBarTree;
                        itemData = new TreeItemData(child.Guid, ToolBarTreeItemType.SubMenuItem);
                    }

                    if (itemData != null && treeItem != null)
                    {
                        treeItem.Tag = itemData;
                        parentTreeItem.AddItem(treeItem);
                    }

                    // Nested combo or two-part buttons add their own sub-items recursively.
                    if (button!.ButtonStyle == ButtonStyle.Combo || button.ButtonStyle == ButtonStyle.TwoPart)
                    {
                        _ = button.Find(string.Empty, true);
                        this.AddSubMenuTreeItem(treeItem!, button.Children);
                    }
                }
            }
        }

        /// <summary>
        /// 다음 명령 선택.
        /// </summary>
        /// <param name="commandList">명령 리스트</param>
        private void SelectNextCommand(Widgets.List commandList)
        {
            // Moves the selection one item down unless it is already on the last item. For
            // example, with 5 items index 4 stays.
            if (commandList.SelectedIndex < commandList.Count - 1)
            {
                commandList.SelectedIndex += 1;
            }
        }

        #endregion

        #region [Second Tab] Functions

        /// <summary>
        /// 선택된 명령에 매핑된 단축키 정보를 로딩.
        /// </summary>
        private void LoadShortCutTab()
        {
            // Refreshes the shortcut tab's group combo and list, then the info for the selected
            // command.
            this.LoadCommandGroupNameCombo(this.tab2GroupNameCombo);
            this.LoadCommandList(this.tab2GroupNameCombo!, this.tab2CommandList!, this.tab2CommandFilterEdit!.Text);

            this.LoadCurrentShortCutInfo();
            this.EnableShortCutTabWidgets();
        }

        /// <summary>
        /// 현재 명령 매핑된 단축키, 동작 설명을 로딩.
        /// </summary>
        private void LoadCurrentShortCutInfo()
        {
            // Clears shortcuts and description first, so a command without mappings shows nothing.
            this.currentShortCutList!.Clear();
            ((ITalretecTextable)this.commandDesc!).Text = null;

            if (this.SelectedCommandData != null && this.SelectedCommandData.Command != null)
            {
                var mappingInfo = this.CurrentShortCutUxXml.GetMappingShortCuts(this.SelectedCommandData.Command.Name);
                if (mappingInfo != null)
                {
                    foreach (var item in mappingInfo)
                    {
                        // Entries with no modifiers and no keys are not listed.
                        if (item.Value.Modifiers == ModifierKeys.None && item.Value.PrevKey == Key.None && item.Value.NextKey == Key.None)
                        {
                            continue;
                        }

                        // Base shortcuts that the user file added or modified are marked Custom
                        // before they are listed.
                        if (item.Value.Mode != ShortCutMode.Custom)
                        {
                            // 사용자 단축키에서 변경된 항목은 추가한다.
                            if (this.CurrentShortCutUxXml.FindCustomShortCut(item.Value, ShortCutChangeType.Add) != null ||
                                this.CurrentShortCutUxXml.FindCustomShortCut(item.Value, ShortCutChangeType.Modify) != null)
                            {
                                item.Value.Mode = ShortCutMode.Custom;
                                this.currentShortCutList!.Add(new Data(item.Value.ToString(), null, item.Value));
                            }
                            else
                            {
                                this.currentShortCutList!.Add(new Data(item.Value.ToString(), null, item.Value));
                            }
                        }
                        else
                        {
                            this.currentShortCutList!.Add(new Data(item.Value.ToString(), null, item.Value));
                        }
                    }

                    // The description is the command's Desc, else the sub-description of the app
                    // command with the same name.
                    if (this.SelectedCommandData != null && this.SelectedCommandData.Command != null)
                    {
                        ((ITalretecTextable)this.commandDesc).Text = this.SelectedCommandData.Command.Desc;

                        if (!string.IsNullOrEmpty(this.SelectedCommandData.Command.Desc))
                        {
                            ((ITalretecTextable)this.commandDesc).Text = this.SelectedCommandData.Command.Desc;
                        }
                        else
                        {
                            var uxXmlCommand = this.AppFrameEngine.CommandManager.GetCommand(this.SelectedCommandData.Command.Name);
                            if (uxXmlCommand != null)
                            {
                                ((ITalretecTextable)this.commandDesc).Text = uxXmlCommand.GetSubDesc();
                            }
                        }
                    }
                }
            }

            // Runs last and clears the description again unless the command is a FlatButton.
            this.EnableShortCutTabWidgets();
        }

        /// <summary>
        /// 단축키 탭 위젯들 활성화.
        /// </summary>
        private void EnableShortCutTabWidgets()
        {
            // Only FlatButton commands take shortcuts. Any other selection, or none, clears the
            // pending shortcut and disables every shortcut control.
            if (this.SelectedCommandData == null || this.SelectedCommandData.Type != CommandWidgetType.FlatButton)
            {
                ((ITalretecTextable)this.commandDesc!).Text = null;
                this.newShortCut = null!;
                this.newShortCutEdit!.Text = null;
                this.newShortCutEdit.IsEnabled = false;
                this.newShortCutEdit.HintText = null;

                this.currentShortCutList!.Clear();
                this.currentShortCutList.IsEnabled = false;
                this.addShortCutBtn!.IsEnabled = false;
                this.deleteShortCutBtn!.IsEnabled = false;
                this.currentMappingCommand!.Text = null;
                this.currentMappingCommand.IsEnabled = false;
                return;
            }
            else
            {
                this.newShortCutEdit!.IsEnabled = true;
                this.newShortCutEdit.HintText = this.IDS_InputShortCut;

                this.currentShortCutList!.IsEnabled = true;
                this.currentMappingCommand!.IsEnabled = true;
            }

            if (this.newShortCutEdit != null && this.addShortCutBtn != null)
            {
                // Add is enabled only when a shortcut is typed and it has no conflicts.
                if (string.IsNullOrEmpty(this.newShortCutEdit.Text) || !string.IsNullOrEmpty(this.currentMappingCommand!.Text))
                {
                    this.addShortCutBtn!.IsEnabled = false;
                }
                else
                {
                    this.addShortCutBtn!.IsEnabled = true;
                }
            }
            else
            {
                return;
            }

            if (this.currentShortCutList != null && this.deleteShortCutBtn != null)
            {
                // Delete needs a selected shortcut.
                if (this.currentShortCutList.SelectedIndex != -1)
                {
                    this.deleteShortCutBtn!.IsEnabled = true;
                }
                else
                {
                    this.deleteShortCutBtn!.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// 화면 키보드 소리 체크기 활성화.
        /// </summary>
        private void EnableKeyboardSoundCheck()
        {
            if (this.keyboardSoundCheck == null)
            {
                return;
            }

            // The checkbox is hidden while the Drameza2020EasterEgg theme is selected.
            if (Drameza2020EasterEgg.ThemeName == this.SelectedUxXmlName)
            {
                this.keyboardSoundCheck.Visibility = Foundation.Interface.AttrType.Visibility.Hidden;
            }
            else
            {
                this.keyboardSoundCheck.Visibility = Foundation.Interface.AttrType.Visibility.Visible;
            }
        }

        /// <summary>
        /// 명령어 필터링.
        /// </summary>
        /// <param name="filteringText">필터 텍스트.</param>
        /// <param name="commandList">명령 리스트.</param>
        private void FilteringCommand(string filteringText, Widgets.List commandList)
        {
            if (commandList == null || commandList.ItemsSource == null)
            {
                return;
            }

            // Empty text becomes null, so empty and null compare equal and unchanged text returns
            // early.
            filteringText = string.IsNullOrEmpty(filteringText) ? null! : filteringText;
            if (commandList.FilteringText == filteringText)
            {
                return;
            }

            commandList.FilteringText = string.IsNullOrEmpty(filteringText) ? null : filteringText;

            // Each caption is re-marked with FormattedTextBlock.UpdateBoldBrackets for the new
            // filter text.
            foreach (Data item in commandList.ItemsSource)
            {
                item.Caption = Controls.Native.FormattedTextBlock.UpdateBoldBrackets(item.Caption!, filteringText, true);
            }
        }

        /// <summary>
        /// XML 문자열로 명령 위젯 종류를 리턴.
        /// </summary>
        /// <param name="command">명령.</param>
        /// <returns>위젯 종류.</returns>
        private CommandWidgetType GetCommandWidgetType(Controls.Command command)
        {
            // The widget type is taken from the root element of the command's XmlText.
            var xml = command.XmlText;
            XmlNode? node = null;
            if (!string.IsNullOrEmpty(xml))
            {
                node = XmlUtil.CreateXmlNodeByText(xml);
            }

            // Empty XML or compatibility options mean a plain button.
            if (string.IsNullOrEmpty(xml) || xml.StartsWith("<" + ElementName.CompatOptions))
            {
                return CommandWidgetType.FlatButton;
            }
            else if (xml.StartsWith("<" + ElementName.Button))
            {
                // A Button with child nodes is two-part when its Command attribute names a command
                // with an Actor, and combo when it has no Command attribute.
                if (node != null)
                {
                    if (node.Attributes[AttributeName.Command!] != null)
                    {
                        var devidedCmdName = node.Attributes[AttributeName.Command]!.Value;
                        var cmd = Engine.FrameSite.GetCommand(devidedCmdName);
                        if (cmd != null && !string.IsNullOrEmpty(cmd.Actor))
                        {
                            if (node.HasChildNodes)
                            {
                                return CommandWidgetType.TwopartButton;
                            }
                        }
                    }
                    else
                    {
                        if (node.HasChildNodes)
                        {
                            return CommandWidgetType.ComboButton;
                        }
                    }
                }
            }
            else if (xml.StartsWith("<" + ElementName.Combo) ||
                xml.StartsWith("<" + ElementName.SpinCombo) ||
                xml.StartsWith("<FontNameCombo") ||
                xml.StartsWith("<IncSearchCombo"))
            {
                return CommandWidgetType.SpinCombo;
            }
            else if (xml.StartsWith("<" + ElementName.Spin))
            {
                return CommandWidgetType.Spin;
            }
            else if (xml.StartsWith("<" + ElementName.Gallery))
            {
                return CommandWidgetType.Gallery;
            }
            else
            {
                // Any other element with children is two-part when the command has an Actor, else
                // combo.
                if (node != null)
                {
                    if (node.HasChildNodes)
                    {
                        if (!string.IsNullOrEmpty(command.Actor))
                        {
                            return CommandWidgetType.TwopartButton;
                        }
                        else
                        {
                            return CommandWidgetType.ComboButton;
                        }
                    }
                }
            }

            // Everything else is a plain button.
            return CommandWidgetType.FlatButton;
        }

        /// <summary>
        /// 트리 패널 아이템 이미지.
        /// </summary>
        /// <param name="type">트리 유형.</param>
        /// <returns>이미지.</returns>
        private Controls.Image? GetPanelStyleImage(ToolBoxTreeItemType type)
        {
            // Only panel types have an image; others return null.
            switch (type)
            {
                case ToolBoxTreeItemType.HorizLinear:
                    return Engine.ImageManager.GetImage("sm_horizlinear.png");
                case ToolBoxTreeItemType.VertLinear:
                    return Engine.ImageManager.GetImage("sm_vertlinear.png");
                case ToolBoxTreeItemType.Grid:
                    return Engine.ImageManager.GetImage("sm_gridpanel.png");
            }

            return null;
        }

        /// <summary>
        /// 트리 위젯 스타일 이미지.
        /// </summary>
        /// <param name="type">트리 유형.</param>
        /// <returns>이미지.</returns>
        private Controls.Image? GetWidgetStyleImage(CommandWidgetType type)
        {
            // FlatButton and Gallery get no marker image; the other types read theirs from the
            // skin dictionary.
            BitmapSource? bitmapSource = null;
            switch (type)
            {
                case CommandWidgetType.ComboButton:
                    bitmapSource = Engine.SkinManager.Dic["_List.Item.Command.ComboButton"] as BitmapSource;
                    break;
                case CommandWidgetType.TwopartButton:
                    bitmapSource = Engine.SkinManager.Dic["_List.Item.Command.TwoPartButton"] as BitmapSource;
                    break;
                case CommandWidgetType.Spin:
                    bitmapSource = Engine.SkinManager.Dic["_List.Item.Command.Spin"] as BitmapSource;
                    break;
                case CommandWidgetType.SpinCombo:
                    bitmapSource = Engine.SkinManager.Dic["_List.Item.Command.SpinCombo"] as BitmapSource;
                    break;
            }

            return bitmapSource != null ? new Controls.Image(Engine, bitmapSource) : null;
        }

        /// <summary>
        /// 위젯으로 부터 캡션 가져오기.
        /// </summary>
        /// <param name="widget">위젯.</param>
        /// <returns>캡션.</returns>
        private string GetCaption(Widgets.Widget widget)
        {
            // Returns null when the property is missing or not a string; CreateToolBoxChildItem
            // relies on that to fall back.
            return (widget.GetProperty("Caption") as string)!;
        }

        /// <summary>
        /// 위젯으로 부터 이미지 가져오기.
        /// </summary>
        /// <param name="widget">위젯.</param>
        /// <returns>이미지.</returns>
        private Controls.Image GetImage(Widgets.Widget widget)
        {
            // Returns null when there is no Image property; callers then use a fallback icon.
            return (widget.GetProperty("Image") as Controls.Image)!;
        }
        #endregion

        /// <summary>
        /// 명령어 정보.
        /// </summary>
        private sealed class CommandListItemData
        {
            /// <summary>
            /// 명령어.
            /// </summary>
            public Controls.Command Command { get; private set; }

            /// <summary>
            /// 표시되는 위젯 형태.
            /// </summary>
            public CommandWidgetType Type { get; private set; }

            /// <summary>
            /// Stored in a command list entry's Tag; Type sets the rules for shortcuts and toolbar
            /// placement.
            /// </summary>
            public CommandListItemData(Controls.Command command, CommandWidgetType type)
            {
                this.Command = command;
                this.Type = type;
            }
        }

        /// <summary>
        /// 리본 커맨드 항목 정보.
        /// </summary>
        private sealed class TreeItemData
        {
            /// <summary>
            /// Guid addresses the XML node this tree item mirrors in the frame handler.
            /// </summary>
            public string Guid { get; private set; }

            /// <summary>
            /// 0 means no limit; only Grid and vertical panels set it.
            /// </summary>
            public int MaxChildCount { get; set; }

            public ToolBoxTreeItemType ToolBoxTreeItemType { get; set; }

            public ToolBarTreeItemType ToolBarTreeItemType { get; set; }

            /// <summary>
            /// MenuTabId matches the frame's selected tab; LinkedToolBoxId names the toolbox
            /// removed with a custom tab.
            /// </summary>
            public string MenuTabId { get; set; }

            public string LinkedToolBoxId { get; set; }

            /// <summary>
            /// Toolbox constructor: the toolbar type stays None, which AddSubMenuTreeItem reads to
            /// pick the toolbox tree.
            /// </summary>
            public TreeItemData(string guid, ToolBoxTreeItemType type)
            {
                this.Guid = guid;
                this.ToolBoxTreeItemType = type;
                this.ToolBarTreeItemType = ToolBarTreeItemType.None;
            }

            /// <summary>
            /// Toolbar constructor: the toolbox type stays None.
            /// </summary>
            public TreeItemData(string guid, ToolBarTreeItemType type)
            {
                this.Guid = guid;
                this.ToolBoxTreeItemType = ToolBoxTreeItemType.None;
                this.ToolBarTreeItemType = type;
            }
        }

        /// <summary>
        /// Shortcuts are allowed only for FlatButton, and Gallery cannot go on toolbars.
        /// </summary>
        private enum CommandWidgetType
        {
            FlatButton = 0,
            ComboButton,
            TwopartButton,
            Spin,
            SpinCombo,
            Gallery,
        }

        /// <summary>
        /// Toolbar tree item kinds; ToolBar marks the level 0 headers.
        /// </summary>
        private enum ToolBarTreeItemType
        {
            None = 0,
            ToolBar,
            Widget,
            SubMenuItem,
            Linear,
            Spearater,
        }

        /// <summary>
        /// Toolbox tree item kinds; they decide where AddToolBoxChild places a new node.
        /// </summary>
        private enum ToolBoxTreeItemType
        {
            None = 0,
            MenuTab,
            MenuTab_Custom,
            Spearater,
            HorizLinear,
            VertLinear,
            Grid,
            Widget,
            SubMenuItem,
        }
    }
}
