/*
 * Color picker updater that binds HslColorPickerUpdater to the line parameter type and adds
 * nothing else.
 */
using HslAppModule;
using Hsl.Define;
namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 与系统颜色吸管区分开
    /// </summary>
    class OutlineColorListUpdater : HslColorPickerUpdater
    {
        public OutlineColorListUpdater()
            : base(ParameterType.HSL_PARAMETER_TYPE_LINE)
        {
        }
    }
}
