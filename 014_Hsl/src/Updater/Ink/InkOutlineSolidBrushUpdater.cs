/*
 * Feeds the solid-brush updater the current frame's ink brush parameter set and records the recent
 * brush through the UI helper. GetParameterSet returns null when there is no frame or no ink brush
 * set, or when the set lacks the line color item.
 */
namespace Hsl.Updater.Ink;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecParameterSetModule;

using Hsl.Updater.Shape;

class InkOutlineSolidBrushUpdater : SolidBrushUpdater
{
    private const int InkBrushLineColorItem = 40963;

    protected override TalretecParameterSet GetParameterSet()
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return null;
        }

        var inkBrush = frame.PropertyCache.GetInkBrushSet(true);
        if (inkBrush == null)
        {
            return null;
        }

        if (!inkBrush.ItemExist(InkBrushLineColorItem))
        {
            return null;
        }
        return inkBrush;
    }

    protected override void SetRecentBrush(TalretecParameterSet brushSet)
    {
        var frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return;
        }

        HslUIHelper? uiHelper = frame.GetUIHelper();
        if (uiHelper == null)
        {
            return;
        }

        // The brushSet argument is not read here; the helper receives only the flag true.
        uiHelper.SetRecentBrush(true);
    }
}
