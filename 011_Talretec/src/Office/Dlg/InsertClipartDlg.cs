using System.Collections.Generic;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Clipart gallery: tabs with the standard cliparts, the shared ones and the downloaded ones,
    /// each a category list and an image list the program's site fills. Inserting writes the
    /// chosen images' paths into item 0 of the set (a string array) and lets the site insert them.
    /// </summary>
    public class InsertClipartDlg : ParameterSetDlg
    {
        public enum TabType
        {
            Standard = 0,
            Shared = 1,
            Download = 2,
            Interactive = 3,

            ALL_CLIP = Standard,
            DOC_CLIP = Shared,
            DOWNLOAD_CLIP = Download
        }

        /// <summary>
        /// The program's clipart store as the dialog uses it.
        /// </summary>
        public interface IInsertClipartSite
        {
            bool LoadCategoryList(TabType type);
            bool LoadImageList(TabType type);
            bool LoadDownloadContentsList();
            bool InitKeySearch();
            void InsertClipart();
            void SetLists(TabType type);
            string GetAppDirectory(TabType type, bool isUserData = false);
            Talretec.Controls.Image GetImage(string path);
            void SetSelectMouseMode();
        }

        /// <summary>
        /// Item of the set that carries the chosen images' paths.
        /// </summary>
        public const int ItemImagePaths = 0;

        private Tab tab;

        public IInsertClipartSite Site { get; set; }

        /// <summary>Section of the category files that lists the installed categories.</summary>
        public string SysSectionName { get; set; }

        /// <summary>Section of the category files that lists the user's categories.</summary>
        public string UserSectionName { get; set; }

        /// <summary>Folder the downloaded cliparts are kept in (ends with a separator).</summary>
        public string DownloadClipartDirectory { get; set; }

        public Widget StandardCategoryList { get; private set; }
        public Widget StandardImageList { get; private set; }
        public Widget SharedCategoryList { get; private set; }
        public Widget SharedImageList { get; private set; }
        public Widget DownloadImageList { get; private set; }

        public InsertClipartDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_insert_clipart_dlg.xml")
        {
            SysSectionName = "Category";
            UserSectionName = "UserCategory";
            DownloadClipartDirectory = engine.PathManager.AppDataOfficeDir + @"Clipart\Download\";
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            StandardCategoryList = Find("IDC_StandardCategoryList", true) as Widget;
            StandardImageList = Find("IDC_StandardImageList", true) as Widget;
            SharedCategoryList = Find("IDC_SharedCategoryList", true) as Widget;
            SharedImageList = Find("IDC_SharedImageList", true) as Widget;
            DownloadImageList = Find("IDC_DownloadImageList", true) as Widget;

            HookCategory(StandardCategoryList, TabType.Standard);
            HookCategory(SharedCategoryList, TabType.Shared);
            HookImages(StandardImageList);
            HookImages(SharedImageList);
            HookImages(DownloadImageList);

            tab = Find("IDC_ClipartTab", true) as Tab;
            if (tab != null)
            {
                tab.Commanding += (sender, e) => LoadTab(CurrentTab);
            }

            if (Site != null)
            {
                Site.InitKeySearch();
            }
            LoadTab(CurrentTab);
        }

        private TabType CurrentTab
        {
            get { return tab == null || tab.SelectedIndex < 0 ? TabType.Standard : (TabType)tab.SelectedIndex; }
        }

        private void LoadTab(TabType type)
        {
            if (Site == null)
            {
                return;
            }

            if (type == TabType.Download)
            {
                Site.LoadDownloadContentsList();
                return;
            }

            Site.SetLists(type);
            if (Site.LoadCategoryList(type))
            {
                Site.LoadImageList(type);
            }
        }

        private void HookCategory(Widget list, TabType type)
        {
            List widget = list as List;
            if (widget != null)
            {
                widget.Commanding += (sender, e) =>
                {
                    if (Site != null)
                    {
                        Site.SetLists(type);
                        Site.LoadImageList(type);
                    }
                };
            }
        }

        private void HookImages(Widget list)
        {
            List widget = list as List;
            if (widget != null)
            {
                widget.ItemClick += (sender, e) => Insert(widget);
            }
        }

        protected override void OnOK()
        {
            List images = (CurrentTab == TabType.Shared ? SharedImageList : CurrentTab == TabType.Download ? DownloadImageList : StandardImageList) as List;
            if (images != null && !Insert(images) && !IsModeless)
            {
                return;
            }

            base.OnOK();
        }

        /// <summary>
        /// Puts the selected images' paths (their tags) into the set; a modeless gallery inserts
        /// them at once through the site, a modal one leaves that to the actor after OK.
        /// </summary>
        private bool Insert(List images)
        {
            List<string> paths = new List<string>();
            if (images.SelectedItem != null && images.SelectedItem.Tag is string)
            {
                paths.Add((string)images.SelectedItem.Tag);
            }

            if (paths.Count == 0)
            {
                return false;
            }

            if (Set == null)
            {
                Set = new TalretecParameterSet(0);
            }

            TalretecParameterArray array = new TalretecParameterArray(paths.Count);
            for (int i = 0; i < paths.Count; ++i)
            {
                array.SetString(i, paths[i]);
            }
            Set.SetItemArray(ItemImagePaths, array);

            if (IsModeless && Site != null)
            {
                Site.InsertClipart();
            }
            return true;
        }
    }
}
