/*
 * Runs the hyperlink dialog: it fills four tabs (file, a place in the current document, web
 * address, e-mail address) from stored recent lists and the current presentation, keeps the OK
 * button in step with what is typed or picked, and on OK writes the chosen link into Set under
 * ItemId keys. OnInitDialog fills the controls, binds text boxes to Set, attaches handlers, then
 * picks the tab for the stored hyperlink type. Slide and show choices feed a preview control,
 * which draws through GetPageRatio and GetPageImage.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using Talretec.Office.Dlg;
using Hsl.Controls.Widget;
using Hsl.Define;
using Hsl.Util;
using HslAppModule;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using HslPreviewHyperlinkSlide = Lannelia.Controls.Widget.LanneliaPreviewHyperlinkSlide;

namespace Hsl.Dlg
{
    /// <summary>
    /// 하이퍼링크 대화상자.
    /// </summary>
    internal sealed partial class HyperlinkDlg : ParameterSetDlg, IHslDrawPreviewHyperlinkSlide
    {
        /// <summary>
        /// Whether the return-page check box may be enabled. Slide_Commanding sets it true only for
        /// a custom show item, and EnableCtrl applies it at start-up, where it is still false.
        /// </summary>
        bool isEnableReturnPage = false;

        #region Control Information

        /// <summary>
        /// Keys into Set, the dialog's parameter set. Each value is the slot a control's data is
        /// read from or written to, and several names match the control ids passed to Find. The
        /// numbers fix the slots, so changing one moves where a control reads and writes.
        /// </summary>
        public enum ItemId : int
        {
            None = -1,

            IDC_HyperlinkType = 0,
            IDC_DisplayTextEdit = 1,
            IDC_EnableDisplayTextEdit = 2,
            IDC_ToolTipTextEdit = 3,
            IDC_ConnectHyperlinkTab = 4,
            IDC_FileBrowser = 5,
            IDC_FileNameEdit = 6,
            IDC_DocPath = 7,
            IDC_PresentationName = 8,
            IDC_PresentationIndex = 9,
            IDC_PresentationTitle = 10,
            IDC_NewFile = 11,
            IDC_NewFileNameEdit = 12,
            IDC_NewFileBrowser = 13,
            IDC_EditNewDocumentNow = 14,
            IDC_SelectCurrentTree = 15,
            IDC_SlideJumpID = 16,
            IDC_SlideJumpIndex = 17,
            IDC_ShowJumpType = 18,
            IDC_CustomShowIndex = 19,
            IDC_Check_ReturnPage = 20,
            IDC_SlideTitleList = 21,
            IDC_CustomShowList = 22,
            IDC_SlidePreview = 23,
            IDC_IsEmail = 24,
            IDC_WebAddress = 25,
            IDC_OpenExplorer = 26,
            IDC_EmailTitleLabel = 27,
            IDC_EmailTitle = 28,
            IDC_ExplorerBookmarkTree = 29,
            IDC_EmailAddressEdit = 30,
            IDC_RecentEmailAddressList = 31,
        };
        /// <summary>
        /// Main is the only set id declared.
        /// </summary>
        public enum SetId : int
        {
            Main = 0,
        }
        #endregion Control Information

        #region override Dlg

        /// <summary>
        /// 생성자입니다.
        /// </summary>
        /// <param name="engine">엔진 객체입니다.</param>
        public HyperlinkDlg(Engine engine)
            : base(engine, "hshow_hyperlink_dlg.xml")
        {
        }

        /// <summary>
        /// 다이얼로그 초기화 시 호출되는 이벤트입니다.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Order matters here. Controls are filled before they are bound to Set and given
            // handlers, and the tab is chosen by InitHyperlinkControl before EnableCtrl runs, so
            // the OK and Remove states are computed for the tab that is actually shown.
            InitCtrl();
            SetupBinder();
            InitCommanding();

            // Selects the tab from the stored IDC_HyperlinkType and restores the stored file,
            // slide, show or custom show into its control.
            InitHyperlinkControl();        // 하이퍼링크, 파라미터 셋 컨트롤 초기화
            // Changes captions only when the culture is ko-KR.
            InitModifyResource();
            EnableCtrl();                  // 표시 텍스트, 하이퍼링크타입에 따른 컨트롤 변경

            // When online services are disabled, the web and e-mail tabs are hidden;
            // InitHyperlinkControl also leaves the tab index alone for a stored URL link in that
            // case.
            if (IsDisableURLEmail())
            {
                TabItem webTab = this.Find("IDC_Tab_WebAddress") as TabItem;
                if (webTab != null) webTab.Visibility = AttrType.Visibility.Hide;
                TabItem emailTab = this.Find("IDC_Tab_Email") as TabItem;
                if (emailTab != null) emailTab.Visibility = AttrType.Visibility.Hide;
            }

        }

        /// <summary>
        /// OK 버튼을 누르면 호출되는 이벤트입니다.
        /// </summary>
        protected override void OnOK()
        {
            // Without the tab control the dialog is cancelled instead of confirmed, so nothing is
            // written to Set.
            Tab myTab = this.Find("IDC_ConnectHyperlinkTab") as Tab;
            if (myTab == null)
            {
                base.OnCancel();
                return;
            }

            // Starts as None, and each branch below changes it only when its control exists and
            // has usable input; for example, an empty file path is saved as type None.
            int type = (int)HslDef.HyperlinkType.None;
            // Tab order is fixed: 0 file, 1 current document, 2 web address, 3 e-mail address.
            // EnableOk, Tab_Commanding and InitHyperlinkControl use the same indexes.
            int index = myTab.SelectedIndex;
            switch (index)
            {
                // File
                case 0:
                    // The existing-file radio decides which text is the link target: the
                    // recent-file combo when checked, otherwise the new-file path box.
                    ITalretecCheckable isExistFile = this.Find("IDC_ExistingFile") as ITalretecCheckable;
                    if (isExistFile != null)
                    {
                        string filePath = null;

                        // 기존 파일을 하이퍼링크할 경우
                        if (isExistFile.IsChecked == true)
                        {
                            Combo existingCombo = this.Find("IDC_FileNameEdit") as Combo;
                            if (existingCombo != null)
                            {
                                filePath = existingCombo.Text;
                            }
                        }
                        // 새로운 파일과 연결할 경우
                        else
                        {
                            Edit newEdit = this.Find("IDC_NewFileNameEdit") as Edit;
                            if (newEdit != null)
                            {
                                filePath = newEdit.Text;
                                if (!string.IsNullOrEmpty(filePath))
                                {
                                    // 지정한 경로에 파일을 생성합니다.
                                    ITalretecCheckable newFileRadio = this.Find("IDC_NewFile") as ITalretecCheckable;
                                    // The new-file radio and the edit-now check are stored, each
                                    // as 1 or 0, only when a new-file path was typed.
                                    if (newFileRadio != null) Set.SetUInt((int)ItemId.IDC_NewFile, 9, newFileRadio.IsChecked == true ? 1 : 0);

                                    // 하이퍼링크 후 새로 만든 파일을 연결합니다.
                                    ITalretecCheckable newDocumnetNowCheck = this.Find("IDC_EditNewDocumentNow") as ITalretecCheckable;
                                    if (newDocumnetNowCheck != null) Set.SetUInt((int)ItemId.IDC_EditNewDocumentNow, 9, newDocumnetNowCheck.IsChecked == true ? 1 : 0);
                                }
                            }
                        }

                        // A blank path leaves type as None and writes no path to Set.
                        if (!string.IsNullOrEmpty(filePath))
                        {
                            type = (int)HslDef.HyperlinkType.File;

                            int setId = (int)ItemId.IDC_FileNameEdit;
                            // An existing file whose type HslPathUtil supports as a presentation
                            // is saved as a Presentation link under IDC_PresentationName. Every
                            // other path, including new files, becomes a File link under
                            // IDC_FileNameEdit, and InitHyperlinkControl reads each back from the
                            // matching slot.
                            if (isExistFile.IsChecked == true && HslPathUtil.IsSupportPresentationFileType(filePath))
                            {
                                type = (int)HslDef.HyperlinkType.Presentation;
                                setId = (int)ItemId.IDC_PresentationName;
                            }

                            Set.SetString(setId, filePath);
                        }
                    }
                    break;

                // Current Document
                case 1:
                    {
                        // Here and in the checks below, a missing control or parent returns
                        // without writing the hyperlink type and without calling base.OnOK.
                        TreeView treeView = this.Find("IDC_SelectCurrentTree") as TreeView;
                        if (treeView == null) return;

                        // Group nodes and leaf items share this tree, and the item Id tells which
                        // kind of target was picked.
                        TreeViewItem selectItem = treeView.SelectedItem;
                        if (selectItem != null)
                        {
                            // 슬라이드 제목
                            if (selectItem.Id == "IDC_SubTitle")
                            {
                                HslFrame frame = HslApp.Instance.Current;
                                if (frame == null) return;

                                TreeViewItem parent = selectItem.GetParent();
                                if (parent == null) return;

                                // InitCurrentDocTab adds one slide item per page in order, so the
                                // item's position is the page index; the third slide item, for
                                // example, gives index 2. The link stores that page's GUID rather
                                // than the index, and InitSlideJumpControlData maps it back with
                                // GetSlidePageIndex.
                                int slidePageIndex = parent.GetItemIndex(selectItem);

                                Set.SetString((int)ItemId.IDC_SlideJumpID, frame.GetSlidePageGUID(slidePageIndex)); //아이디
                                type = (int)HslDef.HyperlinkType.Slide;

                            }
                            // 사용자 쇼
                            else if (selectItem.Id == "IDC_SubCustom")
                            {
                                TreeViewItem parent = selectItem.GetParent();
                                if (parent == null) return;

                                // Only children of the custom show group count; an item under any
                                // other parent ends OK without saving.
                                if (parent.Id != "IDC_CustomShowList") return;

                                // The child is looked up by caption, so if two custom shows share
                                // a name, the index of the first one is stored.
                                TreeViewItem firstItem = parent.GetChildItem(selectItem.Caption);
                                if (firstItem == null) return;

                                // Stores the custom show's position among the group's children.
                                // When the dialog reopens, InitHyperlinkControl passes this index
                                // to InitCustomShowControlData.
                                Set.SetUInt((int)ItemId.IDC_CustomShowIndex, 8, parent.GetItemIndex(firstItem)); //커스텀 쇼 인덱스
                                type = (int)HslDef.HyperlinkType.CustomShow;
                            }
                            // 쇼 듀얼 링크
                            else
                            {
                                // Defaults to next slide. If the Id matches none of the cases
                                // below, type stays None, but the default jump type is still
                                // written.
                                HslDef.ShowJumpType showJumpType = HslDef.ShowJumpType.ShowJumpType_NextSlide;

                                switch (selectItem.Id)
                                {
                                    case "IDC_NextSlide":
                                        type = (int)HslDef.HyperlinkType.Show;
                                        showJumpType = HslDef.ShowJumpType.ShowJumpType_NextSlide;
                                        break;
                                    case "IDC_PrevSlide":
                                        type = (int)HslDef.HyperlinkType.Show;
                                        showJumpType = HslDef.ShowJumpType.ShowJumpType_PreviousSlide;
                                        break;
                                    case "IDC_FirstSlide":
                                        type = (int)HslDef.HyperlinkType.Show;
                                        showJumpType = HslDef.ShowJumpType.ShowJumpType_FirstSlide;
                                        break;
                                    case "IDC_LastSlide":
                                        type = (int)HslDef.HyperlinkType.Show;
                                        showJumpType = HslDef.ShowJumpType.ShowJumpType_LastSlide;
                                        break;
                                    case "IDC_ShowEnd":
                                        type = (int)HslDef.HyperlinkType.Show;
                                        showJumpType = HslDef.ShowJumpType.ShowJumpType_EndShow;
                                        break;
                                }

                                // Written for every item that reaches this branch, not only for
                                // the five show items.
                                Set.SetUInt((int)ItemId.IDC_ShowJumpType, 8, (int)showJumpType);
                            }
                        }
                    }
                    break;

                // Web Address
                case 2:
                    // The address text is bound to IDC_WebAddress in SetupBinder, so only the
                    // e-mail flag and the type are written here. Web and e-mail links share the
                    // Url type and differ only by IDC_IsEmail: 0 here, 1 in the next case.
                    Combo webCombo = this.Find("IDC_WebAddress") as Combo;
                    if (webCombo != null)
                    {
                        Set.SetUInt((int)ItemId.IDC_IsEmail, 6, 0);
                        type = (int)HslDef.HyperlinkType.Url;
                    }
                    break;

                // E-mail Address
                case 3:
                    // Address and subject are bound to their Set items in SetupBinder, so this
                    // branch only marks the link as e-mail.
                    Edit emailEdit = this.Find("IDC_EmailAddressEdit") as Edit;
                    if (emailEdit != null)
                    {
                        Set.SetUInt((int)ItemId.IDC_IsEmail, 6, 1);
                        type = (int)HslDef.HyperlinkType.Url;
                    }
                    break;
            }

            // Written for every tab that reaches this point, so a dialog confirmed with nothing
            // usable records type None.
            Set.SetUInt((int)ItemId.IDC_HyperlinkType, 8, type);

            base.OnOK();
        }

        #endregion override Dlg

        #region Event : Commanding

        /// <summary>
        /// Tab 컨트롤 선택 시 호출되는 이벤트
        /// </summary>
        /// <param name="sender">이벤트를 보낸 컨트롤</param>
        /// <param name="e">이벤트 인자</param>
        private void Tab_Commanding(object sender, EventArgs e)
        {
            // Recomputes OK for the newly selected tab, since each tab has its own rule in
            // EnableOk.
            Tab tab = sender as Tab;
            if (tab == null) return;

            EnableOk(tab.SelectedIndex);

            // Only the e-mail tab has a Remove button whose state depends on a list selection, so
            // it is refreshed only there.
            TabItem tabItem = tab.SelectedTabItem;
            if (tabItem != null)
            {
                // Email을 누른 경우
                if (tabItem.Id == "IDC_Tab_Email")
                {
                    // [삭제] 버튼 활성화 여부
                    EnableRemoveBtn();
                }
            }
        }

        /// <summary>
        /// OK버튼 활성화 처리
        /// </summary>
        private void EnableOk(int selectedIndex)
        {
            // OK stays disabled unless the case for the given tab finds input. An index outside 0
            // to 3 also leaves it disabled.
            bool isEnableOk = false;

            switch (selectedIndex)
            {
                #region Case0. 파일 URL
                case 0:
                    // Text in either the existing-file combo or the new-file box is enough,
                    // whichever radio is checked.
                    ITalretecTextable existFileText = this.Find("IDC_FileNameEdit") as ITalretecTextable;
                    if (existFileText != null && !string.IsNullOrEmpty(existFileText.Text))
                    {
                        isEnableOk = true;
                    }

                    ITalretecTextable newFileText = this.Find("IDC_NewFileNameEdit") as ITalretecTextable;
                    if (newFileText != null && !string.IsNullOrEmpty(newFileText.Text))
                    {
                        isEnableOk = true;
                    }
                    break;
                #endregion Case0. 파일 URL

                #region Case1. 현재 문서 : 슬라이드 / 사용자 쇼
                case 1:
                    TreeView currentTreeView = this.Find("IDC_SelectCurrentTree") as TreeView;
                    if (currentTreeView != null)
                    {
                        TreeViewItem selectItem = currentTreeView.SelectedItem;
                        if (selectItem != null)
                        {
                            // Any selected item enables OK except the two group nodes that hold
                            // the slide and custom show lists.
                            isEnableOk = true;

                            // 슬라이드 제목 or 사용자 쇼
                            if (selectItem.Id == "IDC_SlideTitleList" || selectItem.Id == "IDC_CustomShowList")
                            {
                                isEnableOk = false;
                            }
                        }
                    }
                    break;
                #endregion Case1. 현재 문서 : 슬라이드 / 사용자 쇼

                #region Case2. 기타 인터넷 URL - 웹
                case 2:
                    ITalretecTextable webText = this.Find("IDC_WebAddress") as ITalretecTextable;
                    if (webText != null && !string.IsNullOrEmpty(webText.Text))
                    {
                        isEnableOk = true;
                    }
                    break;
                #endregion Case2. 기타 인터넷 URL - 웹

                #region Case3. 기타 인터넷 URL - 이메일
                case 3:
                    // Only the address box counts here; the subject box is not checked.
                    Edit emailText = this.Find("IDC_EmailAddressEdit") as Edit;
                    if (emailText != null && !string.IsNullOrEmpty(emailText.Text))
                    {
                        isEnableOk = true;
                    }
                    break;
                #endregion Case3. 기타 인터넷 URL - 이메일
            }

            EnableOkBtn(isEnableOk);
        }

        /// <summary>
        /// 한 현재 문서 항목을 선택할 때 호출되는 이벤트
        /// </summary>
        /// <param name="sender">이벤트를 보낸 컨트롤</param>
        /// <param name="e">이벤트 인자</param>
        private void Slide_Commanding(object sender, EventArgs e)
        {
            TreeView treeView = sender as TreeView;
            if (treeView == null) return;

            TreeViewItem selectItem = treeView.SelectedItem;
            if (selectItem == null) return;

            // 슬라이드/쇼 선택 시 미리보기 컨트롤에 그림을 그리기 위함
            int pageIndex = -1;
            // Both flags are reset for each selection. OK is on unless a case below turns it off,
            // and the return-page check is enabled only for a custom show item.
            bool isEnableOk = true;
            isEnableReturnPage = false;

            string id = selectItem.Id;
            switch (id)
            {
                // The five show items preview the page that jump would reach from the current
                // working page; see GetShowJumpGotoPageIndex. End of show has no case there, so
                // its preview gets -1.
                case "IDC_NextSlide":
                    pageIndex = GetShowJumpGotoPageIndex(HslDef.ShowJumpType.ShowJumpType_NextSlide);
                    break;

                case "IDC_PrevSlide":
                    pageIndex = GetShowJumpGotoPageIndex(HslDef.ShowJumpType.ShowJumpType_PreviousSlide);
                    break;

                case "IDC_FirstSlide":
                    pageIndex = GetShowJumpGotoPageIndex(HslDef.ShowJumpType.ShowJumpType_FirstSlide);
                    break;

                case "IDC_LastSlide":
                    pageIndex = GetShowJumpGotoPageIndex(HslDef.ShowJumpType.ShowJumpType_LastSlide);
                    break;

                case "IDC_ShowEnd":
                    pageIndex = GetShowJumpGotoPageIndex(HslDef.ShowJumpType.ShowJumpType_EndShow);
                    break;

                case "IDC_SubTitle":
                    TreeViewItem parentSlideTreeViewItem = selectItem.GetParent();
                    if (parentSlideTreeViewItem == null) break;

                    // The slide page index is the item's position among its siblings, matching the
                    // order in which InitCurrentDocTab added one item per page.
                    pageIndex = parentSlideTreeViewItem.GetItemIndex(selectItem);
                    break;

                case "IDC_SubCustom":
                    TreeViewItem parentTreeViewItem = selectItem.GetParent();
                    if (parentTreeViewItem == null) break;

                    HslFrame myFrame = HslApp.Instance.Current;
                    if (myFrame != null)
                    {
                        // Previews the page the frame reports as first for the custom show at this
                        // list position.
                        pageIndex = myFrame.GetCustomShowsFirstIndex(parentTreeViewItem.GetItemIndex(selectItem));
                    }
                    isEnableReturnPage = true;
                    break;

                // Group nodes and unknown ids disable OK and leave pageIndex at -1, so
                // GetPageImage returns no image.
                case "IDC_SlideTitleList":
                case "IDC_CustomShowList":
                    isEnableOk = false;
                    break;

                default:
                    isEnableOk = false;
                    break;
            }

            // Enable states are applied before drawing. The preview is redrawn for every
            // selection, including -1 when there is no target page.
            EnableReturnPage(isEnableReturnPage);
            EnableOkBtn(isEnableOk);

            // 슬라이드/쇼 미리보기 컨트롤에 그림을 그림
            DrawPreviewSlide(pageIndex);
        }

        /// <summary>
        /// 기존 파일, 새로운 파일 라디오버튼 키 눌렀을 때 호출되는 이벤트
        /// </summary>
        /// <param name="sender">이벤트를 보낸 컨트롤</param>
        /// <param name="e">이벤트 인자</param>
        private void NewFileRadio_Commanding(object sender, EventArgs e)
        {
            // Choosing the new-file radio enables OK only if a new-file path has already been
            // entered.
            ITalretecTextable newFileNameEdit = this.Find("IDC_NewFileNameEdit") as ITalretecTextable;
            if (newFileNameEdit == null) return;

            if (String.IsNullOrEmpty(newFileNameEdit.Text))
            {
                EnableOkBtn(false);
            }
            else
            {
                EnableOkBtn(true);
            }
        }
        
        #endregion Event : Commanding


        #region Event : Existing FileName

        /// <summary>
        /// 기존 파일 컨트롤을 체크할 때 호출되는 이벤트
        /// </summary>
        /// <param name="sender">이벤트를 보낸 컨트롤</param>
        /// <param name="e">이벤트 인자</param>
        private void ExistFile_Commanding(object sender, EventArgs e)
        {
            // Choosing the existing-file radio enables OK only if the recent-file combo already
            // shows a path.
            ITalretecTextable fileNameEdit = this.Find("IDC_FileNameEdit") as ITalretecTextable;
            if (fileNameEdit == null) return;

            if (string.IsNullOrEmpty(fileNameEdit.Text))
            {
                EnableOkBtn(false);
            }
            else
            {
                EnableOkBtn(true);
            }
        }

        /// <summary>
        /// 기존 파일 항목에서 찾아보기 버튼을 누르면 호출되는 이벤트
        /// </summary>
        /// <param name="sender">이벤트를 보낸 컨트롤</param>
        /// <param name="e">이벤트 인자</param>
        private void FileExplorer_Commanding(object sender, EventArgs e)
        {
            // Opens the file dialog in its hyperlink-open mode. A cancelled dialog or an empty
            // file name changes nothing.
            Combo fileNameCombo = this.Find("IDC_FileNameEdit") as Combo;
            if (fileNameCombo == null) return;

            HslFileDialogManager.HslFileDialogInfo info;
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.OpenHyperlink,
                "", out info, true, false, GetHandle()) == true)
            {
                if (info == null || String.IsNullOrEmpty(info.FileName)) return;

                string path = info.FileName;

                /// 간접참조 시 상대경로로 변환
                string appendPath = Set.GetString((int)ItemId.IDC_DocPath);
                // A non-empty IDC_DocPath turns the chosen path into one relative to it through
                // ConvertRelativePath; otherwise the absolute path is kept.
                if (appendPath == null) appendPath = "";

                if (appendPath.Length != 0)
                {
                    path = ConvertRelativePath(appendPath, path);
                }

                // 기존 경로를(경로명) 콤보에서 찾음
                int index = fileNameCombo.GetItemIndex(path);
                // A path already in the combo is only reselected. A new path goes to the top of
                // the list, and the list is capped at 9 entries.
                if (index == -1)
                {
                    // 최근에 사용한 문서는 9개
                    if (fileNameCombo.Count == 9)
                    {
                        // 마지막 인덱스를 지움
                        fileNameCombo.RemoveAt(8);
                    }

                    // 맨 처음으로 추가
                    fileNameCombo.Insert(0, new Data(path));

                    // index는 맨 처음을 가리킴
                    index = 0;

                    List<string> list = new List<string>();
                    foreach (Talretec.Controls.Data data in fileNameCombo.ItemsSource)
                    {
                        list.Add(data.Caption);
                    }

                    HslApp.Instance.AppProperty.SetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_FILE_LIST, list);
                }

                // 콤보에 선택 경로를 보여줌
                fileNameCombo.SelectedIndex = index;

                // 체크를 활성화 함
                ITalretecTextable fileNameEdit = this.Find("IDC_FileNameEdit") as ITalretecTextable;
                // OK follows whether the combo now shows text.
                if (fileNameEdit != null)
                {
                    if (String.IsNullOrEmpty(fileNameEdit.Text))
                    {
                        EnableOkBtn(false);
                    }
                    else
                    {
                        EnableOkBtn(true);
                    }
                }
            }
        }

        /// <summary>
        /// 새로운 파일 항목에서 찾아보기 버튼을 누르면 호출되는 이벤트
        /// </summary>
        /// <param name="sender">이벤트를 보낸 컨트롤</param>
        /// <param name="e">이벤트 인자</param>
        private void NewFileExplorer_Commanding(object sender, EventArgs e)
        {
            Edit newFileNameEdit = this.Find("IDC_NewFileNameEdit") as Edit;
            if (newFileNameEdit == null) return;

            HslFileDialogManager.HslFileDialogInfo info;
            // Picks the path for a file to be created, using the dialog's save mode. The name goes
            // into the new-file box unchanged, without the relative-path conversion applied to
            // existing files.
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.SaveFileHyperlink,
                "", out info, true, false, GetHandle()) == true)
            {
                if (info == null || String.IsNullOrEmpty(info.FileName)) return;

                newFileNameEdit.Text = info.FileName;
                ITalretecTextable newFileNameText = this.Find("IDC_NewFileNameEdit") as ITalretecTextable;
                if (newFileNameText != null)
                {
                    if (String.IsNullOrEmpty(newFileNameText.Text))
                    {
                        EnableOkBtn(false);
                    }
                    else
                    {
                        EnableOkBtn(true);
                    }
                }
            }
        }

        /// <summary>
        /// 기존 파일 항목에서 파일을 입력하면 호출되는 이벤트
        /// </summary>
        /// <param name="sender">이벤트를 보낸 컨트롤</param>
        /// <param name="e">이벤트 인자</param>
        private void FileName_TextChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // Every edit in the existing-file combo switches OK on or off.
            ITalretecTextable fileName = sender as ITalretecTextable;
            if (fileName == null) return;

            if (String.IsNullOrEmpty(fileName.Text))
            {
                EnableOkBtn(false);
            }
            else
            {
                EnableOkBtn(true);
            }
        }

        #endregion Event : Existing FileName


        #region Event : Web Address

        /// <summary>
        /// 웹 항목에서 Text 이벤트가 발생할 때 호출되는 이벤트
        /// </summary>
        /// <param name="sender">이벤트를 보낸 컨트롤</param>
        /// <param name="e">이벤트 인자</param>
        private void WebAddress_TextChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            Combo webCombo = sender as Combo;
            if (webCombo == null) return;

            // Text 가 입력되면 활성화, 지우면 비활성화
            if (String.IsNullOrEmpty((sender as ITalretecTextable).Text))
            {
                EnableOkBtn(false);
            }
            else
            {
                EnableOkBtn(true);
            }

            OnChangeWeb(webCombo);
        }

        /// <summary>
        /// 웹 항목에서 찾아보기 버튼을 누르면 호출되는 이벤트
        /// </summary>
        /// <param name="sender">이벤트를 보낸 컨트롤</param>
        /// <param name="e">이벤트 인자</param>
        private void Explorer_Commanding(object sender, EventArgs e)
        {
            Combo webAddrCombo = this.Find("IDC_WebAddress") as Combo;
            if (webAddrCombo == null) return;

            ITalretecTextable webText = webAddrCombo as ITalretecTextable;

            if (!String.IsNullOrEmpty(webText.Text))
            {
                if (webText.Text.Contains("http://"))
                {
                    Process.Start(webText.Text);
                }
                else
                {
                    Process.Start("http://" + webText.Text);
                }
            }
            else
            {
                Process.Start(Engine.PathManager.HomePageUrl);
            }
        }

        /// <summary>
        /// A bookmark chosen in the favorites tree puts its URL into the web address box; folders
        /// (no URL) change nothing.
        /// </summary>
        private void Bookmark_Commanding(object sender, EventArgs e)
        {
            Bookmark bookmark = sender as Bookmark;
            BookmarkItem item = bookmark == null ? null : bookmark.SelectedItem as BookmarkItem;
            if (item == null || String.IsNullOrEmpty(item.Url)) return;

            Combo webAddrCombo = this.Find("IDC_WebAddress") as Combo;
            ITalretecTextable webText = webAddrCombo as ITalretecTextable;
            if (webText == null) return;

            webText.Text = item.Url;
        }

        #endregion Event : Web Address


        #region Event : Email Address
        /// <summary>
        /// Runs on every edit of the address box: OK follows whether the box has text, then
        /// OnChangeEmail may add the mailto: prefix.
        /// </summary>
        private void EmailAddress_TextChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            Edit emailEdit = sender as Edit;
            if (emailEdit == null) return;

            if (String.IsNullOrEmpty(emailEdit.Text))
            {
                EnableOkBtn(false);
            }
            else
            {
                EnableOkBtn(true);
            }

            //mailto: 앞에 말이 붙지 않으면 mailto: 텍스트를 넣어줌
            OnChangeEmail(emailEdit);
        }

        /// <summary>
        /// Here OK follows only whether the subject box is empty.
        /// </summary>
        private void EmailTitle_TextChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            Edit titleEdit = sender as Edit;
            if (titleEdit == null) return;

            if (String.IsNullOrEmpty(titleEdit.Text))
            {
                EnableOkBtn(false);
            }
            else
            {
                EnableOkBtn(true);
            }
        }

        /// <summary>
        /// Choosing a recent entry fills both the address and the subject, in Set and in the boxes,
        /// then refreshes Remove and OK for the e-mail tab.
        /// </summary>
        private void RecentEmail_Commanding(object sender, EventArgs e)
        {
            List list = sender as List;
            if (list == null) return;

            Edit emailEdit = this.Find("IDC_EmailAddressEdit") as Edit;
            if (emailEdit == null) return;

            Edit emailTitle = this.Find("IDC_EmailTitle") as Edit;
            if (emailTitle == null) return;

            // -1 means nothing is selected, and the boxes are then left as they are.
            if (list.SelectedIndex != -1)
            {
                string mailto = list.SelectedItem.Caption;
                // A recent entry is split at the last '?' into the address, and everything after
                // the last '=' becomes the subject. Both LastIndexOf calls return -1 when the
                // character is missing; without '?' the whole string is the address and the
                // subject is empty.
                int questionIndex = mailto.LastIndexOf("?");
                string address = questionIndex == -1 ? mailto : mailto.Remove(questionIndex);
                string subject = questionIndex == -1 ? string.Empty : mailto.Remove(0, mailto.LastIndexOf("=") + 1);
                // Example: "mailto:x@y?subject=Hello" gives the address "mailto:x@y" and the
                // subject "Hello".
                Set.SetString((int)ItemId.IDC_EmailAddressEdit, address);
                Set.SetString((int)ItemId.IDC_EmailTitle, subject);

                // The boxes are set as well as Set so that they show the chosen values right away.
                emailEdit.Text = address;
                emailTitle.Text = subject;
            }
            EnableRemoveBtn();
            EnableOk(3);
        }

        /// <summary>
        /// [삭제] 버튼을 누르면 호출되는 이벤트
        /// </summary>
        /// <param name="sender">이벤트를 보낸 컨트롤</param>
        /// <param name="e">이벤트 인자</param>
        private void RemoveBtn_Commanding(object sender, EventArgs e)
        {
            // The property list and the on-screen list are removed at the same index. This relies
            // on InitRecentEmail having filled the list from the property in the same order.
            List addressList = this.Find("IDC_RecentEmailAddressList") as List;
            if (addressList != null)
            {
                List<string> list = HslApp.Instance.AppProperty.GetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_EMAIL_LIST) as List<string>;
                if (list != null)
                {
                    // The shortened property is saved back, so the removed entry no longer appears
                    // the next time the dialog opens.
                    list.RemoveAt(addressList.SelectedIndex);

                    HslApp.Instance.AppProperty.SetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_EMAIL_LIST, list);
                }
                addressList.RemoveAt(addressList.SelectedIndex);
            }
            // Afterwards the list may have no selection, which disables Remove.
            EnableRemoveBtn();
            EnableOk(3);
        }
        #endregion Event : Email Address


        #region Control : init

        /// <summary>
        /// 컨트롤 초기화
        /// </summary>
        private void InitCtrl()
        {
            // Fills the file, current-document, web and e-mail tabs from stored lists and from the
            // current presentation, before any binding or handler is attached.
            InitFileTab();
            InitCurrentDocTab();
            InitRecentWeb();
            InitBookmark();
            InitRecentEmail();
        }
        /// <summary>
        /// 컨트롤에 데이터를 바인딩한다
        /// </summary>
        private void SetupBinder()
        {
            // Binds the display text, tooltip, e-mail address, e-mail subject and web address
            // boxes, and the return-page check, to the ItemId slot of the same name, so OnOK does
            // not copy these values itself.
            ITalretecTextEditable displayEdit = this.Find("IDC_DisplayTextEdit") as ITalretecTextEditable;
            if (displayEdit != null)
            {
                Binder.BindEdit(displayEdit, Set, (int)ItemId.IDC_DisplayTextEdit, false);
            }

            ITalretecTextEditable toopTipEdit = this.Find("IDC_ToolTipTextEdit") as ITalretecTextEditable;
            if (toopTipEdit != null)
            {
                Binder.BindEdit(toopTipEdit, Set, (int)ItemId.IDC_ToolTipTextEdit, false);
            }

            ITalretecTextEditable emailAddressEdit = this.Find("IDC_EmailAddressEdit") as ITalretecTextEditable;
            if (emailAddressEdit != null)
            {
                Binder.BindEdit(emailAddressEdit, Set, (int)ItemId.IDC_EmailAddressEdit, false);
            }

            ITalretecTextEditable emailTitleEdit = this.Find("IDC_EmailTitle") as ITalretecTextEditable;
            if (emailTitleEdit != null)
            {
                Binder.BindEdit(emailTitleEdit, Set, (int)ItemId.IDC_EmailTitle, false);
            }

            ITalretecTextEditable webAddress = this.Find("IDC_WebAddress") as ITalretecTextEditable;
            if (webAddress != null)
            {
                Binder.BindEdit(webAddress, Set, (int)ItemId.IDC_WebAddress, false);
            }

            ITalretecCheckable isReturnPage = this.Find("IDC_Check_ReturnPage") as ITalretecCheckable;
            if (isReturnPage != null)
            {
                Binder.BindCheck(isReturnPage, Set, (int)ItemId.IDC_Check_ReturnPage, false);
            }
        }

        /// <summary>
        /// 컨트롤에 이벤트를 바인딩한다
        /// </summary>
        private void InitCommanding()
        {
            // Handlers are attached after InitCtrl, so filling the controls does not trigger them.
            // A control missing from the layout simply gets no handler.
            Tab tab = this.Find("IDC_ConnectHyperlinkTab") as Tab;
            if (tab != null)
            {
                tab.Commanding += Tab_Commanding;
            }

            #region File

            Radio isExist = this.Find("IDC_ExistingFile") as Radio;
            if (isExist != null)
            {
                isExist.Commanding += ExistFile_Commanding;
            }

            Button existingExplorer = this.Find("IDC_FileBrowser") as Button;
            if (existingExplorer != null)
            {
                existingExplorer.Commanding += FileExplorer_Commanding;
            }

            Combo fileNameCombo = this.Find("IDC_FileNameEdit") as Combo;
            if (fileNameCombo != null)
            {
                fileNameCombo.TextChanged += FileName_TextChanged;
            }

            Radio isNewFile = this.Find("IDC_NewFile") as Radio;
            if (isNewFile != null)
            {
                isNewFile.Commanding += NewFileRadio_Commanding;
            }

            Button newExplorer = this.Find("IDC_NewFileBrowser") as Button;
            if (newExplorer != null)
            {
                newExplorer.Commanding += NewFileExplorer_Commanding;
            }

            #endregion

            #region Current Document 

            // This tree's Commanding event drives slide and show selection and the preview.
            TreeView listBox = this.Find("IDC_SelectCurrentTree") as TreeView;
            if (listBox != null)
            {
                listBox.Commanding += Slide_Commanding;
            }

            #endregion


            #region Web
            Combo webAddrCombo = this.Find("IDC_WebAddress") as Combo;
            if (webAddrCombo != null)
            {
                webAddrCombo.TextChanged += WebAddress_TextChanged;
            }

            Button openExplorer = this.Find("IDC_OpenExplorer") as Button;
            if (openExplorer != null)
            {
                openExplorer.Commanding += Explorer_Commanding;
            }

            Bookmark bookmark = this.Find("IDC_ExplorerBookmarkTree") as Bookmark;
            if (bookmark != null)
            {
                bookmark.Commanding += Bookmark_Commanding;
            }
            #endregion

            #region Email
            Edit email = this.Find("IDC_EmailAddressEdit") as Edit;
            if (email != null)
            {
                email.TextChanged += EmailAddress_TextChanged;
            }

            Edit emailSubject = this.Find("IDC_EmailTitle") as Edit;
            if (emailSubject != null)
            {
                emailSubject.TextChanged += EmailTitle_TextChanged;
            }

            List recentEmail = this.Find("IDC_RecentEmailAddressList") as List;
            if (recentEmail != null)
            {
                recentEmail.Commanding += RecentEmail_Commanding;
            }

            Button removeBtn = this.Find("IDC_Remove") as Button;
            if (removeBtn != null)
            {
                removeBtn.Commanding += RemoveBtn_Commanding;
            }
            #endregion

        }

        /// <summary>
        /// [파일] 탭 컨트롤 초기화
        /// </summary>
        private void InitFileTab()
        {
            // Adds the stored recent files in their stored order. FileExplorer_Commanding keeps
            // this list newest first and at most 9 long.
            Combo fileNameCombo = this.Find("IDC_FileNameEdit") as Combo;
            if (fileNameCombo == null) return;

            List<string> recentFileList = HslApp.Instance.AppProperty.GetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_FILE_LIST) as List<string>;
            if (recentFileList != null)
            {
                foreach (string fileFullPathName in recentFileList)
                {
                    fileNameCombo.Add(new Data(fileFullPathName));
                }
            }
        }

        /// <summary>
        /// [현재 문서] 탭 컨트롤을 초기화
        /// </summary>
        private void InitCurrentDocTab()
        {
            // Both group nodes must exist; otherwise nothing is added, and the default selection
            // below is skipped as well.
            TreeViewItem subTitle = this.Find("IDC_SlideTitleList") as TreeViewItem;
            if (subTitle == null) return;

            TreeViewItem customShow = this.Find("IDC_CustomShowList") as TreeViewItem;
            if (customShow == null) return;

            HslFrame myFrame = HslApp.Instance.Current;
            if (myFrame != null)
            {
                StringBuilder sb = new StringBuilder();

                #region 항목 추가 : 슬라이드 제목
                int totalSlide = myFrame.GetSlidePageCount();
                for (int i = 0; i < totalSlide; i++)
                {
                    string title = myFrame.GetSlidePageTitle(i, false);

                    sb.Clear();
                    // Each slide gets a caption numbered from 1; page index 0 with title "Intro",
                    // for example, becomes "1. Intro". All slide items share the Id IDC_SubTitle,
                    // and the handlers tell them apart by position.
                    sb.AppendFormat("{0}. {1}", i + 1, title);

                    TreeViewItem hyperlink = TreeViewItem.Create(Engine);
                    hyperlink.Caption = sb.ToString();
                    hyperlink.Id = "IDC_SubTitle";

                    subTitle.AddItem(hyperlink);
                }
                #endregion 항목 추가 : 슬라이드 제목

                #region 항목추가 : 사용자 쇼

                // Custom show items are added in the frame's order, so an item's position is the
                // custom show index used by OnOK and Slide_Commanding.
                int count = myFrame.GetCustomShowsCount();
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        TreeViewItem hyperlink = TreeViewItem.Create(Engine);
                        hyperlink.Caption = myFrame.GetCustomShowsName(i);
                        hyperlink.Id = "IDC_SubCustom";

                        customShow.AddItem(hyperlink);
                    }
                }
                #endregion
            }

            //다음 페이지 선택
            TreeViewItem selectTreeItem = this.Find("IDC_NextSlide") as TreeViewItem;
            // Selects "next slide" as the default target and previews the page after the current
            // working page.
            if (selectTreeItem != null)
            {
                selectTreeItem.IsSelected = true;

                int pageIndex = GetShowJumpGotoPageIndex(HslDef.ShowJumpType.ShowJumpType_NextSlide);
                DrawPreviewSlide(pageIndex);
            }
        }

        /// <summary>
        /// [웹] 최근 사용한 콤보 리스트를 초기화
        /// </summary>
        private void InitRecentWeb()
        {
            Combo webAddrCombo = this.Find("IDC_WebAddress") as Combo;
            if (webAddrCombo == null) return;

            List<string> recentWebList = HslApp.Instance.AppProperty.GetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_WEB_LIST) as List<string>;
            // A missing list is treated as empty.
            if (recentWebList == null)
            {
                recentWebList = new List<string>();
            }

            foreach (string webUrl in recentWebList)
            {
                webAddrCombo.Add(new Data(webUrl, null));
            }
        }

        /// <summary>
        /// [웹] 즐겨찾기 목록을 초기화
        /// </summary>
        private void InitBookmark()
        {
            // 이미 값이 있을 경우 확인
            ITalretecTextable webText = this.Find("IDC_WebAddress") as ITalretecTextable;
            if (webText == null) return;

            // Restores a previously stored web address into the box, but only when Set has that
            // item.
            if (Set.ItemExist((int)ItemId.IDC_WebAddress))
            {
                webText.Text = Set.GetString((int)ItemId.IDC_WebAddress);
            }
        }

        /// <summary>
        /// [이메일] 이전에 작성한 메일 목록을 초기화
        /// </summary>
        private void InitRecentEmail()
        {
            // Entries are added in stored order, and RemoveBtn_Commanding depends on that order
            // matching the property list.
            List addressList = this.Find("IDC_RecentEmailAddressList") as List;

            List<string> recentEmailList = HslApp.Instance.AppProperty.GetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_EMAIL_LIST) as List<string>;
            if (recentEmailList != null)
            {
                foreach (string emailUrl in recentEmailList)
                {
                    addressList.Add(new Data(emailUrl));
                }
            }
        }

        /// <summary>
        /// 하이퍼링크 컨트롤(탭)을 초기화
        /// </summary>
        private void InitHyperlinkControl()
        {
            Tab myTab = this.Find("IDC_ConnectHyperlinkTab") as Tab;
            if (myTab == null) return;

            // OK is first computed for the tab shown before the stored type changes it; EnableCtrl
            // recomputes it later for the final tab.
            EnableOk(myTab.SelectedIndex);

            // The stored type picks the tab and the restore helper. Presentation and file links
            // use tab 0; slide, show and custom show links use tab 1; URL links use tab 2 or 3,
            // depending on IDC_IsEmail.
            int type = Set.GetUInt((int)ItemId.IDC_HyperlinkType);

            switch (type)
            {
                case (int)HslDef.HyperlinkType.Presentation:
                    myTab.SelectedIndex = 0;
                    InitPresControlData();
                    break;

                case (int)HslDef.HyperlinkType.File:
                    myTab.SelectedIndex = 0;
                    InitFileControlData();
                    break;

                case (int)HslDef.HyperlinkType.Slide:
                    myTab.SelectedIndex = 1;
                    InitSlideJumpControlData();
                    break;

                case (int)HslDef.HyperlinkType.Show:
                    myTab.SelectedIndex = 1;
                    InitShowJumpControlData();
                    break;

                case (int)HslDef.HyperlinkType.CustomShow:
                    myTab.SelectedIndex = 1;
                    InitCustomShowControlData(Set.GetUInt((int)ItemId.IDC_CustomShowIndex));
                    break;

                case (int)HslDef.HyperlinkType.Url:
                    // When online services are disabled, the web and e-mail tabs are hidden, so a
                    // URL link does not change the tab.
                    if (!IsDisableURLEmail())
                    {
                        if (Set.GetUInt((int)ItemId.IDC_IsEmail) == 1)
                        {
                            myTab.SelectedIndex = 3;
                        }
                        else
                        {
                            myTab.SelectedIndex = 2;
                        }
                    }
                    break;

                case (int)HslDef.HyperlinkType.None:
                default:
                    break;
            }
        }

        /// <summary>
        /// 하이퍼링크 ppt 컨트롤을 초기화. 이미 등록된 링크일 경우에서만 처리
        /// </summary>
        private void InitPresControlData()
        {
            if (Set.ItemExist((int)ItemId.IDC_PresentationName))
            {
                // Selects the existing-file option before putting the stored path into the combo.
                ITalretecSelectEditable fileSelect = this.Find("IDC_ExistingFile") as ITalretecSelectEditable;
                if (fileSelect != null) fileSelect.SelectedIndex = 0;

                InitFileControl(Set.GetString((int)ItemId.IDC_PresentationName));
            }
        }

        /// <summary>
        /// 하이퍼링크 파일 컨트롤을 초기화. 이미 등록된 링크일 경우에서만 처리
        /// </summary>
        private void InitFileControlData()
        {
            if (Set.ItemExist((int)ItemId.IDC_FileNameEdit))
            {
                ITalretecSelectEditable fileSelect = this.Find("IDC_ExistingFile") as ITalretecSelectEditable;
                if (fileSelect != null) fileSelect.SelectedIndex = 0;

                InitFileControl(Set.GetString((int)ItemId.IDC_FileNameEdit));
            }
        }

        /// <summary>
        /// Puts a stored path at the top of the combo unless it is already listed, then selects it.
        /// Unlike FileExplorer_Commanding, it neither trims the list to 9 nor saves the recent-file
        /// property.
        /// </summary>
        private void InitFileControl(string fileFullPathName)
        {
            Combo fileNameCombo = this.Find("IDC_FileNameEdit") as Combo;
            if (fileNameCombo == null) return;

            // 빈 문자열 체크
            if (String.IsNullOrEmpty(fileFullPathName)) return;

            // 콤보리스트에 파일이 있는지 체크, 없으면 리스트 인덱스 0에 추가
            int index = fileNameCombo.GetItemIndex(fileFullPathName);
            if (index == -1)
            {
                fileNameCombo.Insert(0, new Data(fileFullPathName));
                index = 0;
            }
            fileNameCombo.SelectedIndex = index;
        }

        /// <summary>
        /// 하이퍼링크 특정 슬라이드 컨트롤을 초기화. 이미 등록된 링크일 경우에서만 처리
        /// </summary>
        private void InitSlideJumpControlData()
        {
            TreeViewItem slideTitle = this.Find("IDC_SlideTitleList") as TreeViewItem;
            if (slideTitle == null) return;

            HslFrame myFrame = HslApp.Instance.Current;
            if (myFrame != null)
            {
                // The stored slide GUID is turned back into a page index. -1 means the frame found
                // no page for it, and nothing is selected.
                int jumpIndex = myFrame.GetSlidePageIndex(Set.GetString((int)ItemId.IDC_SlideJumpID));
                if (jumpIndex == -1) return;

                // The index works as a child position because InitCurrentDocTab added one child
                // per page in order.
                TreeViewItem item = slideTitle.GetAt(jumpIndex);
                if (item == null) return;

                // The slide group is expanded so that the focused item is visible, and the preview
                // shows that page.
                slideTitle.IsExpanded = true;
                item.Focus();

                DrawPreviewSlide(jumpIndex);
            }
        }

        /// <summary>
        /// 하이퍼링크 쇼 컨트롤을 초기화. 이미 등록된 링크일 경우에서만 처리
        /// </summary>
        private void InitShowJumpControlData()
        {
            int pageIndex = -1;
            // Maps the stored jump type back to the id of its tree item. An unknown value leaves
            // id empty, so nothing is focused.
            int showJumpType = Set.GetUInt((int)ItemId.IDC_ShowJumpType);

            string id = "";
            switch (showJumpType)
            {
                case (int)HslDef.ShowJumpType.ShowJumpType_NextSlide:
                    id = "IDC_NextSlide";
                    break;
                case (int)HslDef.ShowJumpType.ShowJumpType_PreviousSlide:
                    id = "IDC_PrevSlide";
                    break;
                case (int)HslDef.ShowJumpType.ShowJumpType_FirstSlide:
                    id = "IDC_FirstSlide";
                    break;
                case (int)HslDef.ShowJumpType.ShowJumpType_LastSlide:
                    id = "IDC_LastSlide";
                    break;
                case (int)HslDef.ShowJumpType.ShowJumpType_EndShow:
                    id = "IDC_ShowEnd";
                    break;
            }

            if (String.IsNullOrEmpty(id)) return;

            TreeViewItem array = this.Find(id) as TreeViewItem;
            if (array == null) return;

            // Focuses the show item that matches the stored jump type.
            array.Focus();

            DrawPreviewSlide(pageIndex);
        }

        /// <summary>
        /// 하이퍼링크 사용자 쇼 컨트롤을 초기화. 이미 등록된 링크일 경우에서만 처리
        /// </summary>
        private void InitCustomShowControlData(int customShowIndex)
        {
            TreeViewItem customShow = this.Find("IDC_CustomShowList") as TreeViewItem;
            if (customShow == null) return;

            HslFrame myFrame = HslApp.Instance.Current;
            if (myFrame != null)
            {
                // Resolves the stored index to a name, then to the child with that caption. With
                // duplicate names this finds the first child of that name.
                string strCustomShow = myFrame.GetCustomShowsName(customShowIndex);
                if (strCustomShow == null) return;

                TreeViewItem item = customShow.GetChildItem(strCustomShow);
                if (item == null) return;

                customShow.IsExpanded = true;
                item.Focus();

                int pageIndex = -1;
                DrawPreviewSlide(pageIndex);
            }
        }

        /// <summary>
        /// 일부 리소스를 변경
        /// </summary>
        private void InitModifyResource()
        {
            // Only for the Korean culture do the subject label and the Remove button get captions
            // from the string manager.
            if (HslApp.Framework.GetCulture() == "ko-KR")
            {
                Label titleLabel = this.Find("IDC_EmailTitleLabel") as Label;
                if (titleLabel != null)
                {
                    titleLabel.Caption = Engine.StringManager.GetString("IDS_Title");
                }
                Button removeBtn = this.Find("IDC_Remove") as Button;
                if (removeBtn != null)
                {
                    removeBtn.Caption = Engine.StringManager.GetString("IDS_Remove");
                }
            }
        }
        #endregion Control : init


        #region Control : Enable

        /// <summary>
        /// 컨트롤을 활성화, 비활성화 처리
        /// </summary>
        private void EnableCtrl()
        {
            #region Display Text : 표시 텍스트

            // 비활성화 기본값
            bool isEnabled = false;

            // The display text box is enabled only when IDC_EnableDisplayTextEdit exists and
            // equals 1; any other value, or a missing item, leaves it disabled.
            if (Set.ItemExist((int)ItemId.IDC_EnableDisplayTextEdit))
            {
                int enableText = Set.GetUInt((int)ItemId.IDC_EnableDisplayTextEdit);
                if (enableText == 1)
                {
                    isEnabled = true;
                }
            }

            // 표시 텍스트
            Edit displayTextEdit = this.Find("IDC_DisplayTextEdit") as Edit;
            if (displayTextEdit != null)
            {
                // Limits typed display text to 255 characters.
                displayTextEdit.MaxLength = 255;

                // 텍스트가 없는 도형일 경우
                if (Set.ItemExist((int)ItemId.IDC_DisplayTextEdit) == false)
                {
                    // A shape without a display text item gets a disabled box that shows a string
                    // resource instead.
                    isEnabled = false;
                    displayTextEdit.Text = HslApp.StringManager.GetString("IDS_DisplayTextMaxLengthMgr");
                }

                displayTextEdit.IsEnabled = isEnabled;
            }

            Tab myTab = this.Find("IDC_ConnectHyperlinkTab") as Tab;
            if (myTab != null)
            {
                TabItem tabItem = myTab.SelectedTabItem;
                if (tabItem != null)
                {
                    // Email을 누른 경우
                    if (tabItem.Id == "IDC_Tab_Email")
                    {
                        // [삭제] 버튼 활성화 여부
                        EnableRemoveBtn();
                    }
                }
                // OK is recomputed here for the tab chosen by InitHyperlinkControl.
                EnableOk(myTab.SelectedIndex);
            }
            #endregion Display Text : 표시 텍스트

            // 다시 돌아오기
            EnableReturnPage(isEnableReturnPage);
        }

        /// <summary>
        /// OK 버튼을 활성화, 비활성화 처리
        /// </summary>
        /// <param name="isEnable">활성화 여부</param>
        private void EnableOkBtn(bool isEnable)
        {
            // Every OK-state change in the dialog goes through here; if the layout has no IDC_Ok,
            // these calls do nothing.
            DialogButton ok = this.Find("IDC_Ok") as DialogButton;
            if (ok == null) return;

            ok.IsEnabled = isEnable;
        }

        /// <summary>
        /// 슬라이드/쇼 선택 시 다시 돌아오기 비활성화 처리
        /// </summary>
        /// <param name="isEnable">활성화 여부</param>
        private void EnableReturnPage(bool isEnable)
        {
            Check returnPage = this.Find("IDC_Check_ReturnPage") as Check;
            if (returnPage == null) return;

            returnPage.IsEnabled = isEnable;
        }

        /// <summary>
        /// [이메일]항목에서 [삭제] 버튼을 활성화, 비활성화 처리
        /// </summary>
        private void EnableRemoveBtn()
        {
            Button removeBtn = this.Find("IDC_Remove") as Button;
            if (removeBtn == null) return;

            // Remove is enabled only while an entry in the recent e-mail list is selected.
            bool isSelect = false;
            List addressList = this.Find("IDC_RecentEmailAddressList") as List;
            if (addressList != null && addressList.SelectedIndex != -1)
            {
                isSelect = true;
            }

            removeBtn.IsEnabled = isSelect;
        }

        #endregion Control : Enable

        #region Helper

        /// <summary>
        /// 대상 경로를 기준 경로에 대한 상대경로로 변환
        /// </summary>
        /// <param name="sourcePath">기준 경로</param>
        /// <param name="targetPath">대상 경로</param>
        /// <returns>상대경로, 변환할 수 없으면 대상 경로</returns>
        public string ConvertRelativePath(string sourcePath, string targetPath)
        {
            // Returns targetPath unchanged when either path is empty, either is not rooted, or the
            // roots differ, for example "C:\Docs" against "D:\a.pptx".
            if (String.IsNullOrEmpty(sourcePath)) return targetPath;
            if (String.IsNullOrEmpty(targetPath)) return targetPath;

            // 절대경로이고 같은 드라이브일 경우에만 변환
            if (!Path.IsPathRooted(sourcePath)) return targetPath;
            if (!Path.IsPathRooted(targetPath)) return targetPath;
            if (Path.GetPathRoot(sourcePath) != Path.GetPathRoot(targetPath)) return targetPath;

            sourcePath = sourcePath.Trim();
            targetPath = targetPath.Trim();

            // 폴더일 경우 끝에 구분자를 붙임
            StringBuilder sb = new StringBuilder();
            // A path that names an existing directory gets a trailing separator, because
            // Uri.MakeRelativeUri treats a base without one as a file and resolves from its parent
            // folder. Example: base "C:\Docs\Deck" (a folder) becomes "C:\Docs\Deck\", and
            // "C:\Docs\Media\a.pptx" then comes out as "..\Media\a.pptx".
            sb.AppendFormat("{0}{1}", sourcePath, Path.DirectorySeparatorChar);
            string directoryPath = sb.ToString();
            if (Directory.Exists(directoryPath))
            {
                sourcePath = directoryPath;
            }

            sb.Clear();
            sb.AppendFormat("{0}{1}", targetPath, Path.DirectorySeparatorChar);
            directoryPath = sb.ToString();
            if (Directory.Exists(directoryPath))
            {
                targetPath = directoryPath;
            }

            Uri sourceUri = new Uri(sourcePath);
            Uri targetUri = new Uri(targetPath);
            // Identical paths would give an empty relative URI, so only the file name is returned.
            if (sourceUri == targetUri)
            {
                return Path.GetFileName(targetPath);
            }

            // The relative URI is percent-escaped and uses "/", so it is unescaped ("%20" back to
            // a space, for example) and converted to the platform separator.
            return Uri.UnescapeDataString(sourceUri.MakeRelativeUri(targetUri).ToString()).Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// 이메일 항목의 소문자 mailto 를 포함 여부를 판단하여 mailto: 텍스트를 추가함
        /// </summary>
        /// <param name="emailEdit">이메일 컨트롤</param>
        private void OnChangeEmail(Edit emailEdit)
        {
            bool isAppend = false;
            // For seven or more characters, the first seven are compared with "mailto:" ignoring
            // case. "Mailto:x" is kept as it is, while "user@host" becomes "mailto:user@host".
            if (emailEdit.Text.Length >= 7)
            {
                if (emailEdit.Text.Substring(0, 7).ToLower().CompareTo("mailto:") != 0)
                {
                    isAppend = true;
                }
            }
            else
            {
                // Shorter text is kept while it could still be the start of "mailto:". So "ma" or
                // "MAIL" stays as typed, while "a" gets the prefix. Empty text stays empty,
                // because IndexOf of an empty string is 0.
                string upper = "mailto:";
                string inputText = emailEdit.Text;
                inputText = inputText.ToLower();

                if (upper.IndexOf(inputText) != 0)
                {
                    isAppend = true;
                }
            }

            // 추가 하는 경우
            if (isAppend)
            {
                StringBuilder text = new StringBuilder();
                text.AppendFormat("{0}{1}", "mailto:", emailEdit.Text);

                emailEdit.Text = text.ToString();

                // Moves the caret to the end so that typing continues after the inserted prefix.
                // The new text starts with "mailto:", so another pass through this method adds
                // nothing.
                emailEdit.Select(emailEdit.Text.Length, 0);
            }

        }

        /// <summary>
        /// 웹 항목의 소문자 www. 로 입력 시 http://www. 텍스트를 추가함
        /// </summary>
        /// <param name="web">웹 주소 컨트롤</param>
        private void OnChangeWeb(Combo web)
        {
            ITalretecTextable webAddress = web as ITalretecTextable;
            if (webAddress == null) return;

            if (webAddress.Text.Length == 4 && webAddress.Text.Substring(0, 4).ToLower().CompareTo("www.") == 0)
            {
                StringBuilder webText = new StringBuilder();
                webText.AppendFormat("{0}{1}", "http://", webAddress.Text);

                webAddress.Text = webText.ToString();

                web.Select(webAddress.Text.Length, 0);
            }
        }

        #region 슬라이드 쇼 처리

        /// <summary>
        /// 선택한 슬라이드 쇼 타입에 대한 Jump 대상 페이지 인덱스를 가져옵니다. (HslDef.ShowJumpType)
        /// </summary>
        /// <returns>페이지 인덱스</returns>
        private int GetShowJumpGotoPageIndex(HslDef.ShowJumpType showJumpType)
        {
            // -1 means there is no target page, and GetPageImage returns null for it.
            int pageIndex = -1;

            HslFrame myFrame = HslApp.Instance.Current;
            if (myFrame == null) return pageIndex;

            HslMarker marker = myFrame.GetMarker();
            if (marker == null) return pageIndex;

            // Next and previous are computed only when the working page is a slide page; any other
            // page kind gives -1.
            int curPageIndex = marker.GetWorkingPageIndex();
            HslDef.HslSlideType slideType = myFrame.GetWorkPageSlideType();
            bool isSlideType = (slideType == HslDef.HslSlideType.HslSlidePage);

            switch (showJumpType)
            {
                case HslDef.ShowJumpType.ShowJumpType_NextSlide:
                    if (isSlideType)
                    {
                        // Next stops at the last page: with 10 pages, current index 9 gives 9, and
                        // index 3 gives 4. Previous stops at 0 in the same way.
                        int pageCount = marker.GetPageCount(((int)slideType));
                        if (curPageIndex == (pageCount - 1))
                        {
                            pageIndex = pageCount - 1;
                        }
                        else
                        {
                            pageIndex = curPageIndex + 1;
                        }
                    }
                    break;

                case HslDef.ShowJumpType.ShowJumpType_PreviousSlide:
                    if (isSlideType)
                    {
                        if (curPageIndex == 0)
                        {
                            pageIndex = 0;
                        }
                        else
                        {
                            pageIndex = curPageIndex - 1;
                        }
                    }
                    break;

                case HslDef.ShowJumpType.ShowJumpType_FirstSlide:
                    // First is always 0, and last is the page count minus 1 for the working page's
                    // slide type. EndShow has no case here and returns -1.
                    pageIndex = 0;
                    break;

                case HslDef.ShowJumpType.ShowJumpType_LastSlide:
                    pageIndex = marker.GetPageCount((int)slideType) - 1;
                    break;
            }

            return pageIndex;
        }

        /// <summary>
        /// 특정 페이지를 미리보기 컨트롤에 보여준다
        /// </summary>
        /// <param name="pageIndex">보여줄 페이지 인덱스</param>
        private void DrawPreviewSlide(int pageIndex)
        {
            HslPreviewHyperlinkSlide slideControl = this.Find("IDC_PreviewSlide") as HslPreviewHyperlinkSlide;
            if (slideControl != null)
            {
                // 이 대화상자가 그림을 그림
                slideControl.DrawPreviewIntf = this;
                // The dialog becomes the preview control's drawing interface (GetPageRatio and
                // GetPageImage), and the control gets the page index to show. InvalidateVisual
                // then requests a redraw so the new page appears.
                slideControl.PageIndex = pageIndex;

                slideControl.InvalidateVisual();
            }
        }

        /// <summary>
        /// 개인정보 취급서비스 사용 유무를 리턴
        /// </summary>
        /// <returns>개인정보 취급서비스 사용 유무</returns>
        private bool IsDisableURLEmail()
        {
            // True when the DisableOnlineService option is on and the PrivateLabel option is not
            // 12. Hiding the web and e-mail tabs depends on this result.
            if (this.Engine.Framework.IsOption("DisableOnlineService") && this.Engine.Framework.GetOption("PrivateLabel") != 12)
            {
                return true;
            }
            return false;
        }

        #endregion 슬라이드 쇼 처리

        #region IHslDrawPreviewHyperlinkSlide 구현부
        /// <summary>
        /// 슬라이드/쇼 미리보기 배경 이미지를 미리보기 컨트롤에서 그림
        /// </summary>
        /// <returns>높이/넓이에 대한 비율을 리턴</returns>
        public double GetPageRatio()
        {
            // The ratio is height divided by width; a 960 by 540 slide, for example, gives 0.5625.
            // It stays 1 when there is no current frame or image manager.
            double ratio = 1;

            HslFrame myFrame = HslApp.Instance.Current;
            if (myFrame != null)
            {
                HslUIImageManager uiImageMgr = myFrame.GetUIImageManager();
                if (uiImageMgr != null)
                {
                    // 높이 / 넓이
                    System.Drawing.SizeF size = myFrame.GetSlideSize();
                    ratio = size.Height / size.Width;
                }
            }

            return ratio;
        }
        /// <summary>
        /// 배경 이미지를 그릴 비트맵을 얻음
        /// </summary>
        /// <param name="pageIndex">페이지 인수</param>
        /// <param name="width">슬라이드 폭</param>
        /// <param name="height">슬라이드 높이</param>
        /// <returns>슬라이드 비트맵</returns>
        public Talretec.Controls.Image GetPageImage(int pageIndex, double width, double height)
        {
            // 대상 페이지가 없을 경우 -1
            if (pageIndex == -1)
            {
                // A page index of -1, as from GetShowJumpGotoPageIndex or the group nodes, yields
                // no image.
                return null;
            }

            HslFrame myFrame = HslApp.Instance.Current;
            if (myFrame != null)
            {
                HslUIImageManager uiImageMgr = myFrame.GetUIImageManager();
                if (uiImageMgr != null)
                {
                    // Sizes are rounded to whole pixels, so 199.6 by 112.3 becomes 200 by 112.
                    IntPtr hBitmap = uiImageMgr.GetPageThumbnail(pageIndex,
                                                                 (int)Math.Round(width),
                                                                 (int)Math.Round(height),
                                                                 true);
                    // A zero handle means there is no thumbnail, and null is returned, as in the
                    // other failure cases.
                    if (hBitmap != IntPtr.Zero)
                    {
                        return Talretec.Controls.Image.CreateFromHBitmap(Engine, hBitmap);
                    }
                }
            }

            return null;
        }
        #endregion IHslDrawPreviewHyperlinkSlide 구현부
        #endregion Helper
    }
}
