/*
 * Shows the 3D bevel button only when the 3D renderer is started and the UI helper enables Sp3D,
 * and collapses it otherwise. The 3D rotation button inherits that visibility rule and adds an
 * enabled check against a fixed frame action.
 */
using HslAppModule;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;

namespace Hsl.Updater.Shape
{
    // 顶部棱台
    class ShapeBevelButtonUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (widget == null)
                return;

            Button button = widget as Button;
            if (button == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            // If either condition fails, the button is collapsed; a missing frame or helper
            // returns earlier and leaves the visibility as it was.
            if (!Render3DUtil.IsStarted() || !uiHelper.IsEnableSp3D())
            {
                button.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
            else
            {
                button.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            }
        }
    }

    // 三维旋转
    class ShapeRotation3DButtonUpdater : ShapeBevelButtonUpdater
    {
        protected override bool OnIsEnabled()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return false;

            return frame.IsEnabledAction(45469, true);
        }
    }
}
