/*
 * Turns a selection in the first stamp list into a new set holding the item index under the note
 * start-show parameter. groupIndex is ignored and the index is not range-checked.
 */
using Hsl.Define;

namespace Hsl.Actor.SlideShow
{
    class Stamp1ListActor : HslSelectEditableActor
    {
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt((uint)HslDef.ParameterId.HSL_PARAM_SHOW_NOTE_START_SHOW_INDEX, 9, itemIndex);
            return set;
        }
    }
}
