/*
 * Builds the default set for removing text highlight by attaching a no-fill fill set under the
 * highlight item.
 */
using TalretecParameterSetModule;
using Hsl.Define;
using HslAppModule;
namespace Hsl.Actor.Format {
    class TextHighlightNoneActor : HslActor {
        protected override bool OnGetDefault(ref TalretecParameterSet set) {
            // The base defaults must succeed first. If they fail, nothing is added and false is
            // returned.
            if (!base.OnGetDefault(ref set)) return false;
            TalretecParameterSet fillSet = new TalretecParameterSet(651);
            if (fillSet == null) return false;
            fillSet.SetUInt((int)EN_ITEM_SET_ID.Shape_Format_Fill_None, (int)EN_ITEM_VALUE_ID.VALUE_FILLTYPEINFO, (int)FillType.Talretec_NoFill);
            set.SetItemSet((int)EN_ITEM_SET_ID.Text_Format_Highlight, fillSet);
            return true;
        }
    }
}
