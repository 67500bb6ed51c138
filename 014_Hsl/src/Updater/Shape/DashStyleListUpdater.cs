/*
 * Selects the dash-style list entry reported by the current frame's UI helper; a missing frame or
 * helper yields -1, which leaves nothing selected.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    // 虚线列表
    class DashStyleListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            return uiHelper.GetDashStyleIndex();
        }
    }
}
