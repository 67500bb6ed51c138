/*
 * Fills the id-to-name table for context menus and adjusts which items a menu shows each time one
 * is modified. OnInit adds the ids to the map and then passes it to the base class. OnModify later
 * receives one of those ids, takes the active frame and its marker, and hands the menu to one or
 * more Update helpers. The helpers query the marker and hide or show items by command name. Ids
 * without a case go to base.OnModify instead, and the helpers share no fields: all their input
 * comes from the marker and the menu passed in.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Controls.Manager;
using HwordAppModule;
using TalretecParameterSetModule;
using System.Collections.Generic;

namespace Hword
{
    public sealed class HwordContextMenuManager : OfficeContextMenuManager
    {
        public HwordContextMenuManager(Talretec.Controls.Engine engine)
            : base(engine)
        {
            
        }

        /// <summary>
        /// The map must not already hold any of these keys, because IDictionary.Add throws on a
        /// duplicate key. A null map returns before base.OnInit runs, so the base class never sees
        /// it.
        /// </summary>
        protected override void OnInit(IDictionary<int, string> menuMap)
        {
            if (menuMap == null)
            {
                return;
            }

            menuMap.Add(0, "IDC_Caret");
            menuMap.Add(201, "IDC_Shape");
            menuMap.Add(202, "IDC_Table");
            menuMap.Add(203, "");
            menuMap.Add(204, "");
            menuMap.Add(205, "IDC_Cells");
            // Ids 0 and 206 both map to IDC_Caret, but only 206 has its own case in OnModify, so 0
            // falls through to the base handler.
            menuMap.Add(206, "IDC_Caret");

            menuMap.Add(207, "IDC_Multi");
            menuMap.Add(208, "IDC_BlockText");
            menuMap.Add(209, "IDC_Picture");
            menuMap.Add(210, "IDC_Chart");

            menuMap.Add(211, "IDC_InsertObject");
            menuMap.Add(212, "IDC_LinkedObject");

            menuMap.Add(213, "IDC_HorizontalLine");


            menuMap.Add(215, "IDC_InCells");

            menuMap.Add(216, "IDC_InEquation");
            menuMap.Add(217, "IDC_InBlockEquation");

            menuMap.Add(218, "IDC_ChartTitleMenu");
            menuMap.Add(219, "IDC_ChartAxisTitleMenu");
            menuMap.Add(220, "IDC_ChartSeriesMenu");
            menuMap.Add(221, "IDC_ChartLegendMenu");

            menuMap.Add(222, "IDC_ChartAxisMenu");
            menuMap.Add(223, "IDC_ChartDataLabelMenu");
            menuMap.Add(224, "IDC_ChartGridMenu");
            menuMap.Add(225, "IDC_ChartLineMenu");
            menuMap.Add(226, "IDC_ChartPanelMenu");
            menuMap.Add(227, "IDC_ChartFloorMenu");
            menuMap.Add(228, "IDC_ChartSideWallMenu");
            menuMap.Add(229, "IDC_ChartBackWallMenu");
            menuMap.Add(230, "IDC_ChartWallMenu");
            menuMap.Add(231, "IDC_ChartEtc");
            menuMap.Add(232, "IDC_MultiSelect");
            menuMap.Add(233, "IDC_StatusBarMenu");
            menuMap.Add(234, "IDC_PreviewStatusBarMenu");
            menuMap.Add(235, "IDC_DDListPopup");
            menuMap.Add(236, "IDC_Frame");
            menuMap.Add(238, "IDC_ChartTrendlineMenu");
            menuMap.Add(239, "IDC_ChartTrendlineLabelMenu");
            menuMap.Add(240, "IDC_ChartUpBarMenu");
            menuMap.Add(241, "IDC_ChartDownBarMenu");
            menuMap.Add(242, "IDC_ChartDropLineMenu");
            menuMap.Add(243, "IDC_ChartHiLowLineMenu");
            menuMap.Add(244, "IDC_ChartSeriesLineMenu");
            menuMap.Add(245, "IDC_ChartErrorBarMenu");

            // The entries are added first so that the base class receives the complete map.
            base.OnInit(menuMap);
        }

        /// <summary>
        /// For ids that have a case below, base.OnModify is not called, so the helpers' changes
        /// take the place of whatever the base would do for that id.
        /// </summary>
        protected override void OnModify(ContextMenu contextMenu, int id, ulong style)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            // The tooltip is hidden only when the active frame has a window attached.
            if (activeFrame.FrameWindow != null)
                activeFrame.FrameWindow.Engine.Framework.HideToolTip();

            HwordAppModule.HwordMarkerProxy markerProxy = activeFrame.Marker;

            switch (id)
            {
                case 215:
                    UpdateFieldMenuItems(contextMenu, markerProxy);
                    UpdateFormulaMenuItems(contextMenu, markerProxy);
                    UpdateHyperlinkMenuItems(contextMenu, markerProxy);
                    break;

                // Only 206 and 208 reach the dictionary and SmartSearchPen updates.
                case 206:
                case 208:
                    UpdateFieldMenuItems(contextMenu, markerProxy);
                    UpdateHyperlinkMenuItems(contextMenu, markerProxy);
                    UpdateTalretecDicMenuItems(contextMenu);
                    UpdateSmartSearchPen(contextMenu, activeFrame);
                    break;

                // These ids get only the hyperlink, TOC and comment item updates.
                case 201:
                case 209:
                case 211:
                case 212:
                case 213:
                    UpdateHyperlinkMenuItems(contextMenu, markerProxy);
                    break;

                case 235:
                    UpdateDDListItems(contextMenu, markerProxy);
                    break;

                case 236:
                    UpdateFrameItems(contextMenu, markerProxy);
                    break;

                default:
                    base.OnModify(contextMenu, id, style);
                    break;
            }
        }

        /// <summary>
        /// With the TalroTo option set, hides the dictionary entry and the widget just before it.
        /// </summary>
        private void UpdateTalretecDicMenuItems(ContextMenu contextMenu)
        {
            if (HwordApp.Framework.IsOption("TalroTo") == true)
            {
                int nIndex = contextMenu.FindIndexByCommandName("DicDlg");
                if (nIndex != -1)
                {
                    var widget = contextMenu.GetAt(nIndex - 1);
                    widget.Visibility = AttrType.Visibility.Hide;
                    contextMenu.HideCommandItem("DicDlg", true);
                }
            }
        }

        /// <summary>
        /// Hides every conditional item and the TOC separator first, then shows only what the
        /// marker state allows: DeleteMemo for a comment, and then either the TOC items or the
        /// hyperlink items. A TOC takes precedence: when one exists, HyperlinkDlg and
        /// HyperlinkEditDlg are not touched, and HyperLinkDelete and HyperLinkOpen stay hidden.
        /// Example: a comment with no TOC that is on a hyperlink shows DeleteMemo,
        /// HyperlinkEditDlg, HyperLinkDelete and HyperLinkOpen, and hides HyperlinkDlg and the
        /// separator.
        /// </summary>
        private void UpdateHyperlinkMenuItems(ContextMenu contextMenu, HwordAppModule.HwordMarkerProxy marker)
        {
            bool isExistTOC = marker.IsTOCExist();
            bool isComment = marker.IsComment();

            contextMenu.HideCommandItem("DeleteMemo", true);
            contextMenu.HideCommandItem("UpdateTOCDlg", true);
            contextMenu.HideCommandItem("RemoveTOC", true);
            contextMenu.HideCommandItem("HyperLinkDelete", true);
            contextMenu.HideCommandItem("HyperLinkOpen", true);

            // The separator is hidden through its widget here and is shown again, through both the
            // widget and HideCommandItem, only when a TOC exists.
            int separatorIndex = contextMenu.FindIndexById("separator_toc");
            var separatorWidget = contextMenu.GetAt(separatorIndex);
            if (separatorWidget != null)
            {
                separatorWidget.Visibility = AttrType.Visibility.Hide;
            }

            if (isComment == true)
            {
                contextMenu.HideCommandItem("DeleteMemo", false);
            }

            if (isExistTOC == true)
            {
                if (separatorWidget != null)
                {
                    separatorWidget.Visibility = AttrType.Visibility.Show;
                }

                contextMenu.HideCommandItem("separator_toc", false);
                contextMenu.HideCommandItem("UpdateTOCDlg", false);
                contextMenu.HideCommandItem("RemoveTOC", false);
            }
            else
            {
                if (marker.IsHyperlink() == true)
                {
                    contextMenu.HideCommandItem("HyperlinkDlg", true);
                    contextMenu.HideCommandItem("HyperlinkEditDlg", false);
                    contextMenu.HideCommandItem("HyperLinkDelete", false);
                    contextMenu.HideCommandItem("HyperLinkOpen", false);
                }
                else
                {
                    contextMenu.HideCommandItem("HyperlinkDlg", false);
                    contextMenu.HideCommandItem("HyperlinkEditDlg", true);
                }
            }
        }


        /// <summary>
        /// There are three outcomes. A field with no form field shows UpdateField. No field and no
        /// form field hides UpdateField and also the widget just before it. Any form field hides
        /// only UpdateField and leaves the preceding widget as it was.
        /// </summary>
        private static void UpdateFieldMenuItems(ContextMenu contextMenu, HwordAppModule.HwordMarkerProxy marker)
        {
            if( (marker.IsFieldExists() == true) && (marker.IsFormFieldExists() == false))
            {
                contextMenu.HideCommandItem("UpdateField", false);
            }
            else
            {
                if ((marker.IsFieldExists() == false) && (marker.IsFormFieldExists() == false))
                {
                    int nIndex = contextMenu.FindIndexByCommandName("UpdateField");
                    var widget = contextMenu.GetAt(nIndex - 1);
                    widget.Visibility = AttrType.Visibility.Hide;
                }

                contextMenu.HideCommandItem("UpdateField", true);
            }
        }

        /// <summary>
        /// Exactly one of the two items is shown: DeleteFormula when the marker is on a table
        /// formula, and otherwise the formula block title button.
        /// </summary>
        private static void UpdateFormulaMenuItems(ContextMenu contextMenu, HwordAppModule.HwordMarkerProxy marker)
        {
            if (marker.IsTableFormulaFunction() == true)
            {
                contextMenu.HideMenuItem("IDC_FormulaBlockTitleButton", true);
                contextMenu.HideCommandItem("DeleteFormula", false);
            }
            else
            {
                contextMenu.HideMenuItem("IDC_FormulaBlockTitleButton", false);
                contextMenu.HideCommandItem("DeleteFormula", true);
            }
        }

        /// <summary>
        /// Appends one item for each string in the marker's array under key 528, in array order.
        /// All the items are bound to the same ChangeSelectedDDList command, so only their text
        /// tells them apart. Without that key the menu is left unchanged.
        /// </summary>
        private static void UpdateDDListItems(ContextMenu contextMenu, HwordAppModule.HwordMarkerProxy marker)
        {
            TalretecParameterSet parameter = marker.GetFFDDlist();
            if (parameter.ItemExist(528) == true)
            {
                TalretecParameterArray choices = parameter.GetItemArray(528);
                for (int c = 0; c < choices.GetCount(); ++c)
                {
                    var item = contextMenu.Add(choices.GetString(c), "ChangeSelectedDDList", null);
                    item.IsSupportMnemonic = false;
                }
            }
        }

        /// <summary>
        /// Hides SmartSearchPen whenever both arguments are non-null; the frame is only checked
        /// against null and is not otherwise read.
        /// </summary>
        private void UpdateSmartSearchPen(ContextMenu contextMenu, HwordFrame frame)
        {
            if (frame != null && contextMenu != null)
            {
                contextMenu.HideCommandItem("SmartSearchPen", true);
            }
        }

        private static void UpdateFrameItems(ContextMenu contextMenu, HwordAppModule.HwordMarkerProxy marker)
        {
            // The ref argument needs a value before the call, and IsInFrame can overwrite it.
            // Outside a frame neither item changes. Inside one, exactly one of FramePropertiesDlg
            // and DropCapOptionDlg is shown, with DropCapOptionDlg chosen for a drop cap.
            bool isDropCap = false;
            if (marker.IsInFrame(ref isDropCap) == true)
            {
                if (isDropCap == true)
                {
                    contextMenu.HideCommandItem("FramePropertiesDlg", true);
                    contextMenu.HideCommandItem("DropCapOptionDlg", false);
                }
                else
                {
                    contextMenu.HideCommandItem("FramePropertiesDlg", false);
                    contextMenu.HideCommandItem("DropCapOptionDlg", true);
                }
            }
        }
    }
}
