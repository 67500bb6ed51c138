/*
 * Configures context menus for the application's frames. It maps each menu command id to the
 * resource name of its menu, and just before certain show popups are displayed it refills their
 * navigator submenus. OnInit adds this class's id-to-name pairs and then hands the map to the base
 * class. OnModify rebuilds the navigator buttons from the current frame's show marker for seven
 * popup ids and passes every other id to the base class. A navigator list with 15 or more entries
 * switches its submenu to external resizing. After modification, the smart search pen item is
 * hidden in any non-null menu.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Talretec.Foundation;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Office.Controls.Manager;

using HslAppModule;
using Talretec.Controls.Native;

using TalretecOfficeModule;

namespace Hsl
{
    using Talretec.Controls.Commands;

    public sealed class HslContextMenuManager : OfficeContextMenuManager
    {
        /// <summary>
        /// The engine is only passed on to the base class.
        /// </summary>
        public HslContextMenuManager(Engine engine)
            : base(engine)
        {
        }

        #region OnInit, OnModify, OnExecute

        /// <summary>
        /// Each entry goes in with Dictionary.Add, which throws on a key that is already present,
        /// so the map must not yet hold any of these ids. The base class receives the map only
        /// after they are added. A null map is ignored, and the base class is then not called
        /// either.
        /// </summary>
        protected override void OnInit(IDictionary<int, string> menuMap)
        {
            if (menuMap == null)
                return;

            // for common context menu

            menuMap.Add((int)CommandType.ShowPopupPreviewMenu, "IDC_ShowPopupPreviewMenu");
            menuMap.Add((int)CommandType.ShowPopupViewerMenu, "IDC_ShowPopupViewerMenu");
            menuMap.Add((int)CommandType.ShowSlidePopupViewerMenu, "IDC_ShowSlidePopupViewerMenu");
            menuMap.Add((int)CommandType.ShowPointerPopupMenu, "IDC_ShowPointerPopupMenu");
            menuMap.Add((int)CommandType.ShowInkPopupMenu, "IDC_ShowInkPopupMenu");
            menuMap.Add((int)CommandType.SlidePageEditMenu, "IDC_SlidePageEditMenu");
            menuMap.Add((int)CommandType.SlideNoteEditMenu, "IDC_SlideNoteEditMenu");
            menuMap.Add((int)CommandType.OutlineMenu, "IDC_OutlineMenu");
            menuMap.Add((int)CommandType.SlidePageThumnailMenu, "IDC_SlidePageThumnailMenu");
            menuMap.Add((int)CommandType.SlidePageThumnailDefaultMenu, "IDC_SlidePageThumnailDefaultMenu");
            menuMap.Add((int)CommandType.SlidePageThumnailSlideZoneMenu, "IDC_SlidePageThumnailSlideZoneMenu");
            menuMap.Add((int)CommandType.SlideMasterEditMenu, "IDC_SlideMasterEditMenu");
            menuMap.Add((int)CommandType.SlideMasterThumnailMenu, "IDC_SlideMasterThumnailMenu");
            menuMap.Add((int)CommandType.SlideLayoutThumnailMenu, "IDC_SlideLayoutThumnailMenu");
            menuMap.Add((int)CommandType.SlideMasterViewThumnailDefaultMenu, "IDC_SlideMasterViewThumnailDefaultMenu");
            menuMap.Add((int)CommandType.SlideNoteViewMenu, "IDC_SlideNoteViewMenu");
            menuMap.Add((int)CommandType.NoteMasterViewMenu, "IDC_NoteMasterViewMenu");
            menuMap.Add((int)CommandType.HandoutMasterViewMenu, "IDC_HandoutMasterViewMenu");
            menuMap.Add((int)CommandType.ShapeMenu, "IDC_ShapeMenu");
            menuMap.Add((int)CommandType.SegmentLineMenu, "IDC_SegmentLineMenu");
            menuMap.Add((int)CommandType.SegmentPointMenu, "IDC_SegmentPointMenu");
            menuMap.Add((int)CommandType.GroupMenu, "IDC_GroupMenu");
            menuMap.Add((int)CommandType.MultiSelectMenu, "IDC_MultiSelectMenu");
            menuMap.Add((int)CommandType.TextObjectMenu, "IDC_TextObjectMenu");
            menuMap.Add((int)CommandType.MultiTextObjectMenu, "IDC_MultiTextObjectMenu");
            menuMap.Add((int)CommandType.TextEditMenu, "IDC_TextEditMenu");
            menuMap.Add((int)CommandType.PictureMenu, "IDC_PictureMenu");
            menuMap.Add((int)CommandType.AudioMenu, "IDC_AudioMenu");
            menuMap.Add((int)CommandType.VideoMenu, "IDC_VideoMenu");
            menuMap.Add((int)CommandType.TableObjectMenu, "IDC_TableObjectMenu");
            menuMap.Add((int)CommandType.TableCellMenu, "IDC_TableCellMenu");
            menuMap.Add((int)CommandType.LineMenu, "IDC_LineMenu");
            menuMap.Add((int)CommandType.OleMenu, "IDC_OleMenu");
            menuMap.Add((int)CommandType.VtChartMenu, "IDC_VtChartMenu");
            menuMap.Add((int)CommandType.CommentMenu, "IDC_CommentMenu");
            menuMap.Add((int)CommandType.ObjectPlaceholderMenu, "IDC_ObjectPlaceholderMenu");
            // A few resource names differ from their command names: this one and the subtitle,
            // chart series and horizontal-caption outline entries. When changing an entry, search
            // by command id, not by resource name.
            menuMap.Add((int)CommandType.NewShowPopupMenu, "IDC_ShowPopupMenu");
            menuMap.Add((int)CommandType.ShowSubtitleMenu, "IDC_ShowPopupSubtitleMenu");
            menuMap.Add((int)CommandType.ShowPopupMultidocumentMenu, "IDC_ShowPopupMultidocumentMenu");
            menuMap.Add((int)CommandType.ShowCommentMenu, "IDC_ShowCommentMenu");
            menuMap.Add((int)CommandType.ShowSlidePopupMenu, "IDC_ShowSlidePopupMenu");
            menuMap.Add((int)CommandType.ShowSlidePopupMultidocumentMenu, "IDC_ShowSlidePopupMultidocumentMenu");
            menuMap.Add((int)CommandType.ShowTouchframeSlidePopupMenu, "IDC_ShowTouchframeSlidePopupMenu");
            menuMap.Add((int)CommandType.ShowTouchframeSlidePopupMultidocumentMenu, "IDC_ShowTouchframeSlidePopupMultidocumentMenu");
            menuMap.Add((int)CommandType.InkMenu, "IDC_InkMenu");
            menuMap.Add((int)CommandType.ActiveXMenu, "IDC_ActiveXMenu");
            menuMap.Add((int)CommandType.AnimationAddOnMenu, "IDC_AnimationAddOnMenu");
            menuMap.Add((int)CommandType.DiagramObjectMenu, "IDC_DiagramObjectMenu");
            menuMap.Add((int)CommandType.UserCatalogMenu, "IDC_UserCatalogMenu");
            menuMap.Add((int)CommandType.ChartAreaMenu, "IDC_ChartAreaMenu");
            menuMap.Add((int)CommandType.ChartTitleMenu, "IDC_ChartTitleMenu");
            menuMap.Add((int)CommandType.ChartAxisTitleMenu, "IDC_ChartAxisTitleMenu");
            menuMap.Add((int)CommandType.ChartSeriesObjectMenu, "IDC_ChartSeriesMenu");
            menuMap.Add((int)CommandType.ChartLegendMenu, "IDC_ChartLegendMenu");
            menuMap.Add((int)CommandType.ChartAxisMenu, "IDC_ChartAxisMenu");
            menuMap.Add((int)CommandType.ChartDataLabelMenu, "IDC_ChartDataLabelMenu");
            menuMap.Add((int)CommandType.ChartGridMenu, "IDC_ChartGridMenu");
            menuMap.Add((int)CommandType.ChartLineMenu, "IDC_ChartLineMenu");
            menuMap.Add((int)CommandType.ChartPanelMenu, "IDC_ChartPanelMenu");
            menuMap.Add((int)CommandType.ChartFloorMenu, "IDC_ChartFloorMenu");
            menuMap.Add((int)CommandType.ChartSideWallMenu, "IDC_ChartSideWallMenu");
            menuMap.Add((int)CommandType.ChartBackWallMenu, "IDC_ChartBackWallMenu");
            menuMap.Add((int)CommandType.ChartWallMenu, "IDC_ChartWallMenu");
            menuMap.Add((int)CommandType.ChartTrendlineMenu, "IDC_ChartTrendlineMenu");
            menuMap.Add((int)CommandType.ChartTrendlineLabelMenu, "IDC_ChartTrendlineLabelMenu");
            menuMap.Add((int)CommandType.ChartUpBarMenu, "IDC_ChartUpBarMenu");
            menuMap.Add((int)CommandType.ChartDownBarMenu, "IDC_ChartDownBarMenu");
            menuMap.Add((int)CommandType.ChartDropLineMenu, "IDC_ChartDropLineMenu");
            menuMap.Add((int)CommandType.ChartHiLowLineMenu, "IDC_ChartHiLowLineMenu");
            menuMap.Add((int)CommandType.ChartSeriesLineMenu, "IDC_ChartSeriesLineMenu");
            menuMap.Add((int)CommandType.ChartErrorBarMenu, "IDC_ChartErrorBarMenu");
            menuMap.Add((int)CommandType.OutlineHorizontalCaptionMenu, "IDC_NewOutlineMenu");

            // Runs after all pairs above are in place, so the base class gets the filled map.
            base.OnInit(menuMap);
        }

        /// <summary>
        /// Four single-document popups rebuild only the page navigator, and three multidocument
        /// popups rebuild both the document and the page navigators. Only ids outside these seven
        /// reach base.OnModify, so these menus skip whatever the base class would change.
        /// </summary>
        protected override void OnModify(ContextMenu menu, int id, UInt64 style)
        {
            switch (id)
            {
                case (int)CommandType.ShowPopupViewerMenu:
                case (int)CommandType.NewShowPopupMenu:
                case (int)CommandType.ShowSlidePopupMenu:
                case (int)CommandType.ShowTouchframeSlidePopupMenu:
                    {
                        // If the menu has no button with this name, it is left as it is.
                        Button button = menu.Find("SlideNavigator", true) as Button;
                        if (button != null)
                        {
                            bool isScroll = false;
                            int count = this.InitNavigatorPageList(button);
                            // Worked case: 20 page names give a count of 20, so the submenu
                            // switches to external resizing. 14 names keep ResizeType.None.
                            if (count >= 15)
                                isScroll = true;

                            this.ButtonScroll(button, isScroll);
                        }
                    }
                    break;
                case (int)CommandType.ShowPopupMultidocumentMenu:
                case (int)CommandType.ShowSlidePopupMultidocumentMenu:
                case (int)CommandType.ShowTouchframeSlidePopupMultidocumentMenu:
                    {
                        // The document list is rebuilt before the page list. Each list's buttons
                        // are added under a different name, NavigatorDocList or NavigatorPageList.
                        Button docNavigator = menu.Find("DocumentNavigator", true) as Button;
                        if (docNavigator != null)
                        {
                            bool isScroll = false;
                            int count = this.InitNavigatorDocumentList(docNavigator);
                            if (count >= 15)
                                isScroll = true;

                            this.ButtonScroll(docNavigator, isScroll);
                        }

                        Button slideNavigator = menu.Find("SlideNavigator", true) as Button;
                        if (slideNavigator != null)
                        {
                            bool isScroll = false;
                            int count = this.InitNavigatorPageList(slideNavigator);
                            if (count >= 15)
                                isScroll = true;

                            this.ButtonScroll(slideNavigator, isScroll);
                        }
                    }
                    break;
                default:
                    base.OnModify(menu, id, style);
                    break;
            }

            // OLE EditMode
            HslFrame curFrame = HslApp.Instance.Current;
            // FrameWindow and its Engine are dereferenced without null checks, so a current frame
            // must have both.
            if (curFrame != null &&
                curFrame.FrameWindow.Engine.Framework.IsOleServerMode() == true)
            {
                menu.HideCommandItem("SmartSearchPen", true);
            }

            if (menu != null)
            {
                menu.HideCommandItem("SmartSearchPen", true);
            }
        }

		/// <summary>
		/// Rebuilds a navigator submenu from the show marker's document titles and returns how many
		/// buttons it added. If the item, the current frame, the marker or the list is null, it
		/// returns 0.
		/// </summary>
		private int InitNavigatorDocumentList(MenuItemBase menuItem)
        {
            if (menuItem == null)
                return 0;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return 0;

            HslShowMarker showMarker = frame.GetShowMarker();
            if (showMarker == null)
                return 0;

            List<string> list = showMarker.GetNavigatorDocumentTitles();
            if (list == null)
                return 0;

            // Clearing happens only after every lookup has succeeded, so a failed lookup keeps the
            // previous entries. An empty list clears them and returns 0.
            menuItem.Clear();

            int index = 0;
            foreach (string title in list)
            {
                // Each button is created through the application's control engine and marked as a
                // submenu container before it is added to the item.
                Button button = Button.Create(HslApp.ControlEngine);
                button.ContainerType = ContainerType.Submenu;
                button.Caption = title;
                // index++ inside the format call gives the first button the id "0" and leaves
                // index equal to the button count, which is the return value. Three titles give
                // ids "0", "1" and "2" and a result of 3, so an id is the title's position in the
                // list.
                button.Id = string.Format("{0}", index++);
                menuItem.Add(button, "NavigatorDocList");
            }

            return index;
        }

        /// <summary>
        /// Same steps as InitNavigatorDocumentList, but it reads the page names and adds the
        /// buttons under NavigatorPageList.
        /// </summary>
        private int InitNavigatorPageList(MenuItemBase menuItem)
        {
            if (menuItem == null)
                return 0;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return 0;

            HslShowMarker showMarker = frame.GetShowMarker();
            if (showMarker == null)
                return 0;

            List<string> list = showMarker.GetNavigatorPageNames();
            if (list == null)
                return 0;

            menuItem.Clear();

            int index = 0;
            foreach (string packageName in list)
            {
                Button button = Button.Create(HslApp.ControlEngine);
                button.ContainerType = ContainerType.Submenu;
                button.Caption = packageName;
                button.Id = string.Format("{0}", index++);
                menuItem.Add(button, "NavigatorPageList");
            }

            return index;
        }

		/// <summary>
		/// Uses External for 15 or more entries and None otherwise. The button must be non-null,
		/// which both callers check first.
		/// </summary>
		private void ButtonScroll(Button button, bool isScroll)
        {
            if (isScroll == true)
                button.SubmenuResizeType = ResizeType.External;
            else
                button.SubmenuResizeType = ResizeType.None;

            return;
        }

        #endregion
    }
}
