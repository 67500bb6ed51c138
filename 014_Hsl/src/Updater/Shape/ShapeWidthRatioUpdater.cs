/*
 * Updates a width ratio spin through the base class. Only when the spin then shows 100 does it set
 * the maximum from the width the UI helper reports for the first shape.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using System;
using AttrType = Talretec.Foundation.Interface.AttrType;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Shape
{
    class ShapeWidthRatioUpdater : HslNumberEditableUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (!(widget is ITalretecNumberEditable))
            {
                return;
            }
            Spin spin = widget as Spin;
            if (spin == null)
            {
                return;
            }
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            base.OnUpdate(widget, flag);
            // The checks for a number-editable spin, a frame and a helper all run before
            // base.OnUpdate, so failing any of them skips the base update too. A width of 720000
            // gives 5000.24 before truncation, so Max becomes 5000.
            if (spin.Value == 100)
            {
                float shapeWidth = uiHelper.GetFirstShapeWidth();
                spin.Max = Math.Truncate(36001756f / shapeWidth * 100);
            }
        }
    }
}
