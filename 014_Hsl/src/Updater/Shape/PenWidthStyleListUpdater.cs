/*
 * Selects the pen thickness entry reported by the current frame's UI helper, or returns -1 (no
 * selection) when the frame or helper is missing.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    // 线型列表
    class PenWidthStyleListUpdater : HslSelectEditableUpdater
    {

        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            return uiHelper.GetThicknessIndex();
        }
    }
}
