/*
 * Updates a height ratio spin through the base class. When the ratio then reads 100, it caps the
 * spin's maximum using the height the UI helper reports for the first shape.
 */
using Talretec.Controls.Widgets;
using System;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Shape
{
    class ShapeHeightRatioUpdater : HslNumberEditableUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (!(widget is ITalretecNumberEditable))
            {
                return;
            }
            Spin heightSpin = widget as Spin;
            if (heightSpin == null)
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
            // The guards above run before base.OnUpdate, so a widget that is not a spin, or an
            // absent frame or helper, skips the base update as well.
            base.OnUpdate(widget, flag);
            if (heightSpin.Value == 100)
            {
                float shapeHeight = uiHelper.GetFirstShapeHeight();
                // The cap is 36001756 divided by the height, times 100, then truncated. A height
                // of 360000 gives about 10000.49, so Max becomes 10000.
                heightSpin.Max = Math.Truncate(36001756f / shapeHeight * 100);
            }
        }
    }
}
