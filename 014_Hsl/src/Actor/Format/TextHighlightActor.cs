/*
 * Color button actor for text highlight. It converts the picked color through TextHighlightUtil
 * and does not save it to the color set.
 */
using Hsl.Define;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HslAppModule;
using Talretec.Controls.Native;
using TalretecParameterSetModule;

namespace Hsl.Actor.Format {
    class TextHighlightActor : HslColorButtonActor {
        public TextHighlightActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_HIGHLIGHT, "TextHighlight") { }
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo) {
            return TextHighlightUtil.ConvertColorInfo(globalColorKey, colorInfo);
        }

        /// <summary>
        /// Assigning null only clears the local parameter, so nothing is saved.
        /// </summary>
        protected override void OnSaveColorSet(TalretecParameterSet set) {
            //文字高亮颜色暂不保存
            set = null;
        }
    }
}
