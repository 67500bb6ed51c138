/*
 * Selects the line-tab page that matches the current pen brush type, using that brush type
 * directly as the tab's child index. GetPenBrushType is virtual, so derived updaters can supply a
 * different brush type while reusing OnUpdate.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;
using System;
using static Talretec.Foundation.Interface.AttrType;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 形状 - 背景 - 线条Tab。
    /// </summary>
    internal class LineTabUpdater : HslUpdater
    {
        /// <summary>
        /// Returns -1 when there is no current frame or UI helper, and OnUpdate answers that by
        /// selecting the first page.
        /// </summary>
        protected virtual Int32 GetPenBrushType()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }
            var helper = frame.GetUIHelper();
            if (helper == null)
            {
                return -1;
            }
            Int32 brushType = helper.GetPenBrushType();
            //如果选中的是图表类型，且当前的线条画笔类型为图片，那么将显示选项改到实线上
            if (helper.GetSelectedChartForm() != -1 && brushType == 7)
            {
                brushType = 3;
            }
            return brushType;
        }

        protected override void OnUpdate(Widget widget, Int32 flag)
        {
            if (widget == null)
            {
                return;
            }

            if (!(widget is Tab shapeTab))
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            var helper = frame.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            var brushType = GetPenBrushType();
            // A -1 brush type selects page 0 and leaves the auto-color item's visibility
            // untouched.
            if (brushType == -1)
            {
                shapeTab.SelectedIndex = 0;
                return;
            }

            Int32 selectedForm = helper.GetSelectedChartForm();
            var autoLineTabitem = shapeTab.Find("IDC_LineAutoColorTabItem", false) as TabItem;
            if (autoLineTabitem != null)
            {
                // The auto-color page is shown only while a chart form is selected.
                autoLineTabitem.Visibility = selectedForm == -1 ? Visibility.Hidden : Visibility.Visible;
            }
            // brushType must be a valid child index of the tab. The matching page is made visible
            // before it is selected.
            shapeTab.Children[brushType].Visibility = Visibility.Visible;
            shapeTab.SelectedIndex = brushType;
        }
    }
}
