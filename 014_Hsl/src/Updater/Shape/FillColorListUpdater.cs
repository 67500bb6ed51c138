/*
 * Color picker updater that binds HslColorPickerUpdater to the fill parameter type and adds
 * nothing else.
 */
using HslAppModule;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 与系统颜色吸管区分开
    /// </summary>
    class FillColorListUpdater : HslColorPickerUpdater
    {
        public FillColorListUpdater()
            : base(ParameterType.HSL_PARAMETER_TYPE_FILL)
        {
        }
    }
}
