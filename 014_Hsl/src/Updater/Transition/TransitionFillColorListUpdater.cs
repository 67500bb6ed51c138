/*
 * Binds the transition fill-color picker to the TransitionFillColor parameter and leaves all
 * picker behaviour to HslColorPickerUpdater.
 */
using HslApp = Hsl.HslApp;
namespace Hsl.Updater.Transition
{
    /// <summary>
    /// 转场动画颜色菜单更新（填充色）
    /// </summary>
    class TransitionFillColorListUpdater : HslColorPickerUpdater
    {
        public TransitionFillColorListUpdater() : base(HslAppModule.ParameterType.TransitionFillColor)
        {

        }
    }
}
