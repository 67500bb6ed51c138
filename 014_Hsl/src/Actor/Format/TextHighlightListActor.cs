/*
 * Color picker actor for text highlight. It uses the same conversion as the highlight button and
 * also does not save.
 */
using Hsl.Define;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Controls;
using TalretecParameterSetModule;

namespace Hsl.Actor.Format {
    class TextHighlightListActor : HslColorPickerActor {
        public TextHighlightListActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_HIGHLIGHT) { }

        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo) {
            return TextHighlightUtil.ConvertColorInfo(globalColorKey, colorInfo);
        }

        /// <summary>
        /// Setting the parameter to null affects only this method, so the set is not stored
        /// anywhere.
        /// </summary>
        protected override void OnSaveColorSet(TalretecParameterSet set) {
            //文字高亮颜色暂不保存
            set = null;
        }
    }
}
