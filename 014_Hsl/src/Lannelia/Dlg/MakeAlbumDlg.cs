/*
 * Runs a dialog in which the user builds a photo album from picture files. A list widget holds the
 * file paths, buttons add, edit, delete and reorder them, a theme list picks the layout id, and a
 * preview widget draws one album page at a time. After every change to the paths or the theme, the
 * whole album is rebuilt through the album service. AlbumId, LayoutId and CurrentPageIndex are the
 * shared state that the preview, the page label and the button-enable checks read. Each handler
 * keeps the private path list in step with the list widget's item captions. On OK, the layouts,
 * the image catalog and the album are flattened into nested parameter sets and arrays and stored
 * in the dialog's main set under three keys.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using Lannelia.AlbumMaker.DataLogic;
using Lannelia.AlbumMaker.Filter.Pipe;
using Lannelia.AlbumMaker.Model;
using Lannelia.AlbumMaker.Service;
using Lannelia.AlbumMaker.Util;
using MatrixConverter = Lannelia.AlbumMaker.Util.MatrixConverter;
using Lannelia.Controls.Widget;
using TalretecParameterSetModule;

using Talretec.Controls.Manager;
using LanneliaList = Talretec.Controls.Widgets.List;
using LanneliaButton = Talretec.Controls.Widgets.Button;
using Image = Talretec.Controls.Image;
using View = Talretec.Controls.Views.View;
using LanneliaApp = Hsl.HslApp;
using LanneliaUIImageManager = HslAppModule.HslUIImageManager;
using LanneliaCommand = Hsl.HslCommand;
using LanneliaFrame = Hsl.HslFrame;
using LanneliaFileDialogManager = Hsl.HslFileDialogManager;
using ILanneliaPreviewAlbum = Hsl.Controls.Widget.IHslPreviewAlbum;
using ILanneliaActor = Hsl.Actor.IHslActor;
using Talretec.Presenter;
namespace Lannelia.Dlg
{

    /// <summary>
    /// 相册制作对话框
    /// </summary>
    internal class MakeAlbumDlg : ParameterSetDlg, ILanneliaPreviewAlbum
    {
        /// <summary>
        /// Ids of the dialog's controls. The names match the strings passed to Find, and with None
        /// at -1 the first real id is 0.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            /// <summary>
            /// 图片列表
            /// </summary>
            IDC_PictureList,

            /// <summary>
            /// 添加按钮
            /// </summary>
            IDC_Add,

            /// <summary>
            /// 编辑按钮
            /// </summary>
            IDC_Edit,

            /// <summary>
            /// 删除按钮
            /// </summary>
            IDC_Delete,

            /// <summary>
            /// 上移按钮
            /// </summary>
            IDC_LineUp,

            /// <summary>
            /// 下移按钮
            /// </summary>
            IDC_LineDown,

            /// <summary>
            /// 主题下拉菜单
            /// </summary>
            IDC_ThemeSelect,

            /// <summary>
            /// 主题下拉菜单内部列表
            /// </summary>
            IDC_ThemeSelectList,

            /// <summary>
            /// 预览上页按钮
            /// </summary>
            IDC_Previous,

            /// <summary>
            /// 预览下页按钮
            /// </summary>
            IDC_Next,
        }

        public enum SetId
        {
            Main,
        }

        /// <summary>
        /// 选择类型每项的宽度
        /// </summary>
        private readonly int TypeItemWidth = 64;

        /// <summary>
        /// 选择类型每项的高度
        /// </summary>
        private readonly int TypeItemHeight = 48;

        /// <summary>
        /// 缓存背景图片地址
        /// </summary>
        private readonly string AlbumThemeImageSourcePath = "dlg_albummakertheme.png";

        /// <summary>
        /// Set at the end of Dispose so that any later call returns at once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// 相册id
        /// </summary>
        private string AlbumId { get; set; }

        /// <summary>
        /// 保存主题的layoutId
        /// </summary>
        private string LayoutId { get; set; }

        /// <summary>
        /// 保存当前预览界面的页码
        /// </summary>
        private int CurrentPageIndex { get; set; }

        /// <summary>
        /// Backing field for CachedThemeImage. Assign through the property, so that the previous
        /// image is disposed and the new one's reference count is raised.
        /// </summary>
        private Image cachedThemeImage;

        private Image CachedThemeImage
        {
            get
            {
                return cachedThemeImage;
            }

            set
            {
                // Assigning the image already held does nothing, so its count is not raised twice.
                // Otherwise the old image is disposed and the new one gains one reference.
                // Assigning null only releases the old image.
                if (cachedThemeImage != value)
                {
                    if (cachedThemeImage != null)
                    {
                        cachedThemeImage.Dispose();
                    }
                    cachedThemeImage = value;
                    if (cachedThemeImage != null)
                    {
                        cachedThemeImage.RefCount++;
                    }
                }
            }
        }
        /// <summary>
        /// Paths of the pictures in list order. Index i here must match item i of the picture list,
        /// because handlers index both with the list's SelectedIndex and the album is created from
        /// this list.
        /// </summary>
        private List<String> imageLists = new List<string>();

        public MakeAlbumDlg(Engine engine) : base(engine, "hshow_album_maker_dlg.xml")
        {
            // Layout id "1" matches theme index 0, which OnInitDialog selects, since
            // ThemeList_Commanding stores SelectedIndex + 1. An empty AlbumId means no album
            // exists until OnInitDialog creates one.
            LayoutId = "1";
            CurrentPageIndex = 0;
            AlbumId = "";
        }

        /// <summary>
        /// A repeated call does nothing. When disposing, setting the property to null disposes the
        /// cached theme strip, and the album built for the preview is deleted from the album
        /// service before the base class runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                CachedThemeImage = null;
                DeleteAlbum(AlbumId);
            }
            base.Dispose(disposing);
            disposed = true;
        }


        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // An album must exist before the preview label and widget are set up. At this point
            // the path list is still empty and LayoutId is "1".
            MakeNewAlbum();

            // 创建LayoutManager
            MakeLayout();
            // 初始化指定按钮的图片
            ApplyTypeButtonImage(0);
            // 初始化指定列表默认选项
            ApplyListSelectIndex("IDC_ThemeSelectList", 0);
            InitCommanding();

            // 初始化预览相册界面
            SetCurrentPreviewInfo();
            // The label is updated first because it also brings CurrentPageIndex back into range
            // before the drawing uses it.
            DrawPreviewAlbum(AlbumId, LayoutId, CurrentPageIndex);

            // Button states depend on the album just created and on the list selection, so they
            // are checked last.
            CheckBtnEnable();
        }

        protected override void OnOK()
        {
            // The base OK handling runs first, then three parameter sets are written into the main
            // set. All three builders read the current album through AlbumId, so they must run
            // before Dispose deletes that album.
            base.OnOK();
            // 保存用户的选择
            MakeLayoutParameterSet(DocumentManager.LoadLayout());
            MakeCatalogParameterSet(CatalogTransaction.Instance.GetCatalog());
            MakeAlbumParameterSet(AlbumTransaction.Instance.GetAlbum(AlbumId));
        }


        #region 注册命令
        private void InitCommanding()
        {
            // Each control is looked up by id through the whole subtree, and a control missing
            // from the layout is skipped without error. Buttons raise Commanding through their
            // menu item base; lists raise it directly.
            LanneliaList imageList = this.Find("IDC_PictureList", true) as LanneliaList;
            if (imageList != null)
            {
                imageList.Commanding += ImageList_Commanding;
            }

            LanneliaButton add = this.Find("IDC_Add", true) as LanneliaButton;
            if (add != null)
            {
                ((MenuItemBase)add).Commanding += FileExplorer_Commanding;
            }

            LanneliaButton edit = this.Find("IDC_Edit", true) as LanneliaButton;
            if (edit != null)
            {
                ((MenuItemBase)edit).Commanding += EditImage_Commanding;
            }

            LanneliaButton delete = this.Find("IDC_Delete", true) as LanneliaButton;
            if (delete != null)
            {
                ((MenuItemBase)delete).Commanding += DeleteImage_Commanding;
            }

            LanneliaButton lineUp = this.Find("IDC_LineUp", true) as LanneliaButton;
            if (lineUp != null)
            {
                ((MenuItemBase)lineUp).Commanding += LineUp_Commanding;
            }

            LanneliaButton lineDown = this.Find("IDC_LineDown", true) as LanneliaButton;
            if (lineDown != null)
            {
                ((MenuItemBase)lineDown).Commanding += LineDown_Commanding;
            }

            LanneliaList themeSelectList = this.Find("IDC_ThemeSelectList", true) as LanneliaList;
            if (themeSelectList != null)
            {
                themeSelectList.Commanding += ThemeList_Commanding;
            }

            LanneliaButton previous = this.Find("IDC_Previous", true) as LanneliaButton;
            if (previous != null)
            {
                ((MenuItemBase)previous).Commanding += Previous_Commanding;
            }

            LanneliaButton next = this.Find("IDC_Next", true) as LanneliaButton;
            if (next != null)
            {
                ((MenuItemBase)next).Commanding += Next_Commanding;
            }
        }
        #endregion

        #region 功能实现

        private void CheckBtnEnable()
        {
            // Both checks read shared state: the path list and the list selection for the list
            // buttons, and the current album with CurrentPageIndex for the page buttons.
            CheckImageListBtnEnable();
            CheckPreviewBtnEnable();
        }

        /// <summary>
        /// 检查图片列表按钮可用状态。若没有图片，则编辑、删除、上移、下移按钮均不可用；若只有一张图片，则编辑和删除按钮可用，上移、下移按钮不可用。
        /// </summary>
        private void CheckImageListBtnEnable()
        {
            // Trace for three pictures: index 0 enables edit, delete and down; index 2 enables
            // edit, delete and up; index 1 enables all four. The empty and single-picture cases
            // are decided from the count alone, before the widget is looked up.
            if (imageLists == null)
            {
                return;
            }

            if (imageLists.Count == 0)
            {
                ChangeImageListBtnEnable(false, false, false, false);
                return;
            }

            if (imageLists.Count == 1)
            {
                ChangeImageListBtnEnable(true, true, false, false);
                return;
            }

            // The position checks need the widget's selection, so if the widget is missing the
            // buttons keep their previous states.
            LanneliaList imageList = this.Find("IDC_PictureList", true) as LanneliaList;
            if (imageList == null)
            {
                return;
            }

            if (imageList.SelectedIndex == 0)
            {
                ChangeImageListBtnEnable(true, true, false, true);
                return;
            }

            if (imageList.SelectedIndex == imageLists.Count - 1)
            {
                ChangeImageListBtnEnable(true, true, true, false);
                return;
            }

            ChangeImageListBtnEnable(true, true, true, true);
        }

        /// <summary>
        /// 改变图片列表按钮的可用状态
        /// </summary>
        /// <param name="editFlag">编辑按钮是否可用</param>
        /// <param name="deleteFlag">删除按钮是否可用</param>
        /// <param name="upFlag">上移按钮是否可用</param>
        /// <param name="downFlag">下移按钮是否可用</param>
        private void ChangeImageListBtnEnable(bool editFlag, bool deleteFlag, bool upFlag, bool downFlag)
        {
            // Each button missing from the layout is skipped, and the others are still updated.
            LanneliaButton edit = this.Find("IDC_Edit", true) as LanneliaButton;
            if (edit != null)
            {
                ((View)edit).IsEnabled = editFlag;
            }

            LanneliaButton delete = this.Find("IDC_Delete", true) as LanneliaButton;
            if (delete != null)
            {
                ((View)delete).IsEnabled = deleteFlag;
            }

            LanneliaButton up = this.Find("IDC_LineUp", true) as LanneliaButton;
            if (up != null)
            {
                ((View)up).IsEnabled = upFlag;
            }

            LanneliaButton down = this.Find("IDC_LineDown", true) as LanneliaButton;
            if (down != null)
            {
                ((View)down).IsEnabled = downFlag;
            }
        }

        /// <summary>
        /// 预览页切换按钮。若只有一页数据，则都不可用；若切换为首页，则上页按钮不可用；若切换到末页，则下页按钮不可用，其余情况均可用
        /// </summary>
        private void CheckPreviewBtnEnable()
        {
            // Without an album, both page buttons keep their states. With four pages: index 0
            // gives previous off and next on, index 3 gives previous on and next off, and index 1
            // or 2 turns both on.
            Album album = AlbumTransaction.Instance.GetAlbum(AlbumId);
            if (album == null)
            {
                return;
            }

            if (album.Pages.Count == 1)
            {
                ChangePreviewBtnEnable(false, false);
                return;
            }

            if (CurrentPageIndex == 0)
            {
                ChangePreviewBtnEnable(false, true);
                return;
            }

            if (CurrentPageIndex == album.Pages.Count - 1)
            {
                ChangePreviewBtnEnable(true, false);
                return;
            }

            ChangePreviewBtnEnable(true, true);
        }

        private void ChangePreviewBtnEnable(bool prevFlag, bool nextFlag)
        {
            LanneliaButton prevPage = this.Find("IDC_Previous", true) as LanneliaButton;
            if (prevPage != null)
            {
                ((View)prevPage).IsEnabled = prevFlag;
            }

            LanneliaButton nextPage = this.Find("IDC_Next", true) as LanneliaButton;
            if (nextPage != null)
            {
                ((View)nextPage).IsEnabled = nextFlag;
            }
        }

        #region 图片列表相关事件
        private void ImageList_Commanding(object sender, EventArgs e)
        {
            // A new selection moves the preview to the first page that holds that picture, then
            // refreshes the buttons for the new position.
            ChangePreview();
            CheckBtnEnable();
        }

        private void FileExplorer_Commanding(object sender, EventArgs e)
        {

            // Without the picture list nothing is added, and the album is left as it is.
            LanneliaList imageList = this.Find("IDC_PictureList", true) as LanneliaList;
            if (imageList == null)
            {
                return;
            }

            LanneliaFileDialogManager.HslFileDialogInfo fileInfo = null;
            // The file dialog is opened for album images with this dialog's handle. The out info
            // is read only when it returns true. When it returns false, the lines after this block
            // still rebuild the album from the unchanged path list.
            if (LanneliaFileDialogManager.Instance.OnPopupDialog(LanneliaFileDialogManager.Type.ImageAlbum, "",
                    out fileInfo, true, false, GetHandle(), null, null, null))
            {
                // A selection whose primary file name is empty leaves the method before the album
                // is rebuilt.
                if (string.IsNullOrEmpty(fileInfo.FileName))
                {
                    return;
                }

                // 添加选择的文件路径
                foreach (string imagePath in fileInfo.FileNames)
                {
                    // Each chosen file becomes a list item whose caption is its full path.
                    imageList.Add(new Data(imagePath));
                }

                // The path list is rebuilt from every item caption rather than appended to. This
                // keeps it in the widget's order, including items that were added earlier.
                imageLists.Clear();
                foreach (Data dataItem in imageList.ItemsSource)
                {
                    imageLists.Add(dataItem.Caption);
                }

                // 定位新增文件的首行并选中
                int firstTimeIndex = imageList.GetFirstItemIndex(fileInfo.FileName);
                imageList.SelectedIndex = firstTimeIndex;
            }

            // A new album is created for the extended path list before the preview and buttons are
            // refreshed, since both read that album.
            MakeNewAlbum();
            ChangePreview();
            CheckBtnEnable();
        }

        private void EditImage_Commanding(object sender, EventArgs e)
        {
            // The edit tool is found by command name, created as an actor and initialised. Any
            // step that yields null or the wrong type stops the handler with nothing changed.
            Command photoMakerCommand = LanneliaApp.CommandManager.GetCommand("EditAlbumMakerPicHanPhoto");
            if (photoMakerCommand == null)
            {
                return;
            }

            LanneliaCommand command = photoMakerCommand as LanneliaCommand;
            if (command == null)
            {
                return;
            }

            IActor actor = LanneliaApp.ActorManager.Create(command, null);
            if (actor == null)
            {
                return;
            }

            ILanneliaActor lanneliaActor = actor as ILanneliaActor;
            if (lanneliaActor == null)
            {
                return;
            }

            // An actor that fails to initialise is disposed here before returning.
            if (!lanneliaActor.Init(command))
            {
                ((IDisposable)actor).Dispose();
                return;
            }


            LanneliaList imageList = this.Find("IDC_PictureList", true) as LanneliaList;
            if (imageList == null)
            {
                return;
            }

            Data itemData = imageList.SelectedItem;
            if (itemData == null)
            {
                return;
            }
            // The same key carries the current path into the set and, after Execute, is read from
            // the same set to get the edited path. The set serves as both input and output.
            const int ResPath = 16384;
            TalretecParameterSet inputSet = new TalretecParameterSet(ParameterSetType.InputPicturePath);
            inputSet.SetString(ResPath, itemData.Caption);
            lanneliaActor.Execute(inputSet);
            string newPath = inputSet.GetString(ResPath);

            // The new path replaces the old one both in the item caption and in the path list at
            // the selected index, which keeps the two aligned.
            itemData.Caption = newPath;
            imageLists[imageList.SelectedIndex] = newPath;
            // The set and the actor are disposed only after the result has been read.
            inputSet.Dispose();
            ((IDisposable)actor).Dispose();

            // The album is rebuilt for the changed path. Unlike ChangePreview, the page index is
            // kept; SetCurrentPreviewInfo only lowers it by one if it falls past the last page.
            MakeNewAlbum();

            SetCurrentPreviewInfo();
            DrawPreviewAlbum(AlbumId, LayoutId, CurrentPageIndex);
        }

        private void DeleteImage_Commanding(object sender, EventArgs e)
        {
            // An empty path list or no selection (-1) leaves everything unchanged.
            if (imageLists.Count == 0)
            {
                return;
            }

            LanneliaList imageList = this.Find("IDC_PictureList", true) as LanneliaList;
            if (imageList == null)
            {
                return;
            }

            if (imageList.SelectedIndex == -1)
            {
                return;
            }
            // The index is saved first because the next two lines use the widget's live
            // SelectedIndex, which the selection step below then replaces. Path list and widget
            // lose the item at the same index, so they stay aligned.
            int selectedIndex = imageList.SelectedIndex;
            imageLists.RemoveAt(imageList.SelectedIndex);
            imageList.RemoveAt(imageList.SelectedIndex);
            // When the last row was removed, the new count equals the old index and the selection
            // moves up: deleting index 2 of three selects 1. Otherwise the same index now holds
            // the next item: deleting index 0 of three selects the former second item at 0.
            // Removing the only item selects -1.
            if (imageList.Count == selectedIndex)
            {
                imageList.SelectedIndex = selectedIndex - 1;
            }
            else
            {
                imageList.SelectedIndex = selectedIndex;
            }
            // The album is rebuilt without the removed path, then the preview and the buttons
            // follow.
            MakeNewAlbum();
            ChangePreview();
            CheckBtnEnable();
        }

        private void LineUp_Commanding(object sender, EventArgs e)
        {
            if (imageLists.Count == 0)
            {
                return;
            }

            LanneliaList imageList = this.Find("IDC_PictureList", true) as LanneliaList;
            if (imageList == null)
            {
                return;
            }

            // Index 0 and -1 both fail this test, so the first row, or no selection at all, does
            // nothing.
            if (imageList.SelectedIndex > 0)
            {
                var selectedData = imageList.SelectedItem;
                var upData = imageList.GetItemAt(imageList.SelectedIndex - 1);
                if (selectedData == null || upData == null)
                {
                    return;
                }
                // Items are not moved; their captions are swapped, and the same swap is applied to
                // the path list so that the item and the path at each index still match. Example:
                // with A, B, C and index 2 selected, the result is A, C, B and the selection moves
                // to 1, still on C.
                string selectedCaption = selectedData.Caption;
                string upCaption = upData.Caption;
                selectedData.Caption = upCaption;
                upData.Caption = selectedCaption;

                string selectedPath = imageLists[imageList.SelectedIndex];
                string upPath = imageLists[imageList.SelectedIndex - 1];
                imageLists[imageList.SelectedIndex] = upPath;
                imageLists[imageList.SelectedIndex - 1] = selectedPath;

                // The selection follows the moved picture before the album is rebuilt in the new
                // order.
                imageList.SelectedIndex = imageList.SelectedIndex - 1;
                MakeNewAlbum();
                ChangePreview();
                CheckBtnEnable();
            }
        }

        private void LineDown_Commanding(object sender, EventArgs e)
        {
            if (imageLists.Count == 0)
            {
                return;
            }

            LanneliaList imageList = this.Find("IDC_PictureList", true) as LanneliaList;
            if (imageList == null)
            {
                return;
            }

            // For three items, index 2 gives 3 < 3, which is false, so the last row cannot move
            // down.
            if (imageList.SelectedIndex + 1 < imageList.Count)
            {
                var selectedData = imageList.SelectedItem;
                var downData = imageList.GetItemAt(imageList.SelectedIndex + 1);
                if (selectedData == null || downData == null)
                {
                    return;
                }

                // Mirror of the swap in LineUp_Commanding. Captions and paths at the selected
                // index and the one below are exchanged, then the selection moves down with the
                // picture.
                string selectedCaption = selectedData.Caption;
                string downCaption = downData.Caption;
                selectedData.Caption = downCaption;
                downData.Caption = selectedCaption;

                string selectedPath = imageLists[imageList.SelectedIndex];
                string downPath = imageLists[imageList.SelectedIndex + 1];
                imageLists[imageList.SelectedIndex] = downPath;
                imageLists[imageList.SelectedIndex + 1] = selectedPath;

                imageList.SelectedIndex = imageList.SelectedIndex + 1;
                MakeNewAlbum();
                ChangePreview();
                CheckBtnEnable();
            }
        }
        #endregion

        #region 主题选择相关事件
        private void ThemeList_Commanding(object sender, EventArgs e)
        {
            // 解析成 List 的选中对象
            LanneliaList list = sender as LanneliaList;
            // Only a list sender is handled, since its SelectedIndex decides the theme.
            if (list == null)
            {
                return;
            }

            Album themeAlbum = AlbumTransaction.Instance.GetAlbum(AlbumId);
            // Theme index maps to a layout id one higher: picking index 2 stores "3". Every page
            // of the current album is relabelled with that id, and the rebuild below passes the
            // same LayoutId to the new album.
            LayoutId = (list.SelectedIndex + 1).ToString();
            foreach (Page page in themeAlbum.Pages)
            {
                page.AlbumLayoutId = LayoutId;
            }
            MakeNewAlbum();
            // The theme button shows the tile cut from the theme strip at the chosen index.
            ApplyTypeButtonImage(list.SelectedIndex);
            ChangePreview();
            CheckBtnEnable();
        }
        #endregion

        #region 预览界面相关事件
        private void Previous_Commanding(object sender, EventArgs e)
        {
            // Steps back only from page 1 or later. The label, the drawing and the buttons are
            // then refreshed in the same order as on start-up.
            if (CurrentPageIndex >= 1)
            {
                CurrentPageIndex--;
                SetCurrentPreviewInfo();
                DrawPreviewAlbum(AlbumId, LayoutId, CurrentPageIndex);
                CheckBtnEnable();
            }
        }

        private void Next_Commanding(object sender, EventArgs e)
        {
            // The upper bound is the album's last page index: with five pages the index stops at
            // 4.
            Album album = AlbumTransaction.Instance.GetAlbum(AlbumId);
            if (CurrentPageIndex < album.Pages.Count - 1)
            {
                CurrentPageIndex++;
                SetCurrentPreviewInfo();
                DrawPreviewAlbum(AlbumId, LayoutId, CurrentPageIndex);
                CheckBtnEnable();
            }
        }
        #endregion

        /// <summary>
        /// 初始化Layout文件
        /// </summary>
        private void MakeLayout()
        {
            // Loads the layout document. The return value is not kept here; OnOK loads it again to
            // build the layout parameter set.
            DocumentManager.LoadLayout();
        }

        /// <summary>
        /// 根据返回的图片命名相册,此操作会影响到相册的预览界面，需刷新
        /// </summary>
        private void MakeNewAlbum()
        {
            // 获取相册名称
            string albumName = DateTime.Now.ToShortDateString();
            // Slashes and backslashes in the short date become hyphens, so the album name contains
            // neither separator.
            albumName = albumName.Replace("\\", "-");
            albumName = albumName.Replace("/", "-");
            // 创建相册并记录 全局的AlbumId
            string deleteAlbumID = AlbumId;
            // The whole album is recreated from the current LayoutId and path list, so callers
            // must update those before calling. The old id is held until the new album exists, so
            // AlbumId never names an album that is already deleted.
            AlbumId = AlbumTransaction.Instance.CreateAlbum(albumName, LayoutId, imageLists);
            // 后删除上一次创建的相册，解决disposed闪退
            DeleteAlbum(deleteAlbumID);
        }

        private void DeleteAlbum(string deleteAlbumID)
        {
            // An empty id, as on the first creation, means there is nothing to delete.
            if (!string.IsNullOrEmpty(deleteAlbumID))
            {
                AlbumTransaction.Instance.DeleteAlbum(deleteAlbumID);
            }
        }


        /// <summary>
        /// 制作相册的参数集
        /// </summary>
        /// <param name="album">相册数据</param>
        private void MakeAlbumParameterSet(Album album)
        {
            // Flattens the album into one set: id, name, description and an array with one entry
            // per page. The set is then stored in the main set under its own key.
            TalretecParameterSet albumParameterSet = new TalretecParameterSet(ParameterSetType.AlbumIMPluginDialogSet);
            // 设置相册Id
            albumParameterSet.SetString((int)AlbumSubType.Id, album.Id);
            // 设置相册名称
            albumParameterSet.SetString((int)AlbumSubType.Name, album.Name);
            // 设置相册描述
            albumParameterSet.SetString((int)AlbumSubType.Description, album.Description);
            // 设置每页模版
            albumParameterSet.SetItemArray((int)AlbumSubType.Pages, MakePageParameterArray(album.Pages, album.Pages.Count));

            // main参数集
            Set.SetItemSet(28672, albumParameterSet);
        }

        /// <summary>
        /// 制作相册每页模版参数集
        /// </summary>
        /// <param name="pages">每页模版列表数据</param>
        /// <param name="count">每页模版列表个数</param>
        /// <returns></returns>
        private TalretecParameterArray MakePageParameterArray(List<Page> pages, int count)
        {
            // The array is sized by count, which the caller passes as the page count, and filled
            // in page order with n as the slot.
            TalretecParameterArray pageArray = new TalretecParameterArray(count);

            int n = 0;
            // 背景图地址
            string bgImagePath = String.Empty;
            // 拼凑背景图片绝对路径
            string basePath = String.Empty;
            // 拼凑完整的图片路径
            var sb = new StringBuilder(PathManager.ExeDir);
            // Relative image paths are resolved against this album maker resource folder under the
            // executable directory.
            sb.Append("\\Resource\\HShow\\albummaker\\");
            basePath = sb.ToString();
            LayoutTransaction.Instance.GetLayouts();

            foreach (Page t in pages)
            {
                // Each page's layout is fetched by its album layout id and its page layout index.
                // It supplies the fallback background.
                PageLayout layout = LayoutTransaction.Instance.GetAlbumLayout(t.AlbumLayoutId).PageLayouts[
                    t.PageLayoutIndex];
                // 每页参数集
                TalretecParameterSet page = new TalretecParameterSet(ParameterSetType.Page);
                // 页的模版Id
                page.SetString((int)PageSubType.AlbumLayoutId, t.AlbumLayoutId);
                // 页的布局index
                page.SetInt((int)PageSubType.PageLayoutIndex, 5, t.PageLayoutIndex);
                // 重置path的长度
                sb.Clear();
                // The builder is reset to the base folder for every page so paths do not
                // accumulate. A page's own background wins when it is not empty; otherwise the
                // page layout's background is used.
                sb.Append(basePath);
                // 获取页的背景图
                if (!StringUtil.IsNullOrEmpty(t.BackgroundImagePath))
                {
                    sb.Append(t.BackgroundImagePath);
                }
                else
                {
                    sb.Append(layout.BackgroundImagePath);
                }

                bgImagePath = sb.ToString();
                page.SetString((int)PageSubType.BackgroundImagePath, bgImagePath);
                // 设置单页关联信息
                page.SetItemArray((int)PageSubType.MappingInfos,
                    MakeMappingInfoParameterArray(t.MappingInfos, t.MappingInfos.Count));
                // Mapping infos become a nested array, so each page entry carries its picture
                // placements.
                pageArray.SetItemSet(n, page);
                n++;
            }
            return pageArray;
        }

        /// <summary>
        /// 制作页中照片关联信息参数集
        /// </summary>
        /// <param name="mappingInfos">页中照片关联信息列表数据</param>
        /// <param name="count">页中照片关联信息列表个数</param>
        /// <returns></returns>
        private TalretecParameterArray MakeMappingInfoParameterArray(List<MappingInfo> mappingInfos, int count)
        {
            // Each mapping info becomes one set at consecutive slots. An empty list gives an empty
            // array.
            TalretecParameterArray mappingInfoArray = new TalretecParameterArray(count);

            int n = 0;
            foreach (MappingInfo mappingInfo in mappingInfos)
            {
                TalretecParameterSet mappingInfoParameterSet = MakeMappingInfoParameterSet(mappingInfo);
                mappingInfoArray.SetItemSet(n, mappingInfoParameterSet);
                n++;
            }

            return mappingInfoArray;
        }

        /// <summary>
        /// 制作页中照片关联信息参数集
        /// </summary>
        /// <param name="mappingInfo">页中照片关联信息数据</param>
        /// <returns>pageMappingInfo参数集</returns>
        private TalretecParameterSet MakeMappingInfoParameterSet(MappingInfo mappingInfo)
        {
            TalretecParameterSet pageMappingInfo = new TalretecParameterSet(ParameterSetType.PageMappingInfo);
            // Layout index and image id are always written, but the image layout only when it is
            // present, so readers must allow it to be absent.
            pageMappingInfo.SetInt((int)MappingInfoSubType.LayoutIndex, 5, mappingInfo.LayoutIndex);
            pageMappingInfo.SetString((int)MappingInfoSubType.ImageId, mappingInfo.ImageId);
            if (mappingInfo.ImageLayout != null)
            {
                pageMappingInfo.SetItemSet((int)MappingInfoSubType.PageImageLayout,
                    MakeImageLayoutParameterSet(mappingInfo.ImageLayout));
            }

            return pageMappingInfo;
        }

        /// <summary>
        /// 制作图片布局参数集
        /// </summary>
        /// <param name="imageLayout">图片布局数据</param>
        /// <returns></returns>
        private TalretecParameterSet MakeImageLayoutParameterSet(ImageLayout imageLayout)
        {
            // The frame id is written as is, with the position nested from
            // MakeLayoutInfoParameterSet.
            TalretecParameterSet pageImageLayout = new TalretecParameterSet(ParameterSetType.PageImageLayout);
            pageImageLayout.SetString((int)PageImageLayoutType.FrameImageId, imageLayout.FrameImageId);
            pageImageLayout.SetItemSet((int)PageImageLayoutType.LayoutInfo,
                MakeLayoutInfoParameterSet(imageLayout.LayoutInfo));

            return pageImageLayout;
        }

        /// <summary>
        /// 制作布局信息参数集
        /// </summary>
        /// <param name="layoutInfo">布局信息数据</param>
        /// <returns>pageLayoutInfo参数集</returns>
        private TalretecParameterSet MakeLayoutInfoParameterSet(LayoutInfo layoutInfo)
        {
            TalretecParameterSet pageLayoutInfo = new TalretecParameterSet(ParameterSetType.PageLayoutInfo);
            // Position, size and angle are written as doubles. IsRelative is stored as an unsigned
            // 1 or 0.
            pageLayoutInfo.SetDouble((int)PageLayoutInfoType.X, 11, layoutInfo.X);
            pageLayoutInfo.SetDouble((int)PageLayoutInfoType.Y, 11, layoutInfo.Y);
            pageLayoutInfo.SetDouble((int)PageLayoutInfoType.Width, 11, layoutInfo.Width);
            pageLayoutInfo.SetDouble((int)PageLayoutInfoType.Height, 11, layoutInfo.Height);
            pageLayoutInfo.SetDouble((int)PageLayoutInfoType.Angle, 11, layoutInfo.Angle);
            pageLayoutInfo.SetUInt((int)PageLayoutInfoType.IsRelative, 6, layoutInfo.IsRelative ? 1u : 0u);
            return pageLayoutInfo;
        }

        /// <summary>
        /// 添加相框图片尺寸到Set
        /// </summary>
        private void MakeLayoutParameterSet(Layouts layouts)
        {
            // The three arrays are built from the pages of the current album, not from every
            // loaded layout. The frame and sticker dictionaries are only used to look up the
            // entries those pages reference.
            TalretecParameterSet albumLayoutsParameterSet = new TalretecParameterSet(ParameterSetType.LayoutPluginDialogSet);
            albumLayoutsParameterSet.SetItemArray((int)LayoutsLayoutSubType.FrameImages,
                MakeAlbumFrameImagesArray(layouts.FrameImages));
            albumLayoutsParameterSet.SetItemArray((int)LayoutsLayoutSubType.StickerImages,
                MakeAlbumStickerImagesArray(layouts.StickerImages));
            albumLayoutsParameterSet.SetItemArray((int)LayoutsLayoutSubType.AlbumLayouts,
                MakeAlbumLayoutsArray(layouts.AlbumLayouts));

            // main参数集
            Set.SetItemSet(28673, albumLayoutsParameterSet);
        }

        /// <summary>
        /// 制作贴纸数据集
        /// </summary>
        /// <param name="stickerImages"></param>
        /// <returns></returns>
        private TalretecParameterArray MakeAlbumStickerImagesArray(Dictionary<string, StickerImage> stickerImages)
        {
            // 根据pages数据生成参数集
            Album album = AlbumTransaction.Instance.GetAlbum(AlbumId);
            // Two passes over the pages: the first counts the stickers of every page layout to
            // size the array, the second fills it. Both passes must walk the same pages and
            // layouts. A sticker used on two pages gets two entries.
            int stickerCounter = 0;
            // 统计贴纸的数量
            foreach (Page page in album.Pages)
            {
                PageLayout pageLayout =
                    LayoutTransaction.Instance.GetAlbumLayout(page.AlbumLayoutId).PageLayouts[page.PageLayoutIndex];
                if (pageLayout.StickerLayouts.Count != 0)
                {
                    stickerCounter += pageLayout.StickerLayouts.Count;
                }
            }

            // 重置path的长度
            StringBuilder sb = new StringBuilder();
            int index = 0;
            // 生成贴纸绝对路径的数据集
            TalretecParameterArray stickerImagePlug = new TalretecParameterArray(stickerCounter);
            foreach (Page page in album.Pages)
            {
                PageLayout pageLayout =
                    LayoutTransaction.Instance.GetAlbumLayout(page.AlbumLayoutId).PageLayouts[page.PageLayoutIndex];
                if (pageLayout.StickerLayouts.Count != 0)
                {
                    for (int j = 0; j < pageLayout.StickerLayouts.Count; j++)
                    {
                        // The dictionary lookup by sticker id throws if a layout names an id the
                        // dictionary lacks.
                        StickerImage stickerImage = stickerImages[pageLayout.StickerLayouts[j].StickerId];

                        // 每个贴纸控件参数集
                        TalretecParameterSet stickerImagePlugItem = new TalretecParameterSet(ParameterSetType.StickerControlIMPluginDialogSet);
                        // 贴纸Id
                        stickerImagePlugItem.SetString((int)StickerImageSubType.Id, stickerImage.Id);
                        // 贴纸绝对路径
                        sb.Clear();
                        // Sticker paths are resolved against the same resource folder as the page
                        // backgrounds.
                        sb.AppendFormat("{0}\\Resource\\HShow\\albummaker\\{1}", PathManager.ExeDir, stickerImage.SourcePath);
                        stickerImagePlugItem.SetString((int)StickerImageSubType.SourcePath, sb.ToString());

                        stickerImagePlug.SetItemSet(index, stickerImagePlugItem);
                        index++;
                    }
                }
            }
            return stickerImagePlug;
        }

        /// <summary>
        /// 制作相框图片数据集合
        /// </summary>
        /// <param name="frameImages">FrameImages模版集合</param>
        /// <returns>FrameImages参数集</returns>
        private TalretecParameterArray MakeAlbumFrameImagesArray(Dictionary<string, FrameImage> frameImages)
        {
            // 根据pages数据生成参数集
            Album album = AlbumTransaction.Instance.GetAlbum(AlbumId);
            // The array is sized by GetCountFrameImage, which walks the same pages and applies the
            // same FrameImageId test, so each slot is filled exactly once. Changing one loop
            // without the other breaks the indexing.
            TalretecParameterArray frameImagesPlug = new TalretecParameterArray(GetCountFrameImage(album));
            // The converter for each page is built from the layout's page width and height
            // together with these two values.
            double screenWidth = 1280;
            double screenHeight = 720;
            // Images参数集
            int index = 0;
            // 重置path的长度
            StringBuilder sb = new StringBuilder();
            foreach (Page page in album.Pages)
            {
                AlbumLayout albumLayout = LayoutTransaction.Instance.GetAlbumLayout(page.AlbumLayoutId);
                // 每个相框控件参数集
                TalretecParameterSet frameImagesPlugItem = new TalretecParameterSet(ParameterSetType.FrameImageIMPluginDialogSet);
                // 每个相框信息转换器
                MatrixConverter matrixConverter =
                    new MatrixConverter(albumLayout.PageWidth, albumLayout.PageHeight, screenWidth, screenHeight);
                foreach (ImageLayout imageLayouts in albumLayout.PageLayouts[page.PageLayoutIndex].ImageLayouts)
                {
                    // Image slots without a frame are skipped and take no index.
                    if (imageLayouts.FrameImageId != null)
                    {
                        FrameImage frameImage = frameImages[imageLayouts.FrameImageId];

                        // 重置path的长度
                        sb.Clear();
                        sb.AppendFormat("{0}\\Resource\\HShow\\albummaker\\{1}", PathManager.ExeDir, frameImage.SourcePath);

                        // The result replaces the set created above. Margins pass through this
                        // page's converter.
                        frameImagesPlugItem = MakeFrameImageSet(frameImage, matrixConverter, sb.ToString());

                        frameImagesPlug.SetItemSet(index, frameImagesPlugItem);
                        index++;
                    }
                }
            }

            return frameImagesPlug;
        }

        /// <summary>
        /// 相册中含有的相框图片个数
        /// </summary>
        /// <param name="album"></param>
        /// <returns></returns>
        private int GetCountFrameImage(Album album)
        {
            // Counts image layouts that have a frame id across the album's pages. The same frame
            // on several pages is counted each time.
            int count = 0;
            foreach (Page page in album.Pages)
            {
                AlbumLayout albumLayout = LayoutTransaction.Instance.GetAlbumLayout(page.AlbumLayoutId);
                foreach (ImageLayout imageLayouts in albumLayout.PageLayouts[page.PageLayoutIndex].ImageLayouts)
                {
                    if (imageLayouts.FrameImageId != null)
                    {
                        count++;
                    }
                }
            }

            return count;
        }

        private TalretecParameterSet MakeFrameImageSet(FrameImage frameImage, MatrixConverter matrixConverter,
            string frameImagePath)
        {
            // 每个相框控件参数集
            TalretecParameterSet frameImagesPlugItem = new TalretecParameterSet(ParameterSetType.FrameImageIMPluginDialogSet);
            // The path is the absolute one built by the caller. Left and right margins go through
            // the converter's Width, top and bottom through its Height, before being stored.
            frameImagesPlugItem.SetString((int)FrameImageSubType.Id, frameImage.Id);
            frameImagesPlugItem.SetString((int)FrameImageSubType.SourcePath, frameImagePath);
            frameImagesPlugItem.SetDouble((int)FrameImageSubType.LeftMargin, 11,
                matrixConverter.Width(frameImage.LeftMargin));
            frameImagesPlugItem.SetDouble((int)FrameImageSubType.TopMargin, 11,
                matrixConverter.Height(frameImage.TopMargin));
            frameImagesPlugItem.SetDouble((int)FrameImageSubType.RightMargin, 11,
                matrixConverter.Width(frameImage.RightMargin));
            frameImagesPlugItem.SetDouble((int)FrameImageSubType.BottomMargin, 11,
                matrixConverter.Height(frameImage.BottomMargin));

            return frameImagesPlugItem;
        }

        /// <summary>
        /// 制作相册相应的布局数据
        /// </summary>
        /// <param name="albumLayout">布局集合</param>
        /// <returns>相册相应的布局参数集</returns>
        private TalretecParameterArray MakeAlbumLayoutsArray(Dictionary<string, AlbumLayout> albumLayout)
        {
            // 根据pages数据生成参数集
            Album album = AlbumTransaction.Instance.GetAlbum(AlbumId);
            // One entry per page, not per distinct layout: three pages sharing layout "2" yield
            // three equal entries. Each field repeats the dictionary lookup by the page's layout
            // id, which throws if that id is missing.
            int n = 0;
            // AlbumLayouts参数集
            TalretecParameterArray albumLayoutsArray = new TalretecParameterArray(album.Pages.Count);
            foreach (Page page in album.Pages)
            {
                // 每个AlbumLayout参数集
                TalretecParameterSet albumLayoutsSetItem =
                    new TalretecParameterSet(ParameterSetType.AlbumLayoutIMPluginDialogSet);
                // 模版Id
                albumLayoutsSetItem.SetString((int)AlbumLayoutSubType.Id, albumLayout[page.AlbumLayoutId].Id);
                // 模版名称
                albumLayoutsSetItem.SetString((int)AlbumLayoutSubType.Name, albumLayout[page.AlbumLayoutId].Name);
                // 模版缩略图地址
                albumLayoutsSetItem.SetString((int)AlbumLayoutSubType.ThumbnailImagePath,
                    albumLayout[page.AlbumLayoutId].ThumbnailImagePath);
                // 模版宽度
                albumLayoutsSetItem.SetDouble((int)AlbumLayoutSubType.PageWidth, 11,
                    albumLayout[page.AlbumLayoutId].PageWidth);
                // 模版高度
                albumLayoutsSetItem.SetDouble((int)AlbumLayoutSubType.PageHeight, 11,
                    albumLayout[page.AlbumLayoutId].PageHeight);
                // 每页布局排版
                albumLayoutsSetItem.SetItemArray((int)AlbumLayoutSubType.PageLayouts,
                    MakeAlbumPageLayoutArray(albumLayout[page.AlbumLayoutId].PageLayouts,
                        albumLayout[page.AlbumLayoutId].PageLayouts.Count));

                albumLayoutsArray.SetItemSet(n, albumLayoutsSetItem);
                n++;
            }

            return albumLayoutsArray;
        }

        /// <summary>
        /// 制作每个相册每页的布局数据
        /// </summary>
        /// <param name="pageLayouts">页布局集合</param>
        /// <param name="count">数量</param>
        /// <returns></returns>
        private TalretecParameterArray MakeAlbumPageLayoutArray(List<PageLayout> pageLayouts, int count)
        {
            // Every page layout of the album layout is written, each with its background path,
            // image slots and sticker slots.
            TalretecParameterArray pageLayoutsArray = new TalretecParameterArray(count);

            int n = 0;
            // 重置path的长度
            StringBuilder sb = new StringBuilder();
            // 每个相册PageLayouts参数集
            foreach (PageLayout pageLayoutList in pageLayouts)
            {
                TalretecParameterSet pageLayoutsSetItem = new TalretecParameterSet(ParameterSetType.PageLayout);
                sb.Clear();
                // Like the page and sticker paths, these backgrounds are resolved against the
                // album maker resource folder under the executable directory.
                sb.AppendFormat("{0}\\Resource\\HShow\\albummaker\\{1}", PathManager.ExeDir, pageLayoutList.BackgroundImagePath);
                pageLayoutsSetItem.SetString((int)PageLayoutSubType.BackgroundImagePath, sb.ToString());
                pageLayoutsSetItem.SetItemArray((int)PageLayoutSubType.ImageLayouts,
                    MakeAlbumImageLayoutArray(pageLayoutList.ImageLayouts,
                        pageLayoutList.ImageLayouts.Count));
                pageLayoutsSetItem.SetItemArray((int)PageLayoutSubType.StickerLayouts,
                    MakeAlbumStickerLayoutArray(pageLayoutList.StickerLayouts,
                        pageLayoutList.StickerLayouts.Count));
                // 将每页的布局排版插入相册的每页布局列表
                pageLayoutsArray.SetItemSet(n, pageLayoutsSetItem);
                n++;
            }

            return pageLayoutsArray;
        }

        /// <summary>
        /// 制作图片在页中的位置列表
        /// </summary>
        /// <param name="imageLayouts">图片位置列表数据集合</param>
        /// <param name="count">当前页中图片位置列表数据集合个数</param>
        /// <returns>PageImageLayout参数集数组</returns>
        private TalretecParameterArray MakeAlbumImageLayoutArray(List<ImageLayout> imageLayouts, int count)
        {
            // PageImageLayout参数集数组
            TalretecParameterArray pageImageLayoutArray = new TalretecParameterArray(count);
            // Every slot carries its position. The frame id is added only for framed slots,
            // matching the null test used when frames are counted.
            int n = 0;
            foreach (ImageLayout imageLayout in imageLayouts)
            {
                TalretecParameterSet pageImageLayoutSetItem = new TalretecParameterSet(ParameterSetType.PageImageLayout);
                pageImageLayoutSetItem.SetItemSet((int)PageImageLayoutType.LayoutInfo,
                    MakeLayoutInfoParameterSet(imageLayout.LayoutInfo));
                if (imageLayout.FrameImageId != null)
                {
                    pageImageLayoutSetItem.SetString((int)PageImageLayoutType.FrameImageId, imageLayout.FrameImageId);
                }

                pageImageLayoutArray.SetItemSet(n, pageImageLayoutSetItem);
                n++;
            }

            return pageImageLayoutArray;
        }

        /// <summary>
        /// 制作贴纸在页中的位置列表
        /// </summary>
        /// <param name="stickerLayouts">贴纸位置列表数据集合</param>
        /// <param name="count">当前页中贴纸位置列表数据集合个数</param>
        /// <returns>PageStickerLayout参数集数组</returns>
        private TalretecParameterArray MakeAlbumStickerLayoutArray(List<StickerLayout> stickerLayouts, int count)
        {
            // PageStickerLayout参数集数组
            TalretecParameterArray pageStickerLayoutArray = new TalretecParameterArray(count);
            // Each sticker slot stores its position and its sticker id, which is the key into the
            // sticker images dictionary.
            int n = 0;
            foreach (StickerLayout stickerLayout in stickerLayouts)
            {
                TalretecParameterSet pageStickerLayoutSetItem = new TalretecParameterSet(ParameterSetType.PageStickerLayout);
                pageStickerLayoutSetItem.SetItemSet((int)PageStickerLayoutType.LayoutInfo,
                    MakeLayoutInfoParameterSet(stickerLayout.LayoutInfo));
                pageStickerLayoutSetItem.SetString((int)PageStickerLayoutType.StickerId, stickerLayout.StickerId);
                pageStickerLayoutArray.SetItemSet(n, pageStickerLayoutSetItem);
                n++;
            }
            return pageStickerLayoutArray;
        }

        /// <summary>
        /// 添加图片源到Set
        /// </summary>
        /// <param name="catalog">图片数据</param>
        private void MakeCatalogParameterSet(Catalog catalog)
        {
            // The array is sized from the catalog's image count, while MakeAlbumImage fills it
            // from the images listed for the current album.
            TalretecParameterSet catalogParameterSet = new TalretecParameterSet(ParameterSetType.CatalogIMPluginDialogSet);
            catalogParameterSet.SetItemArray((int)CatalogSubType.Images, MakeAlbumImage(
                catalog.Images,
                catalog.Images.Count));

            Set.SetItemSet(28674, catalogParameterSet);
        }

        /// <summary>
        /// 制作图片目录里的所有图片数据
        /// </summary>
        /// <param name="images"></param>
        /// <returns>Images参数集</returns>
        private TalretecParameterArray MakeAlbumImage(Dictionary<string, Lannelia.AlbumMaker.Model.Image> images, int count)
        {
            TalretecParameterArray imagesArray = new TalretecParameterArray(count);
            int n = 0;

            // Only the images the catalog service returns for AlbumId are written, each with its
            // id, source path, copy path and tags.
            var albumImages = CatalogTransaction.Instance.GetImages(AlbumId);

            foreach (Lannelia.AlbumMaker.Model.Image imageItem in albumImages)
            {
                // 每个Images参数集
                TalretecParameterSet imagesSetItem = new TalretecParameterSet(ParameterSetType.CatalogIMPluginDialogSet);
                // 图片ID
                imagesSetItem.SetString((int)ImageSubType.Id, imageItem.Id);
                // 图片文件名
                imagesSetItem.SetString((int)ImageSubType.SourcePath, imageItem.SourcePath);
                // 图片路径
                imagesSetItem.SetString((int)ImageSubType.CopyPath, imageItem.CopyPath);
                // 每个tagsparameterSet
                imagesSetItem.SetItemArray((int)ImageSubType.Tags, MakeTagsArray(imageItem.Tags, imageItem.Tags.Count));

                imagesArray.SetItemSet(n, imagesSetItem);
                n++;
            }
            return imagesArray;
        }


        private TalretecParameterArray MakeTagsArray(List<string> tags, int count)
        {
            // Tags are stored as plain strings at consecutive slots.
            TalretecParameterArray tagsArray = new TalretecParameterArray(count);
            int n = 0;
            foreach (string tagItem in tags)
            {
                tagsArray.SetString(n, tagItem);
                n++;
            }

            return tagsArray;
        }

        /// <summary>
        /// 设置按钮的图标
        /// </summary>
        /// <param name="index">选中项的index</param>
        private void ApplyTypeButtonImage(int index)
        {
            // The theme button's image is replaced by the tile that GetTypeImage cuts for the
            // given index.
            LanneliaButton btn = this.Find("IDC_ThemeSelect", true) as LanneliaButton;
            if (btn != null)
            {
                ((MenuItemBase)btn).Image = GetTypeImage(index);
            }
        }

        /// <summary>
        /// 设置列表控件的默认选中
        /// </summary>
        /// <param name="itemId">列表控件的id</param>
        /// <param name="index">选中的index</param>
        private void ApplyListSelectIndex(string itemId, int index)
        {
            // The selection is set by index directly, and a missing list is skipped.
            LanneliaList list = this.Find(itemId, true) as LanneliaList;
            if (list != null)
            {
                list.SelectedIndex = index;
            }
        }

        private Image GetTypeImage(int itemIndex)
        {
            // The theme image is read as a row of 64 by 48 tiles, and index i is cut at x = i ×
            // 64, so index 2 covers x 128 to 191. When the strip cannot be loaded, a null image of
            // tile size is returned so that the button still gets an image.
            BitmapSource source = GetTypeImageSource();
            if (source == null)
            {
                return Image.CreateNullImage(Engine, TypeItemWidth, TypeItemHeight);
            }
            // 截取主题指定 index 的缩略图位置。
            BitmapSource returnSource = PixelsUtil.PixelsToBitmapSource(PixelsUtil.BitmapSourceToPixels(source,
                new Int32Rect(itemIndex * TypeItemWidth,
                    0,
                    TypeItemWidth,
                    TypeItemHeight)));
            return new Image(Engine, returnSource);
        }

        private BitmapSource GetTypeImageSource()
        {
            // The strip is loaded once and kept; assigning it through the property raises its
            // reference count, and Dispose releases it. A failed load is tried again on the next
            // call because the field stays null.
            if (CachedThemeImage == null)
            {
                CachedThemeImage = Engine.ImageManager.GetImage(AlbumThemeImageSourcePath);
            }
            if (CachedThemeImage == null)
            {
                return null;
            }
            // Null is also returned when the image's source is not a BitmapSource.
            return CachedThemeImage.Source as BitmapSource;
        }

        /// <summary>
        /// 绘制预览相册
        /// </summary>
        /// <param name="albumId">相册Id</param>
        /// <param name="layoutId">相册模版Id</param>
        /// <param name="pageIndex">每页的数据</param>
        private void DrawPreviewAlbum(string albumId, string layoutId, int pageIndex)
        {
            // The widget is given this dialog as its page-image callback, the page index and the
            // dialog's AlbumId, and is then marked for repaint.
            LanneliaPreviewAlbum preview = this.Find("IDC_PreviewAlbum", true) as LanneliaPreviewAlbum;
            if (preview != null)
            {
                preview.DrawPreviewIntf = this;
                preview.PageIndex = pageIndex;
                preview.AlbumId = AlbumId;
                ((OwnerDrawWidget)preview).InvalidateVisual();
            }
        }

        private void ChangePreview()
        {
            // When the selected picture appears in the album, the preview jumps to the first page
            // that holds it. Otherwise CurrentPageIndex is kept.
            LanneliaList itemList = this.Find("IDC_PictureList", true) as LanneliaList;
            if (itemList == null)
            {
                return;
            }


            Data itemData = itemList.SelectedItem;
            if (itemData != null)
            {
                // The catalog maps the list caption, a file path, to an image whose id the album
                // service uses for the page search.
                Lannelia.AlbumMaker.Model.Image image = CatalogTransaction.Instance.GetImage(itemData.Caption);
                if (image != null)
                {
                    if (AlbumTransaction.Instance.ExistsImage(AlbumId, image.Id))
                    {
                        IList<int> pageIndexs = AlbumTransaction.Instance.GetPageIndexs(AlbumId,
                            image.Id);
                        if (pageIndexs != null && pageIndexs.Count > 0)
                        {
                            CurrentPageIndex = pageIndexs[0];
                        }
                    }
                }
            }

            SetCurrentPreviewInfo();
            DrawPreviewAlbum(AlbumId, LayoutId, CurrentPageIndex);
        }

        private void SetCurrentPreviewInfo()
        {
            // Besides writing the label, this is where CurrentPageIndex is brought back into range
            // after the page count drops.
            Label lbPreviewIndex = this.Find("IDC_PreviewIndex", true) as Label;
            if (lbPreviewIndex == null)
            {
                return;
            }

            Album album = AlbumTransaction.Instance.GetAlbum(AlbumId);
            StringBuilder sb = new StringBuilder();
            // 预览界面：防止最后一张图片点击删除图片引发crash，添加处理的方法
            if (CurrentPageIndex + 1 > album.Pages.Count)
            {
                CurrentPageIndex = CurrentPageIndex - 1;
            }
            sb.AppendFormat("{0}/{1}", CurrentPageIndex + 1, album.Pages.Count);
            lbPreviewIndex.Caption = sb.ToString();
        }
        #endregion

        #region ILanneliaPreviewAlbum 成员

        /// <summary>
        /// 生成预览相册单页的图片
        /// </summary>
        /// <param name="albumId">相册Id</param>
        /// <param name="pageIndex">某页的index</param>
        /// <param name="width">预览的长</param>
        /// <param name="height">预览的宽</param>
        /// <returns></returns>
        public RenderTargetBitmap GetPageImage(string albumId, int pageIndex, double width, double height)
        {
            // Index -1 means there is no page to draw, so no image is produced.
            if (pageIndex == -1)
            {
                return null;
            }

            // The passed id is replaced with the dialog's own AlbumId, so the preview always shows
            // the album this dialog built.
            albumId = AlbumId;
            // Nothing is rendered without a current frame.
            LanneliaFrame frame = LanneliaApp.Instance.Current;
            if (frame != null)
            {
                LanneliaUIImageManager imageMag = frame.GetUIImageManager();
                Album album = AlbumTransaction.Instance.GetAlbum(albumId);
                // The layout of the requested page supplies the page size, both for drawing and
                // for the bitmap.
                AlbumLayout aLayout = LayoutTransaction.Instance.GetAlbumLayout(album.Pages[pageIndex].AlbumLayoutId);
                DrawingVisual drawingVisual = new DrawingVisual();
                using (DrawingContext dc = drawingVisual.RenderOpen())
                {
                    //width，目标缩略图宽度，目标缩略图高度等于页高*（目标宽度/页宽）
                    DrawingUtil.DrawAlbumPage(dc, (int)width,
                        new Size(aLayout.PageWidth, aLayout.PageHeight), album.Pages[pageIndex],
                        LayoutTransaction.Instance.GetLayouts());
                }

                // The page is drawn before this check, but a bitmap is made only when the frame
                // has a UI image manager.
                if (imageMag != null)
                {
                    try
                    {
                        RenderTargetBitmap currentImage = null;
                        // The height keeps the page's aspect ratio: width 320 on a 1280 by 720
                        // page gives 720 × 320 / 1280 = 180. A width of 0 renders at the full page
                        // size.
                        if (width != 0)
                        {
                            currentImage = new RenderTargetBitmap((int)width,
                                (int)(aLayout.PageHeight * (width / aLayout.PageWidth)), 96,
                                96, PixelFormats.Default);
                        }
                        else
                        {
                            currentImage = new RenderTargetBitmap((int)aLayout.PageWidth, (int)aLayout.PageHeight, 96,
                                96, PixelFormats.Default);
                        }

                        currentImage.Render(drawingVisual);
                        // Freezing makes the bitmap read-only, so WPF can share it across threads.
                        currentImage.Freeze();
                        return currentImage;
                    }
                    catch
                    {
                        // Any failure while creating or rendering the bitmap yields null instead
                        // of an exception.
                        return null;
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
