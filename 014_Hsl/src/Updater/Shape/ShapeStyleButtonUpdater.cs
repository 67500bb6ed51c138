/*
 * Enables the style button only when the base updater allows it, a current frame exists and that
 * frame reports action 45439 as enabled.
 */
using Hsl.Define;
using HslAppModule;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 形状样式按钮
    /// </summary>
    class ShapeStyleButtonUpdater : HslUpdater
    {
        #region protected
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }
            return frame.IsEnabledAction(45439, true);
        }
        #endregion
    }
}
