/*
 * Fills the pen width spin combo from the ink brush parameter set that the UI helper returns, then
 * disposes that set. When the line width item is absent, the spin is marked don't-care instead of
 * showing a value.
 */
namespace Hsl.Updater.Ink;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecParameterSetModule;

class InkPenWidthStyleListUpdater : HslUpdater
{
    private const int InkBrushLineWidthItem = 40961;

    protected override void OnUpdate(Widget widget, int flag)
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return;
        }

        var uiHelper = frame.GetUIHelper();
        if (uiHelper == null)
        {
            return;
        }

        var param = uiHelper.GetParameterSet(ParameterType.InkBrush, -1, -1);
        if (param == null)
        {
            return;
        }

        // The search passes true. A missing widget, or one that is not a SpinCombo, goes straight
        // to disposal.
        var spin = widget.Find("IDC_ShapeLinePenWidth", true) as SpinCombo;
        if (spin != null)
        {
            if (param.ItemExist(InkBrushLineWidthItem))
            {
                spin.Value = param.GetFloat(InkBrushLineWidthItem);
            }
            else
            {
                spin.IsDontCare = true;
            }
        }

        param.Dispose();

    }
}
