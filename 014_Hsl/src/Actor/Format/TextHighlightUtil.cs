/*
 * Turns a picked highlight color into the nested parameter set the text highlight actors send. It
 * also records the color as the app's current highlight color.
 */
using Hsl.Define;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Actor.Format {
    internal class TextHighlightUtil {
        public static TalretecParameterSet ConvertColorInfo(HslDef.HslFrameProperty globalColorKey, Talretec.Controls.Widgets.ColorInfo colorInfo) {
            // A null color returns null before anything is stored.
            if (colorInfo == null) return null;
            //保存颜色
            HslApp.Instance.AppProperty.SetProperty(globalColorKey, colorInfo);
            // By this point the color is already stored, so it stays stored even when a later step
            // returns null.
            TalretecParameterSet set = new TalretecParameterSet(619);
            if (set == null) return null;
            TalretecParameterSet fillSet = new TalretecParameterSet(651);
            if (fillSet == null) return null;
            TalretecParameterSet colorSet = ParameterSetUtil.ToColorParameterSet(colorInfo);
            if (colorSet == null) return null;
            // The fill type goes under the Shape_Format_Fill_None item id. TextHighlightNoneActor
            // uses the same slot for its no-fill value.
            fillSet.SetUInt((int)EN_ITEM_SET_ID.Shape_Format_Fill_None, (int)EN_ITEM_VALUE_ID.VALUE_FILLTYPEINFO, (int)FillType.Talretec_SolidFill);
            fillSet.SetItemSet((int)EN_ITEM_SET_ID.Shape_Format_Fill_None_Color, colorSet);
            set.SetItemSet((int)EN_ITEM_SET_ID.Text_Format_Highlight, fillSet);
            return set;
        }
    }
}
