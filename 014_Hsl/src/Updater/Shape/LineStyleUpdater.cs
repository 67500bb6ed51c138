/*
 * Shows or hides the outline controls of a shape or text format panel according to the current
 * brush type, then fills them from the outline parameter set. For a chart selection, pattern
 * brushes count as single and undefined ones as none. For none, undefined or single, every child
 * of the panel is hidden and nothing else is touched. Otherwise all children are made visible and
 * the dash style, width, cap, join, compound type and the four arrowhead style and size buttons
 * are filled from the set, which is disposed at the end. Cap, join and compound follow the 3D
 * chart pen state, and the arrow buttons follow the checked state of the arrowed action.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using System.Collections.Generic;
using static Hsl.HslApp;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    class LineStyleUpdater : HslUpdater
    {
        /// <summary>
        /// Selects the text brush and text outline parameter types instead of the pen ones; it
        /// starts false here.
        /// </summary>
        protected bool isTextTab;

        public LineStyleUpdater()
            : base()
        {
            isTextTab = false;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            var panel = widget as Linear;
            if (panel == null)
                return;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            // For text the brush type comes from GetTextBrushType(true); for shapes it comes from
            // the pen.
            var bType = isTextTab ? uiHelper.GetTextBrushType(true) : uiHelper.GetPenBrushType();
            // A chart form is selected when the index is not -1. The brush type is then remapped
            // before the visibility test, so, for example, a pattern brush becomes single and
            // hides the controls.
            if (uiHelper.GetSelectedChartForm() != -1)
            {
                if (bType == (int)CAUTOSHPMirror.AUTOSHPFMTYPE.ATT_BRUSH_PATTERN)
                    bType = (int)CAUTOSHPMirror.AUTOSHPFMTYPE.ATT_BRUSH_SINGLE;
                else if (bType == (int)CAUTOSHPMirror.AUTOSHPFMTYPE.ATT_BRUSH_NOTDEFINED)
                    bType = (int)CAUTOSHPMirror.AUTOSHPFMTYPE.ATT_BRUSH_NONE;
            }
            // These three brush types leave no line style to edit, so the children are hidden and
            // the method returns before any parameter set is fetched.
            if (bType == (int)CAUTOSHPMirror.AUTOSHPFMTYPE.ATT_BRUSH_NOTDEFINED ||
                bType == (int)CAUTOSHPMirror.AUTOSHPFMTYPE.ATT_BRUSH_NONE       ||
                bType == (int)CAUTOSHPMirror.AUTOSHPFMTYPE.ATT_BRUSH_SINGLE)
            {
                foreach (Widget w in panel.Children)
                    w.Visibility = AttrType.Visibility.Hidden;

                return;
            }

            // Children are shown again on each update because an earlier call may have hidden
            // them.
            foreach (Widget w in panel.Children)
                w.Visibility = AttrType.Visibility.Visible;

            // Unlike the effect updaters, this set comes from the UI helper with -1 for both index
            // arguments and is disposed at the end of the method. A null set leaves the now
            // visible controls with their previous values.
            var set = uiHelper.GetParameterSet(isTextTab ? ParameterType.MPT_TEXT_OUTLINE : ParameterType.MPT_OUTLINE, -1, -1);
            if (set == null)
                return;

            var dashStyleCombo = widget.Find("IDC_DashStyleCombo", true) as Combo;
            if (dashStyleCombo != null)
            {
                // The combo holds one entry ahead of the stored styles, so stored style 0 selects
                // index 1 and stored style 3 selects index 4; index 0 is never chosen from a
                // stored value.
                if (set.ItemExist((int)AUTOSHPPAMT.AUTOSHPPAMT_LINE_STYLE))
                    dashStyleCombo.SelectedIndex = (int)set.GetUInt((int)AUTOSHPPAMT.AUTOSHPPAMT_LINE_STYLE) + 1;
                else
                    dashStyleCombo.SelectedIndex = -1;
            }

            var penWidthSpinCombo = widget.Find("IDC_ShapeLinePenWidth", true) as SpinCombo;
            if (penWidthSpinCombo != null)
            {
                // A missing width marks the spin combo don't care instead of showing a number.
                if (set.ItemExist((int)AUTOSHPPAMT.AUTOSHPPAMT_LINE_WIDTH))
                    penWidthSpinCombo.Value = set.GetFloat((int)AUTOSHPPAMT.AUTOSHPPAMT_LINE_WIDTH);
                else
                    penWidthSpinCombo.IsDontCare = true;
            }

            // Stays null for anything but a 3D chart, and in that case the enabled state of the
            // cap, join and compound combos is left as it was.
            bool? is3DPenEnable = null;

            if (uiHelper.Is3DChart())
                is3DPenEnable = uiHelper.Is3DChartPenEnable();

            var penCapCombo = widget.Find("IDC_PenCapCombo", true) as Combo;
            if (penCapCombo != null)
            {
                if (is3DPenEnable != null)
                    penCapCombo.IsEnabled = (bool)is3DPenEnable;

                // Stored cap values are used directly as combo indices.
                if (set.ItemExist((int)AUTOSHPPAMT.AUTOSHPPMT_LINE_CAP))
                    penCapCombo.SelectedIndex = (int)set.GetUInt((int)AUTOSHPPAMT.AUTOSHPPMT_LINE_CAP);
                else
                    penCapCombo.SelectedIndex = -1;
            }

            var lineJoinStyleCombo = widget.Find("IDC_LineJoinStyleCombo", true) as Combo;
            if (lineJoinStyleCombo != null)
            {
                if (is3DPenEnable != null)
                    lineJoinStyleCombo.IsEnabled = (bool)is3DPenEnable;

                if (set.ItemExist((int)AUTOSHPPAMT.AUTOSHPPMT_LINE_JOIN))
                {
                    // The stored join value indexes this table, so stored 0, 1 and 2 select combo
                    // entries 2, 0 and 1.
                    var converter = new int[3] { 2, 0, 1 };
                    lineJoinStyleCombo.SelectedIndex = converter[set.GetUInt((int)AUTOSHPPAMT.AUTOSHPPMT_LINE_JOIN)];
                }
                else
                    lineJoinStyleCombo.SelectedIndex = -1;
            }

            var lineCompoundListCombo = widget.Find("IDC_LineCompoundListCombo", true) as Combo;
            if (lineCompoundListCombo != null)
            {
                if (is3DPenEnable != null)
                    lineCompoundListCombo.IsEnabled = (bool)is3DPenEnable;

                // Stored compound values are used directly as combo indices.
                if (set.ItemExist((int)AUTOSHPPAMT.AUTOSHPPAMT_LINE_COMPOUND))
                    lineCompoundListCombo.SelectedIndex = (int)set.GetUInt((int)AUTOSHPPAMT.AUTOSHPPAMT_LINE_COMPOUND);
                else
                    lineCompoundListCombo.SelectedIndex = -1;
            }

            // All four arrowhead buttons are enabled only while the arrowed action is checked.
            bool shouldEnable = uiHelper.IsCheckedAction((int)ActionIndex.EA_FORMATSHAPE_ARROWED);

            var lineBeginStyleButton = widget.Find("IDC_LineBeginStyleButton", true) as Button;
            if (lineBeginStyleButton != null)
            {
                lineBeginStyleButton.IsEnabled = shouldEnable;
                // The list of choices sits inside the button's drop-down and is looked up through
                // the button.
                List lineBeginStyleList = lineBeginStyleButton.Find("IDC_LineBeginStyleList", true) as List;
                // With the item present, the stored value selects the list entry and the button
                // copies that entry's image, with its caption as the tooltip. With the item
                // missing, the selection is cleared and the button shows the first entry's image.
                // When disabled, only the image is reset to the first entry, and the list
                // selection and tooltip are left unchanged.
                if (shouldEnable)
                {
                    if (set.ItemExist((int)AUTOSHPPAMT.AUTOSHPPAMT_LINE_BEGIN_ARROWHEAD))
                    {
                        lineBeginStyleList.SelectedIndex = (int)set.GetUInt((int)AUTOSHPPAMT.AUTOSHPPAMT_LINE_BEGIN_ARROWHEAD);
                        lineBeginStyleButton.Image = lineBeginStyleList.GetItemAt(lineBeginStyleList.SelectedIndex).GetImage() as Image;
                        lineBeginStyleButton.ToolTip = lineBeginStyleList.GetItemAt(lineBeginStyleList.SelectedIndex).Caption;
                    }
                    else
                    {
                        lineBeginStyleList.SelectedIndex = -1;
                        lineBeginStyleButton.Image = lineBeginStyleList.GetItemAt(0).GetImage() as Image;
                    }
                }
                else
                    lineBeginStyleButton.Image = lineBeginStyleList.GetItemAt(0).GetImage() as Image;
            }

            var lineBeginSizeButton = widget.Find("IDC_LineBeginSizeButton", true) as Button;
            if (lineBeginSizeButton != null)
            {
                lineBeginSizeButton.IsEnabled = shouldEnable;
                // Same pattern as the begin style button, applied to the begin arrowhead size.
                List lineBeginSizeList = lineBeginSizeButton.Find("IDC_LineBeginSizeList", true) as List;

                if (shouldEnable)
                {
                    if (set.ItemExist((int)AUTOSHPPAMT.AUTOSHPPAMT_LINE_BEGIN_SIZE))
                    {
                        lineBeginSizeList.SelectedIndex = (int)set.GetUInt((int)AUTOSHPPAMT.AUTOSHPPAMT_LINE_BEGIN_SIZE);
                        lineBeginSizeButton.Image = lineBeginSizeList.GetItemAt(lineBeginSizeList.SelectedIndex).GetImage() as Image;
                        lineBeginSizeButton.ToolTip = lineBeginSizeList.GetItemAt(lineBeginSizeList.SelectedIndex).Caption;
                    }
                    else
                    {
                        lineBeginSizeList.SelectedIndex = -1;
                        lineBeginSizeButton.Image = lineBeginSizeList.GetItemAt(0).GetImage() as Image;
                    }
                }
                else
                    lineBeginSizeButton.Image = lineBeginSizeList.GetItemAt(0).GetImage() as Image;
            }

            var lineEndStyleButton = widget.Find("IDC_LineEndStyleButton", true) as Button;
            if (lineEndStyleButton != null)
            {
                lineEndStyleButton.IsEnabled = shouldEnable;
                // End arrowhead style, filled the same way as the begin style.
                List lineEndStyleList = lineEndStyleButton.Find("IDC_LineEndStyleList", true) as List;
                if (shouldEnable)
                {
                    if (set.ItemExist((int)AUTOSHPPAMT.AUTOSHPPAMT_LINE_END_ARROWHEAD))
                    {
                        lineEndStyleList.SelectedIndex = (int)set.GetUInt((int)AUTOSHPPAMT.AUTOSHPPAMT_LINE_END_ARROWHEAD);
                        lineEndStyleButton.Image = lineEndStyleList.GetItemAt(lineEndStyleList.SelectedIndex).GetImage() as Image;
                        lineEndStyleButton.ToolTip = lineEndStyleList.GetItemAt(lineEndStyleList.SelectedIndex).Caption;
                    }
                    else
                    {
                        lineEndStyleList.SelectedIndex = -1;
                        lineEndStyleButton.Image = lineEndStyleList.GetItemAt(0).GetImage() as Image;
                    }
                }
                else
                    lineEndStyleButton.Image = lineEndStyleList.GetItemAt(0).GetImage() as Image;
            }

            var lineEndSizeButton = widget.Find("IDC_LineEndSizeButton", true) as Button;
            if (lineEndSizeButton != null)
            {
                lineEndSizeButton.IsEnabled = shouldEnable;
                // End arrowhead size, filled the same way as the begin size.
                List lineEndSizeList = lineEndSizeButton.Find("IDC_LineEndSizeList", true) as List;

                if (shouldEnable)
                {
                    if (set.ItemExist((int)AUTOSHPPAMT.AUTOSHPPAMT_LINE_END_SIZE))
                    {
                        lineEndSizeList.SelectedIndex = (int)set.GetUInt((int)AUTOSHPPAMT.AUTOSHPPAMT_LINE_END_SIZE);
                        lineEndSizeButton.Image = lineEndSizeList.GetItemAt(lineEndSizeList.SelectedIndex).GetImage() as Image;
                        lineEndSizeButton.ToolTip = lineEndSizeList.GetItemAt(lineEndSizeList.SelectedIndex).Caption;
                    }
                    else
                    {
                        lineEndSizeList.SelectedIndex = -1;
                        lineEndSizeButton.Image = lineEndSizeList.GetItemAt(0).GetImage() as Image;
                    }
                }
                else
                    lineEndSizeButton.Image = lineEndSizeList.GetItemAt(0).GetImage() as Image;
            }

            // The set was fetched by this method from the UI helper and is released once all
            // controls are filled.
            set.Dispose();
            set = null;
        }
    }
}
