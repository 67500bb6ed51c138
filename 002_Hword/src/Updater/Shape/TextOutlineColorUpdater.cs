/*
 * Colour button bound to the frame's text outline colour property. It converts the parameter set
 * to colour info with the shared parameter-set utility.
 */
using TalretecParameterSetModule;
using Hword.Util;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// 由于文字轮廓与文字填充与颜色按钮有两处使用，需要进行特殊的区分
    /// </summary>
    class TextOutlineColorUpdater:HwordColorButtonUpdater
    {
        public TextOutlineColorUpdater()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_TEXT_OUTLINE_COLOR)
        {

        }

        protected override Talretec.Controls.Widgets.ColorInfo OnGetColorInfo(TalretecParameterSet set)
        {
            // A null set gives null colour info without calling the converter.
            if (set == null)
            {
                return null;
            }
            return HwordParameterSetUtil.ToColorInfo(set);
        }
    }
}
