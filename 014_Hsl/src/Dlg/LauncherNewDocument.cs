/*
 * Builds the start screen's new-document list and turns a click or Enter on an item into a new or
 * opened document; a small workspace item beside it manages focus. InitDoc reloads the themes,
 * fills the built-in entry map and both design lists, and then InitItems merges them into one
 * DataSource. Placeholder thumbnails are filled in later at background dispatcher priority. Each
 * item's Tag holds an HslThemeInfo whose ThumbnailType and Index let ApplyTheme find the source
 * file, which it copies to a temporary path and opens. OnLoaded rebuilds the items when the user
 * designs change or NeedUpdate is set.
 */
#region Enregion whole code
#region referenced namespaces
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Util;
using HslAppModule;
using System.IO;
#endregion

namespace Hsl.Dlg
{
    /// <summary>
    /// Start-screen panel that lists the new-document entry, downloaded themes, built-in themes and
    /// design templates. Item Tags point back into defaultDesignList and userDesignList by
    /// position, so those lists must keep the order they had when InitItems ran.
    /// </summary>
    public class LauncherNewDocument : CommonNewDocument
    {
        /// <summary>
        /// Gives the counts, names, paths and thumbnails of the USER and User theme sets. InitDoc
        /// and OnLoaded reload it before reading from it. Dispose sets it to null, and the image
        /// callbacks check for that before using it.
        /// </summary>
        private HslThemeManagerProxy themeManagerProxy = null;
        /// <summary>
        /// Created in OninitPanel rather than in the constructor, so InitDesignList can only run
        /// after panel initialization.
        /// </summary>
        private HslDesignList designList = null;
        private bool disposed = false;

        /// <summary>
        /// Tells ApplyTheme where an item's file path comes from: Theme and None use
        /// HslThemeInfo.Path, Design indexes defaultDesignList, and User indexes userDesignList.
        /// </summary>
        public enum ThumbnailType
        {
            None, Theme, Design, User
        }

        /// <summary>
        /// Fallback thumbnail used when a preview file is missing or fails to load.
        /// </summary>
        private static string noPreviewImagePath = "launcher_no_preview_document_portrait_show.png";
        /// <summary>
        /// Folder that holds the numbered built-in thumbnails 00.png to 07.png. It is built as
        /// BinDir\Resource\HShow\LauncherThumbnail with backslash separators.
        /// </summary>
        private string LauncherDir
        {
            get
            {
                return string.Format("{0}\\{1}\\{2}\\{3}", base.Engine.PathManager.BinDir, "Resource", "HShow", "LauncherThumbnail");
            }
        }

        /// <summary>
        /// Size of the blank placeholder images. The same size is passed to the theme manager when
        /// it renders a downloaded theme's thumbnail as a last fallback.
        /// </summary>
        private int imageWidth = 186;
        private int imageHeight = 104;

        /// <summary>
        /// Built-in entries keyed by theme name. InitThemeList fills in each entry's Path, and
        /// entries left without a path are not listed.
        /// </summary>
        private Dictionary<string, HslThemeInfo> thumbnailInfoMap = new Dictionary<string, HslThemeInfo>();
        /// <summary>
        /// Default design templates read from designList, one ToolTipData for each non-null entry,
        /// with the HslDesignListData kept in Tag.
        /// </summary>
        private List<ToolTipData> defaultDesignList = new List<ToolTipData>();
        /// <summary>
        /// User design templates, filled the same way as defaultDesignList and refilled by OnLoaded
        /// when the user category changes.
        /// </summary>
        private List<Data> userDesignList = new List<Data>();

        public LauncherNewDocument(Talretec.Controls.Engine engine)
          : base(engine, "hshow_lc_newdocument.xml")
        {
            themeManagerProxy = new HslThemeManagerProxy(null);
            // NeedUpdate starts false, so the first OnLoaded does not rebuild the items that
            // OninitPanel has just built.
            NeedUpdate = false;            
        }
        protected override void Dispose(bool disposing)
        {
            // The disposed flag makes every call after the first return at once.
            if (disposed) return;
            if (disposing)
            {
                // The Commanding and KeyDown handlers are detached first. The design list and
                // theme proxy are then disposed and set to null, so image callbacks that arrive
                // later find a null proxy and return.
                if (docList != null)
                {
                    docList.Commanding -= docList_Commanding;
                    docList.KeyDown -= docList_KeyDown;
                }

                userDesignList.Clear();
                defaultDesignList.Clear();
                thumbnailInfoMap.Clear();
                userDesignList.Clear();
                defaultDesignList.Clear();
                thumbnailInfoMap.Clear();
                if (designList != null)
                {
                    designList.Dispose();
                    designList = null;
                }
                if (themeManagerProxy != null)
                {
                    themeManagerProxy.Dispose();
                    themeManagerProxy = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        protected override void OninitPanel()
        {
            // Order matters here: designList must exist before InitDoc, because InitDesignList
            // reads from it without a null check.
            base.OninitPanel();

            // designList 사전에 설정 Array를 먼저 읽는다.
            designList = new HslDesignList();

            if (docList != null)
            {
                docList.ChangeSelectAsFocus = true;

                // ItemClick and Commanding share one handler. That handler only acts on the
                // MouseClick and MouseDoubleClick event names, so a single click is enough to
                // apply an item.
                docList.ItemClick += docList_Commanding;
                docList.Commanding += docList_Commanding;
                // [3452835] [5320] 최근에 사용한 파일
                // 시작화면에서 화살표로 이동하여 Enter를 입력합시 파일이 열리지 않음.
                docList.KeyDown += docList_KeyDown;
            }

            // Once the trial period is over the list is disabled, but its items are still built
            // below.
            if (HslApp.Instance.Current != null && HslApp.Instance.Current.IsTrialDaysOver())
            {
                docList.IsEnabled = false;
            }

            InitDoc();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Set 파일 변경 체크
            if (designList != null && designList.IsUpdateUserCategory())
            {
                NeedUpdate = true;
                designList.ResetUpdateUserCategory();
                InitDesignList(HslDesignListType.User);
            }

            // A rebuild reloads the USER theme set before UpdateDoc, so the downloaded-theme count
            // and names read by InitItems are current. NeedUpdate is then cleared, so the next
            // load does nothing unless something is flagged again.
            if (NeedUpdate)
            {
                if (docList.Count > 0)
                {
                    docList.Clear();
                }
                themeManagerProxy.OnFlagLoadTheme(ThemeType.USER);
                bool bChanged = false;
                themeManagerProxy.ReloadTheme(ref bChanged);
                UpdateDoc();
                NeedUpdate = false;
            }
        }

        protected override void OnOk_Open(string filePath)
        {
            // Opens the chosen existing file directly. Unlike ApplyTheme it makes no copy first,
            // and it passes false as the last flag where ApplyTheme passes true.
            base.OnOk_Open(filePath);
            HslFileManager.Instance.OpenDocument(filePath, true, false, false, false);
        }

        #region doc list
        /// <summary>
        /// doc list를 초기화한다.
        /// </summary>
        private void InitDoc()
        {
            // Needs a current frame and the theme proxy. The steps run in a fixed order because
            // InitThemeList needs the map and InitItems needs everything else. This must run only
            // once per panel: InitLauncherThumbnailInfo uses Dictionary.Add, which throws on a
            // repeated key, and the map is cleared only in Dispose.
            if (HslApp.Instance.Current == null) return;
            if (themeManagerProxy == null) return;

            themeManagerProxy.OnFlagLoadTheme(ThemeType.USER);
            bool bChanged = false;
            themeManagerProxy.ReloadTheme(ref bChanged);

            InitLauncherThumbnailInfo();
            InitDesignList(HslDesignListType.Default);
            InitDesignList(HslDesignListType.User);
            InitThemeList();

            InitItems();
        }

        /// <summary>
        /// doc list를 업데이트한다.
        /// </summary>
        private void UpdateDoc()
        {
            // Rebuilds only the items, from the data already held. It does not reload the map or
            // the design lists, so callers refresh whatever changed first, as OnLoaded does for
            // the user designs.
            if (themeManagerProxy == null) return;
            // The old source is emptied and detached before InitItems assigns a new DataSource.
            if (docList.ItemsSource != null)
            {
                docList.ItemsSource.Clear();
                docList.ItemsSource = null;
            }
            InitItems();
        }


        private void InitItems()
        {
            if (docList == null) return;

            // Items are added in a fixed order: the new-document entry, up to 50 downloaded
            // themes, built-in themes that have a path, user designs, and then default designs.
            DataSource list = new DataSource(HslApp.ControlEngine);

            // The "Drameza Office" entry is always listed first, ahead of the downloaded themes,
            // and is skipped in the loop over the map further down.
            if (thumbnailInfoMap.ContainsKey("Drameza Office"))
            {
                HslThemeInfo info;
                if (thumbnailInfoMap.TryGetValue("Drameza Office", out info))
                {
                    ToolTipData d = new ToolTipData(null, null, null, null);
                    d.Caption = info.Title;
                    // This image is loaded straight from the thumbnail folder with no no-preview
                    // fallback, unlike the other built-in entries.
                    d.Image = HslApp.ImageManager.GetFullPathImage(info.ImagePath);
                    d.Tag = info;
                    list.Add(d);
                }
            }

            int count = themeManagerProxy.GetThemeCount(ThemeType.USER);
            // Walks at most the last 50 indices, highest first, and stops at 0. For example, 60
            // themes give indices 59 down to 10, and 3 themes give 2, 1 and 0.
            for (int i = count - 1; i >= count - 50 && i >= 0; i--)
            {
                string name = themeManagerProxy.GetRealThemeName(ThemeType.USER, i);
                string path = themeManagerProxy.GetThemePath(ThemeType.USER, i);

                Data d = new Data();
                d.Caption = name;

                // A blank placeholder whose Tag carries the theme index i. When the list asks for
                // the picture, Image_RequestDownloadSource uses that index to find the real
                // thumbnail.
                d.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, imageWidth, imageHeight);
                d.Image.Tag = new Hsl.Updater.HslOwnerDrawUpdater.HslOwnerDrawingInfo(i, d, 0, null);
                d.Image.RequestSource += Image_RequestDownloadSource;

                d.LabelImage = HslApp.ImageManager.GetImage("launcher_list_download_mark.png");
                // ThumbnailType.None makes ApplyTheme open this Path.
                d.Tag = new HslThemeInfo(ThemeType.USER, ThumbnailType.None, i, path, "");
                list.Add(d);
            }

            foreach (KeyValuePair<string, HslThemeInfo> kvp in thumbnailInfoMap)
            {
                if (kvp.Key == "Drameza Office")
                    continue;

                // Entries that InitThemeList could not match to an installed theme keep a null or
                // empty Path and are left out.
                if (String.IsNullOrEmpty(kvp.Value.Path))
                    continue;

                ToolTipData d = new ToolTipData(null, null, null, null);
                d.Caption = kvp.Value.Title;
                d.Image = HslApp.ImageManager.GetFullPathImage(kvp.Value.ImagePath);
                if (d.Image == null)
                {
                    d.Image = HslApp.ImageManager.GetImage(noPreviewImagePath);
                }
                d.Tag = kvp.Value;
                d.ToolTip = kvp.Value.Tooltip;
                list.Add(d);
            }


            // userIndex counts only the entries actually added, so it equals the position
            // ApplyTheme later reads back from userDesignList. This holds as long as every entry
            // carries an HslDesignListData Tag, which InitDesignList passes for each entry it
            // adds.
            int userIndex = 0;
            foreach (Data data in userDesignList)
            {
                HslDesignListData listData = data.Tag as HslDesignListData;
                if (listData == null)
                    continue;

                Data d = new Data();
                d.Caption = listData.m_FileName;
                // Encrypted templates get a lock thumbnail and a lock badge instead of a preview.
                if (listData.m_IsEncode == true)
                {
                    d.Image = HslApp.ImageManager.GetImage("lock_thumbnail.png");
                    d.LabelImage = HslApp.ImageManager.GetImage("sm_lock.png");
                }
                else
                {
                    // Without an image path, a placeholder is shown and Image_RequestSource
                    // renders it later. The index in its Tag is -1 here, because that handler
                    // reads the file path from the item's own Tag instead.
                    if (String.IsNullOrEmpty(listData.m_ImagePath))
                    {
                        d.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, imageWidth, imageHeight);
                        d.Image.Tag = new Hsl.Updater.HslOwnerDrawUpdater.HslOwnerDrawingInfo(-1, d, 0, null);
                        d.Image.RequestSource += Image_RequestSource;
                    }
                    else
                    {
                        d.Image = HslApp.ImageManager.GetFullPathImage(listData.m_ImagePath);

                        if (d.Image == null)
                        {
                            d.Image = HslApp.ImageManager.GetImage(noPreviewImagePath);
                        }
                    }
                }

                // Index points into userDesignList, and Path is the template file that
                // Image_RequestSource renders for the thumbnail.
                d.Tag = new HslThemeInfo(HslAppModule.ThemeType.User, ThumbnailType.User, userIndex++, listData.m_FilePath, null);

                list.Add(d);
            }



            int defaultIndex = 0;
            foreach (ToolTipData data in defaultDesignList)
            {
                HslDesignListData listData = data.Tag as HslDesignListData;
                if (listData == null)
                    continue;

                ToolTipData d = new ToolTipData(null, null, null, null);
                d.Caption = listData.m_FileName;
                // Default designs keep the tooltip set in InitDesignList. User designs above are
                // plain Data and show no tooltip.
                d.ToolTip = data.ToolTip;

                if (listData.m_IsEncode == true)
                {
                    d.Image = HslApp.ImageManager.GetImage("lock_thumbnail.png");

                    d.LabelImage = HslApp.ImageManager.GetImage("sm_lock.png");
                }
                else
                {
                    if (String.IsNullOrEmpty(listData.m_ImagePath))
                    {
                        d.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, imageWidth, imageHeight);
                        d.Image.Tag = new Hsl.Updater.HslOwnerDrawUpdater.HslOwnerDrawingInfo(-1, d, 0, null);
                        d.Image.RequestSource += Image_RequestSource;
                    }
                    else
                    {
                        d.Image = HslApp.ImageManager.GetFullPathImage(listData.m_ImagePath);

                        if (d.Image == null)
                        {
                            d.Image = HslApp.ImageManager.GetImage(noPreviewImagePath);
                        }
                    }
                }

                // Index points into defaultDesignList, where ApplyTheme looks up the file to open.
                d.Tag = new HslThemeInfo(HslAppModule.ThemeType.User, ThumbnailType.Design, defaultIndex++, listData.m_FilePath, null);
                list.Add(d);
            }

            docList.ItemsSource = list;
        }

        private void Image_RequestSource(object sender, RoutedEventArgs e)
        {
            // Fills a user or default design placeholder on demand. An image that already has a
            // pending operation is not queued twice, and the work runs at Background priority so
            // the list can draw first.
            if (HslApp.Instance.Current == null) return;
            if (themeManagerProxy == null) return;
            if (docList == null) return;

            Talretec.Controls.Image simage = sender as Talretec.Controls.Image;
            if (simage == null || simage.Tag == null) return;

            Hsl.Updater.HslOwnerDrawUpdater.HslOwnerDrawingInfo info = (Hsl.Updater.HslOwnerDrawUpdater.HslOwnerDrawingInfo)simage.Tag;
            if (info == null || info.Data == null || info.Data.Image == null) return;
            if (info.Data.Image.DispatcherOperation != null) return;

            info.Data.Image.DispatcherOperation = Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (info == null || info.Data == null) return;

                // Runs only while the image is still invalid. GetThemeThumbnail renders the
                // template at themeInfo.Path; a zero handle, or no image as a result, falls back
                // to the no-preview picture.
                if (info.Data.Image != null && !info.Data.Image.IsValid)
                {
                    HslThemeInfo themeInfo = info.Data.Tag as HslThemeInfo;
                    if (themeInfo == null) return;

                    IntPtr hBitmap = HslApp.Instance.GetThemeThumbnail(themeInfo.Path);
                    if (hBitmap != IntPtr.Zero)
                    {
                        info.Data.Image = Talretec.Controls.Image.CreateFromHBitmap(HslApp.ControlEngine, hBitmap);
                    }

                    if (info.Data.Image == null)
                    {
                        info.Data.Image = HslApp.ImageManager.GetImage(noPreviewImagePath);
                    }
                }
            }), DispatcherPriority.Background, null);

            // Aborted and Completed both clear the operation on whatever image the item holds at
            // that moment, so a later request can queue a new load.
            info.Data.Image.DispatcherOperation.Aborted += (operation, args) =>
            {
                Talretec.Controls.Image.ResetDispatcherOperation(info.Data.Image);
            };
            info.Data.Image.DispatcherOperation.Completed += (operation, args) =>
            {
                Talretec.Controls.Image.ResetDispatcherOperation(info.Data.Image);
            };
        }

        private void Image_RequestDownloadSource(object sender, RoutedEventArgs e)
        {
            // Follows the same flow as Image_RequestSource, but for downloaded themes, keyed by
            // the GroupIndex stored in the placeholder's Tag.
            if (HslApp.Instance.Current == null) return;
            if (themeManagerProxy == null) return;
            if (docList == null) return;

            Talretec.Controls.Image simage = sender as Talretec.Controls.Image;
            if (simage == null || simage.Tag == null) return;

            Hsl.Updater.HslOwnerDrawUpdater.HslOwnerDrawingInfo info = (Hsl.Updater.HslOwnerDrawUpdater.HslOwnerDrawingInfo)simage.Tag;
            if (info == null || info.Data == null || info.Data.Image == null) return;
            if (info.Data.Image.DispatcherOperation != null) return;

            info.Data.Image.DispatcherOperation = Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (info == null || info.Data == null) return;

                if (info.Data.Image != null && !info.Data.Image.IsValid)
                {
                    // Uses the theme manager's preview file if it exists, otherwise the no-preview
                    // image. Only if that still yields null does it ask the theme manager to
                    // render a 186 by 104 bitmap.
                    string imagePath = Path.GetFullPath(themeManagerProxy.GetThemeImagePath(ThemeType.USER, info.GroupIndex));
                    if (File.Exists(imagePath))
                    {
                        info.Data.Image = HslApp.ImageManager.GetFullPathImage(imagePath);
                    }
                    else
                    {
                        info.Data.Image = HslApp.ImageManager.GetImage(noPreviewImagePath);
                    }

                    if (info.Data.Image == null)
                    {
                        IntPtr hBitmap = themeManagerProxy.GetThemeThumbnailImage(ThemeType.USER, info.GroupIndex, imageWidth, imageHeight);
                        if (hBitmap != IntPtr.Zero)
                        {
                            info.Data.Image = Talretec.Controls.Image.CreateFromHBitmap(HslApp.ControlEngine, hBitmap);
                        }
                    }
                }
            }), DispatcherPriority.Background, null);

            info.Data.Image.DispatcherOperation.Aborted += (operation, args) =>
            {
                Talretec.Controls.Image.ResetDispatcherOperation(info.Data.Image);
            };
            info.Data.Image.DispatcherOperation.Completed += (operation, args) =>
            {
                Talretec.Controls.Image.ResetDispatcherOperation(info.Data.Image);
            };
        }
        #endregion

        private void docList_Commanding(object sender, EventArgs e)
        {
            // Single and double clicks both apply the selected item. Every other event name routed
            // through ItemClick or Commanding is ignored.
            if (EventUtil.GetEventName(e) != "MouseDoubleClick" && EventUtil.GetEventName(e) != "MouseClick")
                return;

            Talretec.Controls.Widgets.List list = sender as Talretec.Controls.Widgets.List;
            if (list == null)
            {
                return;
            }

            Data data = list.SelectedItem;
            if (data == null)
            {
                return;
            }

            ApplyTheme(data);
        }

        private void docList_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter applies the item reached with the arrow keys. Marking the event handled keeps
            // the key from being processed any further.
            if (e.Key == Key.Return)
            {
                Talretec.Controls.Widgets.List list = sender as Talretec.Controls.Widgets.List;
                if (list == null)
                {
                    return;
                }

                Data data = list.SelectedItem;
                if (data == null)
                {
                    return;
                }

                ApplyTheme(data);
                e.Handled = true;
            }
        }

        private void InitLauncherThumbnailInfo()
        {
            // Fills the built-in entries with an index, thumbnail path, localized title and
            // tooltip. Their paths are still null at this point and are filled in by
            // InitThemeList. The first entry has no tooltip and takes an extra trailing true
            // argument.
            thumbnailInfoMap.Add("Drameza Office", new HslThemeInfo(ThemeType.User, ThumbnailType.None, 0, null,
                String.Format("{0}\\{1}", LauncherDir, "00.png"), HslApp.StringManager.GetString("IDS_NewDocument"), null, true));

            thumbnailInfoMap.Add("Afterimage", new HslThemeInfo(ThemeType.User, ThumbnailType.Theme, 1, null,
                String.Format("{0}\\{1}", LauncherDir, "01.png"), HslApp.StringManager.GetString("IDS_Theme02"),
                HslApp.StringManager.GetString("IDS_Theme02_Tooltip")));

            thumbnailInfoMap.Add("Check", new HslThemeInfo(ThemeType.User, ThumbnailType.Theme, 2, null,
                String.Format("{0}\\{1}", LauncherDir, "02.png"), HslApp.StringManager.GetString("IDS_Theme05"),
                HslApp.StringManager.GetString("IDS_Theme05_Tooltip")));

            thumbnailInfoMap.Add("Cross", new HslThemeInfo(ThemeType.User, ThumbnailType.Theme, 3, null,
                String.Format("{0}\\{1}", LauncherDir, "03.png"), HslApp.StringManager.GetString("IDS_Theme06"),
                HslApp.StringManager.GetString("IDS_Theme06_Tooltip")));

            thumbnailInfoMap.Add("Deep Sea", new HslThemeInfo(ThemeType.User, ThumbnailType.Theme, 4, null,
                String.Format("{0}\\{1}", LauncherDir, "04.png"), HslApp.StringManager.GetString("IDS_Theme08"),
                HslApp.StringManager.GetString("IDS_Theme08_Tooltip")));

            thumbnailInfoMap.Add("Harmony", new HslThemeInfo(ThemeType.User, ThumbnailType.Theme, 5, null,
                String.Format("{0}\\{1}", LauncherDir, "05.png"), HslApp.StringManager.GetString("IDS_Theme15"),
                HslApp.StringManager.GetString("IDS_Theme15_Tooltip")));

            thumbnailInfoMap.Add("Light", new HslThemeInfo(ThemeType.User, ThumbnailType.Theme, 6, null,
                String.Format("{0}\\{1}", LauncherDir, "06.png"), HslApp.StringManager.GetString("IDS_Theme19"),
                HslApp.StringManager.GetString("IDS_Theme19_Tooltip")));

            thumbnailInfoMap.Add("Piece", new HslThemeInfo(ThemeType.User, ThumbnailType.Theme, 7, null,
                String.Format("{0}\\{1}", LauncherDir, "07.png"), HslApp.StringManager.GetString("IDS_Theme26"),
                HslApp.StringManager.GetString("IDS_Theme26_Tooltip")));
        }

        private void InitDesignList(HslDesignListType listType)
        {
            // Only the target list is cleared and refilled. Null entries are skipped, so a
            // position in the list can be lower than the matching designList index.
            if (listType == HslDesignListType.Default)
                defaultDesignList.Clear();
            else if (listType == HslDesignListType.User)
                userDesignList.Clear();

            int count = designList.GetCount(listType);

            for (int i = 0; i < count; i++)
            {
                HslDesignListData listData = designList.GetData(listType, i);

                if (listData == null)
                    continue;

                ToolTipData data = null;

                // Entries without an image path get no image here; InitItems gives them a
                // placeholder later.
                if (string.IsNullOrEmpty(listData.m_ImagePath))
                {
                    data = new ToolTipData(null, GetCaptionString(listData), null, listData);
                }
                else
                {
                    data = new ToolTipData(null, GetCaptionString(listData), new Image(HslApp.ControlEngine, listData.m_ImagePath), listData);                    
                    // Six known template file names get a localized description as their tooltip;
                    // all others get none.
                    string fileName = Path.GetFileNameWithoutExtension(listData.m_FilePath);
                    if (fileName == "A04")
                    {
                        data.ToolTip = HslApp.StringManager.GetString("IDS_SuccessTheme_Desc");
                    }
                    else if (fileName == "A19")
                    {
                        data.ToolTip = HslApp.StringManager.GetString("IDS_DirectionTheme_Desc");
                    }
                    else if (fileName == "B04")
                    {
                        data.ToolTip = HslApp.StringManager.GetString("IDS_MechanicsTheme_Desc");
                    }
                    else if (fileName == "B38")
                    {
                        data.ToolTip = HslApp.StringManager.GetString("IDS_RestTheme_Desc");
                    }
                    else if (fileName == "C12")
                    {
                        data.ToolTip = HslApp.StringManager.GetString("IDS_BlackboardTheme_Desc");
                    }
                    else if (fileName == "C41")
                    {
                        data.ToolTip = HslApp.StringManager.GetString("IDS_NotebookTheme_Desc");
                    }
                }
                
                if (listType == HslDesignListType.Default)
                    defaultDesignList.Add(data);
                else if (listType == HslDesignListType.User)
                    userDesignList.Add(data);
            }
        }

        private void InitThemeList()
        {
            // Links built-in entries to installed themes by name: for each User theme whose name
            // is a map key, that entry's Path is set to the theme's path. Theme names not in the
            // map are ignored, and map entries that are never matched keep their null Path.
            int count = themeManagerProxy.GetThemeCount(ThemeType.User);
            for (int i = 0; i < count; i++)
            {
                string name = themeManagerProxy.GetThemeName(ThemeType.User, i);

                HslThemeInfo info;
                if (thumbnailInfoMap.ContainsKey(name))
                {
                    if (thumbnailInfoMap.TryGetValue(name, out info))
                    {
                        info.Path = themeManagerProxy.GetThemePath(ThemeType.User, i);
                    }
                }
            }
        }

        private string GetCaptionString(HslDesignListData listData)
        {
            // Builds a caption from the keywords: the first keyword, then the next ones in
            // parentheses, each followed by a comma. For example, a, b, c gives "a (b, c, ...)", a
            // single keyword a gives "a...", and no keywords give "...".
            string retVal = string.Empty;

            if (listData.m_Keywords.Count > 0)
            {
                if (listData.m_Keywords.Count > 1)
                {
                    retVal = listData.m_Keywords[0] + " (";
                    // Caps the loop end at 6, so at most indices 1 to 5 are added. With 9
                    // keywords, keywords 6 to 8 are dropped.
                    int count = listData.m_Keywords.Count > 6 ? 6 : listData.m_Keywords.Count;

                    for (int i = 1; i < count; i++)
                    {
                        retVal += listData.m_Keywords[i] + ", ";
                    }

                    return retVal + "...)";
                }
                else
                {
                    retVal = listData.m_Keywords[0];
                }
            }

            return retVal + "...";
        }

        private void ApplyTheme(Data data)
        {
            // Turns the chosen item into a document. Items with IsDefault create a new blank
            // document. All others resolve a source path by ThumbnailType, copy it to a temporary
            // file and open that copy, so the opened file is never the source itself.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            if (data == null)
                return;            

            HslThemeInfo info = data.Tag as HslThemeInfo;
            if (info == null)
                return;

            // When the application is not still loading, the launcher is closed before the
            // document is created; while it is loading, the launcher is closed at the end instead.
            FrameWindow launcherFrame = HslApp.ControlEngine.FrameSite.CurrentFrame;
            if (!HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.IsAppLoading)
                if (launcherFrame.Launcher != null)
                    launcherFrame.Launcher.Close();

            if (info.IsDefault == true)
            {
                // IsDefaultNewDocument is false only while NewDocument runs and is set back to
                // true afterwards.
                HslApp.Instance.IsDefaultNewDocument = false;
                HslFileManager.Instance.NewDocument(true);
                HslApp.Instance.IsDefaultNewDocument = true;
            }
            else
            {
                string path = null;
                switch (info.ThumbnailType)
                {
                    case ThumbnailType.Theme:
                        path = info.Path;
                        break;

                    case ThumbnailType.Design:
                        // Index was set in InitItems as the position in this list, so the list
                        // must not have been refilled with different contents since then.
                        path = (defaultDesignList[info.Index].Tag as HslDesignListData).m_FilePath;
                        break;

                    case ThumbnailType.User:
                        path = (userDesignList[info.Index].Tag as HslDesignListData).m_FilePath;
                        break;

                    default:
                        path = info.Path;
                        break;
                }

                if (string.IsNullOrEmpty(path))
                {
                    return;
                }

                // The temporary path keeps the source's extension. File.Copy does not overwrite,
                // so an IOException, for example when the target already exists, ends the action
                // without opening anything.
                string tmpPath = HslBasePath.HslMakePathTemp("~X", 0, Path.GetExtension(path));

                try
                {
                    File.Copy(path, tmpPath);
                }
                catch (IOException)
                {
                    return;
                }

                path = tmpPath;

                if (string.IsNullOrEmpty(path))
                {
                    return;
                }

                // The frame is shown only when the application is not still loading.
                if (!HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.IsAppLoading)
                    if (frame != null)
                        frame.ShowFrame(true);

                // Opens the temporary copy, passing true as the last flag where OnOk_Open passes
                // false.
                HslFileManager.Instance.OpenDocument(path, true, false, false, true);

            }

            if (HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.IsAppLoading)
                if (launcherFrame.Launcher != null)
                    launcherFrame.Launcher.Close();
        }

    }

    /// <summary>
    /// Workspace item that restores list focus when it loads and returns focus to the editor on
    /// visibility change. Its handlers are added in the constructor and removed in Dispose.
    /// </summary>
    public class LayoutWS : WorkspaceItem
    {
        private Linear layoutLinear = null;
        private bool disposed = false;
        public LayoutWS()
                : base(HslApp.ControlEngine)
        {
            Loaded += LayoutWS_Loaded;
            VisibilityChanged += LayoutWS_VisibilityChanged;
        }


        private void LayoutWS_Loaded(object sender, EventArgs e)
        {
            // Finds IDC_LayoutLinear once and caches it. Each list inside an Expander that already
            // has a selected item gets focus; lists without a selection and other children are
            // left alone.
            if (layoutLinear == null)
            {
                layoutLinear = Find("IDC_LayoutLinear", true) as Linear;
            }

            if (layoutLinear != null)
            {
                foreach (Widget widget in layoutLinear.Children)
                {
                    Expander expander = widget as Expander;
                    if (expander != null)
                    {
                        Talretec.Controls.Widgets.List list = expander.Child as Talretec.Controls.Widgets.List;
                        if (list != null)
                        {
                            if (list.SelectedItem != null)
                            {
                                list.Focus();
                            }
                        }
                    }
                }
            }
        }

        private void LayoutWS_VisibilityChanged(object sender, EventArgs e)
        {
            // Any state other than Hidden sends focus to the current frame's editor view. Nothing
            // happens when there is no current frame.
            if (VisibilityStatus != AttrType.Visibility.Hidden)
            {
                HslFrame frame = HslApp.Instance.Current;
                if (frame != null)
                {
                    frame.SetFocusEditorView();
                }
            }
        }

        protected override void Dispose(bool disposing)

        {
            // Runs only once. Detaching Loaded and VisibilityChanged stops the handlers from
            // touching the frame after disposal.
            if (disposed) return;
            if (disposing)
            {
                if (layoutLinear != null)
                {
                    layoutLinear = null;
                }
                Loaded -= LayoutWS_Loaded;
                VisibilityChanged -= LayoutWS_VisibilityChanged;
            }

            base.Dispose(disposing);
            disposed = true;
        }
    }
}
#endregion
