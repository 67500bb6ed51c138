/*
 * Runs the font-list setup dialog: fonts from source categories are copied into target categories,
 * and user categories can be added, renamed or deleted. OnInitDialog loads category data through
 * the engine's FontListInfoManager, then initControl fills the source combo and list, the target
 * category list and the target font list, and wires the buttons. The handlers share three
 * structures that must change together: categories, categoryNames shown in the target list, and
 * orgCategoryIndex, which maps a name to a position in categories. Edits stay in memory until OnOK
 * passes categories to the manager for saving.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Controls.Manager;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Hsl.Dlg
{
    internal sealed class FontListSetupDlg : Talretec.Office.Dlg.ParameterSetDlg
    {
        /// <summary>
        /// Target handlers look up the selected caption here, so every name in categoryNames needs
        /// a key; RemoveOrgListIndex keeps the values in step with removals from categories.
        /// </summary>
        private Dictionary<string, int> orgCategoryIndex;

        /// <summary>
        /// One data source per category; positions are the values stored in orgCategoryIndex.
        /// </summary>
        private List<DataSource> categories;

        /// <summary>
        /// Passed to the add/edit dialog so new names are checked against them.
        /// </summary>
        private List<string> defaultCategoryNames;

        /// <summary>
        /// Backing data for the target category list; it holds names only, while the fonts stay in
        /// categories.
        /// </summary>
        private DataSource categoryNames;

        /// <summary>
        /// Makes a second Dispose call return at once.
        /// </summary>
        private bool disposed;

        public FontListSetupDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_fontlist_setup_dlg.xml")
        {
        }

        //
        // 摘要:
        //     创建窗体共控制类成员回收。
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                if (orgCategoryIndex != null)
                {
                    orgCategoryIndex = null;
                }

                if (categories != null)
                {
                    // This disposes every category still in the list, including ones added in this
                    // dialog; deleted categories were already disposed and removed when they were
                    // deleted.
                    foreach (DataSource category in categories)
                    {
                        category.Dispose();
                    }

                    categories.Clear();
                    categories = null;
                }

                if (categoryNames != null)
                {
                    categoryNames.Dispose();
                    categoryNames = null;
                }
            }

            // The base cleanup runs even when disposing is false; the flag is set only afterwards.
            base.Dispose(disposing);
            disposed = true;
        }

        //
        // 摘要:
        //     对话框初始化后重写该方法
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // A zero pointer leaves the dialog with unfilled controls and null fields.
            IntPtr fontListInfoPtr = HslApp.Instance.Current.FrameProxy.GetFontListInfo();
            if (fontListInfoPtr == IntPtr.Zero)
                return;

            FontListInfoManager fontListInfoManager = (HslApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine).FontListInfoManager;
            if (fontListInfoPtr == IntPtr.Zero || fontListInfoManager == null)
                return;

            // Created only after both checks pass; initControl and every handler index into it.
            this.orgCategoryIndex = new Dictionary<string, int>();

            this.defaultCategoryNames = fontListInfoManager.GetDefaultProvideCategoryNames();
            // The pointer must be set and Init called before CreateCategories and before
            // initControl queries category counts.
            fontListInfoManager.SetFontListInfo(fontListInfoPtr);
            fontListInfoManager.Init();
            this.categories = fontListInfoManager.CreateCategories();
            foreach (DataSource dsType in categories)
            {
                // Each loaded category gets one reference, matching the increment addCategoryBtn
                // gives a new category.
                dsType.RefCount++;
            }
            // 初始化字体列表设置界面
            this.initControl();
        }

        //
        // 摘要:
        //     对话框将要关闭以前重写该方法进行数据保存处理
        protected override void OnOK()
        {
            (HslApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine).FontListInfoManager.SaveCategories(this.categories);
            // Closes only after the categories have been handed over for saving.
            base.OnOK();
        }

        /// <summary>
        /// 初始化字体列表设置界面
        /// </summary>
        private void initControl()
        {
            FontListInfoManager fontListInfoManager = (this.Engine as Talretec.Office.Controls.OfficeControlEngine).FontListInfoManager;
            if (fontListInfoManager == null)
                return;

            Combo orgCategoryCombo = this.Find("IDC_OrgCategoryCombo", true) as Talretec.Controls.Widgets.Combo;
            if (orgCategoryCombo != null)
            {
                // Manager index i becomes the map value, which later handlers use as a position in
                // categories.
                var categoryCount = fontListInfoManager.GetCategoryCount();
                for (int i = 0; i < categoryCount; i++)
                {
                    string name = string.Empty;
                    int count = -1;
                    fontListInfoManager.GetCategoryinfo(i, ref name, ref count);

                    // Theme and user categories are not offered as sources; empty names are
                    // skipped as well.
                    if (fontListInfoManager.IsThemeOrUserCategory(fontListInfoManager.GetEnumFontTypeToString(name)))
                        continue;

                    if (string.IsNullOrEmpty(name))
                        continue;

                    Data orgCategoryData = new Data();
                    orgCategoryData.Caption = name;
                    orgCategoryCombo.Add(orgCategoryData);
                    // A name that repeats across manager categories would make Dictionary.Add
                    // throw.
                    this.orgCategoryIndex.Add(name, i);
                }
                orgCategoryCombo.Commanding += orgCategoryCombo_Commanding;
                // Selects the first source category, so the lookup below has a caption to use.
                orgCategoryCombo.SelectedIndex = 0;
            }

            //source List
            List orgList = this.Find("IDC_OrgFontList", true) as List;
            if (orgList != null)
            {
                // The selected caption is turned back into the manager index to load that
                // category's fonts.
                int index = this.orgCategoryIndex[orgCategoryCombo.GetSelectedItem().Caption];
                this.LoadOrgList(orgList, index);
                orgList.Commanding += orgFontList_Commanding;
            }

            List curCategory = this.Find("IDC_CurCategoryList", true) as List;
            if (curCategory != null)
            {
                categoryNames = new DataSource(this.Engine);
                var categoryCount = fontListInfoManager.GetCategoryCount();
                for (int i = 0; i < categoryCount; i++)
                {
                    string name = string.Empty;
                    int count = -1;
                    fontListInfoManager.GetCategoryinfo(i, ref name, ref count);

                    // Besides theme and user categories, the target list also leaves out Recently
                    // and Favorite, although those may still have map entries from the combo loop.
                    if (fontListInfoManager.IsThemeOrUserCategory(fontListInfoManager.GetEnumFontTypeToString(name)))
                        continue;

                    CategoryType? categoryType = fontListInfoManager.ConvertStringToType(name);
                    if (categoryType == CategoryType.Recently)
                        continue;

                    categoryType = fontListInfoManager.ConvertStringToType(name);
                    if (categoryType == CategoryType.Favorite)
                        continue;

                    if (string.IsNullOrEmpty(name))
                        continue;

                    categoryNames.Add(new Data(name));
                }

                // Edit and delete stay disabled below until a selection change runs
                // UpdateUiByCategorySelectChanged.
                curCategory.ItemsSource = this.categoryNames;
                curCategory.SelectedIndex = 0;
                curCategory.Commanding += curCategoryList_Commanding;
            }

            //target List
            List curList = this.Find("IDC_CurFontList", true) as List;
            if (curList != null)
            {
                int index = this.orgCategoryIndex[curCategory.SelectedItem.Caption];
                // The list is bound straight to the category's data source, so copies and
                // deletions change the data that OnOK saves.
                AddFontList(curList, categories[index]);
                curList.Commanding += curFontList_Commanding;
            }

            Button addCategoryBtn = this.Find("IDC_AddCategory", true) as Talretec.Controls.Widgets.Button;
            if (addCategoryBtn != null)
            {
                addCategoryBtn.Commanding += addCategoryBtn_Commanding;
            }

            Button editCategoryBtn = this.Find("IDC_EditCategory", true) as Talretec.Controls.Widgets.Button;
            if (editCategoryBtn != null)
            {
                editCategoryBtn.Commanding += editCategoryBtn_Commanding;
                // Enabled only once a user category is selected.
                editCategoryBtn.IsEnabled = false;
            }

            Button deleteCategoryBtn = this.Find("IDC_DeleteCategory", true) as Talretec.Controls.Widgets.Button;
            if (deleteCategoryBtn != null)
            {
                deleteCategoryBtn.Commanding += deleteCategoryBtn_Commanding;
                deleteCategoryBtn.IsEnabled = false;
            }

            Button deleteFontBtn = this.Find("IDC_DeleteFont", true) as Talretec.Controls.Widgets.Button;
            if (deleteFontBtn != null)
            {
                deleteFontBtn.Commanding += deleteFontBtn_Commanding;
                deleteFontBtn.IsEnabled = false;
            }

            Button copyBtn = this.Find("IDC_Copy", true) as Talretec.Controls.Widgets.Button;
            if (copyBtn != null)
            {
                copyBtn.Commanding += copyBtn_Commanding;
                copyBtn.IsEnabled = false;
            }

            Button copyAllBtn = this.Find("IDC_AllCopy", true) as Talretec.Controls.Widgets.Button;
            if (copyAllBtn != null)
            {
                copyAllBtn.Commanding += copyAllBtn_Commanding;
            }
        }

        /// <summary>
        ///	将源类型字体添加到分类里
        /// </summary>
        /// <param name="list">外空类型窗体控件</param>
        /// <param name="ds">字体数据类</param>
        private void AddFontList(List list, DataSource ds)
        {
            // Selection is cleared before rebinding, so no stale index points into the new source.
            list.SelectedIndex = -1;
            list.ItemsSource = ds;
        }

        /// <summary>
        /// 将以前保存的字体表读取出来，添加到字体列表中
        /// </summary>
        /// <param name="list">源类型窗体控件</param>
        /// <param name="index">字体索引</param>
        private void LoadOrgList(List list, int index)
        {
            list.SelectedIndex = -1;
            // The source list is rebuilt from the manager each time, so it always shows that
            // category's stored fonts, not the edits made in target categories.
            list.Clear();

            FontListInfoManager fontListInfoManager = (this.Engine as Talretec.Office.Controls.OfficeControlEngine).FontListInfoManager;
            DataSource ds = new DataSource(this.Engine);
            var count = fontListInfoManager.GetFontListCount(index);
            for (int i = 0; i < count; i++)
            {
                FontData data = fontListInfoManager.GetFontData(index, i);
                // Null font entries are skipped, so the list can be shorter than count.
                if (data != null)
                {
                    ds.Add(data);
                }
            }
            list.ItemsSource = ds;
        }

        /// <summary>
        /// Returns false for six built-in category names read from the string table and true for
        /// any other name, using an exact Equals. The result enables edit and delete, and it is
        /// counted to number new default names. For example, a name equal to the IDS_CategoryBody
        /// text returns false.
        /// </summary>
        private bool isUserCategory(string categoryName)
        {
            if (categoryName.Equals(this.Engine.StringManager.GetString("IDS_CategoryAll", false)))
            {
                return false;
            }

            if (categoryName.Equals(this.Engine.StringManager.GetString("IDS_CategoryHead", false)))
            {
                return false;
            }

            if (categoryName.Equals(this.Engine.StringManager.GetString("IDS_CategoryBody", false)))
            {
                return false;
            }

            if (categoryName.Equals(this.Engine.StringManager.GetString("IDS_CategoryDesign", false)))
            {
                return false;
            }

            if (categoryName.Equals(this.Engine.StringManager.GetString("IDS_CategoryOffice", false)))
            {
                return false;
            }

            if (categoryName.Equals(this.Engine.StringManager.GetString("IDS_CategorySystem", false)))
            {
                return false;
            }

            return true;
        }

        //
        // 摘要:
        //     通用字体目录选中改变时更新其他控件的使能状态
        private void UpdateUiByCategorySelectChanged()
        {
            List curCategoryForCurList = this.Find("IDC_CurCategoryList", true) as List;
            Button editCategoryBtn = this.Find("IDC_EditCategory", true) as Button;
            Button deleteCategoryBtn = this.Find("IDC_DeleteCategory", true) as Button;
            Button deleteFontBtn = this.Find("IDC_DeleteFont", true) as Button;

            // Edit and delete are enabled only while a user category is selected.
            if (curCategoryForCurList.SelectedItem != null && isUserCategory(curCategoryForCurList.SelectedItem.Caption))
            {
                editCategoryBtn.IsEnabled = true;
                deleteCategoryBtn.IsEnabled = true;
            }
            else
            {
                editCategoryBtn.IsEnabled = false;
                deleteCategoryBtn.IsEnabled = false;
            }

            List curList = this.Find("IDC_CurFontList", true) as List;
            // With nothing selected, the font list keeps its previous binding.
            if (curCategoryForCurList.SelectedItem != null)
            {
                int index = this.orgCategoryIndex[curCategoryForCurList.SelectedItem.Caption];
                AddFontList(curList, categories[index]);
                // Rebinding clears the font selection, so there is nothing to delete yet.
                deleteFontBtn.IsEnabled = false;
            }
        }

        // 摘要:
        //     源类型目录切换时
        private void orgCategoryCombo_Commanding(object sender, EventArgs e)
        {
            Combo orgCategoryCombo = sender as Combo;
            // The new source has no selection after reloading, so copy is disabled.
            int index = this.orgCategoryIndex[orgCategoryCombo.GetSelectedItem().Caption];

            Button copyBtn = this.Find("IDC_Copy", true) as Button;
            List orgList = this.Find("IDC_OrgFontList", true) as List;
            this.LoadOrgList(orgList, index);
            copyBtn.IsEnabled = false;
        }

        // 摘要:
        //     源类型字体列表中字体选中时
        private void orgFontList_Commanding(object sender, EventArgs e)
        {
            List orfList = sender as List;
            Button copyBtn = this.Find("IDC_Copy", true) as Button;
            // -1 means no font is selected.
            if (orfList.SelectedIndex > -1)
            {
                copyBtn.IsEnabled = true;
            }
            else
            {
                copyBtn.IsEnabled = false;
            }
        }

        // 摘要:
        //     目标字体分类切换时
        private void curCategoryList_Commanding(object sender, EventArgs e)
        {
            this.UpdateUiByCategorySelectChanged();
        }

        // 摘要:
        //     目标分类中字体选中时
        private void curFontList_Commanding(object sender, EventArgs e)
        {
            List curList = sender as List;
            Button deleteFontBtn = this.Find("IDC_DeleteFont", true) as Button;
            if (curList.SelectedIndex > -1)
            {
                deleteFontBtn.IsEnabled = true;
            }
            else
            {
                deleteFontBtn.IsEnabled = false;
            }
        }

        //
        // 摘要:
        //     添加分类按钮，添加分类到分类表中，并更新选中的分类
        private void addCategoryBtn_Commanding(object sender, EventArgs e)
        {
            FontListAddEditDlg fontListAddEditDlg = new FontListAddEditDlg(this.Engine);

            this.SetFontListAddEditDlg(fontListAddEditDlg, true);
            if (fontListAddEditDlg.ShowDialog() == true)
            {
                // A new empty category. Its map value is taken from Count before Add, so it equals
                // its index; for example, with 8 categories it is stored at 8.
                DataSource data = new DataSource(this.Engine);
                data.Name = fontListAddEditDlg.NewCategory;
                orgCategoryIndex.Add(data.Name, categories.Count);
                categories.Add(data);
                data.RefCount++;
                // Appended last, so selecting Count - 1 below selects it.
                categoryNames.Add(fontListAddEditDlg.NewCategory);

                List curCategoryList = this.Find("IDC_CurCategoryList", true) as List;
                if (curCategoryList != null)
                {
                    curCategoryList.SelectedIndex = curCategoryList.Count - 1;
                }

                // Binds the target font list to the new empty category and refreshes the buttons.
                this.UpdateUiByCategorySelectChanged();
            }
        }

        //
        // 摘要:
        //     编辑分类按钮，用于更改字体分类的名字，避免重名
        private void editCategoryBtn_Commanding(object sender, EventArgs e)
        {
            FontListAddEditDlg fontListAddEditDlg = new FontListAddEditDlg(this.Engine);

            this.SetFontListAddEditDlg(fontListAddEditDlg, false);

            if (fontListAddEditDlg.ShowDialog() == true)
            {
                List curCategory = this.Find("IDC_CurCategoryList", true) as List;
                if (curCategory == null)
                    return;

                // Renaming moves the category to the end. For example, renaming index 3 of 10
                // shifts keys 4 to 9 down to 3 to 8, RemoveAt(3) leaves 9 items, and the new name
                // maps to 9 where the category is appended.
                int index = this.orgCategoryIndex[curCategory.SelectedItem.Caption];
                DataSource category = categories[index];

                // Must run before RemoveAt so that the shifted map matches the shortened list.
                RemoveOrgListIndex(category.Name);
                categories.RemoveAt(index);
                // Uses the visible selected index, which can differ from the map index because the
                // target list omits some categories.
                categoryNames.RemoveAt(curCategory.SelectedIndex);
                // The same data source object is kept, so its fonts survive the rename.
                category.Name = fontListAddEditDlg.NewCategory;
                // After the removal the list count equals the index the appended category will
                // have.
                orgCategoryIndex.Add(fontListAddEditDlg.NewCategory, categories.Count);

                categories.Add(category);
                categoryNames.Add(fontListAddEditDlg.NewCategory);
                // Selects the renamed entry, which is now last.
                curCategory.SelectedIndex = curCategory.Count - 1;

                UpdateUiByCategorySelectChanged();
            }
        }

        // 摘要:
        //     删除分类按钮，删除目标类型分类，并更新后面的项
        private void deleteCategoryBtn_Commanding(object sender, EventArgs e)
        {
            string question = HslApp.StringManager.GetString("IDS_DeleteFontListQuestion", true);
            string caption = (sender as Button).Caption;
            int button = Talretec.Controls.Framework.MB_YESNO;

            if (this.Engine.Framework.WarningMessage(question, caption, button) == Talretec.Controls.Framework.IDYES)
            {
                List curCategory = this.Find("IDC_CurCategoryList", true) as List;
                if (curCategory == null)
                    return;

                // The index is read before RemoveOrgListIndex deletes the key.
                int index = this.orgCategoryIndex[curCategory.SelectedItem.Caption];

                RemoveOrgListIndex(curCategory.SelectedItem.Caption);
                // Disposed here because, once removed from categories, Dispose no longer reaches
                // it.
                categories[index].Dispose();
                categories.RemoveAt(index);
                int curSelIdx = curCategory.SelectedIndex;
                categoryNames.RemoveAt(curSelIdx);
                // Selects the previous entry, or stays at 0 when the first entry was deleted. For
                // example, deleting item 2 selects 1.
                curCategory.SelectedIndex = curSelIdx > 0 ? curSelIdx - 1 : curSelIdx;

                UpdateUiByCategorySelectChanged();
            }
        }

        //
        // 摘要:
        //     删除字体按钮，删除目标字体分类的字体
        private void deleteFontBtn_Commanding(object sender, EventArgs e)
        {
            List curCategory = this.Find("IDC_CurCategoryList", true) as List;
            // Locates the data source behind the target font list.
            int categoryIndex = this.orgCategoryIndex[curCategory.SelectedItem.Caption];

            List curList = this.Find("IDC_CurFontList", true) as List;
            IList<Data> data = curList.SelectedItems;

            DataSource categoryDS = categories[categoryIndex];
            // For each selected font, entries in the category with the same caption are removed
            // through RemoveRef.
            for (int i = 0; i < data.Count; i++)
            {
                string fontName = data[i].Caption;
                for (int j = 0; j < categoryDS.Count; j++)
                {
                    if (categoryDS.GetAt(j).Caption.Equals(fontName))
                    {
                        categories[categoryIndex].RemoveRef(j);
                    }
                }
            }
        }

        // 摘要:
        //     复制按钮，复制源类型分类中选中的字体到目标类型分类中
        private void copyBtn_Commanding(object sender, EventArgs e)
        {
            List orgList = this.Find("IDC_OrgFontList", true) as List;
            IList<Data> data = orgList.SelectedItems;

            List curCategory = this.Find("IDC_CurCategoryList", true) as List;
            int categoryIndex = this.orgCategoryIndex[curCategory.SelectedItem.Caption];
            // Reset after every skipped font, so the flag applies to one source font only.
            bool isDuplicate = false;

            for (int i = 0; i < data.Count; i++)
            {
                FontData organData = data[i] as FontData;

                // Skips a font whose caption already appears in the target. For example, copying
                // "A" and "B" into a target that holds "B" adds only "A".
                for (int j = 0; j < categories[categoryIndex].Count; j++)
                {
                    if (data[i].Caption.Equals(categories[categoryIndex].GetAt(j).Caption))
                    {
                        isDuplicate = true;
                        break;
                    }
                }

                if (isDuplicate)
                {
                    isDuplicate = false;
                    continue;
                }

                Image image = organData.Image;
                // The target gets a new FontData built from the source fields, not the source item
                // itself.
                categories[categoryIndex].Add(new FontData(organData.Caption, image, organData.FontType, organData.ThemeDesc));
            }
        }

        // 摘要:
        //     复制按钮，复制所有的源类型分类中的字体到目标类型分类中
        private void copyAllBtn_Commanding(object sender, EventArgs e)
        {
            List orgList = this.Find("IDC_OrgFontList", true) as List;
            // Takes the whole source list for the selected source category, not only the
            // selection.
            DataSource dataSource = orgList.ItemsSource;

            List curCategory = this.Find("IDC_CurCategoryList", true) as List;
            int categoryIndex = this.orgCategoryIndex[curCategory.SelectedItem.Caption];
            bool isDuplicate = false;

            // Read once; the loop adds to the target, not to the source.
            int count = dataSource.Count;
            for (int i = 0; i < count; i++)
            {
                FontData organData = dataSource.GetAt(i) as FontData;

                for (int j = 0; j < categories[categoryIndex].Count; j++)
                {
                    if (dataSource.GetAt(i).Caption.Equals(categories[categoryIndex].GetAt(j).Caption))
                    {
                        isDuplicate = true;
                        break;
                    }
                }

                if (isDuplicate)
                {
                    isDuplicate = false;
                    continue;
                }

                Image image = organData.Image;
                // Same caption check and copy as copyBtn_Commanding, applied to every source font.
                categories[categoryIndex].Add(new FontData(organData.Caption, image, organData.FontType, organData.ThemeDesc));
            }
        }

        /// <summary>
        /// 删除分类列表中相应的分类
        /// </summary>
        /// <param name="name">分类名字</param>
        public void RemoveOrgListIndex(string name)
        {
            // An unknown name leaves the map unchanged.
            if (!orgCategoryIndex.ContainsKey(name))
            {
                return;
            }

            int index = orgCategoryIndex[name];
            orgCategoryIndex.Remove(name);

            // Shifts the indexes of entries that came after the removed one down by one, matching
            // the removal from the category list.
            List<string> keys = orgCategoryIndex.Keys.ToList();
            // Keys are copied to a list first so values can be changed while looping. For example,
            // {A:0, B:1, C:2} with B removed becomes {A:0, C:1}.
            for (int i = 0; i < keys.Count; i++)
            {
                if (index < orgCategoryIndex[keys[i]])
                {
                    orgCategoryIndex[keys[i]]--;
                }
            }
        }

        /// <summary>
        /// 创建并初始化字体列表数据编辑对话框
        /// </summary>
        /// <param name="dlg">对话框</param>
        /// <param name="isAdd">编辑模式为(true)添加,为(false)编辑。</param>
        private void SetFontListAddEditDlg(FontListAddEditDlg dlg, bool isAdd)
        {
            if (dlg == null)
                return;

            dlg.IsAddMode = isAdd;
            // In edit mode this text also becomes the dialog title.
            dlg.MsgBoxCaption = HslApp.StringManager.GetString(isAdd ? "IDS_AddFontList" : "IDS_EditFontList", false);

            if (dlg.DefaultCategoryList != null)
            {
                dlg.DefaultCategoryList.Clear();
                foreach (string name in defaultCategoryNames)
                {
                    dlg.DefaultCategoryList.Add(name);
                }
            }

            List curCategory = this.Find("IDC_CurCategoryList", true) as List;
            if (dlg.CurCategoryList != null)
            {
                dlg.CurCategoryList.Clear();
                // All visible target names go to the duplicate check; in edit mode this includes
                // the category's own name, so confirming it unchanged is rejected.
                for (int i = 0; i < curCategory.Count; i++)
                {
                    dlg.CurCategoryList.Add(curCategory.GetItemAt(i).Caption);
                }
            }

            if (isAdd)
            {
                // The suggested number is one more than the count of user categories; for example,
                // with two user categories the suffix is 3.
                int index = 1;
                for (int i = 0; i < curCategory.Count; i++)
                {
                    if (isUserCategory(curCategory.GetItemAt(i).Caption))
                    {
                        index++;
                    }
                }

                dlg.NewCategory = HslApp.StringManager.GetString("IDS_CategoryUser", false)
                    + string.Format(" {0}", index);
            }
            else
            {
                // Edit mode fills in the selected category's current name.
                dlg.NewCategory = curCategory.SelectedItem.Caption;
            }
        }
    }
}
