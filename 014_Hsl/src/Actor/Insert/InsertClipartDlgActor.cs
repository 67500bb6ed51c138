/*
 * Drives a clipart dialog. OnInit may start a download of missing clipart data, shows an already
 * open modeless dialog again, and otherwise lets the base create the dialog and, on first init,
 * attaches a nested site object as its callback. The site fills the dialog's category and image
 * lists from an HslDrawTemplateMgr that reads a user section and a system section, fills a
 * download list from asset file info, and runs the action with the dialog set converted to an
 * engine set. It keeps the current category and image lists in fields, so LoadCategoryList must
 * run before LoadImageList for the same tab type.
 */
using HslAppModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Util;
using TalretecOfficeModule;
using Hsl.Define;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PathUtil = Talretec.Office.Util.PathUtil;

namespace Hsl.Actor.Insert
{
    class InsertClipartDlgActor : HslDlgActor
	{
        private class HslInsertClipartSite : InsertClipartDlg.IInsertClipartSite, IDisposable
        {
            /// <summary>
            /// Created in the constructor and disposed only through Dispose(true); each load
            /// reconfigures or reloads it, so it holds the last tab's paths.
            /// </summary>
            private HslDrawTemplateMgr clipartManager;

            /// <summary>
            /// Points at one of the dialog's own lists, chosen by SetLists for the tab type; the
            /// load methods add to those lists directly.
            /// </summary>
            private List currentCatList;

            private List currentImgList;

            private IParameterSetConverter converter;

            /// <summary>
            /// Action id that InsertClipart executes, passed in from the actor's ActionId.
            /// </summary>
            private int m_ActionID;
            public InsertClipartDlg Dlg
            {
                get;
                private set;
            }

            /// <summary>
            /// Makes repeated Dispose calls return early, so the manager is disposed at most once
            /// through this path.
            /// </summary>
            private bool disposed;
			
            public HslInsertClipartSite(InsertClipartDlg dlg, IParameterSetConverter setConverter, int actionID)
            {
                this.m_ActionID = actionID;
                this.Dlg = dlg;
                this.converter = setConverter;
                this.clipartManager = new HslDrawTemplateMgr();
            }
            public void Dispose()
            {
                this.Dispose(true);
            }
            protected virtual void Dispose(bool disposing)
            {
                if (this.disposed)
                {
                    return;
                }
                if (disposing)
                {
                    this.clipartManager.Dispose();
                }
                this.disposed = true;
            }
            /// <summary>
            /// Points the fields at the tab's lists, gives the manager the system and user
            /// directories and section names, and loads its categories. A list that already has
            /// entries is returned as is, so categories are added only the first time for each
            /// list.
            /// </summary>
            public bool LoadCategoryList(InsertClipartDlg.TabType type)
            {
                this.SetLists(type);
                if (this.Dlg == null || this.Dlg.SysSectionName == null || this.Dlg.UserSectionName == null || this.currentCatList == null)
                {
                    return false;
                }
                string sysDirectory = this.GetAppDirectory(type, false);
                string userDirectory = this.GetAppDirectory(type, true);
                if (string.IsNullOrEmpty(sysDirectory) || string.IsNullOrEmpty(userDirectory))
                {
                    return false;
                }
                this.clipartManager.SetPath(sysDirectory, userDirectory);
                this.clipartManager.SetSectionName(this.Dlg.SysSectionName, this.Dlg.UserSectionName);
                if (!this.clipartManager.LoadCategory())
                {
                    return false;
                }
                if (this.currentCatList.Count != 0)
                {
                    return true;
                }
                int userCategoryCount = this.clipartManager.GetCategoryIdCount(this.Dlg.UserSectionName);
                string categoryIdStr = string.Empty;
                // User categories go first and are taken as listed, and a count of 0 or less adds
                // none. System categories follow, each kept only when its value resolves to an
                // existing directory. With 2 user and 3 system categories, one of whose
                // directories is missing, the list holds 4 ids, with the user ones at indexes 0
                // and 1.
                if (userCategoryCount > 0)
                {
                    for (int i = 0; i < userCategoryCount; i++)
                    {
                        categoryIdStr = this.clipartManager.GetCategoryIdStr(this.Dlg.UserSectionName, i);
                        if (categoryIdStr != null)
                        {
                            this.currentCatList.Add(new Data(categoryIdStr));
                        }
                    }
                }
                int sysCategoryCount = this.clipartManager.GetCategoryIdCount(this.Dlg.SysSectionName);
                // Unlike the user count, a system count of -1 fails the load, leaving any user
                // categories already added in the list.
                if (sysCategoryCount == -1)
                {
                    return false;
                }
                for (int j = 0; j < sysCategoryCount; j++)
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(TalretecOfficeModule.PathUtil.PathToAbsolute(this.clipartManager.GetCategoryValueStr(this.Dlg.SysSectionName, j)));
                    if (directoryInfo != null && directoryInfo.Exists)
                    {
                        categoryIdStr = this.clipartManager.GetCategoryIdStr(this.Dlg.SysSectionName, j);
                        if (!string.IsNullOrEmpty(categoryIdStr))
                        {
                            this.currentCatList.Add(new Data(categoryIdStr));
                        }
                    }
                }
                // The first category is selected, so LoadImageList has a current selection.
                this.currentCatList.SelectedIndex = 0;
                return true;
            }
            /// <summary>
            /// Clears the image list before the selection checks, so a failed load leaves it empty.
            /// Images come from the selected category, with manager item type 0 for the Standard
            /// tab and 1 for any other.
            /// </summary>
            public bool LoadImageList(InsertClipartDlg.TabType type)
            {
                if (this.Dlg == null || this.currentImgList == null || this.currentCatList == null)
                {
                    return false;
                }
                this.currentImgList.Clear();
                if (this.currentCatList.SelectedIndex == -1 || this.Dlg.SysSectionName == null || this.Dlg.UserSectionName == null)
                {
                    return false;
                }
                // The selected item's text is the category id added by LoadCategoryList.
                string categoryName = this.currentCatList.SelectedItem.ToString();
                if (string.IsNullOrEmpty(categoryName))
                {
                    return false;
                }
                int itemType = (type == InsertClipartDlg.TabType.Standard) ? 0 : 1;
                if (!this.clipartManager.LoadItem(categoryName, itemType))
                {
                    return false;
                }
                // Negative counts are clamped to 0 so the index split below stays valid.
                int userItemCount = Math.Max(this.clipartManager.GetItemIdCount(this.Dlg.UserSectionName), 0);
                int sysItemCount = Math.Max(this.clipartManager.GetItemIdCount(this.Dlg.SysSectionName), 0);
                // User items take indexes 0 to userItemCount-1 and system items come after them. With 3 user
                // and 5 system items, i = 4 reads system item 1.
                int totalItemCount = userItemCount + sysItemCount;
                string imagePath = string.Empty;
                string itemId = string.Empty;
                for (int i = 0; i < totalItemCount; i++)
                {
                    if (i < userItemCount)
                    {
                        itemId = this.clipartManager.GetItemIdStr(this.Dlg.UserSectionName, i);
                        imagePath = this.clipartManager.GetItemValueStr(this.Dlg.UserSectionName, i);
                    }
                    else
                    {
                        itemId = this.clipartManager.GetItemIdStr(this.Dlg.SysSectionName, i - userItemCount);
                        imagePath = this.clipartManager.GetItemValueStr(this.Dlg.SysSectionName, i - userItemCount);
                    }
                    // Entries without an id or path are skipped, and GetImage returns null for a
                    // file that does not exist, so such items never reach the list.
                    if (!string.IsNullOrEmpty(itemId) && !string.IsNullOrEmpty(imagePath))
                    {
                        imagePath = TalretecOfficeModule.PathUtil.PathToAbsolute(imagePath);
                        Image image = this.GetImage(imagePath);
                        if (image != null)
                        {
                            this.currentImgList.Add(new Data(itemId, image, imagePath));
                        }
                    }
                }
                this.currentImgList.SelectedIndex = 0;
                return true;
            }
            /// <summary>
            /// Rebuilds the download list from the asset info for "CLIPART", clearing it first so
            /// each later failure leaves it empty.
            /// </summary>
            public bool LoadDownloadContentsList()
            {
                if (this.Dlg == null || this.Dlg.DownloadImageList == null)
                {
                    return false;
                }
                List list = this.Dlg.DownloadImageList as List;
                if (list == null)
                {
                    return false;
                }
                list.Clear();
                if (string.IsNullOrEmpty(this.Dlg.DownloadClipartDirectory))
                {
                    return false;
                }
                List<Talretec.Office.Controls.Manager.AssetFileInfo> assetFileInfo = Talretec.Office.Controls.Manager.DramezaAssetInfoManager.GetAssetFileInfo("CLIPART");
                if (assetFileInfo == null || assetFileInfo.Count == 0)
                {
                    return false;
                }
                int count = assetFileInfo.Count;
                string clipart_name = string.Empty;
                string imagePath = string.Empty;
                StringBuilder stringBuilder = new StringBuilder();
                for (int i = 0; i < count; i++)
                {
                    clipart_name = assetFileInfo[i].Title;
                    stringBuilder.Clear();
                    // The directory and file name are joined with no separator, so
                    // DownloadClipartDirectory must already end with one; assets with no title or
                    // no file on disk are skipped.
                    stringBuilder.AppendFormat("{0}{1}", this.Dlg.DownloadClipartDirectory, assetFileInfo[i].FileName);
                    imagePath = stringBuilder.ToString();
                    if (!string.IsNullOrEmpty(clipart_name) && !string.IsNullOrEmpty(imagePath))
                    {
                        imagePath = TalretecOfficeModule.PathUtil.PathToAbsolute(imagePath);
                        if (!string.IsNullOrEmpty(imagePath) && System.IO.File.Exists(imagePath))
                        {
                            Image image = this.GetImage(imagePath);
                            if (image != null)
                            {
                                list.Add(new Data(clipart_name, image, imagePath));
                            }
                        }
                    }
                }
                list.SelectedIndex = 0;
                return true;
            }
            /// <summary>
            /// Caches keyword search setup in an app property: only while the property is false
            /// does the proxy setup run, and its result is stored, so a failed setup is tried again
            /// on the next call. The cast throws if the property holds no bool.
            /// </summary>
            public bool InitKeySearch()
            {
                bool result = (bool)HslApp.Instance.AppProperty.GetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_INIT_SEARCH_KEYWORD);
                if (!result)
                {
                    result = ClipartUtilProxy.InitKeySearch(1);
                    HslApp.Instance.AppProperty.SetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_INIT_SEARCH_KEYWORD, result);
                }
                return result;
            }
            /// <summary>
            /// Converts the dialog set with the actor's converter, runs m_ActionID on the current
            /// frame, then disposes the engine set; with no dialog, set, converted set or frame it
            /// does nothing.
            /// </summary>
            public void InsertClipart()
            {
                if (this.Dlg == null || this.Dlg.Set == null)
                {
                    return;
                }
                TalretecParameterSetModule.TalretecParameterSet talretecParameterSet = this.converter.ToEngineSet(this.Dlg.Set);
                if (talretecParameterSet == null)
                {
                    return;
                }
                HslFrame currentFrame = HslApp.Instance.Current;
                if (currentFrame == null)
                {
                    return;
                }
                currentFrame.ExecuteSetAction(this.m_ActionID, talretecParameterSet);
                talretecParameterSet.Dispose();
                talretecParameterSet = null;
            }
            /// <summary>
            /// Shared selects the shared lists and Interactive keeps the current ones; every other
            /// type, Standard included, selects the standard lists. When the chosen lists are
            /// missing, the fields keep their previous values.
            /// </summary>
            public void SetLists(InsertClipartDlg.TabType type)
            {
                if (this.Dlg == null)
                {
                    return;
                }
                switch (type)
                {
                case InsertClipartDlg.TabType.Shared:
                    if (this.Dlg.SharedCategoryList != null && this.Dlg.SharedCategoryList != null)
                    {
                        this.currentCatList = (this.Dlg.SharedCategoryList as List);
                        this.currentImgList = (this.Dlg.SharedImageList as List);
                    }
                    return;
                case InsertClipartDlg.TabType.Interactive:
                    return;
                }
                if (this.Dlg.StandardCategoryList != null && this.Dlg.StandardImageList != null)
                {
                    this.currentCatList = (this.Dlg.StandardCategoryList as List);
                    this.currentImgList = (this.Dlg.StandardImageList as List);
                }
            }
            /// <summary>
            /// Returns null for a path with no existing file, so callers can skip it; otherwise a
            /// new Image is built with the control engine.
            /// </summary>
            public Image GetImage(string path)
            {
                FileInfo fileInfo = new FileInfo(path);
                if (fileInfo == null || !fileInfo.Exists)
                {
                    return null;
                }
                Image image = new Image(HslApp.ControlEngine, path);
                if (image == null)
                {
                    return null;
                }
                return image;
            }
            /// <summary>
            /// Returns macro-based directory strings for Standard and Shared, picking the user or
            /// shared root by isUserData; any other type returns null, which makes LoadCategoryList
            /// fail.
            /// </summary>
            public string GetAppDirectory(InsertClipartDlg.TabType type, bool isUserData = false)
            {
                string result = string.Empty;
                if (type == InsertClipartDlg.TabType.Standard)
                {
                    result = (isUserData ? "${UserData}\\Clipart\\CommonClipart\\" : "${SharedData}\\Clipart\\CommonClipart\\");
                }
                else if (type == InsertClipartDlg.TabType.Shared)
                {
                    result = (isUserData ? "${UserSharedData}\\Clipart\\" : "${SharedData}\\Clipart\\");
                }
                else
                {
                    return null;
                }
                return result;
            }
            /// <summary>
            /// Puts the current frame's marker into select state, doing nothing when there is no
            /// frame or marker.
            /// </summary>
            public void SetSelectMouseMode()
            {
                HslFrame currentFrame = HslApp.Instance.Current;
                if (currentFrame == null)
                {
                    return;
                }
                HslMarker marker = currentFrame.GetMarker();
                if (marker == null)
                {
                    return;
                }
                marker.SetSelectStateEditor();
            }
        }
		
        protected override bool OnInit(HslCommand command)
        {
            // In a build with the LightSize option and without TalroTo, clipart data that is not
            // installed starts a download, and the command stops here.
            if (!HslApp.ControlEngine.Framework.IsOption("TalroTo") && HslApp.ControlEngine.Framework.IsOption("LightSize"))
            {
                if (!Talretec.Util.InternalAddin.TalretecExistInternalAddin("${SharedData}\\Clipart\\category.ini") || !Talretec.Util.InternalAddin.TalretecExistInternalAddin("${SharedData}\\Clipart\\CommonClipart\\category.ini"))
                {
                    Talretec.Util.InternalAddin.TalretecDownloadInternalAddin("IDS_InsertClipart");
                    return false;
                }
            }
            // isInit is read before base.OnInit, so the site is attached only when the actor was
            // not initialised on entry.
            bool isInit = base.IsInit;
            // An open modeless dialog for this command is shown again and false is returned, so no
            // second dialog is created.
            Dialog modeless = HslApp.ControlEngine.DlgManager.GetModeless(command.DlgName);
            if (modeless != null)
            {
                modeless.Show();
                return false;
            }
            if (!base.OnInit(command))
            {
                return false;
            }
            if (!isInit)
            {
                InsertClipartDlg insertClipartDlg = this.Dlg as InsertClipartDlg;
                // Only HSLAID_INSERT_CLIPART_ITEM makes the dialog modeless; the site gets the
                // actor's converter and action id for InsertClipart.
                if (this.ActionId == HslAID.HSLAID_INSERT_CLIPART_ITEM)
                {
                    this.IsModeless = true;
                }
                insertClipartDlg.Site = new InsertClipartDlgActor.HslInsertClipartSite(insertClipartDlg, this.ParameterSetConverter, this.ActionId);
            }
            return true;
        }
        /// <summary>
        /// Pairs dialog item 0 with engine item 28672 in both directions; the dialog set id is 0
        /// and the engine set id is the actor's SetId.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter parameterSetConverter = new ParameterSetConverter(0, base.SetId);
            parameterSetConverter.Add(0, 32769, 28672, 32769, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
            return parameterSetConverter;
        }
    }
}
