/*
 * Selectable actor for the auto-fit text option. It returns a new set that holds the chosen item's
 * index as the unsigned fit-text value, whatever group was selected.
 */
using TalretecParameterSetModule;
using Hsl.Define;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
namespace Hsl.Actor.Format {
    class FitTextTypeAutoFitActor : HslSelectEditableActor {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex) {
            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            set.SetUInt((int)EN_ITEM_SET_ID.Shape_Format_FitText_AutoFit, (int)EN_ITEM_VALUE_ID.VALUE_FITTEXT, (uint)itemIndex);
            return set;
        }
    }
}
