/*
 * Enables the art-effect button only when the base updater allows it, a current frame exists, and
 * that frame reports AI_SET_PICTURE_ART_EFFECT as an enabled action.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;


namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 艺术特效按钮更新器
    /// </summary>
    class PictureArtEffectButtonUpdater : HslUpdater
    {
        /// <summary>
        /// 启用
        /// </summary>
        /// <returns>bool 成功</returns>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                // Without a current frame, the button stays disabled.
                return false;
            }

            return frame.IsEnabledAction((int)HsetCode.AI_SET_PICTURE_ART_EFFECT, true);
        }
    }
}
