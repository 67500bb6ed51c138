/*
 * Turns the background solid-fill transparency number into a brush set for this actor's action.
 * The scaled value is nested in a 32783 set, then in a 32788 set marked 1 under key 40962, then
 * wrapped under key 28672.
 */
using Talretec.Controls;
using TalretecParameterSetModule;

using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using Hsl.Define;

namespace Hsl.Actor.Background
{
    // 배경 단색 채우기 투명도 액터
    class BackgroundSolidBrushActor : HslNumberEditableActor
    {

        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            var param = new TalretecParameterSet(this.SetId);
            var opacityset = new TalretecParameterSet(32783);
            // The edit works in percent, so 50 is stored as 0.5f and 100 as 1.0f.
            opacityset.SetFloat(40961, (uint)10, (float)(value / 100.0f));

            var runbrushset = new TalretecParameterSet(32788);
            runbrushset.SetItemSet(40963, opacityset);
            runbrushset.SetUInt(40962, 6, 1);

            var itemset = new TalretecParameterSet(32804);
            itemset.SetItemSet(40962, runbrushset);

            param.SetItemSet(28672, itemset);
            return param;
        }
    }
}
