/*
 * Color button updater that binds HslColorButtonUpdater to the outline color frame property and
 * adds nothing else.
 */
using Hsl.Define;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 颜色按钮
    /// </summary>
    class OutlineColorUpdater : HslColorButtonUpdater
    {
        public OutlineColorUpdater()
            : base(HslDef.HslFrameProperty.HSL_PROPERTY_OUTLINE_COLOR)
        {
        }
    }
}
