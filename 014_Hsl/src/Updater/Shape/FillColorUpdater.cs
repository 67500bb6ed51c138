/*
 * Color button updater that binds HslColorButtonUpdater to the shape color frame property and adds
 * nothing else.
 */
using Hsl.Define;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 颜色按钮
    /// </summary>
    class FillColorUpdater : HslColorButtonUpdater
    {
        public FillColorUpdater()
            : base(HslDef.HslFrameProperty.HSL_PROPERTY_SHAPE_COLOR)
        {
        }
    }
}
