/*
 * Builds a custom slide show, either new or being edited: a name plus an ordered list of slides
 * picked from the presentation. The parameter set supplies the presentation's slide data, the
 * names of existing shows and an optional show index. On open, the dialog fills a left list of all
 * slides and a right list of the show's slides. Insert copies slides from the left list to the
 * right list; delete and the four move buttons change the right list. Each right-list entry's Tag
 * holds its zero-based slide index, and OnOK writes those Tags back to the set in list order.
 * InitCtrl runs before SetupBinder, so the default name is already in the set when the edit is
 * bound to that item.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hsl.Dlg
{
    /// <summary>
    /// The only state of its own is IsEdit; everything else lives in the dialog's controls and in
    /// the parameter set inherited from the base class.
    /// </summary>
    internal sealed class CreateCustomShowDlg : ParameterSetDlg
    {
        #region ItemId

        /// <summary>
        /// Each member name is used two ways: as a control Id through nameof, and, cast to int, as
        /// a key into the parameter set. Because None is -1, IDC_ShowName is 0 and each later
        /// member is one higher. Reordering members changes the set keys, and renaming one changes
        /// the control that Find looks up.
        /// </summary>
        public enum ItemId : int
        {
            None = -1,
            IDC_ShowName,
            IDC_PresentationSlideList,
            IDC_InsertListBtn,
            IDC_DeleteListBtn,
            IDC_CustomShowSlideList,
            IDC_MoveFirstListBtn,
            IDC_MoveUpListBtn,
            IDC_MoveDownListBtn,
            IDC_MoveLastListBtn,
            IDC_PresentationSlideListData,
            IDC_PresentationSlideListDataItem,
            IDC_PresentationSlideListDataItemTitle,
            IDC_PresentationSlideListDataItemHidden,
            IDC_CustomShowSlideListData,
            IDC_CustomShowListData,
            IDC_CustomShowIndex,
        }

        #endregion

        #region SetId

        public enum SetId : int
        {
            Main,
        }

        #endregion

        /// <summary>
        /// True only after InitTitle finds a nonnegative IDC_CustomShowIndex in the set. OnOK reads
        /// it to decide whether the duplicate-name check runs.
        /// </summary>
        private bool IsEdit { get; set; }

        /// <summary>
        /// IsEdit starts false and stays false unless InitTitle switches the dialog into edit mode
        /// during OnOKInitDialog's setup.
        /// </summary>
        public CreateCustomShowDlg(Engine engine)
            : base(engine, "hshow_create_custom_show_dlg.xml")
        {
            this.IsEdit = false;
        }

        /// <summary>
        /// The base call comes first because the later steps look up controls with Find. InitCtrl
        /// fills the lists and the default name before the binder and event hooks are set up.
        /// EnableButtons then sets the starting state: with no selection, the insert, delete and
        /// move buttons start disabled.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitCtrl();
            SetupBinder();
            this.InitCommanding();
            EnableButtons();
            this.SetFocusCtrl();
        }

        /// <summary>
        /// Validates the name and the slide list, then stores the list in the set. Each failed
        /// check shows a warning and returns before base.OnOK, which leaves the dialog open.
        /// </summary>
        protected override void OnOK()
        {
            TalretecParameterSetModule.TalretecParameterArray pageIndexList = null;

            // If the name edit cannot be found, both name checks are skipped and validation moves
            // on to the list.
            Edit namebox = Find(nameof(ItemId.IDC_ShowName), true) as Edit;
            if (namebox != null)
            {
                if (string.IsNullOrEmpty(namebox.Text))
                {
                    Engine.Framework.WarningMessageUsingKey(@"IDS_ErrorShowConfigNameEmpty");
                    namebox.Focus();
                    namebox.SelectAll();
                    return;
                }
                else
                {
                    // Only a new show is checked against the existing names. In edit mode no
                    // comparison against existing names is made.
                    if (!this.IsEdit)
                    {
                        if (FindShowConfigName(namebox.Text))
                        {
                            Engine.Framework.WarningMessageUsingKey(@"IDS_ErrorShowConfigNameExist");
                            namebox.Focus();
                            namebox.SelectAll();
                            return;
                        }
                    }
                }
            }

            List presentationSlideList = Find(nameof(ItemId.IDC_PresentationSlideList), true) as List;
            List customShowSlideList = Find(nameof(ItemId.IDC_CustomShowSlideList), true) as List;
            // If the right list control is missing, nothing is written to
            // IDC_CustomShowSlideListData, but base.OnOK still runs.
            if (customShowSlideList != null)
            {
                int listCnt = customShowSlideList.Count;
                // An empty show is rejected, and focus goes to the left list so the user can pick
                // slides. EnableButtons also keeps OK disabled in this case.
                if (listCnt == 0)
                {
                    Engine.Framework.WarningMessageUsingKey(@"IDS_ErrorShowConfigListEmpty");

                    if (presentationSlideList != null)
                    {
                        presentationSlideList.Focus();
                    }
                    return;
                }
                else
                {
                    // The array is sized to the entry count and filled by position. For example,
                    // if the right list holds slide indexes 4, 0 and 2 in that order, the array
                    // gets 4, 0 and 2 at positions 0, 1 and 2.
                    pageIndexList = new TalretecParameterSetModule.TalretecParameterArray(listCnt);
                    for (int i = 0; i < listCnt; ++i)
                    {
                        // Tag is the boxed int that CreateListData stored, so the cast recovers
                        // the zero-based slide index.
                        ITalretecData d = customShowSlideList.GetItemAt(i);
                        pageIndexList.SetUInt(i,
                            8,
                            (int)d.Tag);
                    }
                    // The set is updated before base.OnOK runs, so the stored list is already in
                    // place when the base class closes the dialog.
                    base.Set.SetItemArray((int)ItemId.IDC_CustomShowSlideListData, pageIndexList);
                }
            }

            base.OnOK();
        }

        #region Commanding

        /// <summary>
        /// Any command from the left list, such as a change of selection, reruns EnableButtons so
        /// the insert button follows the selection.
        /// </summary>
        private void SlideList_Commanding(object sender, EventArgs e)
        {
            EnableButtons();
        }

        /// <summary>
        /// Any command from the right list reruns EnableButtons, which updates the delete, move and
        /// OK buttons.
        /// </summary>
        private void CustomShowSlideList_Commanding(object sender, EventArgs e)
        {
            EnableButtons();
        }

        /// <summary>
        /// The insert and delete buttons share this handler. The button Id string is compared with
        /// the ItemId member name; a non-Button sender or any other Id does nothing.
        /// </summary>
        private void ListBtn_Commanding(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null)
            {
                return;
            }
            switch (btn.Id)
            {
                case nameof(ItemId.IDC_InsertListBtn):
                {
                    OnCommandInsertList();
                    break;
                }
                case nameof(ItemId.IDC_DeleteListBtn):
                {
                    OnCommandDeleteList();
                    break;
                }
            }
        }

        /// <summary>
        /// All four move buttons share this handler and are told apart the same way, by matching
        /// their Id string to the ItemId member names.
        /// </summary>
        private void MoveBtn_Commanding(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null)
            {
                return;
            }
            switch (btn.Id)
            {
                case nameof(ItemId.IDC_MoveFirstListBtn):
                {
                    OnCommandMoveFirst();
                    break;
                }
                case nameof(ItemId.IDC_MoveUpListBtn):
                {
                    OnCommandMoveUp();
                    break;
                }
                case nameof(ItemId.IDC_MoveDownListBtn):
                {
                    OnCommandMoveDown();
                    break;
                }
                case nameof(ItemId.IDC_MoveLastListBtn):
                {
                    OnCommandMoveLast();
                    break;
                }
            }
        }

        #endregion

        #region InitCtrl

        /// <summary>
        /// InitTitle sets IsEdit, while InitShowName reads the show index from the set on its own,
        /// so these two calls do not depend on each other. The right list is built after the left
        /// list, although each builds its captions straight from the set.
        /// </summary>
        private void InitCtrl()
        {
            InitTitle();
            InitShowName();
            InitPresentationSlideList();
            InitCustomShowSlideList();
        }

        #endregion

        #region SetupBinder

        /// <summary>
        /// Links the name edit to the IDC_ShowName item in the set. The final false is passed
        /// through unchanged.
        /// </summary>
        private void SetupBinder()
        {
            ITalretecTextEditable nameEdit = Find(nameof(ItemId.IDC_ShowName), true) as ITalretecTextEditable;
            if (nameEdit != null)
            {
                Talretec.Office.Dlg.Binder.BindEdit(nameEdit, base.Set, (int)CreateCustomShowDlg.ItemId.IDC_ShowName, false);
            }
        }

        #endregion

        #region InitCommanding

        /// <summary>
        /// Every control is optional: each one that Find cannot locate is skipped without an error.
        /// The two lists each get their own handler, while the buttons share one handler per group.
        /// </summary>
        private void InitCommanding()
        {
            List presentationSlideList = Find(nameof(ItemId.IDC_PresentationSlideList), true) as List;
            if (presentationSlideList != null)
            {
                presentationSlideList.Commanding += SlideList_Commanding;
            }

            List customShowSlideList = Find(nameof(ItemId.IDC_CustomShowSlideList), true) as List;
            if (customShowSlideList != null)
            {
                customShowSlideList.Commanding += CustomShowSlideList_Commanding;
            }

            Button insertListBtn = Find(nameof(ItemId.IDC_InsertListBtn), true) as Button;
            if (insertListBtn != null)
            {
                insertListBtn.Commanding += ListBtn_Commanding;
            }
            Button deleteListBtn = Find(nameof(ItemId.IDC_DeleteListBtn), true) as Button;
            if (deleteListBtn != null)
            {
                deleteListBtn.Commanding += ListBtn_Commanding;
            }

            Button moveFirstListBtn = Find(nameof(ItemId.IDC_MoveFirstListBtn), true) as Button;
            if (moveFirstListBtn != null)
            {
                moveFirstListBtn.Commanding += MoveBtn_Commanding;
            }
            Button moveUpListBtn = Find(nameof(ItemId.IDC_MoveUpListBtn), true) as Button;
            if (moveUpListBtn != null)
            {
                moveUpListBtn.Commanding += MoveBtn_Commanding;
            }
            Button moveDownListBtn = Find(nameof(ItemId.IDC_MoveDownListBtn), true) as Button;
            if (moveDownListBtn != null)
            {
                moveDownListBtn.Commanding += MoveBtn_Commanding;
            }
            Button moveLastListBtn = Find(nameof(ItemId.IDC_MoveLastListBtn), true) as Button;
            if (moveLastListBtn != null)
            {
                moveLastListBtn.Commanding += MoveBtn_Commanding;
            }
        }

        #endregion

        #region EnableButtons

        /// <summary>
        /// Derives every button's enabled state from the current selections. Insert needs a
        /// selection in the left list, and delete needs one in the right list. Move first and move
        /// up need the topmost selected entry to be below position 0. Move down and move last need
        /// the bottom selected entry to be above the last position. Both rules also require more
        /// than one entry. For example, with 5 entries and {1,3} selected, all four move buttons
        /// are enabled; with {0,4} selected, all four are disabled.
        /// </summary>
        private void EnableButtons()
        {
            Button insertListBtn = Find(nameof(ItemId.IDC_InsertListBtn), true) as Button;
            Button deleteListBtn = Find(nameof(ItemId.IDC_DeleteListBtn), true) as Button;
            Button moveFirstListBtn = Find(nameof(ItemId.IDC_MoveFirstListBtn), true) as Button;
            Button moveUpListBtn = Find(nameof(ItemId.IDC_MoveUpListBtn), true) as Button;
            Button moveDownListBtn = Find(nameof(ItemId.IDC_MoveDownListBtn), true) as Button;
            Button moveLastListBtn = Find(nameof(ItemId.IDC_MoveLastListBtn), true) as Button;

            List presentationSlideList = Find(nameof(ItemId.IDC_PresentationSlideList), true) as List;
            if (presentationSlideList != null && insertListBtn != null)
            {
                if (presentationSlideList.SelectedIndex == -1)
                {
                    insertListBtn.IsEnabled = false;
                }
                else
                {
                    insertListBtn.IsEnabled = true;
                }
            }

            List customShowSlideList = Find(nameof(ItemId.IDC_CustomShowSlideList), true) as List;
            if (customShowSlideList != null)
            {
                if (deleteListBtn != null)
                {
                    if (customShowSlideList.SelectedIndex == -1)
                    {
                        deleteListBtn.IsEnabled = false;
                    }
                    else
                    {
                        deleteListBtn.IsEnabled = true;
                    }
                }

                if (customShowSlideList.SelectedIndex == -1)
                {
                    if (moveFirstListBtn != null)
                    {
                        moveFirstListBtn.IsEnabled = false;
                    }
                    if (moveUpListBtn != null)
                    {
                        moveUpListBtn.IsEnabled = false;
                    }
                    if (moveDownListBtn != null)
                    {
                        moveDownListBtn.IsEnabled = false;
                    }
                    if (moveLastListBtn != null)
                    {
                        moveLastListBtn.IsEnabled = false;
                    }
                }
                else
                {
                    IList<int> indexes = customShowSlideList.SelectedIndexes;
                    int start = -1;
                    int end = -1;
                    bool isFirst = true;
                    // Finds the smallest and largest selected positions, whatever order
                    // SelectedIndexes returns them in. Positions in between do not matter, so a
                    // scattered selection is judged by its outer ends.
                    foreach (int index in indexes)
                    {
                        if (isFirst)
                        {
                            isFirst = false;
                            start = index;
                            end = index;
                        }
                        else
                        {
                            if (start > index)
                            {
                                start = index;
                            }
                            if (end < index)
                            {
                                end = index;
                            }
                        }
                    }

                    bool isEnabled = false;
                    if (start > 0 && customShowSlideList.Count > 1)
                    {
                        isEnabled = true;
                    }
                    // The property is written only when the value actually changes.
                    if (moveFirstListBtn != null && moveFirstListBtn.IsEnabled != isEnabled)
                    {
                        moveFirstListBtn.IsEnabled = isEnabled;
                    }
                    if (moveUpListBtn != null && moveUpListBtn.IsEnabled != isEnabled)
                    {
                        moveUpListBtn.IsEnabled = isEnabled;
                    }

                    isEnabled = false;
                    if (customShowSlideList.Count > 1
                            && end < (customShowSlideList.Count - 1))
                    {
                        isEnabled = true;
                    }
                    if (moveDownListBtn != null && moveDownListBtn.IsEnabled != isEnabled)
                    {
                        moveDownListBtn.IsEnabled = isEnabled;
                    }
                    if (moveLastListBtn != null && moveLastListBtn.IsEnabled != isEnabled)
                    {
                        moveLastListBtn.IsEnabled = isEnabled;
                    }
                }
            }

            // Ok button enable check.
            DialogButton okBtn = Find(@"IDC_Ok", true) as DialogButton;
            // Keeps OK disabled while the show has no slides, matching the empty-list check in
            // OnOK.
            if (okBtn != null && customShowSlideList != null)
            {
                if (customShowSlideList.Count == 0)
                {
                    okBtn.IsEnabled = false;
                }
                else
                {
                    okBtn.IsEnabled = true;
                }
            }
        }

        #endregion

        #region SetFocusCtrl

        /// <summary>
        /// Selecting the whole name lets typing replace the default or existing name at once.
        /// </summary>
        private void SetFocusCtrl()
        {
            Edit namebox = Find(nameof(ItemId.IDC_ShowName), true) as Edit;
            if (namebox != null)
            {
                namebox.Focus();
                namebox.SelectAll();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The dialog counts as editing only when the index item exists and is nonnegative. A
        /// missing item or a negative value leaves the caption unchanged and IsEdit false.
        /// </summary>
        private void InitTitle()
        {
            if (!Set.ItemExist((int)ItemId.IDC_CustomShowIndex))
            {
                return;
            }

            // 편집 모드. 타이틀 변경.
            int index = Set.GetInt((int)ItemId.IDC_CustomShowIndex);
            if (index >= 0)
            {
                Caption = Engine.StringManager.GetString(@"IDS_ShowConfigEdit", false);
                IsEdit = true;
            }
        }

        /// <summary>
        /// In edit mode the name already in the set is kept. Otherwise the method picks a name of
        /// the form "&lt;default&gt; N", starting at N = 1 and raising N after each match with an
        /// existing name. For example, if "&lt;default&gt; 1" and "&lt;default&gt; 2" exist, the
        /// two loop passes match both, and the name becomes "&lt;default&gt; 3". With no existing
        /// shows the loop does not run, and the name is "&lt;default&gt; 1".
        /// </summary>
        private void InitShowName()
        {
            if (Set.ItemExist((int)ItemId.IDC_CustomShowIndex)
                && Set.GetInt((int)ItemId.IDC_CustomShowIndex) >= 0)
            {
                return;
            }

            string defaultName = Engine.StringManager.GetString(@"IDS_DefaultShowConfigName", false);
            string newName = string.Format(@"{0} {1}", defaultName, 1);

            TalretecParameterSetModule.TalretecParameterArray showSetList =
                Set.GetItemArray((int)ItemId.IDC_CustomShowListData);
            int showCnt = showSetList.GetCount();

            int nameIndex = 1;
            for (int i = 0; i < showCnt; ++i)
            {
                bool result = FindShowConfigName(newName);
                if (result == false)
                {
                    break;
                }
                else
                {
                    ++nameIndex;
                    newName = string.Format(@"{0} {1}", defaultName, nameIndex);
                }
            }

            if (!string.IsNullOrEmpty(newName))
            {
                Set.SetString((int)ItemId.IDC_ShowName, newName);
            }
        }

        /// <summary>
        /// Clearing first means a repeated call does not duplicate entries. If the slide array is
        /// absent, the list stays empty. Each slide gets position i and slide index i, so its
        /// caption number equals its slide number.
        /// </summary>
        private void InitPresentationSlideList()
        {
            List list = Find(nameof(ItemId.IDC_PresentationSlideList), true) as List;
            if (list == null)
            {
                return;
            }

            list.Clear();

            if (!Set.ItemExist((int)ItemId.IDC_PresentationSlideListData))
            {
                return;
            }

            TalretecParameterSetModule.TalretecParameterArray pagesSetList =
                base.Set.GetItemArray((int)ItemId.IDC_PresentationSlideListData);
            int cnt = pagesSetList.GetCount();
            for (int i = 0; i < cnt; ++i)
            {
                list.Add(CreateListData(i, i));
            }
        }

        /// <summary>
        /// Rebuilds the right list from the stored indexes. Position i numbers the caption, and the
        /// stored value picks the slide's title and hidden flag.
        /// </summary>
        private void InitCustomShowSlideList()
        {
            List list = Find(nameof(ItemId.IDC_CustomShowSlideList), true) as List;
            if (list == null)
            {
                return;
            }

            list.Clear();

            if (!Set.ItemExist((int)ItemId.IDC_CustomShowSlideListData))
            {
                return;
            }

            TalretecParameterSetModule.TalretecParameterArray pageIndexList =
                Set.GetItemArray((int)ItemId.IDC_CustomShowSlideListData);
            int cnt = pageIndexList.GetCount();
            for (int i = 0; i < cnt; ++i)
            {
                int index = pageIndexList.GetUInt(i);
                list.Add(CreateListData(i, index));
            }
        }

        /// <summary>
        /// Rebuilds the right list from a plain list of slide indexes. Delete and the move commands
        /// call it because each caption includes its position plus one, so entries that change
        /// position need new captions.
        /// </summary>
        private void InitCustomShowSlideList(List<int> pageIndexs)
        {
            List list = Find(nameof(ItemId.IDC_CustomShowSlideList), true) as List;
            if (list == null)
            {
                return;
            }

            list.Clear();

            int i = 0;
            foreach (int index in pageIndexs)
            {
                list.Add(CreateListData(i++, index));
            }
        }

        /// <summary>
        /// Returns null when the slide array is absent or has no item set at the index. The index
        /// is not range-checked here.
        /// </summary>
        private string GetPageTitle(int index)
        {
            if (!Set.ItemExist((int)ItemId.IDC_PresentationSlideListData))
            {
                return null;
            }

            TalretecParameterSetModule.TalretecParameterArray pagesSetList =
                base.Set.GetItemArray((int)ItemId.IDC_PresentationSlideListData);
            TalretecParameterSetModule.TalretecParameterSet pageSet = pagesSetList.GetItemSet(index);
            if (pageSet != null)
            {
                return pageSet.GetString((int)ItemId.IDC_PresentationSlideListDataItemTitle);
            }
            return null;
        }

        /// <summary>
        /// A slide counts as hidden when its Hidden value is nonzero. A missing array or item set
        /// counts as not hidden.
        /// </summary>
        private bool IsHiddenPage(int index)
        {
            if (!Set.ItemExist((int)ItemId.IDC_PresentationSlideListData))
            {
                return false;
            }

            TalretecParameterSetModule.TalretecParameterArray pagesSetList =
                base.Set.GetItemArray((int)ItemId.IDC_PresentationSlideListData);
            TalretecParameterSetModule.TalretecParameterSet pageSet = pagesSetList.GetItemSet(index);
            if (pageSet != null)
            {
                if (pageSet.GetInt((int)ItemId.IDC_PresentationSlideListDataItemHidden) != 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Appends the left list's selected slides to the end of the right list, in the order
        /// SelectedIndexes returns them. The left list is not changed, so the same slide can be
        /// added more than once. For example, if the right list has 2 entries and the left
        /// selection is {0,3}, new entries with Tags 0 and 3 land at positions 2 and 3, and their
        /// captions are numbered 3 and 4.
        /// </summary>
        private void OnCommandInsertList()
        {
            List presentationSlideList = Find(nameof(ItemId.IDC_PresentationSlideList), true) as List;
            if (presentationSlideList == null)
            {
                return;
            }

            List customPresentationList = Find(nameof(ItemId.IDC_CustomShowSlideList), true) as List;
            if (customPresentationList == null)
            {
                return;
            }

            // The old selection is cleared so that afterwards only the new entries are selected.
            customPresentationList.SelectedIndex = -1;

            IList<int> selectedIndexes = presentationSlideList.SelectedIndexes;
            List<int> deletedIndexes = new List<int>();
            int insertIndex = customPresentationList.Count;
            foreach (int selectedIndex in selectedIndexes)
            {
                customPresentationList.Add(CreateListData(insertIndex, selectedIndex));
                deletedIndexes.Add(customPresentationList.Count - 1);
                insertIndex++;
            }

            // deletedIndexes holds the positions of the entries just added, so those become the
            // new selection.
            customPresentationList.SelectedIndexes = deletedIndexes;

            EnableButtons();
        }

        /// <summary>
        /// Removes entries starting from the last selected position. When SelectedIndexes is
        /// ascending, this keeps the earlier positions valid as items are removed. The survivors
        /// are then rebuilt so their numbers close up. For example, with A, B, C, D and {1,2}
        /// selected, position 2 then position 1 is removed, and A and D are renumbered 1 and 2.
        /// </summary>
        private void OnCommandDeleteList()
        {
            List customPresentationList = Find(nameof(ItemId.IDC_CustomShowSlideList), true) as List;
            if (customPresentationList == null)
            {
                return;
            }

            IList<int> selectedIndexes = customPresentationList.SelectedIndexes;
            for (int i = selectedIndexes.Count - 1; i >= 0; --i)
            {
                int index = selectedIndexes[i];
                customPresentationList.RemoveAt(index);
            }

            // pageIndexs를 초기화.
            List<int> pageIndexs = new List<int>();
            for (int i = 0; i < customPresentationList.Count; ++i)
            {
                pageIndexs.Add((int)customPresentationList.GetItemAt(i).Tag);
            }

            InitCustomShowSlideList(pageIndexs);
            customPresentationList.SelectedIndex = -1;

            EnableButtons();
        }

        /// <summary>
        /// Removing from the back collects the selected Tags in reverse order, and inserting each
        /// one at 0 reverses them again, so the block keeps its original order. For example, with
        /// [a,b,c,d,e] and {1,3} selected, the collected list is [d,b] and the rest is [a,c,e].
        /// Inserting gives [b,d,a,c,e], and the selection becomes {0,1}.
        /// </summary>
        private void OnCommandMoveFirst()
        {
            List customPresentationList = Find(nameof(ItemId.IDC_CustomShowSlideList), true) as List;
            if (customPresentationList == null)
            {
                return;
            }

            // 순서를 지정해서 선택 리스트 구성후 처음으로 다시 넣기.
            List<int> pageIndexs = new List<int>();
            IList<int> selectedPageIndexs = new List<int>();
            IList<int> selectedIndexs = customPresentationList.SelectedIndexes;
            for (int i = selectedIndexs.Count - 1; i >= 0; --i)
            {
                int index = selectedIndexs[i];
                ITalretecData data = customPresentationList.GetItemAt(index);
                selectedPageIndexs.Add((int)data.Tag);
                customPresentationList.RemoveAt(index);
            }
            for (int i = 0; i < customPresentationList.Count; ++i)
            {
                pageIndexs.Add((int)customPresentationList.GetItemAt(i).Tag);
            }

            IList<int> selectIndex = new List<int>();
            int cnt = 0;
            foreach (int index in selectedPageIndexs)
            {
                pageIndexs.Insert(0, index);
                selectIndex.Add(cnt);
                ++cnt;
            }

            InitCustomShowSlideList(pageIndexs);
            customPresentationList.SelectedIndexes = selectIndex;

            EnableButtons();
        }

        /// <summary>
        /// start ends up as the smallest selected position. The block goes back one place above it,
        /// clamped at 0, and a scattered selection becomes one contiguous block.
        /// </summary>
        private void OnCommandMoveUp()
        {
            List customPresentationList = Find(nameof(ItemId.IDC_CustomShowSlideList), true) as List;
            if (customPresentationList == null)
            {
                return;
            }

            int start = customPresentationList.Count;

            List<int> pageIndexs = new List<int>();
            IList<int> selectedPageIndexs = new List<int>();
            IList<int> selectedIndexs = customPresentationList.SelectedIndexes;
            for (int i = selectedIndexs.Count - 1; i >= 0; --i)
            {
                int index = selectedIndexs[i];
                ITalretecData data = customPresentationList.GetItemAt(index);
                selectedPageIndexs.Add((int)data.Tag);
                customPresentationList.RemoveAt(index);

                if (start > index)
                {
                    start = index;
                }
            }

            // move up을 실행 할 위치.
            --start;
            // Worked example: with [a,b,c,d,e] and {2,4} selected, start is 1, the collected list
            // is [e,c] and the rest is [a,b,d]. Inserting at 1 gives [a,c,e,b,d], and the
            // selection becomes {1,2}.
            if (start < 0)
            {
                start = 0;
            }

            for (int i = 0; i < customPresentationList.Count; ++i)
            {
                pageIndexs.Add((int)customPresentationList.GetItemAt(i).Tag);
            }

            IList<int> selectIndex = new List<int>();
            int cnt = start;
            foreach (int index in selectedPageIndexs)
            {
                pageIndexs.Insert(start, index);
                selectIndex.Add(cnt);
                ++cnt;
            }

            InitCustomShowSlideList(pageIndexs);
            customPresentationList.SelectedIndexes = selectIndex;

            EnableButtons();
        }

        private void OnCommandMoveDown()
        {
            List customPresentationList = Find(nameof(ItemId.IDC_CustomShowSlideList), true) as List;
            if (customPresentationList == null)
            {
                return;
            }

            // end starts at -1 and becomes the largest selected position as the entries are
            // removed.
            int end = -1;

            List<int> pageIndexs = new List<int>();
            IList<int> selectedPageIndexs = new List<int>();
            IList<int> selectedIndexs = customPresentationList.SelectedIndexes;
            for (int i = selectedIndexs.Count - 1; i >= 0; --i)
            {
                int index = selectedIndexs[i];
                ITalretecData data = customPresentationList.GetItemAt(index);
                selectedPageIndexs.Add((int)data.Tag);
                customPresentationList.RemoveAt(index);

                if (end < index)
                {
                    end = index;
                }
            }

            // move down을 실행 할 위치.
            end = end - (selectedIndexs.Count - 1);
            ++end;
            if (end >= customPresentationList.Count)
            {
                end = customPresentationList.Count;
            }

            for (int i = 0; i < customPresentationList.Count; ++i)
            {
                pageIndexs.Add((int)customPresentationList.GetItemAt(i).Tag);
            }

            IList<int> selectIndex = new List<int>();
            int cnt = end;
            foreach (int index in selectedPageIndexs)
            {
                pageIndexs.Insert(end, index);
                selectIndex.Add(cnt);
                ++cnt;
            }

            InitCustomShowSlideList(pageIndexs);
            customPresentationList.SelectedIndexes = selectIndex;

            EnableButtons();
        }

        /// <summary>
        /// The insert point is fixed at the remaining count, so each collected Tag goes to the same
        /// slot, and the reversed collection order comes out right. For example, [a,b,c,d,e] with
        /// {1,3} selected gives [a,c,e,b,d]. Each new selection entry is the count minus one after
        /// its insert, giving {3,4}.
        /// </summary>
        private void OnCommandMoveLast()
        {
            List customPresentationList = Find(nameof(ItemId.IDC_CustomShowSlideList), true) as List;
            if (customPresentationList == null)
            {
                return;
            }

            List<int> pageIndexs = new List<int>();
            IList<int> selectedPageIndexs = new List<int>();
            IList<int> selectedIndexs = customPresentationList.SelectedIndexes;
            for (int i = selectedIndexs.Count - 1; i >= 0; --i)
            {
                int index = selectedIndexs[i];
                ITalretecData data = customPresentationList.GetItemAt(index);
                selectedPageIndexs.Add((int)data.Tag);
                customPresentationList.RemoveAt(index);
            }
            for (int i = 0; i < customPresentationList.Count; ++i)
            {
                pageIndexs.Add((int)customPresentationList.GetItemAt(i).Tag);
            }

            IList<int> selectIndex = new List<int>();
            int cnt = pageIndexs.Count;
            foreach (int index in selectedPageIndexs)
            {
                pageIndexs.Insert(cnt, index);
                selectIndex.Add(pageIndexs.Count - 1);
            }

            InitCustomShowSlideList(pageIndexs);
            customPresentationList.SelectedIndexes = selectIndex;

            EnableButtons();
        }

        #endregion

        /// <summary>
        /// Positions past the end are clamped to the last entry. In an empty list this sets -1,
        /// which clears the selection.
        /// </summary>
        private void SelectListIndex(int index)
        {
            List customPresentationList = Find(nameof(ItemId.IDC_CustomShowSlideList), true) as List;
            if (customPresentationList == null)
            {
                return;
            }

            if (index < customPresentationList.Count)
            {
                customPresentationList.SelectedIndex = index;
            }
            else
            {
                customPresentationList.SelectedIndex = customPresentationList.Count - 1;
            }
        }

        /// <summary>
        /// Chooses one of four format strings by whether the slide is hidden and whether it has a
        /// title. The first argument is always the list position plus one. The second is the title,
        /// or the slide index plus one when there is no title. For example, position 0, slide index
        /// 4, no title, not hidden gives IDS_ShowNumSlideNoTitle formatted with 1 and 5. An empty
        /// format string leaves Caption unset. The Tag always gets the zero-based slide index.
        /// </summary>
        private Data CreateListData(int index, int pageIndex)
        {
            string title = GetPageTitle(pageIndex);
            Talretec.Controls.Data data = new Talretec.Controls.Data();

            // List안에 보이는 이름 결정.
            string format = null;
            if (IsHiddenPage(pageIndex))
            {
                if (string.IsNullOrEmpty(title))
                {
                    format = Engine.StringManager.GetFormatString(@"IDS_HideNumSlideNoTitle");
                    if (!string.IsNullOrEmpty(format))
                    {
                        data.Caption = string.Format(format, index + 1, pageIndex + 1);
                    }
                }
                else
                {
                    format = Engine.StringManager.GetFormatString(@"IDS_HideNumSlide");
                    if (!string.IsNullOrEmpty(format))
                    {
                        data.Caption = string.Format(format, index + 1, title);
                    }
                }
            }
            else
            {
                if (string.IsNullOrEmpty(title))
                {
                    format = Engine.StringManager.GetFormatString(@"IDS_ShowNumSlideNoTitle");
                    if (!string.IsNullOrEmpty(format))
                    {
                        data.Caption = string.Format(format, index + 1, pageIndex + 1);
                    }
                }
                else
                {
                    format = Engine.StringManager.GetFormatString(@"IDS_ShowNumSlide");
                    if (!string.IsNullOrEmpty(format))
                    {
                        data.Caption = string.Format(format, index + 1, title);
                    }
                }
            }

            // Tag에 페이지 인덱스 저장.
            data.Tag = pageIndex;
            return data;
        }

        /// <summary>
        /// Compares the name with each existing show name taken from the array by position. The
        /// string == operator makes the match exact and case-sensitive.
        /// </summary>
        private bool FindShowConfigName(string newName)
        {
            TalretecParameterSetModule.TalretecParameterArray showSetList =
                Set.GetItemArray((int)ItemId.IDC_CustomShowListData);
            int showCnt = showSetList.GetCount();
            for (int i = 0; i < showCnt; ++i)
            {
                string name = showSetList.GetString(i);
                if (newName == name)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
