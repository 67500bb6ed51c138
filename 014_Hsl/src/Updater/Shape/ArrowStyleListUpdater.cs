/*
 * Reports the arrow list's selected index from the current frame's UI helper, returning -1 (no
 * selection) when the frame or helper is missing. The two option-button updaters add no overrides.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    // 两端箭头
    class ArrowStyleListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            return uiHelper.GetArrowInfoIndex();
        }
    }

    // 箭头选项按钮
    class OutlineOptionDlgUpdater : HslUpdater
    {
    }

    // 箭头选项按钮
    class ArrowOptionDlgUpdater : HslUpdater
    {
    }
}
