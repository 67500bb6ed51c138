/*
 * Runs the hyperlink dialog. It reads an existing link's settings from the parameter set, shows
 * them in one of four tabs (existing or new file, place in this document, web address, e-mail),
 * and on OK writes the chosen link back into the same set. OnInitDialog runs everything in a fixed
 * order: read flags, fill the controls, attach the event handlers, then select the tree item. The
 * change handlers share two pieces of state. mIsEditDisplayText records whether the display text
 * counts as typed by the user. The mTabNDisplayText fields keep one display text per tab. Every
 * handler ends by recomputing whether the OK button is enabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using TalretecOfficeModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

using Talretec.Foundation.Interface;

namespace Hword.Dlg
{
    /// <summary>하이퍼링크 대화 상자</summary>
    public partial class HyperlinkDlg : ParameterSetDlg
    {
        /// <summary>
        /// 도형 여부
        /// </summary>
        private bool mIsShape;
        /// <summary>
        /// 이중필드 형태
        /// </summary>
        private bool mIsResultComplex;

        /// <summary>
        /// 표시할 Text를 입력하는 Edit
        /// </summary>
        private Edit mTextToDisplay;
        /// <summary>
        /// 표시할 Text를 직접 입력했는지 여부
        /// </summary>
        private bool mIsEditDisplayText;
        /// <summary>
        /// 툴팁을 입력하는 Edit
        /// </summary>
        private Edit mToolTip;

        /// <summary>
        /// Maps each heading item in the current-document tree to its story type, nesting level and
        /// position. OnOK uses it to tell heading targets (position links) from bookmark targets
        /// (name links). FindLastLevelItem uses it to decide which earlier heading a new heading
        /// nests under.
        /// </summary>
        private Dictionary<TreeViewItem, ParaInfo> paraInfoTable = new Dictionary<TreeViewItem, ParaInfo>();


        /// <summary>
        /// 탭 0번 선택 시 DisplayText
        /// </summary>
        private string mTab0DisplayText;
        /// <summary>
        /// 탭 1번 선택 시 DisplayText
        /// </summary>
        private string mTab1DisplayText;
        /// <summary>
        /// 탭 2번 선택 시 DisplayText
        /// </summary>
        private string mTab2DisplayText;
        /// <summary>
        /// 탭 3번 선택 시 DisplayText
        /// </summary>
        private string mTab3DisplayText;
        /// <summary>
        /// 현재 탭 인덱스
        /// </summary>
        private int mCurrentTabIndex;

        /// <summary>
        /// 하이퍼링크 타입
        /// </summary>
        public enum HYPERLINK_TYPE
        {
            /// <summary>
            /// 하이퍼링크 없음
            /// </summary>
            TYPE_NONE = 0,
            /// <summary>
            /// 웹, 파일, 이메일 등 외부 주소
            /// </summary>
            TYPE_URL,
            /// <summary>
            /// 책갈피
            /// </summary>
            TYPE_BOOKMARK
        }

        /// <summary>
        /// URL Type
        /// </summary>
        public enum URL_TYPE
        {
            /// <summary>
            /// 웹
            /// </summary>
            TYPE_WEB,
            /// <summary>
            /// E-mail
            /// </summary>
            TYPE_EMAIL,
            /// <summary>
            /// 파일
            /// </summary>
            TYPE_DOCUMENT
        }

        /// <summary>
        /// 연결 대상 (윈도우 및 탭)
        /// </summary>
        public enum LINK_TARGET
        {
            /// <summary>
            /// Existing File or Web Page
            /// </summary>
            EXISTING_FILE = 0,
            /// <summary>
            /// Place in This Document
            /// </summary>
            CUR_DOCUMENT,
            /// <summary>
            /// Existing Web Address
            /// </summary>
            WEB,
            /// <summary>
            /// Create New Document
            /// </summary>
            NEW_DOCUMENT,
            /// <summary>
            /// E-mail
            /// </summary>
            EMAIL
        }

        /// <summary>
        /// Every member name is turned into a string with ToString() and passed to Find, so the
        /// names must match the control ids in the layout passed to the base constructor. Renaming
        /// a member breaks the lookup silently: Find yields null and most callers then skip their
        /// work.
        /// </summary>
        public enum ItemId
        {
            /// <summary>
            /// Not used for any lookup in this class.
            /// </summary>
            None = -1,
            /// <summary>
            /// The tab control whose SelectedIndex picks the link target. Indexes 0 to 2 follow
            /// LINK_TARGET; index 3 is handled as the e-mail tab everywhere in this class.
            /// </summary>
            IDC_ConnectHyperlinkTab = 0,
            IDC_DisplayTextEdit,
            IDC_ToolTipTextEdit,
            IDC_ExistingFileCheck,
            IDC_FileNameEditCombo,
            IDC_ExistFileBrowser,
            IDC_MakeNewDocumentCheck,
            IDC_NewFilePathEdit,
            IDC_NewFileBrowser,
            IDC_NewFileNameEdit,
            IDC_NewDocumentNamePathEditNow,
            IDC_CurrentDocument,
            IDC_WebAddress,
            IDC_OpenExplorer,
            IDC_ExplorerBookmarkTree,
            IDC_EmailAddressEdit,
            IDC_EmailTitle,
            IDC_RecentEmailAddressList,
            IDC_RemoveEmailAddress,
        }

        public enum SetId
        {
            Main
        }

        /// <summary>
        /// Per-heading record stored in paraInfoTable. level is the story's Level plus one, so
        /// top-level headings have level 1. storyType and pos are copied into the parameter set
        /// when a heading is chosen as the target.
        /// </summary>
        private struct ParaInfo
        {
            public int level;
            public int storyType;
            public int pos;
        }

        /// <summary>
        /// Only loads the dialog layout. All control setup waits for OnInitDialog, because the
        /// controls can be found only after the base class has built them.
        /// </summary>
        public HyperlinkDlg(Engine engine)
            :
            base(engine, "hword_hyperlink_dlg.xml")
        {
        }

        #region 대화 상자 초기화

        /// <summary>
        /// 대화 상자 초기화
        /// </summary>
        protected override void OnInitDialog()
        {
            // The base call comes first, because the Find calls in every step below depend on the
            // controls it creates.
            base.OnInitDialog();

            // Must run before InitComponent, which reads mIsShape and mIsResultComplex to decide
            // whether the display text can be edited.
            this.InitMember();

            // Fills every tab and picks the starting tab before any handler is attached. Text
            // written here therefore does not trigger the change handlers or touch
            // mIsEditDisplayText.
            this.InitComponent();

            this.SetupBinder();

            // Attaching the handlers after the controls are filled keeps the initial values from
            // being treated as user edits.
            this.InitCommanding();

            // Runs after InitComponent, because it needs the selected tab and the tree that
            // InitCurrentDocTab built.
            this.SelectTree();

            //DisableOnlineService
            if (((Talretec.Controls.Framework)HwordApp.Framework).GetOption(
                              "DisableOnlineService") == 1)
            {
                // With the option set to 1, the web-address and e-mail tabs are hidden. The tabs
                // stay in the control, so the indexes of the other tabs do not change.
                var tab = this.Find("IDC_WEBADDRESSMENU", true) as TabItem;
                if (tab != null)
                    tab.Visibility = AttrType.Visibility.Hidden;

                tab = this.Find("IDC_Email", true) as TabItem;
                if (tab != null)
                    tab.Visibility = AttrType.Visibility.Hidden;
            }
        }

        #endregion

        /// <summary>
        /// 대화 상자 확인 버튼 처리
        /// </summary>
        protected override void OnOK()
        {
            // Without the tab control no target can be read, so the dialog closes as cancelled and
            // the parameter set is left as it was.
            var hyperlinkTab = this.Find(ItemId.IDC_ConnectHyperlinkTab.ToString(), true) as Tab;
            if(hyperlinkTab == null)
            {
                base.OnCancel();
                return;
            }

            // Stores the chosen tab so the next dialog that opens without a LinkType starts on the
            // same tab (see InitComponent).
            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_HYPERLINK_DLG_LASTTAB_INDEX, hyperlinkTab.SelectedIndex);

            // The display text and tooltip are written to the set for every tab. szLinkPath stays
            // null unless a tab branch assigns it, and then a null link is written.
            string szDisplayText = this.mTextToDisplay.Text;
            string szLinkPath = (string) null;
            string szToolTip = this.mToolTip.Text;
            int selectedTab = hyperlinkTab.SelectedIndex;
            // A break inside any branch leaves only the switch, not the method. The display text,
            // link and tooltip are still written below and the dialog closes with OK.
            switch (selectedTab)
            {
                // Tab 0 has two modes, chosen by the radio buttons: link to an existing file, or
                // create a new document from a template and link to it.
                case (int)LINK_TARGET.EXISTING_FILE:
                    var existViewRadio = this.Find(ItemId.IDC_ExistingFileCheck.ToString(), true) as Radio;
                    if(existViewRadio == null)
                    {
                        // If the radio is missing, the dialog closes with OK before any link
                        // values are written to the set.
                        base.OnOK();
                        return;
                    }
                    
                    

                    // The type values are set before the combo is read, so they stay in the set
                    // even if no path is built and the branch breaks early.
                    if (existViewRadio.IsChecked != null && existViewRadio.IsChecked == true)
                    {
                        this.Set.SetInt((int)ParameterId.LinkType, (int)HYPERLINK_TYPE.TYPE_URL);
                        this.Set.SetInt((int)ParameterId.URLType, (int)URL_TYPE.TYPE_DOCUMENT);

                        var existViewCombo = this.Find(ItemId.IDC_FileNameEditCombo.ToString(), true) as Combo;
                        if(existViewCombo == null)
                        {
                            break;
                        }

                        string path = null;

                        // A selected list item wins over typed text. The list shows paths already
                        // shortened relative to the active document's folder, and those are
                        // rebuilt into full paths below.
                        string existViewComboCap = null;
                        if (existViewCombo.GetSelectedItem() != null)
                        {
                            existViewComboCap = existViewCombo.GetSelectedItem().Caption;
                        }
                        else
                        {
                            existViewComboCap = existViewCombo.Text;
                        }

                        if (existViewComboCap.Length > 0)
                        {
                            const string FILE_PROTOCOL = "file://";
                            path += FILE_PROTOCOL;
                            if (!(existViewComboCap.StartsWith("\\") || existViewComboCap.StartsWith("/") || existViewComboCap.Contains(":")))
                            {
                                var docPath = HwordFrameManager.Instance.ActiveFrame.Document.GetFilePath();
                                if (docPath.Length > 0)
                                {
                                    var docDir = System.IO.Path.GetDirectoryName(docPath);
                                    if (docDir.Length > 0)
                                    {
                                        path += docDir + '\\';
                                    }
                                }
                            }
                            path += existViewComboCap;
                        }

                        // An empty caption never touches path, so it is still null here and no
                        // link is stored.
                        if (string.IsNullOrEmpty(path))
                        {
                            break;
                        }
                        szLinkPath = path;
                    }
                    else
                    {
                        // New-document mode. The path typed or picked through
                        // NewFilePathExplorer_Commanding becomes both the file to create and the
                        // link target.
                        var newFileEdit = this.Find(ItemId.IDC_NewFilePathEdit.ToString(), true) as Edit;
                        szLinkPath = newFileEdit.Text;
                        // A file already at the target path is deleted first so the template copy
                        // below can create it. If the delete fails, a message is shown and the
                        // method returns before base.OnOK, so the dialog stays open.
                        if (File.Exists(szLinkPath))
                        {
                            try
                            {
                                File.Delete(szLinkPath);
                            }
                            catch (Exception)
                            {
                                ((Talretec.Controls.Framework)HwordApp.Framework).InfoMessageUsingKey("IDS_Hyperlink_Error_FailedCreateFile");
                                return;
                            }
                        }
						this.Set.SetInt((int)ParameterId.LinkType, (int)HYPERLINK_TYPE.TYPE_URL);
                        this.Set.SetInt((int)ParameterId.URLType, (int)URL_TYPE.TYPE_DOCUMENT);

                        // The template name comes from localized strings. The culture-specific
                        // folder is tried first, then the plain folder. If neither holds the
                        // template, the branch breaks with the link path set but no file created.
                        string szDefaultTemplateName = HwordApp.StringManager.GetString("IDS_DEFAULT_TEMPLATE_NAME");

                        // The ${App} and ${Culture} placeholders are resolved by PathToAbsolute
                        // into an absolute folder.
                        string szTemplatePath = "${App}\\Hword\\Docx\\${Culture}\\";
                        szTemplatePath = PathUtil.PathToAbsolute(szTemplatePath);

                        string szSrcPath = szTemplatePath + szDefaultTemplateName + ".hwdt";
                        if(!File.Exists(szSrcPath))
                        {
                            szTemplatePath = PathUtil.PathToAbsolute("${App}\\Hword\\Docx\\");
                            szSrcPath = szTemplatePath + szDefaultTemplateName + ".hwdt";      
                            if (!File.Exists(szSrcPath))
                            {
                                break;
                            }
                        }                       
                         
                        File.Copy(szSrcPath, szLinkPath);

                        // The copied file opens in a new frame only when it now exists and the
                        // open-now check box is ticked.
                        if(File.Exists(szLinkPath))
                        {
                            var newFileCheckBox = this.Find(ItemId.IDC_NewDocumentNamePathEditNow.ToString(), true) as Check;
                            if(newFileCheckBox.IsChecked != null && newFileCheckBox.IsChecked == true)
                            {
                                HwordFrameManager.Instance.ActiveFrame.OpenDocument(szLinkPath, HwordDefine.OpenType.OPEN_NEWFRAME, HwordDefine.OpenAttr.DOCUMENT_OPEN, true);
                            }
                        }
                    }
                    break;
                // Tab 1 links to a place in the current document. The selected tree item falls
                // into one of three cases: the top-of-document entry, a heading recorded in
                // paraInfoTable, or any other caption, which is used as a bookmark name.
                case (int)LINK_TARGET.CUR_DOCUMENT:
                    var curDocTreeView = this.Find(ItemId.IDC_CurrentDocument.ToString(), true) as TreeView;

                    if (curDocTreeView != null)
                    {
                        TreeViewItem curDocTreeViewSelectedItem = curDocTreeView.SelectedItem;
                        if (curDocTreeViewSelectedItem != null)
                        {
                            var topOfTheDocument = HwordApp.StringManager.GetString("IDS_TOPOFTHEDOCUMENT");
                            var curDocTreeViewSelectedItemCaption = curDocTreeViewSelectedItem.Caption;
                            szLinkPath = curDocTreeViewSelectedItemCaption;
                            // The top-of-document entry must be a root item whose caption equals
                            // the localized string. It is stored as the bookmark "_top", and
                            // SelectTree maps "_top" back to that caption when the dialog reopens.
                            if (curDocTreeViewSelectedItem.Parent == null
                                && szLinkPath.Equals(topOfTheDocument))
                            {
                                szLinkPath = "_top";
                                this.Set.SetInt((int)ParameterId.LinkType, (int)HYPERLINK_TYPE.TYPE_BOOKMARK);
                            }
                            else if (this.paraInfoTable.ContainsKey(curDocTreeViewSelectedItem))
                            {
                                var paraInfo = this.paraInfoTable[curDocTreeViewSelectedItem];

                                this.Set.SetInt((int)ParameterId.LinkType, (int)HYPERLINK_TYPE.TYPE_NONE);
                                this.Set.SetInt((int)ParameterId.StoryType, paraInfo.storyType);
                                this.Set.SetInt((int)ParameterId.Position, paraInfo.pos);
                            }
                            else
                            {
                                this.Set.SetInt((int)ParameterId.LinkType, (int)HYPERLINK_TYPE.TYPE_BOOKMARK);
                            }

                        }
                    }

                    break;
                case (int)LINK_TARGET.WEB:
                    var webAddressCombo = this.Find(ItemId.IDC_WebAddress.ToString(), true) as Combo;
                    ITalretecTextable webAddressComboTextable = webAddressCombo;

                    if (webAddressComboTextable != null)
                    {
                        szLinkPath = webAddressComboTextable.Text;
                        this.Set.SetInt((int)ParameterId.LinkType, (int)HYPERLINK_TYPE.TYPE_URL);
                        this.Set.SetInt((int)ParameterId.URLType, (int)URL_TYPE.TYPE_WEB);
                        if (szLinkPath.Length > 0)
                        {
                            if (!szLinkPath.Contains("://"))
                            {
                                StringBuilder sbUrl = new StringBuilder();
                                const string DEFAULT_URL = "http://";
                                sbUrl.AppendFormat("{0}{1}", DEFAULT_URL, szLinkPath);
                                szLinkPath = sbUrl.ToString();
                            }

                        }
                        // The address, prefixed or not, is added to the recent web list that
                        // InitRecentWebAddressTab loads next time.
                        HwordApp.RecentManager.AddWebAddress(szLinkPath);
                    }
                    break;
                case 3:
                    var EmailAddressEdit = this.Find(ItemId.IDC_EmailAddressEdit.ToString(), true) as Edit;
                    var EmailTitle = this.Find(ItemId.IDC_EmailTitle.ToString(), true) as Edit;
                    if (EmailAddressEdit != null && EmailTitle != null)
                    {
                        szLinkPath = EmailAddressEdit.Text;
                        if (!string.IsNullOrEmpty(EmailTitle.Text))
                        {
                            szLinkPath = szLinkPath + "?subject=" + EmailTitle.Text;
                        }

                        this.Set.SetInt((int)ParameterId.LinkType, (int)HYPERLINK_TYPE.TYPE_URL);
                        this.Set.SetInt((int)ParameterId.URLType, (int)URL_TYPE.TYPE_EMAIL);

                        // The recent list receives the display text when that text contains
                        // "mailto:"; otherwise it receives the built link.
                        if (szDisplayText.Contains("mailto:"))
                        {
                            HwordApp.RecentManager.AddRecentEmail(szDisplayText);
                        }
                        else if (EmailAddressEdit.Text.Length >= 0)
                        {
                            HwordApp.RecentManager.AddRecentEmail(szLinkPath);
                        }
                    }
                    break;
            }

            // These three values are written whatever the tab, after the switch has set the
            // type-specific items.
            this.Set.SetString((int)ParameterId.DisplayText, szDisplayText);
            this.Set.SetString((int)ParameterId.Link, szLinkPath);
            this.Set.SetString((int)ParameterId.ToolTip, szToolTip);

            base.OnOK();
        }

        #region 초기화

        /// <summary>
        /// 멤버 변수 초기화
        /// </summary>
        private void InitMember()
        {
            // The flags become true only for the value 1. When an item is absent from the set, its
            // flag keeps the default false.
            if (this.Set.ItemExist((int)ParameterId.IsShape))
            {
                var isShape = this.Set.GetInt((int)ParameterId.IsShape);
                this.mIsShape = (isShape == 1) ? true : false;
            }

            if (this.Set.ItemExist((int)ParameterId.IsResultComplex))
            {
                var resultComplex = this.Set.GetInt((int)ParameterId.IsResultComplex);
                this.mIsResultComplex = (resultComplex == 1) ? true : false;
            }

            // Clears the per-tab display-text cache that Tab_Commanding fills. Setting
            // mCurrentTabIndex to tab 0 assumes the dialog starts on that tab.
            this.mTab0DisplayText = "";
            this.mTab1DisplayText = "";
            this.mTab2DisplayText = "";
            this.mTab3DisplayText = "";
            this.mCurrentTabIndex = (int)LINK_TARGET.EXISTING_FILE;
        }

        /// <summary>
        /// 대화 상자 데이터 -> 컨트롤 초기화
        /// </summary>
        private void InitComponent()
        {
            // mTextToDisplay and mToolTip are cached here for OnOK and the handlers. If the
            // display-text control is missing, later code that reads mTextToDisplay.Text directly
            // would fail.
            this.mTextToDisplay = this.Find(ItemId.IDC_DisplayTextEdit.ToString(), true) as Edit;
            if (this.mTextToDisplay != null)
            {
                // For a shape or a two-part field, the display text is replaced by a fixed
                // localized caption and the control is disabled. Setting mIsEditDisplayText to
                // true stops tab switches and selection handlers from overwriting it.
                if ((this.mIsShape == true) ||
                    (this.mIsResultComplex == true))
                {
                    string szSelectedText = HwordApp.StringManager.GetString("IDS_SelectionInDocument", ContainerType.Dialog);
                    this.mTextToDisplay.Text = (string)szSelectedText;

                    this.mTextToDisplay.IsEnabled = false;
                    this.mIsEditDisplayText = true;
                }
                else if (this.Set.ItemExist((int)ParameterId.DisplayText) == true)
                {
                    string szTextToDisplay = this.Set.GetString((int)ParameterId.DisplayText);
                    if (szTextToDisplay != null)
                    {
                        this.mTextToDisplay.Text = (string)szTextToDisplay;
                        this.mIsEditDisplayText = true;
                    }
                }

            }
            this.mToolTip = this.Find(ItemId.IDC_ToolTipTextEdit.ToString(), true) as Edit;
            if (this.mToolTip != null)
            {
                if (this.Set.ItemExist((int)ParameterId.ToolTip) == true)
                {
                    string szWebToolTip = this.Set.GetString((int)ParameterId.ToolTip);
                    if (szWebToolTip != null)
                    {
                        this.mToolTip.Text = (string)szWebToolTip;
                    }
                }
            }

            var tab = this.Find(ItemId.IDC_ConnectHyperlinkTab.ToString(), true) as Tab;

            if (tab == null)
            {
                return;
            }

            // The starting tab follows the existing link: a bookmark opens tab 1, and a URL opens
            // the tab for its URLType (web 2, e-mail 3, document 0). URL links are matched only
            // while online service is enabled.
            if (this.Set.ItemExist((int)ParameterId.LinkType) == true)
            {
                int szLinkTarget = this.Set.GetInt((int)ParameterId.LinkType);

                if (szLinkTarget == (int)HYPERLINK_TYPE.TYPE_BOOKMARK)
                {
                    tab.SelectedIndex = (int)(LINK_TARGET.CUR_DOCUMENT);
                }
                else if ((szLinkTarget == (int)HYPERLINK_TYPE.TYPE_URL) && !((Talretec.Controls.Framework)HwordApp.Framework).IsOption("DisableOnlineService"))
                {
                    var nUrlType = this.Set.GetInt((int)ParameterId.URLType);
                    if (nUrlType == (int)URL_TYPE.TYPE_WEB)
                    {
                        tab.SelectedIndex = (int)LINK_TARGET.WEB;
                    }
                    else if (nUrlType == (int)URL_TYPE.TYPE_EMAIL)
                    {
                        tab.SelectedIndex = 3;
                    }
                    else if (nUrlType == (int)URL_TYPE.TYPE_DOCUMENT)
                    {
                        tab.SelectedIndex = (int)LINK_TARGET.EXISTING_FILE;
                    }
                }
                else
                {
                    // Reached for LinkType NONE, or for a URL while online service is disabled.
                    // The tab is left as the control's default, and the file tab is filled here as
                    // well as again below.
                    this.InitExsitFileAndNewFileTab();
                }
            }
            else
            {
                // With no existing link, the tab index saved by the last OnOK is reused. The value
                // is read with a direct cast to int, so the property must hold a boxed int.
                var lastSelectedHyperlinkTabIndex = (int)HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_HYPERLINK_DLG_LASTTAB_INDEX);
                tab.SelectedIndex = lastSelectedHyperlinkTabIndex;
            }
            
            // All four tabs are filled whichever tab is shown, so switching tabs later never finds
            // an empty control. EnableOk runs last, when every field it checks has its value.
            this.InitExsitFileAndNewFileTab();

            this.InitCurrentDocTab();

            this.InitRecentWebAddressTab();

            this.InitRecentEmailTab();

            this.EnableOk();
        }

        /// <summary>
        /// 데이터 바인딩
        /// </summary>
        private void SetupBinder()
        {
        }

        /// <summary>
        /// 커맨딩 초기화
        /// </summary>
        private void InitCommanding()
        {
            // Each handler below either refills the display text or recomputes the OK button.
            // Controls missing from the layout are skipped without error.
            var talretecHyperlinkTab = this.Find(ItemId.IDC_ConnectHyperlinkTab.ToString(), true) as Tab;
            if(talretecHyperlinkTab != null)
            {
                talretecHyperlinkTab.Commanding += this.Tab_Commanding;
            }

            var displayTextEdit = this.Find(ItemId.IDC_DisplayTextEdit.ToString(), true) as Edit;
            if (displayTextEdit != null)
            {
                displayTextEdit.TextChanged += DisplayTextEdit_TextChanged;
            }

            //existing_file

            var existFileComboEdit = this.Find(ItemId.IDC_FileNameEditCombo.ToString(), true) as Combo;
            if (existFileComboEdit != null)
            {
                existFileComboEdit.Commanding += FileNameEditCombo_Commanding;
                existFileComboEdit.TextChanged += FileNameEdit_TextChanged;
            }

            var talretecExistingFileBrowserBtn = this.Find(ItemId.IDC_ExistFileBrowser.ToString(), true) as Button;
            if (talretecExistingFileBrowserBtn != null)
            {
                talretecExistingFileBrowserBtn.Commanding += this.FileExplorer_Commanding;
            }

            var talretecNewFileBrowserBtn = this.Find(ItemId.IDC_NewFileBrowser.ToString(), true) as Button;
            if (talretecNewFileBrowserBtn != null)
            {
                talretecNewFileBrowserBtn.Commanding += this.NewFilePathExplorer_Commanding;
            }

            var talretecExistingFileRadio = this.Find(ItemId.IDC_ExistingFileCheck.ToString(), true) as Radio;
            if (talretecExistingFileRadio != null)
            {
                talretecExistingFileRadio.Commanding += this.fileCheck_Commanding;
            }

            var talretecNewFileRadio = this.Find(ItemId.IDC_MakeNewDocumentCheck.ToString(), true) as Radio;
            if (talretecNewFileRadio != null)
            {
                talretecNewFileRadio.Commanding += this.fileCheck_Commanding;
            }


            //cur_document

            var talretecCurDocTreeView = this.Find(ItemId.IDC_CurrentDocument.ToString(), true) as TreeView;
            if (talretecCurDocTreeView != null)
            {
                talretecCurDocTreeView.Commanding += this.TreeViewSelected_Commanding;
            }

            //web_address

            var webAddressCombo = this.Find(ItemId.IDC_WebAddress.ToString(), true) as Combo;
            if(webAddressCombo != null)
            {
                webAddressCombo.TextChanged += webAddressCombo_Commanding;
            }

            var talretecOpenExplorerBtn = this.Find(ItemId.IDC_OpenExplorer.ToString(), true) as Button;
            if (talretecOpenExplorerBtn != null)
            {
                talretecOpenExplorerBtn.Commanding += this.Explorer_Commanding;
            }

            // The bookmark control shares the tree selection handler. That handler works only when
            // the sender can be cast to TreeView; otherwise it returns at once.
            var talretecRemailTree = this.Find(ItemId.IDC_ExplorerBookmarkTree.ToString(), true) as Bookmark;
            if (talretecRemailTree != null)
            {
                talretecRemailTree.Commanding += this.TreeViewSelected_Commanding;
            }

            //E-mail

            var talretecEmailAddressSEdit = this.Find(ItemId.IDC_EmailAddressEdit.ToString(), true) as Edit;
            if (talretecEmailAddressSEdit != null)
            {
                talretecEmailAddressSEdit.TextChanged += EmailAddress_TextChanged;
            }

            var talretecEmailTitleEdit = this.Find(ItemId.IDC_EmailTitle.ToString(), true) as Edit;
            if (talretecEmailTitleEdit != null)
            {
                talretecEmailTitleEdit.TextChanged += EmailTitle_TextChanged;
            }

            var talretecRecentEmailAddressList = this.Find(ItemId.IDC_RecentEmailAddressList.ToString(), true) as List;
            if (talretecRecentEmailAddressList != null)
            {
                talretecRecentEmailAddressList.Commanding += RecentEmail_Commanding;
            }

            var talretecRemoveEmailAddress = this.Find(ItemId.IDC_RemoveEmailAddress.ToString(), true) as Button;
            if (talretecRemoveEmailAddress != null)
            {
                talretecRemoveEmailAddress.Commanding += RemoveEmail_Commanding;
            }
        }

        /// <summary>
        /// 활성화된 파일 경로제거
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        private string removeCurrentFilePath(string src)
        {
            // Turns a full path into one relative to the active document's folder. Example: with
            // the document at C:\docs\x.hwdt, C:\docs\sub\a.hwdt becomes sub\a.hwdt. If the
            // document has no path, or the string does not contain the folder, src is returned
            // unchanged.
            var srcTmp = src;

            var curDocPath = HwordFrameManager.Instance.ActiveFrame.Document.GetFilePath();
            if (curDocPath.Length > 0)
            {
                var curDocDir = System.IO.Path.GetDirectoryName(curDocPath);
                if (curDocDir.Length > 0)
                {
                    curDocDir += '\\';
                    if (srcTmp.Contains(curDocDir))
                    {
                        // The folder's length is cut from the start of the string, which matches
                        // the folder text when src begins with it.
                        srcTmp = srcTmp.Remove(0, curDocDir.Length);
                    }
                }
            }

            return srcTmp;
        }

        /// <summary>
        /// 기존 파일로하기 & 새 문서로 만들기 초기화
        /// </summary>
        private void InitExsitFileAndNewFileTab()
        {
            #region 기존 파일로하기

            var existingFileComboEdit = this.Find(ItemId.IDC_FileNameEditCombo.ToString(), true) as Combo;
            if (existingFileComboEdit == null)
            {
                return;
            }
            // The combo must be editable so the user can type a path that is not in the recent
            // list.
            existingFileComboEdit.IsEditable = true;

            // The saved link is shown only when it is a URL link of document type. Other link
            // types leave the combo text as the control had it.
            if (this.Set.ItemExist((int)ParameterId.LinkType))
            {
                int szLinkType = this.Set.GetInt((int)ParameterId.LinkType);
                if (szLinkType == (int)HYPERLINK_TYPE.TYPE_URL && this.Set.ItemExist((int)ParameterId.URLType))
                {
                    int nUrlType = this.Set.GetInt((int)ParameterId.URLType);
                    if (nUrlType == (int)URL_TYPE.TYPE_DOCUMENT)
                    {
                        if (this.Set.ItemExist((int)ParameterId.Link))
                        {
                            string szLink = this.Set.GetString((int)ParameterId.Link);
                            if (szLink.Length > 0)
                            {
                                ///< file:// 제거
                                szLink = szLink.Replace(@"\\", @"\");
                                const string FILE_PROTOCOL = "file://";
                                if (szLink.Contains(FILE_PROTOCOL))
                                {
                                    string FILE_PROTOCOL_NDETIL = FILE_PROTOCOL;
                                    if (szLink.Contains(@"file:///"))
                                    {
                                        FILE_PROTOCOL_NDETIL = @"file:///";
                                    }
                                    var token = szLink.Split(new string[] { FILE_PROTOCOL_NDETIL }, StringSplitOptions.None);
                                    //앞의 \\제거
                                    string szLinkWithOutPath = removeCurrentFilePath(token[token.Length - 1]);

                                    // Any run of leading backslashes is cut to exactly two, giving
                                    // a network path. Continuing the example, \server\share\a.hwdt
                                    // becomes \\server\share\a.hwdt.
                                    if (szLinkWithOutPath.IndexOf('\\') == 0)
                                    {
                                        int nIndex = 0;
                                        for (; nIndex < szLinkWithOutPath.Length; ++nIndex)
                                        {
                                            if (szLinkWithOutPath[nIndex] != '\\')
                                            {
                                                break;
                                            }
                                        }
                                        string szTmp = szLinkWithOutPath.Substring(nIndex);
                                        szLinkWithOutPath = @"\\";
                                        szLinkWithOutPath += szTmp;
                                    }
                                    existingFileComboEdit.Text = szLinkWithOutPath;
                                }
                                else
                                {
                                    existingFileComboEdit.Text = szLink;
                                }
                            }
                        }
                    }
                }
            }

            // The recent list is added in reverse, so its last entry appears first in the combo.
            // Each entry is shortened with removeCurrentFilePath, matching how OnOK rebuilds
            // relative captions into full paths.
            var fileList = HwordApp.RecentManager.GetExistingFileList();
            if (fileList != null)
            {
                existingFileComboEdit.Clear();
                for (int swapIndex = fileList.Count - 1; swapIndex >= 0; --swapIndex)
                {
                    string szFilePathWithOutCurentFilePath = removeCurrentFilePath(fileList[swapIndex]);
                    existingFileComboEdit.Add(new Data(szFilePathWithOutCurentFilePath));
                }
            }

            var newFilePathEdit = this.Find(ItemId.IDC_NewFilePathEdit.ToString(), true) as Edit;

            #endregion
        }

        /// <summary>
        /// 현재 문서에 연결 초기화
        /// </summary>
        private void InitCurrentDocTab()
        {
            // Headings are appended under the IDC_Title item and bookmarks under the IDC_Bookmark
            // item. Both items must already exist in the layout's tree.
            var titleItem = this.Find("IDC_Title", true) as TreeViewItem;

            if (titleItem != null && this.Set.ItemExist((int)ParameterId.Story))
            {
                TalretecParameterArray arrStory = this.Set.GetItemArray((int)ParameterId.Story);
                if (arrStory != null)
                {
                    TreeViewItem item = null;
                    int nCount = arrStory.GetCount();
                    for (int i = 0; i < nCount; ++i)
                    {
                        TalretecParameterSet storySet = arrStory.GetItemSet(i);

                        int storyType = storySet.GetInt((int)StoryParameterId.StoryType);
                        int pos = storySet.GetInt((int)StoryParameterId.Position);
                        // Adding one makes top-level headings level 1. The parent search below
                        // then asks for level - 1, the highest level that can act as a parent.
                        int level = storySet.GetInt((int)StoryParameterId.Level) + 1;
                        string title = storySet.GetString((int)StoryParameterId.Title);

                        // Each story set is disposed as soon as its four values are read. Nothing
                        // below uses it again.
                        storySet.Dispose();
                        storySet = null;

                        // Entries with an empty title are skipped entirely, so they get no tree
                        // item and no paraInfoTable record.
                        if (!string.IsNullOrEmpty(title))
                        {

                            // Example with stored Levels 0, 1, 1, 0 (levels 1, 2, 2, 1): the first
                            // heading finds no record at level 0 and goes under Title. The second
                            // and third find the first heading (level 1 ≤ 1) and nest under it.
                            // The fourth searches for level 0 again and goes under Title.
                            TreeViewItem lastItem = FindLastLevelItem(storyType, level - 1);

                            if (lastItem == null)
                                item = AppendDoc(titleItem, title);
                            else
                                item = AppendDoc(lastItem, title);

                            // The record is saved after the parent search, so a heading never
                            // finds itself as its parent.
                            SaveParaInfo(item, level, storyType, pos);
                        }
                    }
                }
            }

            // Bookmarks are added by name only and get no paraInfoTable record. OnOK therefore
            // treats them as bookmark links rather than position links.
            if (this.Set.ItemExist((int)ParameterId.Bookmark))
            {
                TalretecParameterArray arrBookmark = this.Set.GetItemArray((int)ParameterId.Bookmark);
                if (arrBookmark != null)
                {
                    TreeViewItem rootItem = this.Find("IDC_Bookmark", true) as TreeViewItem;
                    int bookmarkCount = arrBookmark.GetCount();
                    for (int i = 0; i < bookmarkCount; ++i)
                    {
                        string bookmark = arrBookmark.GetString(i);

                        AppendDoc(rootItem, bookmark);
                    }
                }
            }

        }

        /// <summary>
        /// 웹 주소로 연결 초기화
        /// </summary>
        private void InitRecentWebAddressTab()
        {
            // A direct cast rather than as, so a control of another type throws here instead of
            // yielding null.
            var webAddrssCombo = (Combo)this.Find(ItemId.IDC_WebAddress.ToString(), true);

            if (webAddrssCombo == null)
            {
                return;
            }

            // Unlike the file combo, web addresses are added in list order and the combo is not
            // cleared first.
            var webAddressList = HwordApp.RecentManager.GetWebAddressList();
            if ((webAddressList != null) && (webAddressList.Count != 0))
            {
                int Count = webAddressList.Count;
                for (int i = 0; i < Count; ++i)
                {
                    webAddrssCombo.Add(new Data(webAddressList[i], null));
                }
            }

            // The saved link is shown only for a web-type URL link, set through the combo's text
            // interface.
            if (this.Set.ItemExist((int)ParameterId.LinkType) == true)
            {
                int nLinkType = this.Set.GetInt((int)ParameterId.LinkType);

                if (nLinkType == (int)HYPERLINK_TYPE.TYPE_URL)
                {
                    int nUrlType = this.Set.GetInt((int)ParameterId.URLType);
                    if (nUrlType == (int)URL_TYPE.TYPE_WEB)
                    {
                        if (this.Set.ItemExist((int)ParameterId.Link) == true)
                        {
                            string szTmp = this.Set.GetString((int)ParameterId.Link);
                            ITalretecTextable talretecWebAddressTextable = webAddrssCombo;
                            talretecWebAddressTextable.Text = szTmp;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// 이메일 주소로 연결 초기화
        /// </summary>
        private void InitRecentEmailTab()
        {
            // The remove button starts disabled and is re-enabled only when a selection from
            // before the refill can be restored. The button is assumed present whenever the list
            // exists.
            var recentEmailAdderessList = this.Find(ItemId.IDC_RecentEmailAddressList.ToString(), true) as List;
            if (recentEmailAdderessList != null)
            {
                var removeButton = this.Find(ItemId.IDC_RemoveEmailAddress.ToString(), true) as Button;
                removeButton.IsEnabled = false;

                var recentEmailAddressList = HwordApp.RecentManager.GetRecentEmailList();
                if (recentEmailAddressList != null && recentEmailAddressList.Count != 0)
                {
                    int currentSelectedIndex = recentEmailAdderessList.SelectedIndex;
                    recentEmailAdderessList.Clear();
                    var reversedAddressCount = recentEmailAddressList.Count;
                    for (int i = 0; i < reversedAddressCount; ++i)
                    {
                        recentEmailAdderessList.Add(new Data(recentEmailAddressList[i], null));
                    }
                    if (currentSelectedIndex != -1)
                    {
                        removeButton.IsEnabled = true;
                        recentEmailAdderessList.SelectedIndex = currentSelectedIndex;
                    }

                }
            }

            // The link fills the e-mail fields only for a URL of e-mail type or for LinkType NONE.
            // Other URL types and bookmarks return early.
            if (this.Set.ItemExist((int)ParameterId.Link))
            {
                string szTmp = this.Set.GetString((int)ParameterId.Link);

                var emailEdit = this.Find(ItemId.IDC_EmailAddressEdit.ToString(), true) as Edit;
                if (emailEdit == null)
                {
                    return;
                }

                if (this.Set.ItemExist((int)ParameterId.LinkType) == true)
                {
                    int nLinkType = this.Set.GetInt((int)ParameterId.LinkType);

                    if (nLinkType == (int)HYPERLINK_TYPE.TYPE_URL)
                    {
                        int nUrlType = this.Set.GetInt((int)ParameterId.URLType);
                        if (nUrlType != (int)URL_TYPE.TYPE_EMAIL)
                            return;
                    }
                    else if (nLinkType == (int)HYPERLINK_TYPE.TYPE_BOOKMARK)
                    {
                        return;
                    }
                }

                //이메일인 경우에는 link에 "이메일?subject=제목" 형태로 들어가기 때문
                if (szTmp.Contains("?subject="))
                {
                    var token = szTmp.Split(new string[] { "?subject=" }, StringSplitOptions.None);
                    var subject = token[token.Length - 1];
                    var titlelEdit = this.Find(ItemId.IDC_EmailTitle.ToString(), true) as Edit;
                    if(titlelEdit != null)
                    {
                        titlelEdit.Text = subject;
                    }
                    emailEdit.Text = token[0];
                }
                else
                {
                    emailEdit.Text = szTmp;
                }
            }
        }

        /// <summary>
        /// 문서 트리 초기화
        /// </summary>
        private void SelectTree()
        {
            // title is matched against tree captions. It defaults to the stored display text,
            // because captions are what OnOK wrote into the display text when a tree target was
            // chosen.
            string title = null;
            string szLink = null;
            int type = -1;

            if (this.Set.ItemExist((int)ParameterId.DisplayText))
            {
                title = this.Set.GetString((int)ParameterId.DisplayText);
            }

            if (this.Set.ItemExist((int)ParameterId.Link))
            {
                szLink = this.Set.GetString((int)ParameterId.Link);
            }

            if (this.Set.ItemExist((int)ParameterId.LinkType))
            {
               type = this.Set.GetInt((int)ParameterId.LinkType);
            }

                

            var hyperlinkTab = this.Find(ItemId.IDC_ConnectHyperlinkTab.ToString(), true) as Tab;
            var curDocTreeView = this.Find(ItemId.IDC_CurrentDocument.ToString(), true) as TreeView;

            if ((curDocTreeView == null) || (hyperlinkTab == null))
            {
                return;
            }

            // The tree is expanded whatever the tab, but the selection is made only when the
            // current-document tab is showing.
            curDocTreeView.ExpandAll();
            if (hyperlinkTab.SelectedIndex != (int)LINK_TARGET.CUR_DOCUMENT)
            {
                return;
            }

            TreeViewItem item = curDocTreeView.GetRootItem();
            // Without a LinkType, type stays -1 and nothing is selected.
            if (type != -1)
            {
                // A "_top" bookmark matches the localized top-of-document caption instead of the
                // display text, which reverses the mapping in OnOK.
                if ((type == (int)HYPERLINK_TYPE.TYPE_BOOKMARK)
                     && (szLink.Equals("_top")))
                {
                    title = HwordApp.StringManager.GetString("IDS_TOPOFTHEDOCUMENT");
                }

                // Walks the items in GetNextItem order from the root and selects the first one
                // whose caption equals title exactly. A duplicate caption later in the tree is
                // never chosen.
                while (item != null)
                {
                    if (item.Caption.Equals(title))
                    {
                        curDocTreeView.SelectedItem = item;
                        return;
                    }
                    item = curDocTreeView.GetNextItem(item);
                }
            }
        }

        /// <summary>
        /// 아이템 생성
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="szText"></param>
        /// <returns></returns>
        private TreeViewItem AppendDoc(TreeViewItem parent, string szText)
        {
            // The new item is returned so InitCurrentDocTab can record it in paraInfoTable and use
            // it as a parent for later headings.
            TreeViewItem item = TreeViewItem.Create(this.Engine);
            item.Caption = szText;
            parent.AddItem(item);

            return item;
        }

        /// <summary>
        /// 확인 버튼 활성화 세팅
        /// </summary>
        /// <param name="isEnable"></param>
        private void EnableOkBtn(bool isEnable)
        {
            // Quietly does nothing when the OK button is not in the layout.
            var okBtn = this.Find("IDC_Ok", true) as DialogButton;
            if(okBtn == null)
            {
                return;
            }
            okBtn.IsEnabled = isEnable;
        }

        /// <summary>
        /// 확인 버튼 활성화 초기화
        /// </summary>
        private void EnableOk()                                                    //입력값이 없으면 확인 버튼을 비활성화 시키는 로직
        {
            // Recomputes the OK state from the selected tab's own fields. Most handlers call this,
            // so it always reflects the fields of the tab that is showing.
            var hyperlinkTab = this.Find(ItemId.IDC_ConnectHyperlinkTab.ToString(), true) as Tab;
            if(hyperlinkTab == null)
            {
                return;
            }

            var selectedTabIndex = hyperlinkTab.SelectedIndex;
            switch (selectedTabIndex)
            {
                case (int)HyperlinkDlg.LINK_TARGET.EXISTING_FILE:
                    {
                        var existingFileCheckBox = this.Find(ItemId.IDC_ExistingFileCheck.ToString(), true) as Radio;
                        // In existing-file mode only the combo text must be non-empty. The radio
                        // is assumed present here, unlike in OnOK.
                        if (existingFileCheckBox.IsChecked != null && existingFileCheckBox.IsChecked == true)
                        {
                            var existingFileComboEdit = this.Find(ItemId.IDC_FileNameEditCombo.ToString(), true) as ITalretecTextable;
                            if(existingFileComboEdit == null)
                            {
                                return;
                            }
                            if (existingFileComboEdit.Text == null || existingFileComboEdit.Text.Length == 0)
                            {
                                this.EnableOkBtn(false);
                            }
                            else
                            {
                                this.EnableOkBtn(true);
                            }
                            return;
                        }

                        var newFilePathEdit = this.Find(ItemId.IDC_NewFilePathEdit.ToString(), true) as Edit;

                        if(newFilePathEdit == null)
                        {
                            return;
                        }

                        // New-document mode needs both a display text and a target path.
                        if ((this.mTextToDisplay.Text == null || this.mTextToDisplay.Text.Length == 0) || (newFilePathEdit.Text == null || newFilePathEdit.Text.Length == 0))
                        {
                            this.EnableOkBtn(false);
                        }
                        else
                        {
                            this.EnableOkBtn(true);
                        }
                    }
                    break;
                case (int)HyperlinkDlg.LINK_TARGET.CUR_DOCUMENT:
                    {

                        var curDocTreeView = this.Find(ItemId.IDC_CurrentDocument.ToString(), true) as TreeView;   //IDC_CurrentDocument

                        // No selection disables OK. A selection whose caption equals the localized
                        // IDS_Title or IDS_UNDO_BOOKMARK string also disables it. A selected item
                        // with an empty caption leaves the button as it was.
                        if(curDocTreeView.SelectedItem != null)
                        {
                            TreeViewItem selectItem = curDocTreeView.SelectedItem;
                            String title = selectItem.Caption;
                            var topOfTheDocument = HwordApp.StringManager.GetString("IDS_TOPOFTHEDOCUMENT");
                            if (!string.IsNullOrEmpty(title))
                            {
                                var titleStr = HwordApp.StringManager.GetString("IDS_Title");
                                var undoBookmark = HwordApp.StringManager.GetString("IDS_UNDO_BOOKMARK");

                                if (title.Equals(titleStr)
                                    || title.Equals(undoBookmark))
                                {
                                    this.EnableOkBtn(false);
                                }
                                else
                                {
                                    this.EnableOkBtn(true);
                                }
                            }
                        }
                        else
                        {
                            this.EnableOkBtn(false);
                        }
                    }
                    break;
                case (int)HyperlinkDlg.LINK_TARGET.WEB:
                    {
                        var webAddressCombo = this.Find(ItemId.IDC_WebAddress.ToString(), true) as ITalretecTextable;
                        if(webAddressCombo == null)
                        {
                            return;
                        }
                        if (webAddressCombo.Text == null || webAddressCombo.Text.Length == 0)
                        {
                            this.EnableOkBtn(false);
                        }
                        else
                        {
                            this.EnableOkBtn(true);
                        }
                    }
                    break;
                // The e-mail tab needs only an address. The title is optional here.
                case 3:
                    {
                        var emailEdit = this.Find(ItemId.IDC_EmailAddressEdit.ToString(), true) as Edit;
                        if(emailEdit == null)
                        {
                            return;
                        }
                        if (emailEdit.Text == null || emailEdit.Text.Length == 0)
                        {
                            this.EnableOkBtn(false);
                        }
                        else
                        {
                            this.EnableOkBtn(true);
                        }
                    }
                    break;
                // Any other index leaves the button unchanged.
                default:
                    break;
            }
        }


        /// <summary>
        /// 나타낼 문서
        /// </summary>
        /// <param name="text"></param>
        /// <param name="isAlwaysChanged"></param>
        private void SetDisplayText(string text, bool isAlwaysChanged)
        {
            // Overwrites the text when it is empty or when isAlwaysChanged is set; otherwise the
            // existing text stays. The OK state is recomputed either way.
            if (string.IsNullOrEmpty(this.mTextToDisplay.Text) | isAlwaysChanged)
            {
                this.mTextToDisplay.Text = (string)text;
            }
            this.EnableOk();
        }

        /// <summary>
        /// 목차 타입에 맞춰 현재 문단과 연관된 부모 아이템을 찾음
        /// </summary>
        /// <param name="storyType"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        private TreeViewItem FindLastLevelItem(int storyType, int level)
        {
            TreeViewItem findItem = null;


            // Walks the records from the most recently inserted one backwards and returns the
            // first with the same story type and a level no higher than the one asked. That is the
            // nearest preceding heading that can be a parent.
            var keyValuePairs = this.paraInfoTable.Reverse().ToDictionary(x => x.Key, x => x.Value);

            foreach (var item in keyValuePairs)
            {
                var paraInfo = item.Value;

                if (paraInfo.storyType == storyType
                    && paraInfo.level <= level)
                {
                    findItem = item.Key;
                    break;
                }
            }

            return findItem;
        }
        /// <summary>
        /// 목차 타입에 맞춰 정보 저장
        /// </summary>
        /// <param name="item"></param>
        /// <param name="level"></param>
        /// <param name="storyType"></param>
        /// <param name="pos"></param>
        private void SaveParaInfo(TreeViewItem item, int level, int storyType, int pos)
        {
            ParaInfo paraInfo;
            paraInfo.level = level;
            paraInfo.storyType = storyType;
            paraInfo.pos = pos;

            // Dictionary.Add throws on a duplicate key, but each item comes fresh from AppendDoc,
            // so every key is new.
            this.paraInfoTable.Add(item, paraInfo);
        }

        /// <summary>
        /// 이메일 입력
        /// </summary>
        /// <param name="emailEdit"></param>
        private void OnChangeEmail(Edit emailEdit)
        {
            // Puts "mailto:" in front of the address unless the text already starts with it
            // (case-insensitive). Text shorter than seven characters is left alone only while it
            // is a start of "mailto:". Examples: a@b becomes mailto:a@b, m stays m, and MAILTO:x
            // stays as typed.
            bool bMailto = false;
            if (emailEdit.Text != null && emailEdit.Text.Length >= 7) //Length체크를 안할시에 mailto보다 적은 문자를 입력시 에러
            {
                string szTmp = emailEdit.Text.Substring(0, 7);
                szTmp = szTmp.ToLower();

                if (szTmp.CompareTo("mailto:") != 0)
                {
                    bMailto = true;
                }
            }
            else
            {
                string szTmp = "mailto:";
                string szLeft = emailEdit.Text;
                szLeft = szLeft.ToLower();
                if (szTmp.IndexOf(szLeft) != 0)
                {
                    bMailto = true;
                }
            }

            if (bMailto == true)
            {
                StringBuilder sbMailto = new StringBuilder();
                const string MAILTO = "mailto:";
                sbMailto.AppendFormat("{0}{1}", MAILTO, emailEdit.Text);
                emailEdit.Text = sbMailto.ToString();
                // Moves the caret to the end, so typing continues after the inserted prefix.
                emailEdit.Select(emailEdit.Text.Length, 0);
            }

        }

        #endregion
        #region 커맨딩

        /// <summary>
        /// 탭 선택시 텍스트 처리
        /// </summary>        
        private void Tab_Commanding(object sender, EventArgs e)
        {
            // Runs when the tab changes. It saves the current display text for the tab being left
            // and shows the saved text of the new tab, unless the user typed a display text.
            var talretecHyperlinkTab = sender as Tab;

            //하이퍼링크 탭에서 다른 탭을 선택시 표시할 Text도 다르게 표시
            if (talretecHyperlinkTab == null)
            {
                return;
            }
            // The current text must be read before it is replaced, because it is the value saved
            // for the previous tab below. Example: moving from tab 0 showing a.hwdt to tab 2 shows
            // mTab2DisplayText and stores a.hwdt in mTab0DisplayText, so returning to tab 0 brings
            // it back.
            string szPreDisplay = mTextToDisplay.Text;
            string szDisplayText = "";
            switch (talretecHyperlinkTab.SelectedIndex)
            {
                case (int)LINK_TARGET.EXISTING_FILE:
                    {
                        szDisplayText = mTab0DisplayText;
                    }
                    break;
                case (int)LINK_TARGET.CUR_DOCUMENT:
                    {
                        szDisplayText = mTab1DisplayText;
                    }
                    break;
                case (int)LINK_TARGET.WEB:
                    {
                        szDisplayText = mTab2DisplayText;
                    }
                    break;
                case 3:
                    {
                        szDisplayText = mTab3DisplayText;
                    }
                    break;
            }
            // Typed text (mIsEditDisplayText true) stays on screen across tabs.
            if (mIsEditDisplayText == false)
            {
                mTextToDisplay.Text = (string)szDisplayText;
            }

            switch (mCurrentTabIndex)
            {
                case (int)LINK_TARGET.EXISTING_FILE:
                    {
                        mTab0DisplayText = szPreDisplay;
                    }
                    break;
                case (int)LINK_TARGET.CUR_DOCUMENT:
                    {
                        mTab1DisplayText = szPreDisplay;
                    }
                    break;
                case (int)LINK_TARGET.WEB:
                    {
                        mTab2DisplayText = szPreDisplay;
                    }
                    break;
                case 3:
                    {
                        mTab3DisplayText = szPreDisplay;
                    }
                    break;
            }
            // Recorded only after saving, so the next switch knows which tab's slot receives the
            // text on screen.
            mCurrentTabIndex = talretecHyperlinkTab.SelectedIndex;
            this.EnableOk();
        }

        /// <summary>
        /// 표시할 텍스트 변경시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisplayTextEdit_TextChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            var displayTextEdit = sender as Edit;

            if (displayTextEdit == null)
            {
                return;
            }

            // Clearing the text disables OK and resets the flag, so later selections in any tab
            // can fill the display text again.
            if (displayTextEdit.Text == null || displayTextEdit.Text.Length == 0)
            {
                this.EnableOkBtn(false);
                this.mIsEditDisplayText = false;
            }
            else
            {
                this.EnableOk();
                // Any non-empty text counts as user-entered. The helpers that write the text
                // themselves set the flag back to false right after, so their text is not treated
                // as typed.
                mIsEditDisplayText = true;

                var curDocTreeView = this.Find(ItemId.IDC_CurrentDocument.ToString(), true) as TreeView;
                if(curDocTreeView.SelectedItem != null)
                {
                    TreeViewItem selectItem = curDocTreeView.SelectedItem;
                    String title = selectItem.Caption;
                    if (!string.IsNullOrEmpty(title))
                    {
                        var titleStr = HwordApp.StringManager.GetString("IDS_Title");
                        var undoBookmark = HwordApp.StringManager.GetString("IDS_UNDO_BOOKMARK");

                        // Even with text present, a heading-group caption selected in the
                        // current-document tree disables OK and resets the flag.
                        if (title.Equals(titleStr)
                            || title.Equals(undoBookmark))
                        {
                            this.EnableOkBtn(false);
                            this.mIsEditDisplayText = false;
                        }
                    }
                }
            }

            var hyperlinkTab = this.Find(ItemId.IDC_ConnectHyperlinkTab.ToString(), true) as Tab;
            
        }


        /// <summary>
        /// 파일 이름 텍스트가 변경될 때
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileNameEdit_TextChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            var comboFileEdit = sender as Combo;

            if(comboFileEdit == null)
            {
                return;
            }

            // Only checks that the text is non-empty; the radio mode is not consulted.
            if (comboFileEdit.Text == null || comboFileEdit.Text.Length == 0)
            {
                this.EnableOkBtn(false);
            }
            else
            {
                this.EnableOkBtn(true);
            }
        }

        /// <summary>
        /// 파일 이름 정보가 변경될 때
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileNameEditCombo_Commanding(object sender, System.EventArgs e)
        {
            var comboFileEdit = sender as Combo;

            if(comboFileEdit == null)
            {
                return;
            }

            Data selectedItem = comboFileEdit.GetSelectedItem();
            if (selectedItem != null)
            {
                if (!string.IsNullOrEmpty(selectedItem.Caption))
                {
                    // A picked recent file fills the display text unless the user typed one.
                    // SetDisplayText's forced write then triggers DisplayTextEdit_TextChanged, and
                    // the flag is reset on the next line.
                    string szCoref = selectedItem.Caption;
                    if (mIsEditDisplayText == false)
                    {
                        this.SetDisplayText(szCoref, true);
                        mIsEditDisplayText = false;
                    }
                }
            }

            this.EnableOk();
        }

        /// <summary>
        /// 기존 파일로하기 탭 > 파일 선택기 창 띄우기 버튼 커맨딩
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileExplorer_Commanding(object sender, System.EventArgs e)
        {
            var fileNameEditCombo = this.Find(ItemId.IDC_FileNameEditCombo.ToString(), true) as Combo;

            if(fileNameEditCombo == null)
            {
                return;
            }

            HwordFileDialogManager.HwordFileDialogInfo info;

            // Opens the file picker. Nothing changes unless it returns true with a non-empty file
            // name.
            if(HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.OpenHyperlink,
                                                        "",
                                                        "",
                                                        out info,
                                                        this.GetHandle()))
            {
                if(info != null)
                {
                    if(!string.IsNullOrEmpty(info.FileName))
                    {
                        var filePath = info.FileName;


                        /// 기존 파일로하기에서 선택
                        /// 해당 파일을 첫 번째 줄에 추가
                        /// 리스트 갱신
                        int index = fileNameEditCombo.GetItemIndex(filePath);
                        if (index == -1)
                        {
                            HwordApp.RecentManager.AddExistingFilePath(filePath);

                            var fileList = HwordApp.RecentManager.GetExistingFileList();
                            if (fileList != null)
                            {
                                fileNameEditCombo.Clear();
                                for (int swapIndex = fileList.Count - 1; swapIndex >= 0; --swapIndex)
                                {
                                    string szFilePathWithOutCurentFilePath = removeCurrentFilePath(fileList[swapIndex]);
                                    fileNameEditCombo.Add(new Data(szFilePathWithOutCurentFilePath));
                                }
                            }
                            index = 0;
                        }

                        fileNameEditCombo.SelectedIndex = index;

                        if (mIsEditDisplayText == false)
                        {
                            // Only the part after the last backslash becomes the display text.
                            // Example: C:\docs\a.hwdt gives a.hwdt.
                            char[] delimiter = new[] { '\\' };
                            var tokens = filePath.Split(delimiter);
                            string fileNameExceptPath = tokens[tokens.Length - 1];

                            SetDisplayText(fileNameExceptPath, true);
                            mIsEditDisplayText = false;
                        }

                        this.EnableOk();
                    }
                }
            }
        }

        /// <summary>
        /// 현재 문서에 연결 선택시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeViewSelected_Commanding(object sender, System.EventArgs e)
        {
            var curDocTreeView = sender as TreeView;

            if(curDocTreeView == null)
            {
                return;
            }

            if (curDocTreeView.SelectedItem != null)
            {
                TreeViewItem selectItem = curDocTreeView.SelectedItem;
                var selectItemCaption = selectItem.Caption;
                var topOfTheDocument = HwordApp.StringManager.GetString("IDS_TOPOFTHEDOCUMENT");

                // Copies the selected caption into the display text. Heading-group captions and
                // text the user typed are left alone. The text is set directly, without the flag
                // reset that SetDisplayText callers do.
                if (!string.IsNullOrEmpty(selectItemCaption))
                {
                    var title = HwordApp.StringManager.GetString("IDS_Title");
                    var undoBookmark = HwordApp.StringManager.GetString("IDS_UNDO_BOOKMARK");

                    if (selectItemCaption.CompareTo(title) != 0
                        && selectItemCaption.CompareTo(undoBookmark) != 0
                        && mIsEditDisplayText == false)
                    {
                        this.mTextToDisplay.Text = (string)selectItemCaption;
                    }
                }
            }

            this.EnableOk();
        }

        /// <summary>
        /// 웹주소로 연결 폼에 텍스트 넣을시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webAddressCombo_Commanding(object sender, System.EventArgs e)
        {
            var webAddressCombo = sender as Combo;

            if(webAddressCombo == null)
            {
                return;
            }

            // Uses EditingText, the text being typed in the combo's edit part, and mirrors it into
            // the display text unless the user typed one.
            var editWebAddressText = webAddressCombo.EditingText;
            if ((this.mTextToDisplay != null) && !string.IsNullOrEmpty(editWebAddressText) && (this.mIsEditDisplayText == false))
            {
                this.mTextToDisplay.Text = (string)editWebAddressText;
            }

            if (editWebAddressText.Length != 0)
            {
                this.EnableOkBtn(true);
            }
            else
            {
                this.EnableOkBtn(false);
            }
        }

        /// <summary>
        /// Explorer
        /// 입력한 웹 주소 또는 기본 홈페이지 열기
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Explorer_Commanding(object sender, System.EventArgs e)
        {
            var talretecWebAdress = this.Find(ItemId.IDC_WebAddress.ToString(), true) as Combo;
            if (talretecWebAdress == null)
            {
                return;
            }
            ITalretecTextable talretecWebAddressTextable = talretecWebAdress;
            if (talretecWebAddressTextable.Text != null && talretecWebAddressTextable.Text.Length != 0)
            {
                if (talretecWebAddressTextable.Text.Contains("://"))
                {
                    if (this.IsValidUrl(talretecWebAddressTextable.Text))
                    {
                        System.Diagnostics.Process.Start(talretecWebAddressTextable.Text);
                    }
                }
                else
                {
                    StringBuilder sbUrl = new StringBuilder();
                    const string DEFAULT_URL = "http://";
                    sbUrl.AppendFormat("{0}{1}", DEFAULT_URL, (object)talretecWebAddressTextable.Text);
                    if (this.IsValidUrl(sbUrl.ToString()))
                    {
                        System.Diagnostics.Process.Start(sbUrl.ToString());
                    }
                }
            }
            else
            {
                // With nothing typed, the home page from the engine's path manager is opened
                // instead.
                var defaultExploreUrl = Engine.PathManager.HomePageUrl;
                System.Diagnostics.Process.Start(defaultExploreUrl);
            }
        }

        /// <summary>
        /// 이메일 주소 텍스트변경시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EmailAddress_TextChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            var emailAddressEdit = sender as Edit;

            if(emailAddressEdit == null)
            {
                return;
            }

            var emailTitleEdit = this.Find(ItemId.IDC_EmailTitle.ToString(), true) as Edit;

            if(emailTitleEdit == null)
            {
                return;
            }


            // OK follows the address alone here. EmailTitle_TextChanged uses a stricter rule that
            // also needs a title.
            if (emailAddressEdit.Text != null && emailAddressEdit.Text.Length != 0)
            {
                this.EnableOkBtn(true);
            }
            else
            {
                this.EnableOkBtn(false);
            }

            // The prefix is added before the display text is built, so the display text already
            // holds the mailto: form.
            this.OnChangeEmail(emailAddressEdit);
            if (this.mIsEditDisplayText == true)
                return;

            // The display text shows the address and, when a title is set, the "?subject=" form
            // that OnOK stores as the link.
            string subject = emailAddressEdit.Text;

            if (!string.IsNullOrEmpty(emailTitleEdit.Text))
            {
                subject = subject + "?subject=" + emailTitleEdit.Text;
            }

            this.SetDisplayText(subject, true);
            this.mIsEditDisplayText = false;
        }

        /// <summary>
        /// Email 제목변경시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EmailTitle_TextChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            var emailTitleEdit = sender as Edit;

            if (emailTitleEdit == null)
            {
                return;
            }

            var emailAddressEdit = this.Find(ItemId.IDC_EmailAddressEdit.ToString(), true) as Edit;
            
            if(emailAddressEdit == null)
            {
                return;
            }

            // Both the address and the title must be non-empty for OK to be enabled from this
            // handler.
            if (emailAddressEdit.Text != null && emailAddressEdit.Text.Length != 0 && emailTitleEdit.Text != null && emailTitleEdit.Text.Length != 0)
            {
                this.EnableOkBtn(true);
            }
            else
            {
                this.EnableOkBtn(false);
            }
            if (this.mIsEditDisplayText == true)
                return;

            string szEmail = emailAddressEdit.Text;
            // The subject is added only when both fields have text; an empty address leaves the
            // display text empty.
            if (!string.IsNullOrEmpty(szEmail) && !string.IsNullOrEmpty(emailTitleEdit.Text))
            {
                szEmail = szEmail + "?subject=" + emailTitleEdit.Text;
            }
            this.SetDisplayText(szEmail, true);
            this.mIsEditDisplayText = false;
        }

        /// <summary>
        /// E mail 주소로 연결 탭 > 최근 이메일 주소 선택시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RecentEmail_Commanding(object sender, System.EventArgs e)
        {
            var recentEmailAddressList = sender as List;

            if(recentEmailAddressList == null)
            {
                return;
            }

            var emailAddressEdit = this.Find(ItemId.IDC_EmailAddressEdit.ToString(), true) as Edit;

            if(emailAddressEdit == null)
            {
                return;
            }

            var emailTitleEdit = this.Find(ItemId.IDC_EmailTitle.ToString(), true) as Edit;

            if(emailTitleEdit == null)
            {
                return;
            }

            //선택된 아이템이 있을때 삭제버튼 활성화 시킵니다.
            if (recentEmailAddressList.SelectedIndex != -1)
            {
                //* 1.최근 이메일의 주소선택 -> 이메일 주소에 문자만 넣어 세팅
                //* 2.최근 이메일의 주소&제목선택 -> 이메일 주소에 문자 세팅, 이메일 제목에 문자 세팅
                var selectedText = recentEmailAddressList.SelectedItem.Caption;
                if (selectedText.Contains("?subject="))
                {
                    emailAddressEdit.Text = selectedText.Remove(selectedText.LastIndexOf("?"), selectedText.Length - selectedText.LastIndexOf("?"));
                    emailTitleEdit.Text = selectedText.Remove(0, selectedText.LastIndexOf("=") + 1);
                }
                else
                {
                    emailAddressEdit.Text = selectedText;
                }

                // The whole entry becomes the display text, even if the user typed one.
                this.mTextToDisplay.Text = selectedText;
                var removeEmailBtn = this.Find(ItemId.IDC_RemoveEmailAddress.ToString(), true) as Button;
                removeEmailBtn.IsEnabled = true;
            }

            //이메일 주소와 표시할 텍스트가 있을 때 확인 버튼 활성화
            if (emailAddressEdit.Text != null && emailAddressEdit.Text.Length != 0 && this.mTextToDisplay.Text != null && this.mTextToDisplay.Text.Length != 0)
            {
                this.EnableOkBtn(true);
            }
            else
            {
                this.EnableOkBtn(false);
            }
        }

        /// <summary>
        /// 이메일 주소로 연결 -> 최근 주소 > 선택된 텍스트 삭제
        /// IDC_RemoveEmailAddress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveEmail_Commanding(object sender, System.EventArgs e)
        {
            var recentEmailAddressList = this.Find(ItemId.IDC_RecentEmailAddressList.ToString(), true) as List;

            if(recentEmailAddressList == null)
            {
                return;
            }
            var removeData = recentEmailAddressList.SelectedItem;

            if (removeData != null)
            {
                var text = removeData.Caption;
                // After removal the list is rebuilt from the recent manager. The method returns
                // while any entries remain, so the button is disabled only when the list ends up
                // empty.
                HwordApp.RecentManager.RemoveEmail(text);

                recentEmailAddressList.Clear();
                int remainList = 0;
                var recentEmailAddress = HwordApp.RecentManager.GetRecentEmailList();
                if (recentEmailAddress != null && recentEmailAddress.Count != 0)
                {
                    remainList = recentEmailAddress.Count;
                    for (int i = 0; i < remainList; ++i)
                    {
                        recentEmailAddressList.Add(new Data(recentEmailAddress[i], null));
                    }
                    return;
                }

                //남은 주소가 없으면 삭제버튼을 비활성화
                var removeEmailBtn = this.Find(ItemId.IDC_RemoveEmailAddress.ToString(), true) as Button;
                removeEmailBtn.IsEnabled = false;
            }
        }

        /// <summary>
        /// 새 문서 > 경로 찾아보기 콜백 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewFilePathExplorer_Commanding(object sender, System.EventArgs e)
        {
            HwordFileDialogManager.HwordFileDialogInfo info;

            if (HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.NewDocument,
                                                        "",
                                                        "",
                                                        out info,
                                                        this.GetHandle()))
            {
                if(info != null)
                {
                    // Fills the new-file path. The display text becomes the file name without its
                    // extension. Example: report.hwdt with the extension .hwdt gives report.
                    string szNewFilePath = info.FileName;

                    if (string.IsNullOrEmpty(szNewFilePath))
                    {
                        return;
                    }

                    var newFilePathEdit = this.Find(ItemId.IDC_NewFilePathEdit.ToString(), true) as Edit;
                    if(newFilePathEdit != null)
                    {
                        newFilePathEdit.Text = szNewFilePath;
                    }
                    string szFilePath = info.FileNameExceptPath;

                    string szFileExtension = info.Extension;
                    szFilePath = szFilePath.Substring(0, szFilePath.LastIndexOf(szFileExtension));
                    // The new path is recorded in both recent lists, and the file combo is
                    // refilled at the end, so it appears among existing files once created.
                    HwordApp.RecentManager.AddExistingFilePath(szNewFilePath);
                    HwordApp.RecentManager.AddExistMakeNewFilePath(szNewFilePath);
                    if (mIsEditDisplayText == false)
                    {
                        this.SetDisplayText(szFilePath, true);
                        mIsEditDisplayText = false;
                    }

                    //확인 버튼 활성화
                    if (szFilePath.Length != 0)
                    {
                        this.EnableOkBtn(true);
                    }
                    else
                    {
                        this.EnableOkBtn(false);
                    }

                    // 기존 파일 목록 갱신
                    InitExsitFileAndNewFileTab();
                }
            }
        }
        #endregion

        

        /// <summary>
        /// 문서 종류 버튼 체크 상태 변경시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fileCheck_Commanding(object sender, System.EventArgs e)
        {
            // Switching between existing-file and new-document mode changes which fields EnableOk
            // checks.
            this.EnableOk();
        }

        /// Url Validation (true : yes | false : no )
        private bool IsValidUrl(string url)
        {
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
                return false;

            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
                return false;

            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        }
    }
}
