/*
 * Edits font-list categories. Each category is a DataSource of FontData held in categories, and
 * orgCategoryIndex maps a category name to its index there. categoryNames holds the rows of the
 * current-category list in the same order. Picking a source category loads its fonts from
 * FontListInfoManager into the original list; copy buttons add fonts that are not already present
 * to the selected current category. Add, edit and delete of user categories go through
 * FontListAddEditDlg and must keep categories, orgCategoryIndex and categoryNames in step;
 * RemoveOrgListIndex re-densifies the map after a removal.
 */
using System.Collections.Generic;
using System.Linq;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Manager;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    internal sealed partial class FontListSetupDlg : ParameterSetDlg
    {
        /// <summary>
        /// Indexed through orgCategoryIndex; the position of an entry here need not match its row
        /// in the current-category list after edits.
        /// </summary>
        List<DataSource> categories;
        List<string> defaultCategoryNames;
        /// <summary>
        /// Row order matches IDC_CurCategoryList, which is why removals use the list's
        /// SelectedIndex.
        /// </summary>
        DataSource categoryNames;
        bool disposed = false;

        // <카테고리 이름, categories 인덱스>
        Dictionary<string, int> orgCategoryIndex = new Dictionary<string, int>();

        // constructor
        public FontListSetupDlg(Engine engine)
          : base(engine, "common_fontlist_setup_dlg.xml")
        {

        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated calls return, so each DataSource is disposed only once.
            if (disposed) return;
            if (disposing)
            {
                if (orgCategoryIndex != null)
                    orgCategoryIndex = null;

                if (categories != null)
                {

                    // Each category source is disposed before the list is dropped; categoryNames
                    // is only released.
                    foreach (var ds in categories)
                        ds.Dispose();
                    categories.Clear();
                    categories = null;
                }
                if (categoryNames != null)
                    categoryNames = null;
            }
            base.Dispose(disposing);
            disposed = true;
        }

        void AddFontList(List list, DataSource ds)
        {
            //I2016-4316 대화 상자의 할당된 서체 목록이 변경되었습니다.
            list.SelectedIndex = -1;
            list.ItemsSource = ds;
        }

        /// <summary>
        /// Fills the list with a copy of the fonts of the manager's category at the index.
        /// </summary>
        void LoadOrgList(List list, int index)
        {
            // Builds a new DataSource from the manager's category at index, skipping null FontData
            // entries, and binds it in place of the old items.
            list.SelectedIndex = -1;
            list.Clear();

            FontListInfoManager fontListInfoManager = (Engine as Talretec.Office.Controls.OfficeControlEngine).FontListInfoManager;
            DataSource ds = new DataSource(Engine);
            int count = fontListInfoManager.GetFontListCount(index);
            for (int i = 0; i < count; i++)
            {
                FontData data = fontListInfoManager.GetFontData(index, i);
                if (data != null)
                {
                    ds.Add(data);
                }
            }
            list.ItemsSource = ds;
        }

        // 사용자가 정의한 글꼴 목록인지 판단해서 반환한다.
        bool isUserCategory(string categoryName)
        {
            // Compares the name exactly against six localized built-in category names; any other
            // name counts as user-defined and may be edited or deleted.
            if (categoryName.Equals(Engine.StringManager.GetString("IDS_CategoryAll")))
                return false;
            else if (categoryName.Equals(Engine.StringManager.GetString("IDS_CategoryHead")))
                return false;
            else if (categoryName.Equals(Engine.StringManager.GetString("IDS_CategoryBody")))
                return false;
            else if (categoryName.Equals(Engine.StringManager.GetString("IDS_CategoryDesign")))
                return false;
            else if (categoryName.Equals(Engine.StringManager.GetString("IDS_CategoryOffice")))
                return false;
            else if (categoryName.Equals(Engine.StringManager.GetString("IDS_CategorySystem")))
                return false;

            return true;
        }

        // 현재 글꼴 목록이 선택될 때 처리
        void UpdateUiByCategorySelectChanged()
        {
            // Assumes all four controls exist in the dialog layout.
            List curCategoryList = Find("IDC_CurCategoryList", true) as List;
            Button editCategoryBtn = Find("IDC_EditCategory", true) as Button;
            Button deleteCategoryBtn = Find("IDC_DeleteCategory", true) as Button;
            Button deleteFontBtn = Find("IDC_DeleteFont", true) as Button;

            // 선택된 글꼴목록이 사용자가 정의한 글꼴목록 일 때 
            if (curCategoryList.SelectedItem != null &&
                isUserCategory(curCategoryList.SelectedItem.Caption))
            {
                editCategoryBtn.IsEnabled = true;
                deleteCategoryBtn.IsEnabled = true;
            }
            else
            {
                editCategoryBtn.IsEnabled = false;
                deleteCategoryBtn.IsEnabled = false;
            }

            // 현재 글꼴 COMBO,LIST 박스에 사용자가 선택한 글꼴 셋팅
            List curFontList = Find("IDC_CurFontList", true) as List;
            if (curCategoryList.SelectedItem != null)
            {
                int actIndex = 0;
                // A name with no entry in the map leaves the font list and the delete button
                // unchanged.
                if (!orgCategoryIndex.TryGetValue(curCategoryList.SelectedItem.Caption, out actIndex))
                    return;
                AddFontList(curFontList, categories[actIndex]);
                // AddFontList resets the selection, so deleting fonts is disabled until a font is
                // picked again.
                deleteFontBtn.IsEnabled = false;
            }
        }
        // 원본 글꼴 목록이 선택될 때 처리
        void orgCategoryCombo_Commanding(object sender, System.EventArgs e)
        {
            Combo orgCategoryCombo = sender as Combo;
            int categoryIndex = 0;
            // The index found for the combo caption is also used as the manager's category index
            // in LoadOrgList.
            if (!orgCategoryIndex.TryGetValue(orgCategoryCombo.GetSelectedItem().Caption, out categoryIndex))
                return;

            // 글꼴 COMBO,LIST박스의 버튼
            Button copyBtn = Find("IDC_Copy", true) as Button;
            // 원본 글꼴 리스트 박스에 원본 글꼴 셋팅
            List orgFontList = Find("IDC_OrgFontList", true) as List;
            LoadOrgList(orgFontList, categoryIndex);
            // The freshly loaded list has no selection, so Copy starts disabled.
            copyBtn.IsEnabled = false;
        }

        // "원본 글꼴" 리스트 박스의 글꼴를 선택할 때 이벤트 처리
        void orgFontList_Commanding(object sender, System.EventArgs e)
        {
            List orgFontList = sender as List;
            Button copyBtn = Find("IDC_Copy", true) as Button;
            // Copy is enabled only while some original font is selected.
            if (orgFontList.SelectedIndex > -1)
                copyBtn.IsEnabled = true;
            else
                copyBtn.IsEnabled = false;
        }

        // "현재 글꼴" 리스트 박스의 글꼴를 선택할 때 이벤트 처리
        void curCategoryList_Commanding(object sender, System.EventArgs e)
        {
            UpdateUiByCategorySelectChanged();
        }

        // "현재 글꼴" 리스트 박스의 글꼴를 선택할 때 이벤트 처리
        void curFontList_Commanding(object sender, System.EventArgs e)
        {
            List curFontList = sender as List;
            // Despite the variable name, this toggles the Delete Font button.
            Button copyBtn = Find("IDC_DeleteFont", true) as Button;
            if (curFontList.SelectedIndex > -1)
                copyBtn.IsEnabled = true;
            else
                copyBtn.IsEnabled = false;
        }

        // 사용자 글꼴을 추가하는 대화 상자
        void addCategoryBtn_Commanding(object sender, System.EventArgs e)
        {
            FontListAddEditDlg dlg = new FontListAddEditDlg(Engine);
            SetFontListAddEditDlg(dlg, true);

            if (dlg.ShowDialog() == true)
            {
                var item = new DataSource(Engine);
                item.Name = dlg.NewCategory;
                // The new index is the count before appending: with 7 categories the new one gets
                // index 7, matching its slot after Add.
                orgCategoryIndex.Add(item.Name, categories.Count);
                categories.Add(item);
                // The reference count is raised after the new source is stored in categories.
                item.RefCount++;
                categoryNames.Add(dlg.NewCategory);

                // The name was appended to categoryNames, so the last row is the new category.
                List currCategoryList = Find("IDC_CurCategoryList", true) as List;
                if (currCategoryList != null)
                    currCategoryList.SelectedIndex = currCategoryList.Count - 1;

                UpdateUiByCategorySelectChanged();
            }
        }

        // 선택한 사용자 글꼴을 수정하는 대화 상자
        void editCategoryBtn_Commanding(object sender, System.EventArgs e)
        {
            FontListAddEditDlg dlg = new FontListAddEditDlg(Engine);
            SetFontListAddEditDlg(dlg, false);

            if (dlg.ShowDialog() == true)
            {
                List curCategoryList = Find("IDC_CurCategoryList", true) as List;
                if (curCategoryList == null)
                    return;

                //orgCategory를 delete 하고 add 하는 구조이기 때문에  해당 객체의 인덱스 번호 가 출력할 수록 커지는 문제를 해결 하기 위해 예외처리
                int actIndex = 0;
                // The category is moved rather than renamed in place: it is taken out of all three
                // collections and appended under the new name, so it ends up last.
                if (!orgCategoryIndex.TryGetValue(curCategoryList.SelectedItem.Caption, out actIndex))
                    return;
                var item = categories[actIndex];
                RemoveOrgListIndex(item.Name);
                categories.RemoveAt(actIndex);
                categoryNames.RemoveAt(curCategoryList.SelectedIndex);
                item.Name = dlg.NewCategory;
                // After one removal the map has one entry fewer than before, so Count equals the
                // appended position: with 8 categories, editing index 6 re-adds it at 7.
                orgCategoryIndex.Add(dlg.NewCategory, orgCategoryIndex.Count);
                categories.Add(item);
                categoryNames.Add(dlg.NewCategory);
                curCategoryList.SelectedIndex = curCategoryList.Count - 1;

                UpdateUiByCategorySelectChanged();
            }
        }

        // 사용자 글꼴을 제거하는 대화 상자
        void deleteCategoryBtn_Commanding(object sender, System.EventArgs e)
        {
            var strQuestion = HwordApp.StringManager.GetString("IDS_DeleteFontListQuestion", true);
            var strCaption = (sender as Button).Caption;
            int nResult = Engine.Framework.WarningMessage(strQuestion, strCaption, 4);
            // Deletion goes ahead only when the warning box returns 6.
            if (nResult == 6)
            {
                List curCategoryList = Find("IDC_CurCategoryList", true) as List;
                if (curCategoryList == null)
                    return;
                int actIndex = 0;
                if (!orgCategoryIndex.TryGetValue(curCategoryList.SelectedItem.Caption, out actIndex))
                    return;

                RemoveOrgListIndex(curCategoryList.SelectedItem.Caption);
                categories[actIndex].Dispose();
                categories.RemoveAt(actIndex);
                var selIndex = curCategoryList.SelectedIndex;
                categoryNames.RemoveAt(selIndex);
                // Selection moves to the row above, or stays at row 0: deleting row 3 selects 2,
                // and deleting row 0 keeps 0.
                curCategoryList.SelectedIndex = (selIndex > 0) ? selIndex - 1 : selIndex;

                UpdateUiByCategorySelectChanged();
            }
        }

        // 글꼴 목록에서 선택한 글꼴을 제거하는 대화 상자
        void deleteFontBtn_Commanding(object sender, System.EventArgs e)
        {
            List activeList = Find("IDC_CurCategoryList", true) as List;
            // Indexing the map directly assumes the selected category's name is present.
            int actIndex = orgCategoryIndex[activeList.SelectedItem.Caption];
            List currFontList = Find("IDC_CurFontList", true) as List;
            var collection = currFontList.SelectedItems;
            var ds = categories[actIndex];
            for (int i = 0; i < collection.Count; i++)
            {
                string del_item = collection[i].Caption;
                for (int j = 0; j < ds.Count; j++)
                {
                    // Every entry whose caption matches a selected font is removed from the
                    // category with RemoveRef.
                    if (ds.GetAt(j).Caption.Equals(del_item))
                        categories[actIndex].RemoveRef(j);
                }
            }
        }

        // <원본 목록에서 글꼴 항목을 선택하면 이 함수가 실행된다.>
        void copyBtn_Commanding(object sender, System.EventArgs e)
        {
            List orgFontList = Find("IDC_OrgFontList", true) as List;
            var collection = orgFontList.SelectedItems;
            List activeList = Find("IDC_CurCategoryList", true) as List;
            int actIndex = orgCategoryIndex[activeList.SelectedItem.Caption];
            bool isDuplicated = false;
            for (int i = 0; i < collection.Count; i++)
            {
                var selItem = collection[i] as FontData;

                for (int j = 0; j < categories[actIndex].Count; j++)
                {
                    // Fonts are matched by caption only, so a font with the same name is never
                    // added twice.
                    if (collection[i].Caption.Equals(categories[actIndex].GetAt(j).Caption))
                    {
                        isDuplicated = true;
                        break;
                    }
                }
                // The flag is reset after each skipped font so the next font is checked afresh;
                // new entries are built from the source's caption, image, type and theme
                // description.
                if (isDuplicated) isDuplicated = false;
                else
                {
                    var img = selItem.Image;
                    categories[actIndex].Add(new FontData(selItem.Caption, img, selItem.FontType, selItem.ThemeDesc));
                }
            }
        }

        // 원본 목록에서 글꼴 항목을 전체 선택하면 이 함수가 실행된다.
        void copyAllBtn_Commanding(object sender, System.EventArgs e)
        {
            List orgFontList = Find("IDC_OrgFontList", true) as List;
            var actDs = orgFontList.ItemsSource;
            List activeList = Find("IDC_CurCategoryList", true) as List;
            int orgActIndex = orgCategoryIndex[activeList.SelectedItem.Caption];
            bool isDuplicated = false;
            // Same duplicate-skipping copy as copyBtn_Commanding, but over every row of the
            // original list; the count is read once before the loop.
            for (int i = 0, cnt = actDs.Count; i < cnt; i++)
            {
                var selItem = actDs.GetAt(i) as FontData;

                for (int j = 0; j < categories[orgActIndex].Count; j++)
                {
                    if (actDs.GetAt(i).Caption.Equals(categories[orgActIndex].GetAt(j).Caption))
                    {
                        isDuplicated = true;
                        break;
                    }
                }
                if (isDuplicated) isDuplicated = false;
                else
                {
                    var img = selItem.Image;
                    categories[orgActIndex].Add(new FontData(selItem.Caption, img, selItem.FontType, selItem.ThemeDesc));
                }
            }
        }
        public void RemoveOrgListIndex(string name)
        {
            if (!orgCategoryIndex.ContainsKey(name))
                return;

            // Example: with {A:0, B:1, C:2}, removing B leaves {A:0, C:1}. The loop reads keys
            // from a snapshot list rather than enumerating the dictionary it updates.
            int idx = orgCategoryIndex[name];
            orgCategoryIndex.Remove(name);

            // Entries past the removed index move down by one, keeping them in step with
            // categories.
            List<string> keyList = orgCategoryIndex.Keys.ToList<string>();
            for (int i = 0; i < orgCategoryIndex.Count; i++)
            {
                if (idx < orgCategoryIndex[keyList[i]])
                    orgCategoryIndex[keyList[i]]--;
            }
        }

        // <FontListAddEditDlg에서 다이얼로그 속성값을 Setting 함수>
        void SetFontListAddEditDlg(FontListAddEditDlg dlg, bool isAdd)
        {
            if (dlg == null)
                return;

            dlg.IsAddMode = isAdd;
            dlg.MsgBoxCaption = HwordApp.StringManager.GetString((isAdd) ? "IDS_AddFontList" : "IDS_EditFontList");

            if (dlg.DefaultCategoryList != null)
            {
                dlg.DefaultCategoryList.Clear();
                // Gives the dialog fresh copies of the built-in names and of all current category
                // captions so it can reject duplicates.
                foreach (var item in defaultCategoryNames)
                {
                    dlg.DefaultCategoryList.Add(item);
                }
            }

            List currCategoryList = Find("IDC_CurCategoryList", true) as List;

            if (dlg.CurCategoryList != null)
            {
                dlg.CurCategoryList.Clear();
                for (int i = 0; i < currCategoryList.Count; i++)
                {
                    dlg.CurCategoryList.Add(currCategoryList.GetItemAt(i).Caption);
                }
            }

            if (isAdd)
            {
                // The default name numbers one past the count of user categories: with two user
                // categories the dialog suggests the user-category string followed by " 3".
                int newCategoryNumber = 1;
                for (int i = 0; i < currCategoryList.Count; i++)
                {
                    if (isUserCategory(currCategoryList.GetItemAt(i).Caption))
                        newCategoryNumber++;
                }

                dlg.NewCategory = HwordApp.StringManager.GetString("IDS_CategoryUser") + string.Format(" {0}", newCategoryNumber);
            }
            else
            {
                // Edit mode prefills the dialog with the selected category's current name.
                dlg.NewCategory = currCategoryList.SelectedItem.Caption;
            }
        }
    }
}
