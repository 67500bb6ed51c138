/*
 * Builds and refreshes a panel of collapsible groups listing user catalog shapes. OnUpdate clears
 * every group's selection, then either rebuilds the panel through RearrangeControl or walks the
 * existing groups to reset owner-drawn placeholder images. It rebuilds when the panel is empty or
 * the UI helper requests a reload for this widget's hash code. Each group is an Expander whose
 * child is a List of Data items. Image-type groups load PNG thumbnails through a per-instance
 * cache, and other groups get null images with RequestSource handlers. ImageWidth and ImageHeight
 * are rewritten per group, and Dispose releases the cached thumbnails.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using HslAppModule;
using Talretec.Controls.Panels;

namespace Hsl.Updater.UserCatalog
{
    class UserCatalogListUpdater : HslListOwnerDrawUpdater, IDisposable
    {
        #region Enum

        /// <summary>
        /// 사용자 도형 종류
        /// </summary>
        private enum Thumb_Type
        {
            /// <summary>
            /// 한쇼에서 지원하지 않는 도형
            /// </summary>
            Owner = 0,

            /// <summary>
            /// 아이콘이 있는 도형 
            /// </summary>
            Icon = 1,

            /// <summary>
            /// 이미지가 있는 도형
            /// </summary>
            ImageType = 2
        }

        #endregion

        #region Variable

        /// <summary>
        /// 사용자 도형을 보여줄 탭 갯수
        /// </summary>
        private const int m_ColCount = 5;

        /// <summary>
        /// Is Disposed?
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Cached Images
        /// </summary>
        private Dictionary<string, Image>? cachedImages = new();

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public UserCatalogListUpdater() : base()
        {
            // 58 by 58 is the size for non-icon groups. The per-group loops switch it to 30 by 30
            // for icon groups, so after a loop it holds the size of the last group handled.
            ImageWidth = 58;
            ImageHeight = 58;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Releases the resources held by this instance.
        /// </summary>
        public void Dispose()
        {
            // Passes true so the cached images are disposed along with the cache.
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // A second call returns here, so cached images are not disposed twice.
            if (this.disposed)
                return;

            if (disposing)
            {
                if (this.cachedImages is not null)
                {
                    // Each cached image is disposed once and the dictionary is then dropped.
                    // GetImage reads the dictionary, so thumbnail loading has to happen before
                    // Dispose.
                    foreach (var image in this.cachedImages)
                    {
                        image.Value.Dispose();
                    }
                    this.cachedImages.Clear();
                    this.cachedImages = null;
                }
            }

            this.disposed = true;
        }

        #endregion

        /// <summary>
        /// OnUpdate
        /// 사용자 도형 카탈로그 목록을 구성
        /// </summary>
        /// <param name="widget">Widget(Panel)</param>
        /// <param name="flag">int type flag</param>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget is null)
            {
                return;
            }

            Linear linear = widget as Linear;
            if (linear is null)
            {
                return;
            }

            // Clears the selection in every group before the reload decision. Each child is cast
            // to Expander, so the panel must contain only Expanders, and a child whose content is
            // not a List is skipped.
            foreach (Widget lin in linear.Children)
            {
                List li = ((Expander)lin).Child as List;
                if (li is not null)
                {
                    li.SelectedIndex = -1;
                }
            }

            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame is null)
            {
                return;
            }

            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper is null)
            {
                return;
            }

            bool reload = false;
            // An empty panel always rebuilds, which covers the first update. Otherwise the UI
            // helper decides for this widget by its hash code, the same value RearrangeControl
            // passes to the catalog and the drawing info.
            if (linear.Count == 0 || uiHelper.IsReloadUserCatalog(widget.GetHashCode()))
            {
                reload = true;
            }

            if (reload)
            {
                // ReloadUserCatalogComplete is called only after RearrangeControl has returned,
                // even when that method returned early and left the panel empty.
                RearrangeControl(linear, widget.GetHashCode());
                uiHelper.ReloadUserCatalogComplete(widget.GetHashCode());
            }
            else
            {
                // nCounter is the group index in child order, matching the groupIndex
                // RearrangeControl used when it added the Expanders.
                int nCounter = 0;
                foreach (Widget lin in linear.Children)
                {
                    Expander expander = (Expander)lin;
                    Thumb_Type type = (Thumb_Type)uiHelper.GetUserCatalogThumbType(nCounter, widget.GetHashCode());

                    // Icon groups use 30 by 30 and all others 58 by 58. These values feed
                    // IsResetOwnerDraw and the placeholder size below.
                    if (type == Thumb_Type.Icon)
                    {
                        ImageWidth = 30;
                        ImageHeight = 30;
                    }
                    else
                    {
                        ImageWidth = 58;
                        ImageHeight = 58;
                    }

                    List groupList = expander.Child as List;

                    if (groupList is not null)
                    {
                        int nC = 0;

                        // nC is the item index within the group. Image-type items only advance it,
                        // because their Data holds a loaded thumbnail rather than an owner-drawn
                        // placeholder.
                        foreach (Data data in groupList.ItemsSource)
                        {
                            if (type == Thumb_Type.ImageType)
                            {
                                nC++;
                            }
                            else
                            {
                                // When IsResetOwnerDraw returns true for group nCounter, item nC
                                // and the current size, the item gets a fresh null image with a
                                // new drawing tag and RequestSource handler. For example, item 4
                                // of an icon group 1 gets a 30 by 30 placeholder.
                                if (hslFrame.IsResetOwnerDraw(this.ActionId, nCounter, nC, this.ImageWidth, this.ImageHeight))
                                {
                                    // 최초 아이콘 설정, 오너드로 추가할경우 최초 아이콘까지 오너드로우를 이용해 아이콘을 그린다
                                    data.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, this.ImageWidth, this.ImageHeight);
                                    data.Image.Tag = new HslOwnerDrawUpdater.HslOwnerDrawingInfo(nCounter, data, widget.GetHashCode(), widget);
                                    data.Image.RequestSource += new RoutedEventHandler(Image_RequestSource);
                                }
                                nC++;
                            }
                        }
                    }

                    nCounter++;
                }
            }
        }

        /// <summary>
        /// Expander와 리스트박스를 생성하여 탭 항목을 구성
        /// 저장된 탭 갯수만큼 Expander가 생성되며, 각 Expander에는 사용자 도형의 항목수에 대한 리스트박스가 차일드로 생성된다
        /// </summary>
        /// <param name="linear">Widget(Panel)</param>
        /// <param name="hashCode"></param>
        private void RearrangeControl(Linear linear, int hashCode)
        {
            // The panel is emptied first, so any later early return leaves it with no groups.
            linear.Clear();

            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame is null)
            {
                return;
            }

            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper is null)
            {
                return;
            }

            if (hslFrame.WorkspaceSite is null)
            {
                return;
            }

            if (hslFrame.FrameProxy is null)
            {
                return;
            }

            HslWorkspaceManager manager = hslFrame.FrameProxy.GetWorkspaceManager();
            if (manager is null)
            {
                return;
            }

            // When the group count for false is 0, the count for true is used instead. If that is
            // also 0, no groups are built.
            HslWSUserCatalog hslWSUserCatalog = new HslWSUserCatalog(manager.GetUserCatalog(), hashCode);
            uint tabCount = hslWSUserCatalog.GetUserCatalogGroupCount(false);
            if (tabCount == 0)
            {
                tabCount = hslWSUserCatalog.GetUserCatalogGroupCount(true);
            }

            for (uint groupIndex = 0; groupIndex < tabCount; groupIndex++)
            {
                Expander expander = Expander.Create(HslApp.ControlEngine);
                expander.Caption = hslWSUserCatalog.GetUserCatalogGroupName(groupIndex);
                List list = List.Create(HslApp.ControlEngine);
                // Only the first group carries the IDC_UserCatalog id and the context menu
                // handler. The others use their decimal index as id, for example "2" for the third
                // group.
                if (groupIndex == 0)
                {
                    list.Id = "IDC_UserCatalog";
                    list.ExecuteContextMenu += UserCatalog_ExecuteContextMenu;
                }
                else
                {
                    list.Id = groupIndex.ToString();
                }

                // 사용자 도형 리스트에 등록된 Command 부착
                list.CommandRef = HslApp.CommandManager.GetCommand("UserCatalogList");
                // 컬럼수 설정
                list.ColCount = 5;
                list.ContainerType = ContainerType.None;
                list.Width = -2;

                Thumb_Type type = (Thumb_Type)uiHelper.GetUserCatalogThumbType((int)groupIndex, hashCode);

                // Both branches give the same list style; they differ only in the image size left
                // in ImageWidth and ImageHeight for the items below.
                if (type == Thumb_Type.Icon)
                {
                    list.Style = ListItemStyle.BottomText;
                    this.ImageWidth = 30;
                    this.ImageHeight = 30;
                }
                else
                {
                    list.Style = ListItemStyle.BottomText;
                    this.ImageWidth = 58;
                    this.ImageHeight = 58;
                }

                // 각각의 Expander항목에 대한 리스트박스내의 목록 항목을 리턴(ex.도형1_1, 도형1_2, 도형1_3 ...)
                for (uint itemIndex = 0; itemIndex < hslWSUserCatalog.GetUserCatalogItemCount(groupIndex); itemIndex++)
                {
                    Data data = new Data();
                    data.Caption = hslWSUserCatalog.GetUserCatalogItemName(groupIndex, itemIndex);

                    // 리스트 항목 생성시 아이콘 이미지 첨부
                    if (type == Thumb_Type.ImageType)
                    {
                        // Thumbnail files are numbered from the group's start image number plus
                        // the item index. For example, start 12 and item 2 give
                        // ws_usercatalog_14.png under ShapeCatalog\image in the shared data
                        // directory.
                        string thumbFileName = String.Format("{0}\\ShapeCatalog\\image\\ws_usercatalog_" + Convert.ToString(hslWSUserCatalog.GetUserCatalogStartImageNo(groupIndex) + itemIndex) + ".png", PathManager.SharedDataDir);

                        // A repeated path reuses the cached instance. A file that cannot be loaded
                        // yields null, and a placeholder of the current size is used instead.
                        Image image = GetImage(thumbFileName);
                        if (image is null)
                            data.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, ImageWidth, ImageHeight);
                        else
                            data.Image = image;
                    }
                    else
                    {
                        //  오너드로에 추후 CreateNullImage를 제할 수 있도록 의미없는 이미지 부착(ImageWidth, ImageHeight는 owner설정시 사이즈로 설정함)
                        data.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, ImageWidth, ImageHeight);
                    }

                    // Every item, whether thumbnail or placeholder, is tagged with its group
                    // index, its data, the hash code and the panel, and gets the RequestSource
                    // handler.
                    data.Image.Tag = new HslOwnerDrawUpdater.HslOwnerDrawingInfo((int)groupIndex, data, hashCode, linear);
                    data.Image.RequestSource += new RoutedEventHandler(Image_RequestSource);
                    list.Add(data);
                }

                // 각 expander에 항목이 있을 경우
                if (0 < list.Count)
                {
                    // 저장된 펼침 상태로 생성
                    expander.IsExpand = (hslWSUserCatalog.GetUserCatalogOpenStatus(groupIndex) == 0 ? false : true);
                }
                else
                {
                    // An empty group is always collapsed. A group with items restores its stored
                    // open state, where 0 means collapsed and any other value means expanded.
                    expander.IsExpand = false;
                }

                // The list is attached before the Expander is added, and groups are appended in
                // index order, which OnUpdate's counter depends on.
                expander.Child = list;

                linear.Add(expander);
            }
        }

        /// <summary>
        /// UserCatalog_ExecuteContextMenu
        /// </summary>
        /// <param name="sender">object type sender</param>
        /// <param name="eventArgs">EventArgs type eventArgs</param>
        private void UserCatalog_ExecuteContextMenu(object sender, EventArgs eventArgs)
        {
            // Opens IDC_UserCatalogMenu with the sending list as both arguments. Only the first
            // group's list subscribes to this handler.
            Widget widget = sender as Widget;
            HslApp.ContextMenuManager.Open("IDC_UserCatalogMenu", widget, widget);
        }

        /// <summary>
        /// 리스트박스 초기화
        /// 사용자 지정 도형의 탭항목에 해당하는 리스트박스들에 포커스가 유지되지 않도록 초기화시킴
        /// </summary>
        /// <param name="list">리스트박스</param>
        protected override void OnInitList(Talretec.Controls.Widgets.List list)
        {
            if (list is null)
            {
                return;
            }

            list.SelectedIndex = -1;
        }

        /// <summary>
        /// OnGetItemCount
        /// <param name="id">탭(Expander)별 차일드 리스트 객체의 id값</param>
        /// </summary>
        protected override int OnGetItemCount(string id)
        {
            // Returns 0 when the frame or the UI helper is missing. Otherwise the list id is
            // converted to an integer group index; for example, "2" queries group 2 with a second
            // argument of 0.
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame is null)
            {
                return 0;
            }

            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper is null)
            {
                return 0;
            }

            // 도형 항목수 조회
            int itemCount = uiHelper.GetUserCatalogCount(Convert.ToInt32(id), 0);
            return itemCount;
        }

        protected override int OnGetGroupIndex(string id)
        {
            // Every list reports group index 0, whatever its id.
            return 0;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            // The id is not used: the result is -1 without a current frame or UI helper, and 1
            // otherwise.
            HslFrame hslFrame = HslApp.Instance.Current;

            if (hslFrame is null)
            {
                return -1;
            }

            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper is null)
            {
                return -1;
            }

            return 1;
        }

        #region Helper

        /// <summary>
        /// Checks the cache first, and a hit returns the same instance without touching RefCount. A
        /// miss loads the image, increments its RefCount once and caches it, so each path holds one
        /// count until Dispose. A null result is not cached and is loaded again on the next call.
        /// </summary>
        private Image GetImage(string fileName)
        {
            var image = default(Image);
            if (this.cachedImages.TryGetValue(fileName, out image))
                return image;

            image = HslApp.ImageManager.GetFullPathImage(fileName);
            if(image is not null)
            {
                image.RefCount++;
                this.cachedImages.Add(fileName, image);
            }

            return image;
        }

        #endregion
    }
}
