/*
 * Colour button that passes the frame's text colour property to the inherited colour-button
 * updater.
 */
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// 由于文字轮廓与文字填充与颜色按钮有两处使用，需要进行特殊的区分
    /// </summary>
    class TextFillColorUpdater : HwordColorButtonUpdater
    {
        public TextFillColorUpdater()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_TEXT_COLOR)
        {

        }
    }
}
