/*
 * Lets the user choose a label sheet layout from templates and writes its page and label sizes
 * into the dialog's parameter set. A template manager reads categories and items from label.ini
 * under a shared path and a user path chosen by culture. The category combo lists the sorted
 * category ids, and the item list shows the chosen category's items. Each item's value is a
 * comma-separated record of twelve integers; ConvertToLabelInfo parses it into LABELITEM,
 * FillParameter converts it to twips, and DisplayLabelInfo shows it in millimetres.
 * GetLabelItemInfo fills the same set from the category and item remembered as application
 * properties, without touching the controls.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using Talretec.Util;

namespace Hword.Dlg
{
    internal sealed class LabelOptionDlg : ParameterSetDlg
    {
        /// <summary>
        /// Slot numbers in the parameter set. FillParameter writes the page, margin, size, pitch
        /// and count slots, and the two name slots remember the last category and item.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            ID_LablePpageWidth = 0,
            ID_LablePpageHeight = 1,
            ID_LablePpageTopMargin = 2,
            ID_LablePpageLeftMargin = 3,
            ID_LablePpagePortrait = 4,

            ID_LableWidth = 5,
            ID_LableHeight = 6,
            ID_LableHorizontalPitch = 7,
            ID_LableVerticalPitch = 8,
            ID_LableRowCount = 9,

            ID_LableColCount = 10,
            ID_CategoryName = 11,
            ID_ItemName = 12,
        }

        /// <summary>
        /// The field order matches the order of the twelve comma-separated numbers in a template
        /// record, which ConvertToLabelInfo reads by position.
        /// </summary>
        public struct LABELITEM
        {
            public int topmargin; //상단 여백
            public int leftmargin; //좌측 여백
            public int boxwidth; //라벨 폭
            public int boxlength; //라벨 높이
            public int boxmarginhor; //라벨 좌우 간격
            public int boxmarginver; //라벨 위아래 간격
            public int boxrow; //라벨 행 개수
            public int boxcol; //라벨 열 개수
            /// <summary>
            /// A value of 1 writes 0 to the portrait slot and shows page width before length. Any
            /// other value writes 1 and shows length first.
            /// </summary>
            public int landscape; //용지 방향 portrait 1 landscape 0
            public int pagewid; //용지 폭
            public int pagelen; //용지 높이
            public int textgap; //라벨간 텍스트 간격
        }

        public enum SetId
        {
            Main = 0,
        }

        /// <summary>
        /// Created in the constructor. LoadCategory configures and loads it, and LoadItem(category)
        /// is called on it before item ids and values are read.
        /// </summary>
        HwordAppModule.CHwordLabelTemplateMgr templateManager;
        /// <summary>
        /// The same name serves category and item lookups, and LoadCategory sets it as both section
        /// names.
        /// </summary>
        string sectionName;

        Combo categoryCombo;
        List itemList;

        Label heightLabel;
        Label widthLabel;
        Label pageSizeLabel;
        Label rowColLabel;

        /// <summary>
        /// Makes Dispose do its work only once; later calls return at once.
        /// </summary>
        bool disposed = false;

        public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;
        public event Func<TalretecParameterSet, TalretecParameterSet> ToDlgSet;

        public LabelOptionDlg(Engine engine)
            : base(engine, @"hword_label_option_dlg.xml")
        {
            this.templateManager = new CHwordLabelTemplateMgr();
            this.sectionName = "[CATEGORY]";
        }
		/// <summary>
		/// Event cleanup runs only when disposing is true. The flag is set after the base call, so
		/// a second call does nothing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}
			if (disposing)
			{
				this.UnregisterEvent();
			}
			base.Dispose(disposing);
			this.disposed = true;
		}
		private void UnregisterEvent()
		{
            ToEngineSet.Dispose();
            ToDlgSet.Dispose();
		}

		/// <summary>
		/// If there is no template manager, the dialog closes before any control is looked up.
		/// </summary>
		protected override void OnInitDialog()
        {
            base.OnInitDialog();

            if (this.templateManager == null)
            {
                base.Close();
                return;
            }

            InitComponent();
        }

        /// <summary>
        /// Handlers are wired before the first load so that CategoryCombo_Commanding, called
        /// directly, fills the item list and the size labels. When no category loads, both lists
        /// stay empty.
        /// </summary>
        void InitComponent()
        {
            categoryCombo = Find("IDC_COMBO_LabelCategory", true) as Combo;
            if (categoryCombo != null)
            {
                categoryCombo.Commanding += CategoryCombo_Commanding;
            }

            itemList = Find("IDC_LIST_LabelItem", true) as List;
            if (itemList != null)
            {
                itemList.Commanding += ItemList_Commanding;
            }

            Label label = Find("IDC_LABEL_RowColTitle", true) as Label;
            if (label != null)
            {
                label.Caption = HwordApp.StringManager.GetString("IDS_Row") + " x " + HwordApp.StringManager.GetString("IDS_Col");
            }

            heightLabel = Find("IDC_LABEL_Height", true) as Label;
            widthLabel = Find("IDC_LABEL_Width", true) as Label;
            pageSizeLabel = Find("IDC_LABEL_PageSize", true) as Label;
            rowColLabel = Find("IDC_LABEL_RowCol", true) as Label;
			// LoadCategory must succeed before RefreshCategory, which reads category ids from the
			// loaded manager.
			if (LoadCategory())
			{
				RefreshCategory();
				CategoryCombo_Commanding(null, null);
			}

            Button addinButton = Find("IDC_AddIn", true) as Button;
            if (addinButton != null)
            {
                // The add-in button is hidden when both framework options are set or when
                // categories already exist. It is wired only when the combo is empty, so its
                // handler later fills an empty combo.
                if (Engine.Framework.IsOption("TalroTo") && Engine.Framework.IsOption("LightSize"))
                {
                    addinButton.Visibility = AttrType.Visibility.Hide;
                }
                else if (categoryCombo.Count > 0)
                {
                    addinButton.Visibility = AttrType.Visibility.Hide;
                }
                else
                {
                    addinButton.Commanding += AddInButton_Commanding;
                }
            }
        }

        /// <summary>
        /// Writes one template into Set. Each pitch is the label size plus the gap, and both terms
        /// are converted and cut to int before adding; for example 1000 and 200 twips give a pitch
        /// of 1200. Row and column counts are stored as read, without conversion.
        /// </summary>
        void FillParameter(LABELITEM labelInfo)
        {
            // Template values are in TALRETEC units and are stored as twips here.
            Set.SetInt((int)ItemId.ID_LablePpageWidth, (int)StyleType.StyleValueType.TWIP, (int)HwordUnitConverter.ConvertHncunitToTwip(labelInfo.pagewid));
            Set.SetInt((int)ItemId.ID_LablePpageHeight, (int)StyleType.StyleValueType.TWIP, (int)HwordUnitConverter.ConvertHncunitToTwip(labelInfo.pagelen));
            Set.SetInt((int)ItemId.ID_LablePpageTopMargin, (int)StyleType.StyleValueType.TWIP, (int)HwordUnitConverter.ConvertHncunitToTwip(labelInfo.topmargin));
            Set.SetInt((int)ItemId.ID_LablePpageLeftMargin, (int)StyleType.StyleValueType.TWIP, (int)HwordUnitConverter.ConvertHncunitToTwip(labelInfo.leftmargin));
            // A landscape value of 1 stores 0 in the portrait slot; every other value stores 1.
            Set.SetInt((int)ItemId.ID_LablePpagePortrait, (int)StyleType.StyleValueType.ENUMERATED, (labelInfo.landscape == 1) ? 0 : 1);

            Set.SetFloat((int)ItemId.ID_LableWidth, (int)StyleType.StyleValueType.LENGTH, (float)(int)HwordUnitConverter.ConvertHncunitToTwip(labelInfo.boxwidth));
            Set.SetFloat((int)ItemId.ID_LableHeight, (int)StyleType.StyleValueType.LENGTH, (float)(int)HwordUnitConverter.ConvertHncunitToTwip(labelInfo.boxlength));
            Set.SetFloat((int)ItemId.ID_LableHorizontalPitch, (int)StyleType.StyleValueType.LENGTH, (float)((int)HwordUnitConverter.ConvertHncunitToTwip(labelInfo.boxwidth) + (int)HwordUnitConverter.ConvertHncunitToTwip(labelInfo.boxmarginhor)));
            Set.SetFloat((int)ItemId.ID_LableVerticalPitch, (int)StyleType.StyleValueType.LENGTH, (float)((int)HwordUnitConverter.ConvertHncunitToTwip(labelInfo.boxlength) + (int)HwordUnitConverter.ConvertHncunitToTwip(labelInfo.boxmarginver)));
            Set.SetInt((int)ItemId.ID_LableRowCount, (int)StyleType.StyleValueType.TWIP, labelInfo.boxrow);

            Set.SetInt((int)ItemId.ID_LableColCount, (int)StyleType.StyleValueType.TWIP, labelInfo.boxcol);
        }

        /// <summary>
        /// Reads the category ids in the manager's order, sorts them with the default string
        /// comparer and appends them to the combo. It then restores the category saved in Set,
        /// falling back to index 0 when that category is absent or not found.
        /// </summary>
        void RefreshCategory()
        {
            int categoryCount = templateManager.GetCategoryIdCount(sectionName);
            string[] itemSorting = new string[categoryCount];
            for (int i = 0; i < templateManager.GetCategoryIdCount(sectionName); i++)
            {
                itemSorting[i] = templateManager.GetCategoryIdStr(sectionName, i);
            }

            Array.Sort(itemSorting);
            foreach (string id in itemSorting)
            {
                categoryCombo.Add(new Data(id));
            }

            int categoryIndex = 0;
            if (Set.ItemExist((int)ItemId.ID_CategoryName) == true)
            {
                string categoryName = Set.GetString((int)ItemId.ID_CategoryName);
                categoryIndex = categoryCombo.GetItemIndex(categoryName);
            }

            categoryCombo.SelectedIndex = (categoryIndex > -1) ? categoryIndex : 0;
        }

        /// <summary>
        /// Returns false for an empty culture name. ko-KR keeps its own folder and every other
        /// culture uses en-US, so ja-JP, for example, loads the en-US templates.
        /// </summary>
        bool LoadCategory()
        {
            string language = this.Engine.PathManager.CultureName;
            if (string.IsNullOrEmpty(language))
            {
                return false;
            }
            if (!language.Equals("ko-KR"))
            {
                // 지원언어가 아닐 경우 영어로 처리
                language = "en-US";
            }

            // The ${...} prefixes are passed to the manager as written. The second path is the
            // user folder that SetPath receives alongside the shared one.
            string sharedPath = @"${SharedData}\LabelTemplate\" + language + "";
            string overritePath = @"${UserSharedData}\LabelTemplate\" + language + "";
            this.templateManager.SetPath(sharedPath, overritePath);

            this.templateManager.SetSectionName(this.sectionName, this.sectionName);
            this.templateManager.SetCategoryIniName("label.ini");

            if (!this.templateManager.LoadCategory())
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Loads the selected category's items, records the category in Set, refills the item list
        /// and restores the item saved in Set, or else the first item. It does not update the size
        /// labels; CategoryCombo_Commanding does that next.
        /// </summary>
        void LoadItem()
        {
            string category = categoryCombo.GetSelectedItem().Caption;

            this.templateManager.LoadItem(category);
            Set.SetString((int)ItemId.ID_CategoryName, category);

            itemList.Clear();
            for (int i = 0; i < this.templateManager.GetItemIdCount(sectionName); i++)
            {
            	itemList.Add(new Data(this.templateManager.GetItemIdStr(sectionName, i)));
            }

            int itemIndex = 0;
            if (Set.ItemExist((int)ItemId.ID_ItemName) == true)
            {
            	string itemName = Set.GetString((int)ItemId.ID_ItemName);
                itemIndex = itemList.GetFirstItemIndex(itemName);
            }

            itemList.SelectedIndex = (itemIndex != -1) ? itemIndex : 0;
        }

        /// <summary>
        /// Reads the first twelve comma-separated fields by position into the struct and ignores
        /// any fields beyond twelve. Fewer than twelve fields raise IndexOutOfRangeException, and a
        /// non-numeric field raises FormatException from Convert.ToInt32, so the caller gets an
        /// exception rather than false. For "10,20,…", topmargin becomes 10 and leftmargin 20.
        /// </summary>
        bool ConvertToLabelInfo(string info, ref LABELITEM labelInfo)
        {
            string[] infoStr = info.Split(',');
            for (int i = 0; i < 12; ++i)
            {
                string src = infoStr[i];
                int value = Convert.ToInt32(src);

                switch (i)
                {
                    case 0:
                        labelInfo.topmargin = value;
                        break;
                    case 1:
                        labelInfo.leftmargin = value;
                        break;
                    case 2:
                        labelInfo.boxwidth = value;
                        break;
                    case 3:
                        labelInfo.boxlength = value;
                        break;
                    case 4:
                        labelInfo.boxmarginhor = value;
                        break;
                    case 5:
                        labelInfo.boxmarginver = value;
                        break;
                    case 6:
                        labelInfo.boxrow = value;
                        break;
                    case 7:
                        labelInfo.boxcol = value;
                        break;
                    case 8:
                        labelInfo.landscape = value;
                        break;
                    case 9:
                        labelInfo.pagewid = value;
                        break;
                    case 10:
                        labelInfo.pagelen = value;
                        break;
                    case 11:
                        labelInfo.textgap = value;
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Fills Set from the remembered category and item properties. If the category fails to
        /// load, the first category id is tried, in the manager's own order rather than the sorted
        /// combo order. If the item name is not found, the first item's value and name are used
        /// instead. Set then receives the converted sizes and the names actually used.
        /// </summary>
        public bool GetLabelItemInfo()
        {
            string category = HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordApp.PropertyId.HPP_Category);
            string item = HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordApp.PropertyId.HPP_Item);

            if (!LoadCategory())
            {
                return false;
            }

            string CategorySectionName = "[CATEGORY]";

            // 로드 카테고리 실패
            if (!this.templateManager.LoadItem(category))
            {
                category = templateManager.GetCategoryIdStr(CategorySectionName, 0);
                if (!templateManager.LoadItem(category))
                {
                    return false;
                }
            }

            string info = this.templateManager.GetItemValueStrForName(CategorySectionName, item);
            // A null value is handled as an item name that is not found in the loaded category.
            if (info == null)
            {
                info = this.templateManager.GetItemValueStrForIndex(CategorySectionName, 0);
                item = this.templateManager.GetItemIdStr(CategorySectionName, 0);
            }

            LABELITEM labelInfo = new LABELITEM();
            if (!ConvertToLabelInfo(info, ref labelInfo))
            {
                return false;
            }

            FillParameter(labelInfo);
            Set.SetString((int)ItemId.ID_CategoryName, category);
            Set.SetString((int)ItemId.ID_ItemName, item);

            return true;
        }

        /// <summary>
        /// Records the selected item name in Set as a side effect, so the choice is kept even
        /// before the sizes are parsed.
        /// </summary>
        string GetSelectedItemData()
        {
            string itemName = itemList.SelectedItem.Caption;
            Set.SetString((int)ItemId.ID_ItemName, itemName);

            return this.templateManager.GetItemValueStrForName(sectionName, itemName);
        }

        bool UpdateLabelInfo(ref LABELITEM labelInfo)
        {
            string info = GetSelectedItemData();
            if (ConvertToLabelInfo(info, ref labelInfo))
            {
                FillParameter(labelInfo);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts each length to twips, then to millimetres, and formats it with one decimal, so
        /// 54.96 mm shows as "55.0 mm". With landscape 1 the page size lists width first, otherwise
        /// length first. Rows and columns show as, for example, "8 x 2".
        /// </summary>
        void DisplayLabelInfo(LABELITEM labelInfo)
        {
            float fboxlen = HwordUnitConverter.ConvertTwipToMilli(HwordUnitConverter.ConvertHncunitToTwip(labelInfo.boxlength));
            float fboxwid = HwordUnitConverter.ConvertTwipToMilli(HwordUnitConverter.ConvertHncunitToTwip(labelInfo.boxwidth));
            float fpagewid = HwordUnitConverter.ConvertTwipToMilli(HwordUnitConverter.ConvertHncunitToTwip(labelInfo.pagewid));
            float fpagelen = HwordUnitConverter.ConvertTwipToMilli(HwordUnitConverter.ConvertHncunitToTwip(labelInfo.pagelen));

            heightLabel.Caption = string.Format("{0:F1} mm", fboxlen);
            widthLabel.Caption = string.Format("{0:F1} mm", fboxwid);
            if (labelInfo.landscape == 1)
            {
                pageSizeLabel.Caption = string.Format("{0:F1} mm x {1:F1} mm ", fpagewid, fpagelen);
            }
            else
            {
                pageSizeLabel.Caption = string.Format("{0:F1} mm x {1:F1} mm ", fpagelen, fpagewid);
            }
            rowColLabel.Caption = string.Format("{0:D} x {1:D}", labelInfo.boxrow, labelInfo.boxcol);
        }

        /// <summary>
        /// A category change reloads the items and then refreshes the size labels for the newly
        /// selected item.
        /// </summary>
        void CategoryCombo_Commanding(object sender, EventArgs e)
        {
            LoadItem();
            ItemList_Commanding(null, null);
        }

        /// <summary>
        /// On failure the four labels are blanked so that no sizes from an earlier item remain.
        /// </summary>
        void ItemList_Commanding(object sender, EventArgs e)
        {
            LABELITEM labelInfo = new LABELITEM();
            if (UpdateLabelInfo(ref labelInfo))
            {
                DisplayLabelInfo(labelInfo);
            }
            else
            {
                heightLabel.Caption = "";
                widthLabel.Caption = "";
                pageSizeLabel.Caption = "";
                rowColLabel.Caption = "";
            }
        }

        /// <summary>
        /// After a successful add-in download, the categories are reloaded and listed, the first
        /// selection is shown and the clicked button is hidden. If either the download or the
        /// reload fails, nothing changes.
        /// </summary>
        private void AddInButton_Commanding(object sender, EventArgs e)
        {
            if (InternalAddin.TalretecDownloadInternalAddin(@"IDS_LabelTemplateDlg"))
            {
                if (LoadCategory())
                {
                    RefreshCategory();
                    CategoryCombo_Commanding(null, null);
                    var button = sender as Button;
                    button.Visibility = AttrType.Visibility.Hide;
                }
            }
        }
    }
}
