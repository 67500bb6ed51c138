/*
 * Color picker updater that passes the Outline parameter type to its base.
 */
namespace Hsl.Updater.Shape
{
    internal class LineGradationStopColorPickerUpdater : HslColorPickerUpdater
    {
        public LineGradationStopColorPickerUpdater()
            : base(HslAppModule.ParameterType.Outline)
        {

        }
    }
}
