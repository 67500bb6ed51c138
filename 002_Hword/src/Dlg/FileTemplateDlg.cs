/*
 * Implements the template picker dialog for Hword, with three tabs: recently used templates,
 * templates grouped by category, and downloaded forms. OnInitDialog fills the lists from
 * CHwordFileTemplateMgr and the asset info, and wires every control event to a handful of
 * On...Selected methods. Those methods resolve the selected row to a file path and call
 * SetPreviewImage. SetPreviewImage either shows a cached PNG or starts HwordThumbnail.exe to
 * render one, throttled to two processes at a time. Each rendering attempt is recorded in a
 * ThumbnailInfos.xml file next to the image, so that it can be reused or skipped later. OnOK turns
 * the selection into savePath, records it as a recent template and saves the recent list.
 */
using Talretec.Controls.Widgets;
using Hword;
using Talretec.Controls;
using static Talretec.Controls.Framework;
using Talretec.Controls.Manager;
using Talretec.Foundation.Interface;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Office.Controls.Manager;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using Talretec.Util;
using TalretecOfficeModule;
using HwordAppModule;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;

using PathUtil = Talretec.Office.Util.PathUtil;

namespace Hword.Dlg
{
    /// <summary>
    /// Row indexes of the list views are used directly as indexes into the manager's recent or item
    /// lists, or into the asset list. So the rows must be added in the same order as those lists,
    /// with nothing skipped.
    /// </summary>
    public class FileTemplateDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main
        }

        public enum TabType
        {
            RecentTab,
            PackageTab,
            DownloadTab
        }

        /// <summary>
        /// Filled by OnOK with the absolute path of the chosen template. It stays empty when
        /// nothing is selected on the active tab.
        /// </summary>
        public string savePath = string.Empty;
        private CHwordFileTemplateMgr manager;
        /// <summary>
        /// The ${...} tokens are resolved by PathUtil.PathToAbsolute every time a path is built
        /// from this folder.
        /// </summary>
        private string downloadDir = "${UserSharedData}\\DownloadContents\\HwordTemplate";

        private List packageGroup;
        private ListView packageItem;
        private ListView recentList;
        private ListView downloadList;

        /// <summary>
        /// Set to true for the package and download tabs and to false for the recent tab. OnClosed
        /// stores it as tab index 1 or 0, and OnInitDialog reads that index back the next time the
        /// dialog opens.
        /// </summary>
        private bool addRecent;
        /// <summary>
        /// The number of HwordThumbnail.exe processes started and not yet exited. It is guarded by
        /// countLock, because it is incremented on a worker thread and decremented in Exited
        /// handlers.
        /// </summary>
        private int processCount;
        private bool disposed;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="engine"></param>
        public FileTemplateDlg(Engine engine) : base(engine, "hword_file_template_dlg.xml")
        {
        }

        /// <summary>
        /// 템플릿 관리자 해제
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing after the first one.
            if (this.disposed)
                return;

            if (disposing)
            {
                if (this.manager != null)
                {
                    this.manager.Dispose();
                    this.manager = null;
                }
            }

            base.Dispose(disposing);

            this.disposed = true;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            manager = new CHwordFileTemplateMgr();
            if (manager == null)
            {
                Close();
                return;
            }

            //최근에 열어본 문서 리스트 초기화
            recentList = Find("IDC_RecentList", true) as ListView;
            if (recentList != null)
            {
                var strLang = Engine.PathManager.CultureName;
                // Returning here skips all later setup in this method, so the package, download,
                // tab and button controls are left unwired when no culture name is available.
                if (string.IsNullOrEmpty(strLang))
                    return;

                // The recent info must be loaded before GetRecentCount and the index getters below
                // can return anything for this culture.
                manager.LoadRecentInfo(strLang);

                int cnt = manager.GetRecentCount(strLang);
                if (cnt > 0)
                {
                    for (int i = 0; i < cnt; i++)
                    {
                        string packageName = manager.GetRecentPackageName(i);
                        string itemName = manager.GetRecentItemName(i);
                        // Entries with an empty package or item name get no row. A row index then
                        // no longer matches a recent index, and OnOK and OnRecentListSelected use
                        // row indexes directly.
                        if (!string.IsNullOrEmpty(packageName) && !string.IsNullOrEmpty(itemName))
                            recentList.AddRow(new object[] { packageName, itemName });
                    }
                }
                
                // A single click updates the preview, and a double click confirms the selection
                // like the OK button.
                recentList.Commanding += new EventHandler(recentList_Commanding);
                recentList.ItemDbClicked += recentList_ItemDbClicked;
            }

            packageGroup = Find("IDC_PackageGroup", true) as List;
            if (packageGroup != null)
            {
                string culture = Engine.PathManager.CultureName;
                if (string.IsNullOrEmpty(culture))
                    return;

                // The two section names differ only in their suffix. For the culture name "ko-KR"
                // they are "[ko-KR-sys]" and "[ko-KR-user]". OnPackageGroupSelected rebuilds the
                // same names to look the categories up again.
                string sys_load_path = "${SharedData}\\HwordTemplate\\Docx\\${Culture}\\";
                string user_load_path = "${UserSharedData}\\HwordTemplate\\Docx\\${Culture}\\";
                string sys_section_name = "[" + culture + "-sys" + "]";
                string user_section_name = "[" + culture + "-user" + "]";
                // SetPath, SetSectionName and LoadCategory must run in this order before the
                // category count and id queries below.
                manager.SetPath(sys_load_path, user_load_path);
                manager.SetSectionName(sys_section_name, user_section_name);
                //템플릿 리스트 초기화
                manager.LoadCategory();     //설정파일 읽기

                //사용자 템플릿
                int nUserCount = manager.GetCategoryIdCount(user_section_name);
                // User categories are added before system ones, so they appear first in the group
                // list. The category id becomes the caption that OnPackageGroupSelected later
                // matches against.
                if (nUserCount > 0)
                {
                    for (int i = 0; i < nUserCount; i++)
                    {
                        string categoryId = manager.GetCategoryIdStr(user_section_name, i);
                        Data categoryData = new Data(categoryId);
                        packageGroup.Add(categoryData);
                    }
                }

                int nCount = manager.GetCategoryIdCount(sys_section_name);
                if (nCount > 0)
                {
                    for (int i = 0; i < nCount; i++)
                    {
                        string categoryId = manager.GetCategoryIdStr(sys_section_name, i);
                        Data categoryData = new Data(categoryId);
                        packageGroup.Add(categoryData);
                    }
                }
                // The item list stays empty until a group is selected. This happens when
                // tab_Commanding switches to tab 1, or when the group list raises Commanding.
                packageGroup.Commanding += new EventHandler(packageGroup_Commanding);
            }

            packageItem = Find("IDC_PakageItem", true) as ListView;
            if (packageItem != null)
            {
                packageItem.Commanding += new EventHandler(packageItem_Commanding);
                packageItem.ItemDbClicked += packageItem_ItemDbClicked;
            }

            downloadList = Find("IDC_DownloadList", true) as ListView;
            if (downloadList != null)
            {
                // The download rows come from the asset list for "HWORD_FORM", shown in reverse
                // order. OnOK and OnDownloadItemSelected fetch and reverse the list again, so the
                // selected row index is applied to the list in the same order as the rows.
                var assetFileInfo = DramezaAssetInfoManager.GetAssetFileInfo("HWORD_FORM");
                if (assetFileInfo != null)
                {
                    assetFileInfo.Reverse();

                    for (int i = 0; i < assetFileInfo.Count; i++)
                    {
                        string title = assetFileInfo[i].Title;
                        if (String.IsNullOrEmpty(title))
                        {
                            // When the asset has no title, the title is read from the downloaded
                            // file itself, which lives under downloadDir.
                            string path = downloadDir + "\\" + assetFileInfo[i].FileName;
                            path = PathUtil.PathToAbsolute(path);
                            title = manager.GetItemTitle(path);
                        }
                        downloadList.AddRow(new object[] { title });
                    }
                }

                downloadList.Commanding += new EventHandler(downloadList_Commanding);
                downloadList.ItemDbClicked += downloadList_ItemDbClicked;
            }

            Tab tab = Find("IDC_TemplateTab", true) as Tab;
            if (tab != null)
            {
                var recentManager = Engine.RecentManager as OfficeRecentManager;
                if (recentManager != null)
                {
                    // Restores the tab stored by OnClosed: 0 for the recent tab, 1 after the
                    // package or download tab was used.
                    tab.SelectedIndex = recentManager.GetFileTemplateTabIndex();
                }

                tab.Commanding += tab_Commanding;
                // Called once by hand so that the preview and item list of the restored tab are
                // filled without waiting for a click.
                tab_Commanding(tab, null);
            }

            // The install button is hidden when both the "TalroTo" and "LightSize" options are
            // set, or when the internal add-in is already present in the shared template folder.
            // Only otherwise does a click start the add-in download.
            DialogButton downloadButton = Find("IDC_INSTALL_ADDIN", true) as DialogButton;
            if (downloadButton != null)
            {
                //가벼운 오피스 
                if (Engine.Framework.IsOption("TalroTo") && Engine.Framework.IsOption("LightSize"))
                {
                    downloadButton.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                }
                else
                {
                    if(InternalAddin.TalretecExistInternalAddin("${SharedData}\\HwordTemplate\\Docx\\"))
                    {
                        downloadButton.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                    }
                    else
                    {
                        downloadButton.Commanding += AddinDownloadButton_Commanding;
                    }
                }
                
            }

            TabItem downloadTab = Find("IDC_DownloadTemplate", true) as TabItem;
            if(downloadTab != null)
            {
                // With the "TalroTo" option the download tab is hidden, whatever the other options
                // say.
                if (Engine.Framework.IsOption("TalroTo"))
                {
                    downloadTab.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                }
            }
        }

        private void AddinDownloadButton_Commanding(object sender, EventArgs e)
        {
            InternalAddin.TalretecDownloadInternalAddin("IDS_TemplateDlg");
        }

        /// <summary>
        /// Each tab resolves the selection in its own way. Recent rows map to recent indexes.
        /// Package rows map to the items of the category loaded last. Download rows map to the
        /// reversed asset list, with the package name fixed to "download".
        /// </summary>
        protected override void OnOK()
        {
            Tab tab = Find("IDC_TemplateTab", true) as Tab;
            if (tab != null)
            {
                string path = string.Empty;
                string package = string.Empty;
                string title = string.Empty;

                if (tab.SelectedIndex == 0)     //최근 파일 
                {
                    if ((recentList != null) && (recentList.SelectedIndex != -1))
                    {
                        int selectedIndex = recentList.SelectedIndex;
                        path = manager.GetRecentItemPath(selectedIndex);
                        package = manager.GetRecentPackageName(selectedIndex);
                        title = manager.GetRecentItemName(selectedIndex);
                    }
                }
                else if (tab.SelectedIndex == 1)     //내 서식
                {
                    // The item index is taken from packageItem, and manager.GetItemPath refers to
                    // the item list loaded by the last LoadItem call in OnPackageGroupSelected.
                    if ((packageItem != null) && (packageGroup.SelectedItem != null))
                    {
                        int selectedIndex = packageItem.SelectedIndex;
                        path = manager.GetItemPath(selectedIndex);
                        package = packageGroup.SelectedItem.Caption;
                        title = manager.GetItemTitle(path);
                    }
                }
                else if (tab.SelectedIndex == 2)     //다운로드 서식
                {
                    if ((downloadList != null) && (downloadList.SelectedIndex != -1))
                    {
                        int selectedIndex = downloadList.SelectedIndex;
                        var assetFileInfo = DramezaAssetInfoManager.GetAssetFileInfo("HWORD_FORM");
                        if (assetFileInfo != null)
                        {
                            assetFileInfo.Reverse();
                            path = downloadDir + "\\" + assetFileInfo[selectedIndex].FileName;
                            path = PathUtil.PathToAbsolute(path);
                            package = "download";

                            string assetTitle = assetFileInfo[selectedIndex].Title;
                            if (String.IsNullOrEmpty(assetTitle))
                            {
                                assetTitle = manager.GetItemTitle(path);
                            }

                            title = assetTitle;
                        }
                        
                    }
                }
                
                // The selection is also passed to AddRecentList when nothing was selected and path
                // is still empty.
                savePath = path;

                manager.AddRecentList(path, package, title);
            }

            // With no selected path, this returns before base.OnOK and before the recent list is
            // saved.
            if (string.IsNullOrEmpty(savePath))
                return;

            string strLang = Engine.PathManager.CultureName;
            if (string.IsNullOrEmpty(strLang))
                return;

            //최근에 연 문서 저장
            manager.SaveRecentInfo(strLang);

            base.OnOK();
        }

        protected override void OnClosed()
        {
            var recentManager = Engine.RecentManager as OfficeRecentManager;
            if (recentManager != null)
            {
                // Stores 1 when the package or download tab was last active and 0 for the recent
                // tab, which matches how addRecent is set in tab_Commanding.
                recentManager.AddFileTemplateTabIndex(addRecent == true ? 1 : 0);
            }

            base.OnClosed();
        }

        /// <summary>
        /// Switching tabs refreshes that tab's preview. The package tab always jumps back to its
        /// first group, which also rebuilds the item list.
        /// </summary>
        void tab_Commanding(object sender, EventArgs e)
        {
            Tab tab = sender as Tab;
            if (tab == null)
                return;
            
            if (tab.SelectedIndex == 0)         //최근 파일
            {
                addRecent = false;
                OnRecentListSelected();
            }
            else if (tab.SelectedIndex == 1)    //내 서식
            {
                addRecent = true;
                packageGroup.SelectedIndex = 0;
                OnPackageGroupSelected();
            }
            else if (tab.SelectedIndex == 2)    //다운로드 서식
            {
                addRecent = true;
                OnDownloadItemSelected();
            }
        }

        void recentList_Commanding(object sender, EventArgs e)
        {
            OnRecentListSelected();
        }

        void recentList_ItemDbClicked(object sender, RoutedEventArgs e)
        {
            OnOK();
        }

        void packageGroup_Commanding(object sender, EventArgs e)
        {
            OnPackageGroupSelected();
        }

        void packageItem_Commanding(object sender, EventArgs e)
        {
            OnPackageItemSelected();
        }

        void packageItem_ItemDbClicked(object sender, RoutedEventArgs e)
        {
            OnOK();
        }

        void downloadList_Commanding(object sender, EventArgs e)
        {
            OnDownloadItemSelected();
        }

        void downloadList_ItemDbClicked(object sender, RoutedEventArgs e)
        {
            OnOK();
        }

        /// <summary>
        /// Shows the preview of the selected recent entry. Nothing happens if no row is selected or
        /// the recorded file no longer exists.
        /// </summary>
        private void OnRecentListSelected()
        {
            if (recentList == null)
                return;
            
            int selectedIndex = recentList.SelectedIndex;

            if (selectedIndex < 0)
                return;
            
            var previewLabel = Find("IDC_RecentPreview", true) as FileTemplateDlgPreview;
            if (previewLabel != null)
            {
                string path = manager.GetRecentItemPath(selectedIndex);

                if (File.Exists(path))
                {
                    SetPreviewImage(path, FileTemplateDlg.TabType.RecentTab);
                }
            }
        }

        /// <summary>
        /// Rebuilds the item list for the selected group. The group caption is compared with every
        /// category id in the user section and then the system section. For each match the
        /// category's items are loaded through manager.LoadItem and added as title rows.
        /// </summary>
        private void OnPackageGroupSelected()
        {
            if (packageGroup == null || packageItem == null)
                return;

            if (packageGroup.Count <= 0)
                return;

            // Defaults to the first group so that SelectedItem below is never null once the list
            // has entries.
            if (packageGroup.SelectedIndex < 0)
                packageGroup.SelectedIndex = 0;

            string packageName = packageGroup.SelectedItem.Caption;

            // The list is cleared before the culture check, so an empty culture name leaves it
            // empty.
            packageItem.Clear();

            string strLang = Engine.PathManager.CultureName;
            if (string.IsNullOrEmpty(strLang))
                return;

            string sys_section_name = "[" + strLang + "-sys" + "]";
            string user_section_name = "[" + strLang + "-user" + "]";

            //사용자 정의 문서
            int nUserCount = manager.GetCategoryIdCount(user_section_name);
            if (nUserCount > 0)
            {
                for (int i = 0; i < nUserCount; i++)
                {
                    string categoryId = manager.GetCategoryIdStr(user_section_name, i);
                    // The match is an ordinal, case-sensitive comparison. For example, a caption
                    // "Letters" matches the id "Letters" but not "letters".
                    if (packageName.CompareTo(categoryId) == 0)
                    {
                        string categoryValue = manager.GetCategoryValueStr(user_section_name, i);
                        if (manager.LoadItem(categoryValue) == true)
                        {
                            for (int k = 0; k < manager.GetItemCount(); k++)
                            {
                                string path = manager.GetItemPath(k);
                                string title = manager.GetItemTitle(path);
                                packageItem.AddRow(new object[] { title });
                            }
                        }
                    }
                }
            }

            //기본 제공 문서
            int nCount = manager.GetCategoryIdCount(sys_section_name);
            if (nCount > 0)
            {
                for (int i = 0; i < nCount; i++)
                {
                    string categoryId = manager.GetCategoryIdStr(sys_section_name, i);
                    if (packageName.CompareTo(categoryId) == 0)
                    {
                        string categoryValue = manager.GetCategoryValueStr(sys_section_name, i);
                        if (manager.LoadItem(categoryValue) == true)
                        {
                            for (int k = 0; k < manager.GetItemCount(); k++)
                            {
                                string path = manager.GetItemPath(k);
                                string title = manager.GetItemTitle(path);
                                packageItem.AddRow(new object[] { title });
                            }
                        }
                    }
                }
            }

            // After every rebuild the first item is selected and previewed. This is why OnOK can
            // rely on a valid packageItem index right after a group is chosen.
            packageItem.SelectedIndex = 0;
            OnPackageItemSelected();
        }

        private void OnPackageItemSelected()
        {
            if (packageItem != null)
            {
                int selectedIndex = packageItem.SelectedIndex;
                var previewLabel = Find("IDC_DocPreview", true) as FileTemplateDlgPreview;
                if (previewLabel != null)
                {
                    // With no selected item the selection is forced to row 0. This only happens
                    // when the preview widget exists.
                    if (selectedIndex < 0)
                    {
                        packageItem.SelectedIndex = 0;
                        selectedIndex = 0;
                    }

                    string path = manager.GetItemPath(selectedIndex);

                    if (File.Exists(path))
                    {
                        SetPreviewImage(path, FileTemplateDlg.TabType.PackageTab);
                    }
                }
            }
        }

        /// <summary>
        /// Download previews use the asset's Thumbnail file instead of a rendering of the form, so
        /// they never start HwordThumbnail.exe unless that thumbnail itself has no PNG beside it.
        /// </summary>
        private void OnDownloadItemSelected()
        {
            if (downloadList == null)
                return;

            if (downloadList.SelectedIndex < 0)
                return;

            var previewLabel = Find("IDC_DownloadPreview", true) as FileTemplateDlgPreview;
            if (previewLabel != null)
            {
                var assetFileInfo = DramezaAssetInfoManager.GetAssetFileInfo("HWORD_FORM");
                if (assetFileInfo != null)
                {
                    assetFileInfo.Reverse();
                    // The thumbnail path is built from the asset entry at the selected row of the
                    // reversed list, under downloadDir.
                    string path = downloadDir + "\\" + assetFileInfo[downloadList.SelectedIndex].Thumbnail;
                    path = PathUtil.PathToAbsolute(path);
                    if (File.Exists(path))
                    {
                        SetPreviewImage(path, FileTemplateDlg.TabType.DownloadTab);
                    }
                }
            }
        }

        /// <summary>
        /// Looks for a preview in two places. First comes a PNG with the same name next to the
        /// file. Then comes a cached rendering under the user thumbnail folder, which is reused
        /// only if IsValid confirms that it matches the current file. Otherwise a new rendering is
        /// requested.
        /// </summary>
        private void SetPreviewImage(string filePath, TabType tabType)
        {
            FileTemplateDlgPreview previewLabel;

            if (tabType == TabType.RecentTab)
            {
                previewLabel = Find("IDC_RecentPreview", true) as FileTemplateDlgPreview;
            }
            else if (tabType == TabType.PackageTab)
            {
                previewLabel = Find("IDC_DocPreview", true) as FileTemplateDlgPreview;
            }
            else
            {
                previewLabel = Find("IDC_DownloadPreview", true) as FileTemplateDlgPreview;
            }

            // For example, "D:\Forms\memo.docx" first looks for "D:\Forms\memo.png".
            string imagePath = Path.ChangeExtension(filePath, "png");       //원본 파일과 동일한 이름과 경로
            if (File.Exists(imagePath) == true)
            {
                if (previewLabel != null)
                {
                    previewLabel.Image = HwordApp.ImageManager.GetFullPathImage(imagePath);
                    previewLabel.InvalidateVisual();
                }
            }
            else
            {
                // Removing the colon turns the whole source path into a relative folder path under
                // the thumbnail root. For example, "C:\Docs\a.docx" maps to
                // "...\Thumbnail\C\Docs\a.docx.png", so files with the same name in different
                // folders get separate images.
                var filePathString = filePath.Replace(":", "");
                imagePath = PathUtil.PathToAbsolute("${UserData}\\User\\Hword\\Thumbnail\\") + filePathString + ".png";
                if(IsValid(filePath, imagePath))
                {
                    if (previewLabel != null)
                    {
                        previewLabel.Image = HwordApp.ImageManager.GetFullPathImage(imagePath);
                        previewLabel.InvalidateVisual();
                    }
                }
                else
                {
                    // The preview box is 186 by 186. asyncProcess subtracts 1 from each side
                    // before passing the size on.
                    getThumbnailImage(filePath, imagePath, 186, 186, tabType);
                }
                
                
                
            }
        }



        /// <summary>
        /// Renders a thumbnail in the background and shows it when rendering ends.
        /// openThumbnailInfos is called first and can veto the attempt. The preview is updated and
        /// the result recorded only if the preview widget for the tab exists.
        /// </summary>
        private void getThumbnailImage(string filePath, string imagePath, int width, int height, TabType tabType)
        {
            FileTemplateDlgPreview previewLabel;

            // 섬네일 폴더가 없으면 생성
            FileInfo f = new FileInfo(imagePath);
            FileInfo fileInfo = new FileInfo(filePath);
            // Creates the nested folder derived from the source path, for example
            // "...\Thumbnail\C\Docs". Each such folder holds its own ThumbnailInfos.xml.
            System.IO.Directory.CreateDirectory(f.DirectoryName);

            /// 추가 : Thumbnail 초기 작성시, 괄호 [ ] 형식의 파일명에 경로명이 추가 되는 문제 발생
            /// 대책 : ThumbnailInfos.xml 파일로 섬네일 파일 버전 관리
            string ThumbnailInfosPath = f.DirectoryName + "\\ThumbnailInfos.xml";
            // A false result means an earlier attempt for this file name was recorded with
            // create="false", so no process is started.
            if (openThumbnailInfos(ThumbnailInfosPath, fileInfo) == false)
            {
                return;
            }

            // The process starts before the preview widget is looked up. If no widget is found,
            // the image is still written but SaveThumbnailInfos never runs, and the entry stays at
            // create="none".
            var task = asyncProcess(filePath, imagePath, width - 1, height - 1);

            if (tabType == TabType.RecentTab)
            {
                previewLabel = Find("IDC_RecentPreview", true) as FileTemplateDlgPreview;
            }
            else if (tabType == TabType.PackageTab)
            {
                previewLabel = Find("IDC_DocPreview", true) as FileTemplateDlgPreview;
            }
            else
            {
                previewLabel = Find("IDC_DownloadPreview", true) as FileTemplateDlgPreview;
            }



            if (previewLabel != null)
            {
                // The continuation runs on the UI synchronization context captured here, so the
                // widget is updated on the thread that called this method. It runs whether the
                // task ended with true or false. When the process could not start, no image exists
                // and SaveThumbnailInfos records create="false".
                task.ContinueWith(dummy =>
                {
                    previewLabel.Image = HwordApp.ImageManager.GetFullPathImage(imagePath);
                    previewLabel.InvalidateVisual();

                    /// 추가 : Thumbnail 초기 작성시, 괄호 [ ] 형식의 파일명에 경로명이 추가 되는 문제 발생
                    /// 대책 : ThumbnailInfos.xml 파일로 섬네일 파일 버전 관리
                    SaveThumbnailInfos(ThumbnailInfosPath, fileInfo, imagePath);
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }            
        }

        /// <summary>
        /// Starts HwordThumbnail.exe with: source path, output path, width, height. The task
        /// completes with true when the process exits, or with false when it cannot start. At most
        /// two helpers run at once.
        /// </summary>
        private Task<bool> asyncProcess(string filePath, string imagePath, int width, int height)
        {
            string process = Talretec.Controls.Manager.PathManager.ExeDir + "HwordThumbnail.exe";

            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            proc.StartInfo.FileName = process;
            proc.StartInfo.Arguments = "\"" + filePath + "\" \"" + imagePath + "\" " + width + " " + height;
            proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            proc.EnableRaisingEvents = true;

            // The task is completed by the Exited handler, or by the catch block when Start
            // throws. TrySetResult is used there to avoid throwing if a result was already set.
            var tcs = new TaskCompletionSource<bool>();

            // Two handlers are attached. This one completes the task and disposes the process.
            // processExit frees a slot in the two-process limit.
            proc.Exited += (sender, args) =>
            {
                tcs.SetResult(true);
                proc.Dispose();
            };

            proc.Exited += processExit;

            // The wait for a free slot runs on a worker thread, so the UI thread is not blocked.
            // It checks every 100 ms until fewer than two processes are counted, then takes a slot
            // under the lock before starting.
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    lock (countLock)
                    {
                        if (processCount < 2)
                        {
                            processCount++;
                            break;
                        }
                    }
                    Thread.Sleep(100);
                }

                try
                {
                    proc.Start();
                }
                catch (Exception)
                {
                    // Start failed, so Exited will not be raised. The slot is released by hand
                    // here.
                    processExit(proc, EventArgs.Empty);
                    proc.Dispose();
                    tcs.TrySetResult(false);
                }
            });

            return tcs.Task;
        }

        /// <summary>
        /// The single lock shared by the slot loop in asyncProcess and by processExit.
        /// </summary>
        private readonly object countLock = new object();

        private void processExit(object sender, EventArgs e)
        {
            lock (countLock)
            {
                processCount--;
            }
        }

        /// <summary>
        /// 추가 : Thumbnail 초기 작성시, 괄호 [ ] 형식의 파일명에 경로명이 추가 되는 문제 발생
        /// 대책 : ThumbnailInfos.xml 파일로 섬네일 파일 버전 관리
        /// </summary>
        public bool IsValid(string filePath, string imagePath)
        {
            // Hword Thumbnail 섬네일 이미지가 존재하는 경우에 대해서만 IsValid 체크하여야 한다.
            if (File.Exists(imagePath))
            {
                // The record is read from the ThumbnailInfos.xml that sits next to the image,
                // which is the same file that openThumbnailInfos and SaveThumbnailInfos write.
                FileInfo fileInfo = new FileInfo(imagePath);
                string ThumbnailInfosPath = fileInfo.DirectoryName + "\\ThumbnailInfos.xml";
                if (File.Exists(ThumbnailInfosPath) == true)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(ThumbnailInfosPath);

                    XmlNode root = doc.DocumentElement;
                    // A cached image counts as valid only if an entry carries the source file's
                    // name, has create equal to "true" in any letter case, and stores the same MD5
                    // as the file now has. Any change to the source file therefore forces a new
                    // rendering.
                    XmlNodeList nodeList = root.SelectNodes("/ThumbnailInfos/ThumbnailInfo");
                    foreach (XmlNode node in nodeList)
                    {
                        string name = string.Empty;
                        string create = string.Empty;
                        string hashValue = string.Empty;

                        if (node.Attributes["name"] != null)
                        {
                            name = node.Attributes["name"].Value;
                        }

                        if (node.Attributes["create"] != null)
                        {
                            create = node.Attributes["create"].Value;
                        }

                        if (node.Attributes["hash"] != null)
                        {
                            hashValue = node.Attributes["hash"].Value;
                        }
                        //파일이름이 같으면
                        FileInfo f = new FileInfo(filePath);
                        if (f.Name == name)
                        {
                            //2.hash값이 같은지 더 확인
                            if (create.ToLower() == "true")
                            {
                                // The hash is only computed for an entry whose name matches and
                                // whose create value is "true".
                                String fileHash = GetMD5HashOfFile(filePath);
                                if (fileHash == hashValue)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the whole file through a 64 KB buffer and returns its MD5 as 32 uppercase hex
        /// digits. SaveThumbnailInfos writes the same format, so the two can be compared as
        /// strings.
        /// </summary>
        private String GetMD5HashOfFile(String filepath)
        {
            System.Text.StringBuilder sb = new StringBuilder();
            using (BufferedStream bs = new BufferedStream(System.IO.File.OpenRead(filepath), 1024 * 64))
            {
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] checkSum = md5.ComputeHash(bs);
                for (int i = 0; i < checkSum.Length; i++)
                {
                    sb.Append(checkSum[i].ToString("X2"));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// 추가 : Thumbnail 초기 작성시, 괄호 [ ] 형식의 파일명에 경로명이 추가 되는 문제 발생
        /// 대책 : ThumbnailInfos.xml 파일로 섬네일 파일 버전 관리
        /// </summary>
        /// <param name="docPath"></param>
        /// <returns></returns>
        private bool openThumbnailInfos(string docPath, FileInfo fileInfo)
        {
            // Prepares the record before a rendering attempt. An existing create="false" entry for
            // the file name stops the attempt. Otherwise every old entry for the name is dropped
            // and a new entry with create="none" is added and saved, and SaveThumbnailInfos
            // replaces it once rendering ends.
            XmlDocument doc = new XmlDocument();
            XmlElement root;
            XmlElement node;

            // When the XML file is missing, a new document is created with an XML declaration and
            // an empty ThumbnailInfos root.
            if (File.Exists(docPath))
            {
                //Load the XML document.
                doc.Load(docPath);
                root = doc.DocumentElement;

                //XmlNodeList 를 생성하고 ThumbnailInfos 에 포함된 XmlNode를 모두 선택.  
                XmlNodeList nodeList = root.SelectNodes("/ThumbnailInfos/ThumbnailInfo");
                foreach (XmlNode aNode in nodeList)
                {
                    string name = string.Empty;
                    if (aNode.Attributes["name"] != null)
                    {
                        name = aNode.Attributes["name"].Value;
                    }

                    //파일 이름이 같으면 기존 항목 제거
                    if (name == fileInfo.Name)
                    {
                        string create = string.Empty;
                        if (aNode.Attributes["create"] != null)
                        {
                            create = aNode.Attributes["create"].Value;

                            //섬네일 생성 실패 항목은 생성하지 않는다
                            if (create == "false")
                            {
                                // Returns before the document is saved, so the failure entry is
                                // left unchanged.
                                return false;
                            }
                        }

                        // Only entries with create missing, "true" or "none" get this far, so each
                        // name keeps at most the one entry appended below.
                        root.RemoveChild(aNode);
                    }
                }
            }
            else
            {
                //기존 아예 파일이 없는경우
                //<?xml version="1.0" encoding="utf-8" ?>
                XmlProcessingInstruction xmlHeader = doc.CreateProcessingInstruction("xml",
                                            "version=\"1.0\" encoding=\"utf-8\"");

                doc.AppendChild(xmlHeader);

                //<ThumbnailInfos>
                root = doc.CreateElement("ThumbnailInfos");
                doc.AppendChild(root);
            }

            //<ThumbnailInfo>
            node = doc.CreateElement("ThumbnailInfo");
            // The entry is keyed by file name only, without its folder. This is unique because
            // each XML file belongs to one source folder.
            node.SetAttribute("name", fileInfo.Name);
            node.SetAttribute("create", "none");
            root.AppendChild(node);
            //</ThumbnailInfo>

            doc.Save(docPath);

            return true;
        }

        /// <summary>
        /// 추가 : Thumbnail 초기 작성시, 괄호 [ ] 형식의 파일명에 경로명이 추가 되는 문제 발생
        /// 대책 : ThumbnailInfos.xml 파일로 섬네일 파일 버전 관리
        /// </summary>
        /// <param name="docPath"></param>
        private void SaveThumbnailInfos(string docPath, FileInfo fileInfo, string imagePath)
        {
            // Nothing is written when the XML file does not exist. In normal flow
            // openThumbnailInfos has already created it.
            XmlDocument doc = new XmlDocument();

            if (File.Exists(docPath))
            {
                //Load the XML document.
                doc.Load(docPath);
                XmlElement root = doc.DocumentElement;

                //XmlNodeList 를 생성하고 ThumbnailInfos 에 포함된 XmlNode를 모두 선택.  
                XmlNodeList nodeList = root.SelectNodes("/ThumbnailInfos/ThumbnailInfo");
                foreach (XmlNode aNode in nodeList)
                {
                    string name = string.Empty;
                    if (aNode.Attributes["name"] != null)
                    {
                        name = aNode.Attributes["name"].Value;
                    }

                    //파일 이름이 같으면 기존 항목 제거
                    if (name == fileInfo.Name)
                    {
                        // Removes the "none" entry written by openThumbnailInfos and any other
                        // entry with the same file name.
                        root.RemoveChild(aNode);
                    }
                }

                //<ThumbnailInfo>
                XmlElement node;
                node = doc.CreateElement("ThumbnailInfo");
                node.SetAttribute("name", fileInfo.Name);

                FileInfo imageFile = new FileInfo(imagePath);
                // A missing or zero-length image counts as a failure. create="false" stops
                // openThumbnailInfos from ever trying that file again.
                if (imageFile.Exists && imageFile.Length > 0)
                {
                    node.SetAttribute("create", "true");
                }
                else
                {
                    node.SetAttribute("create", "false");
                }

                // The hash is that of the source document, not of the image, so IsValid can detect
                // later edits to the document.
                string hashValue = GetMD5HashOfFile(fileInfo.FullName);
                node.SetAttribute("hash", hashValue);
                root.AppendChild(node);
                //</ThumbnailInfo>
                //</ThumbnailInfos>

                doc.Save(docPath);
            }
        }
    }
}
