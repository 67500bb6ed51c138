/*
 * Turns an edited number into a new parameter set for SetId, storing it as a float under item
 * 16384.
 */
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Table
{
    class CellHeightActor : HslNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet set = new TalretecParameterSet(SetId);
            // The double is narrowed to float before storing.
            set.SetFloat(16384, 10, (float)value);
            return set;
        }
    }
}
