/*
 * Fills the marker line-style controls inside a Linear widget from the marker line set. The line
 * type comes from GetPenBrushType and the set from GetParameterSet, both inherited from
 * MarkerLineTabUpdater. A type of 0 collapses every child. For any other type, all children are
 * shown and each control found is set to a fixed marker value, to the value stored in the set, or
 * to a blank state when the item is missing.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Talretec.Controls.Views;
using Talretec.Controls.Panels;

namespace Hsl.Updater.Shape
{
    class MarkerLineStyleUpdater : MarkerLineTabUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // A null or non-Linear widget, or a missing frame or UI helper, ends the update
            // without changing anything.
            if (widget == null)
            {
                return;
            }

            Linear widgetZone = widget as Linear;
            if (widgetZone == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            if (frame.GetUIHelper() == null)
            {
                return;
            }

            // GetPenBrushType swaps the start and end triangle values, so bMarker is set when the
            // stored brush type is PenBrushType_EndTriangle. A failed lookup gives -1, which is
            // not 0, so the children are then made visible.
            int lineType = GetPenBrushType();
            bool bMarker = false;

            if (lineType == 0)
            {
                foreach (Widget view in widgetZone.Children)
                {
                    view.Visibility = AttrType.Visibility.Collapsed;
                }
                return;
            }

            if (lineType == PenBrushType.PenBrushType_StartTriangle)
            {
                bMarker = true;
            }

            foreach (Widget view in widgetZone.Children)
            {
                view.Visibility = AttrType.Visibility.Visible;
            }

            // When bMarker is false and no line set is found, the update stops after making the
            // children visible, and each control keeps its current value.
            var parameterSet = GetParameterSet();

            if (!bMarker && parameterSet == null)
            {
                return;
            }

            Combo comboDashStyle = widget.Find("IDC_DashStyleCombo", true) as Combo;
            if (comboDashStyle != null)
            {
                // In the marker case the set is never read, so every control gets its fixed value
                // even when parameterSet is null.
                if (bMarker)
                {
                    comboDashStyle.SelectedIndex = 1;
                }
                else if (parameterSet.ItemExist((int)AttrID.LineBrush_LineDash))
                {
                    // The stored dash value is shifted by one: a stored 0 selects index 1, and a
                    // stored 2 selects index 3.
                    comboDashStyle.SelectedIndex = parameterSet.GetUInt((int)AttrID.LineBrush_LineDash) + 1;
                }
                else
                {
                    comboDashStyle.SelectedIndex = -1;
                }
            }

            SpinCombo spinPenWidth = widget.Find("IDC_ShapeLinePenWidth", true) as SpinCombo;
            if (spinPenWidth != null)
            {
                if (bMarker)
                {
                    spinPenWidth.Value = 9525;
                }
                else if (parameterSet.ItemExist((int)AttrID.LineBrush_Width))
                {
                    spinPenWidth.Value = (double)parameterSet.GetFloat((int)AttrID.LineBrush_Width);
                    spinPenWidth.Value = spinPenWidth.Value;
                }
                else
                {
                    // A missing width puts the spin control in its don't-care state instead of
                    // showing a number.
                    spinPenWidth.IsDontCare = true;
                }
            }

            Combo comboPenCap = widget.Find("IDC_PenCapCombo", true) as Combo;
            if (comboPenCap != null)
            {
                if (bMarker)
                {
                    comboPenCap.SelectedIndex = 1;
                }
                else if (parameterSet.ItemExist((int)AttrID.LineBrush_EndLineStyle))
                {
                    comboPenCap.SelectedIndex = parameterSet.GetUInt((int)AttrID.LineBrush_EndLineStyle);
                }
                else
                {
                    comboPenCap.SelectedIndex = -1;
                }
            }

            Combo comboLineJoinStyle = widget.Find("IDC_LineJoinStyleCombo", true) as Combo;
            if (comboLineJoinStyle != null)
            {
                if (bMarker)
                {
                    comboLineJoinStyle.SelectedIndex = 0;
                }
                else if (parameterSet.ItemExist((int)AttrID.LineBrush_JoinStyle))
                {
                    // Stored join styles 0, 1 and 2 select list positions 2, 0 and 1; the stored
                    // value must lie in 0-2 to index this array.
                    int[] listboxOrder = { 2, 0, 1 };
                    comboLineJoinStyle.SelectedIndex = listboxOrder[(int)parameterSet.GetUInt((int)AttrID.LineBrush_JoinStyle)];
                }
                else
                {
                    comboLineJoinStyle.SelectedIndex = -1;
                }
            }

            Combo comboLineCompoundList = widget.Find("IDC_LineCompoundListCombo", true) as Combo;
            if (comboLineCompoundList != null)
            {
                if (bMarker)
                {
                    comboLineCompoundList.SelectedIndex = 0;
                }
                else if (parameterSet.ItemExist((int)AttrID.LineBrush_CmpdLineStyle))
                {
                    comboLineCompoundList.SelectedIndex = parameterSet.GetUInt((int)AttrID.LineBrush_CmpdLineStyle);
                }
                else
                {
                    comboLineCompoundList.SelectedIndex = -1;
                }
            }
        }
    }
}
