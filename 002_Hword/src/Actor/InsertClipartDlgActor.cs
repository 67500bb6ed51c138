/*
 * Shows the clipart insertion dialog and feeds it category and image lists read through a
 * draw-template manager. OnInit checks for add-in content, reuses a modeless dialog that is
 * already open, and on first initialization attaches a site object. The dialog calls back into
 * that site to fill its lists and to insert the chosen picture. The site remembers which category
 * and image lists belong to the current tab, and LoadImageList fails until SetLists has set them.
 * Inserting converts the dialog set into an engine set holding the picture path and its pixel
 * size, then runs it on the active frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Manager;
using Talretec.Office.Dlg;
using Talretec.Util;
using HwordAppModule;
using HwordDefine.Default;
using TalretecOfficeModule;

namespace Hword.Actor
{
    using HwpDlg = global::Hword.Dlg;


    internal class InsertClipartDlgActor : HwordDlgActor
    {
        /// <summary>
        /// On a light-size build without TalroTo, a missing category.ini starts the add-in
        /// download and stops the command.
        /// </summary>
        protected override bool OnInit(HwordCommand command)
        {
            if (HwordApp.ControlEngine.Framework.IsOption("TalroTo") == false &&
                HwordApp.ControlEngine.Framework.IsOption("LightSize"))
            {
                // Both category files must exist. If either one is missing, the download starts
                // and the command stops.
                if (InternalAddin.TalretecExistInternalAddin("${SharedData}\\Clipart\\category.ini") == false ||
                    InternalAddin.TalretecExistInternalAddin("${SharedData}\\Clipart\\CommonClipart\\category.ini") == false)
                {
                    InternalAddin.TalretecDownloadInternalAddin("IDS_InsertClipart");
                    return false;
                }
            }
            // IsInit is read before base.OnInit runs, so the site setup below happens only when
            // the actor was not initialized before this call.
            bool isInit = this.IsInit;

            // If a modeless dialog with this name is already open, it is simply shown again. The
            // command then stops without rebuilding the dialog or its site.
            Dialog dialog = HwordApp.ControlEngine.DlgManager.GetModeless(command.DlgName);
            if (dialog != null)
            {
                dialog.Show();
                return false;
            }
            if (!base.OnInit(command))
                return false;

            if (isInit == false)
            {
                // Action 54275 makes the dialog modeless. Other actions leave IsModeless as the
                // base class set it.
                if (this.ActionId == 54275)
                    this.IsModeless = true;

                InsertClipartDlg dialogEx = this.Dlg as InsertClipartDlg;
                if (dialogEx == null)
                    return false;
                // The site keeps the converter and the action id so that InsertClipart can build
                // and run the engine set later.
                dialogEx.Site = new HwordInsertClipartSite(dialogEx, this.ParameterSetConverter, this.ActionId);
            }

            return true;
        }
        /// <summary>
        /// DlgActor의 ParameterSetConvert를 생성하여 반환한다.
        /// </summary>
        /// <returns>DlgActor ParameterSetConvert객체</returns>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new InsertClipartDlgParameterSetConvert(0, 512);
        }

        /// <summary>
        /// Callback object for the dialog. It owns a draw-template manager, released through
        /// Dispose, and holds the category and image lists of the tab currently being loaded.
        /// </summary>
        private class HwordInsertClipartSite : InsertClipartDlg.IInsertClipartSite, IDisposable
        {
            private CHwordDrawTemplateMgr clipartManager;
            /// <summary>
            /// Set by SetLists and null until a tab with lists has been chosen. Choosing the
            /// download tab keeps whatever lists were set before.
            /// </summary>
            private Talretec.Controls.Widgets.List currentCatList;
            private Talretec.Controls.Widgets.List currentImgList;
            private IParameterSetConverter converter;
            /// <summary>
            /// Action id captured when the site was created. InsertClipart may swap it for a single
            /// run but never changes this field.
            /// </summary>
            private int cuurentActionID;
            private bool disposed;

            public InsertClipartDlg Dlg { get; private set; }

            public HwordInsertClipartSite(InsertClipartDlg dlg, IParameterSetConverter setConverter, int actionID)
            {
                this.Dlg = dlg;
                this.converter = setConverter;
                this.clipartManager = new CHwordDrawTemplateMgr();
                this.cuurentActionID = actionID;
            }

            public void Dispose()
            {
                this.Dispose(true);
            }

            /// <summary>
            /// The disposed flag makes repeated calls do nothing. The manager is released only on
            /// the explicit dispose path.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (this.disposed)
                    return;

                if (disposing)
                {
                    this.clipartManager.Dispose();
                }

                this.disposed = true;
            }

            /// <summary>
            /// Fills the category list for a tab. User categories come first, in manager order,
            /// followed by system categories whose folder exists on disk. The manager's paths,
            /// section names and category data are reloaded on every call, but the widget list is
            /// filled only while it is still empty.
            /// </summary>
            public bool LoadCategoryList(InsertClipartDlg.TabType type)
            {
                this.SetLists(type);

                if (this.Dlg == null || this.Dlg.SysSectionName == null || this.Dlg.UserSectionName == null || this.currentCatList == null)
                    return false;

                string sysAppDirectoryName = this.GetAppDirectory(type, false);
                string userAppDirectoryName = this.GetAppDirectory(type, true);
                // Only ALL_CLIP and DOC_CLIP have directories, so any other tab fails here before
                // the manager is touched.
                if (string.IsNullOrEmpty(sysAppDirectoryName) || string.IsNullOrEmpty(userAppDirectoryName))
                    return false;
                this.clipartManager.SetPath(sysAppDirectoryName, userAppDirectoryName);
                this.clipartManager.SetSectionName(this.Dlg.SysSectionName, this.Dlg.UserSectionName);
                bool res = this.clipartManager.LoadCategory();
                if (res == false)
                    return false;

                // A list that already has entries is kept as is, so returning to a tab adds no
                // duplicate categories.
                if (this.currentCatList.Count != 0)
                    return true;

                // User category ids that come back null are skipped. Empty ids are still added.
                int userCateCount = this.clipartManager.GetCategoryIdCount(this.Dlg.UserSectionName);

                string id = string.Empty;
                if (userCateCount > 0)
                {
                    for (int i = 0; i < userCateCount; i++)
                    {
                        id = this.clipartManager.GetCategoryIdStr(this.Dlg.UserSectionName, i);
                        if (id != null)
                            this.currentCatList.Add(new Talretec.Controls.Data(id));
                    }
                }

                int sysCateCount = this.clipartManager.GetCategoryIdCount(this.Dlg.SysSectionName);
                // A count of -1 for the system section counts as failure. User categories already
                // added stay in the list.
                if (sysCateCount == -1)
                    return false;

                string catDirectory = string.Empty;
                string catAbsDirectory = string.Empty;
                for (int i = 0; i < sysCateCount; i++)
                {
                    catDirectory = this.clipartManager.GetCategoryValueStr(this.Dlg.SysSectionName, i);
                    catAbsDirectory = TalretecOfficeModule.PathUtil.PathToAbsolute(catDirectory);
                    DirectoryInfo info = new DirectoryInfo(catAbsDirectory);
                    // Categories whose folder is missing are skipped. For example, with three
                    // system entries and one folder absent, two are added after the user entries.
                    if (info == null || info.Exists == false)
                        continue;

                    id = this.clipartManager.GetCategoryIdStr(this.Dlg.SysSectionName, i);
                    if (string.IsNullOrEmpty(id))
                        continue;

                    this.currentCatList.Add(new Talretec.Controls.Data(id));
                }

                this.currentCatList.SelectedIndex = 0;

                return true;
            }

            /// <summary>
            /// Rebuilds the image list for the selected category: user items first, then system
            /// items, each with its image file loaded from the stored path.
            /// </summary>
            public bool LoadImageList(InsertClipartDlg.TabType type)
            {
                if (this.Dlg == null || this.currentImgList == null || this.currentCatList == null)
                    return false;

                // The list is cleared before the remaining checks, so any failure below leaves it
                // empty or partly filled.
                this.currentImgList.Clear();

                if (currentCatList.SelectedIndex == -1 || this.Dlg.SysSectionName == null || this.Dlg.UserSectionName == null)
                    return false;

                // The selected entry's text is the category id that LoadCategoryList added, and it
                // is passed to LoadItem.
                string catDataString = currentCatList.SelectedItem.ToString();
                if (string.IsNullOrEmpty(catDataString))
                    return false;

                // ALL_CLIP loads items with type 0 and every other tab with type 1.
                int itemType = type == InsertClipartDlg.TabType.ALL_CLIP ? 0 : 1;
                bool res = this.clipartManager.LoadItem(catDataString, itemType);
                if (res == false)
                    return false;

                int userItemCount = 0;
                // Negative counts from the manager are clamped to 0 so they add nothing to the
                // total.
                userItemCount = Math.Max(this.clipartManager.GetItemIdCount(this.Dlg.UserSectionName), 0);
                int sysItemCount = Math.Max(this.clipartManager.GetItemIdCount(this.Dlg.SysSectionName), 0);

                int itemCount = userItemCount + sysItemCount;
                string imgItemValue = "";
                string imgItemId = "";
                // One index walks both sections. For example, 2 user items and 3 system items give
                // i = 0 to 4: i = 0 and 1 read user items 0 and 1, and i = 2 to 4 read system
                // items 0 to 2.
                for (int i = 0; i < itemCount; i++)
                {
                    if (i < userItemCount)
                    {
                        imgItemId = this.clipartManager.GetItemIdStr(this.Dlg.UserSectionName, i);
                        imgItemValue = this.clipartManager.GetItemValueStr(this.Dlg.UserSectionName, i);
                    }
                    else
                    {
                        imgItemId = this.clipartManager.GetItemIdStr(this.Dlg.SysSectionName, i - userItemCount);
                        imgItemValue = this.clipartManager.GetItemValueStr(this.Dlg.SysSectionName, i - userItemCount);
                    }

                    // An item with an empty id or value, or a missing image file, stops the whole
                    // load with false. Items added before it stay in the list.
                    if (string.IsNullOrEmpty(imgItemId) || string.IsNullOrEmpty(imgItemValue))
                        return false;

                    Talretec.Controls.Image image = GetImage(imgItemValue);
                    if (image == null)
                        return false;
                    currentImgList.Add(new Talretec.Controls.Data(imgItemId, image, imgItemValue));

                }

                this.currentImgList.SelectedIndex = 0;


                return true;
            }

            /// <summary>
            /// Fills the download tab from the asset records of kind CLIPART. Each file path is the
            /// dialog's download directory and the asset file name joined by plain concatenation,
            /// so the directory must already end with a separator.
            /// </summary>
            public bool LoadDownloadContentsList()
            {
                if (this.Dlg == null || this.Dlg.DownloadImageList == null)
                    return false;

                Talretec.Controls.Widgets.List downloadImageList = this.Dlg.DownloadImageList as Talretec.Controls.Widgets.List;
                if (downloadImageList == null)
                    return false;

                // The list is cleared first, so a missing directory or an empty asset list leaves
                // the tab empty.
                downloadImageList.Clear();

                if (string.IsNullOrEmpty(this.Dlg.DownloadClipartDirectory))
                    return false;

                List<AssetFileInfo> assets = DramezaAssetInfoManager.GetAssetFileInfo("CLIPART");
                if (assets == null || assets.Count == 0)
                    return false;

                int count = assets.Count;
                string title = string.Empty;
                string directory = string.Empty;


                for (int i = 0; i < count; i++)
                {
                    title = assets[i].Title;
                    directory = this.Dlg.DownloadClipartDirectory + assets[i].FileName;

                    if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(directory))
                        continue;

                    directory = TalretecOfficeModule.PathUtil.PathToAbsolute(directory);
                    // Unlike LoadImageList, a bad or missing entry here is skipped rather than
                    // ending the load.
                    if (string.IsNullOrEmpty(directory) || File.Exists(directory) == false)
                        continue;

                    Talretec.Controls.Image image = GetImage(directory);
                    if (image == null)
                        continue;

                    downloadImageList.Add(new Talretec.Controls.Data(title, image, directory));
                }

                downloadImageList.SelectedIndex = 0;

                return true;
            }

            /// <summary>
            /// Keyword-search setup runs once per application. Its result is stored in an app
            /// property, so once it succeeds later calls skip it, while a failed run is tried again
            /// on the next call. The method returns true whatever the outcome.
            /// </summary>
            public bool InitKeySearch()
            {
                bool isInitKeySearch = (bool)HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_INIT_SEARCH_KEYWORD);
                if (isInitKeySearch == false)
                {
                    isInitKeySearch = ClipartUtilProxy.InitKeySearch(1);
                    HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_INIT_SEARCH_KEYWORD, isInitKeySearch);
                }

                return true;
            }

            /// <summary>
            /// Converts the dialog set into an engine set, runs it on the active frame, shows a
            /// toast and then disposes the set. It returns quietly if the dialog set, the converted
            /// set or the frame is missing.
            /// </summary>
            public void InsertClipart()
            {
                if (this.Dlg == null || ((ParameterSetDlg)this.Dlg).Set == null)
                    return;
                TalretecParameterSetModule.TalretecParameterSet engineSet = converter.ToEngineSet(((ParameterSetDlg)this.Dlg).Set);
                if (engineSet == null)
                    return;

                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                if (frame == null)
                    return;

                HwordMarkerProxy marker = frame.Marker;
                SelectionType selType = marker.GetSelectionType();
                HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();
                int actionId = this.cuurentActionID;
                // With action 55567 and a picture selected, the path from item 512 goes to
                // GetImageBrush, and the resulting set is run with action 55121 instead. Any other
                // case runs the converted set with the stored action.
                if (cuurentActionID == 55567 && selType == SelectionType.sel_Picture
                    && engineSet.ItemExist(512))
                {

                    string path = engineSet.GetString(512);
                    if (string.IsNullOrEmpty(path))
                        return;

                    engineSet = uiHelper.GetImageBrush(0, path);
                    if (engineSet == null)
                        return;

                    // This changes the action for this insert only.
                    actionId = 55121;
                }

                frame.ExecuteSetAction(actionId, engineSet);

                ((Talretec.Controls.Framework)HwordApp.Framework).Toast(HwordApp.StringManager.GetString("IDS_T_InsertClipart", false));

                engineSet.Dispose();
                engineSet = null;
            }


            /// <summary>
            /// Points the current lists at the dialog's shared lists for DOC_CLIP, or at its
            /// standard lists for any other tab except DOWNLOAD_CLIP. DOWNLOAD_CLIP, or a dialog
            /// lacking the needed lists, keeps the previous lists.
            /// </summary>
            public void SetLists(InsertClipartDlg.TabType type)
            {
                if (this.Dlg == null)
                    return;

                switch (type)
                {
                    case InsertClipartDlg.TabType.DOC_CLIP:
                        if (this.Dlg.SharedCategoryList == null || this.Dlg.SharedImageList == null)
                            break;
                        this.currentCatList = this.Dlg.SharedCategoryList as Talretec.Controls.Widgets.List;
                        this.currentImgList = this.Dlg.SharedImageList as Talretec.Controls.Widgets.List;
                        break;
                    case InsertClipartDlg.TabType.DOWNLOAD_CLIP:
                        break;
                    default:
                        if (this.Dlg.StandardCategoryList == null || this.Dlg.StandardImageList == null)
                            break;
                        this.currentCatList = this.Dlg.StandardCategoryList as Talretec.Controls.Widgets.List;
                        this.currentImgList = this.Dlg.StandardImageList as Talretec.Controls.Widgets.List;
                        break;
                }
            }

            /// <summary>
            /// Returns null when the file does not exist, so callers can either skip the entry or
            /// fail on it.
            /// </summary>
            public Talretec.Controls.Image GetImage(string path)
            {
                FileInfo fileInfo = new System.IO.FileInfo(path);
                if (fileInfo == null || fileInfo.Exists == false)
                    return null;

                return new Talretec.Controls.Image(HwordApp.ControlEngine, path);
            }

            /// <summary>
            /// Maps a tab to its clipart folder under the shared or user data root, with isUserData
            /// choosing the user root. DOC_CLIP uses the Clipart folder, ALL_CLIP uses its
            /// CommonClipart subfolder, and other tabs get null.
            /// </summary>
            public string GetAppDirectory(InsertClipartDlg.TabType type, bool isUserData = false)
            {
                string appDirectoryName = string.Empty;
                if (type == InsertClipartDlg.TabType.ALL_CLIP)
                {
                    appDirectoryName = !isUserData ? "${SharedData}\\Clipart\\CommonClipart\\" : "${UserData}\\Clipart\\CommonClipart\\";
                }
                else if (type == InsertClipartDlg.TabType.DOC_CLIP)
                {
                    appDirectoryName = !isUserData ? "${SharedData}\\Clipart\\" : "${UserData}\\Clipart\\";
                }
                else
                {
                    return null;
                }

                return appDirectoryName;
            }

            /// <summary>
            /// Returns the application marker to normal mouse mode. Does nothing when there is no
            /// marker.
            /// </summary>
            public void SetSelectMouseMode()
            {
                HwordMarkerProxy marker = HwordApp.Marker;
                if (marker == null)
                    return;
                marker.SetMouseMode(MouseHandlerType.MOUSE_NORMAL);
            }
        }

        /// <summary>
        /// Converter used only in the engine direction: ToDlgSet returns a new, empty dialog set.
        /// </summary>
        class InsertClipartDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;
            public InsertClipartDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }
            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet dlgSet = new TalretecParameterSetModule.TalretecParameterSet(dlgSetId);

                return dlgSet;
            }

            /// <summary>
            /// Dialog item 0 is an array whose first string is the image path. That path is stored
            /// in the engine set under the key engineSetId, which is 512 as this actor creates it
            /// and matches the item InsertClipart reads. The bitmap's pixel width and height go to
            /// items 513 and 514 as floats. Without item 0, an empty engine set is returned.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet engineSet = new TalretecParameterSetModule.TalretecParameterSet(engineSetId);
                if (dlgSet.ItemExist(0))
                {
                    TalretecParameterSetModule.TalretecParameterArray imgPathCd = dlgSet.GetItemArray(0);
                    // A missing array returns null, which InsertClipart treats as nothing to
                    // insert.
                    if (imgPathCd == null)
                        return null;

                    engineSet.SetString(engineSetId, imgPathCd.GetString(0));
                    System.Drawing.Bitmap img = new System.Drawing.Bitmap(imgPathCd.GetString(0));
                    if (img != null)
                    {
                        engineSet.SetFloat(513, 10, img.Width);
                        engineSet.SetFloat(514, 10, img.Height);
                    }
                    imgPathCd.Dispose();
                }

                return engineSet;
            }
        }
    }
}
