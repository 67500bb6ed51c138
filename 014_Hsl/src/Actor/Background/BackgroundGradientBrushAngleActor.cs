/*
 * Turns the number typed for the background gradient angle into parameters for this actor's
 * action. The value becomes a float under key 40962 of a 32785 set, nested under key 40964 of a
 * 32788 set marked 2 under key 40962. That set is then wrapped in a 32804 set under key 28672 of a
 * SetId set, so 45 is stored as 45.0f.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using TalretecParameterSetModule;

using Hsl.Define;

namespace Hsl.Actor.Background
{
    // 배경 그레디언트 항목들 중 각도에 관련된 액터들의 베이스 클래스 입니다.
    // 페이지 - 배경 - 그레디언트 
    class BackgroundGradientBrushAngleActor : HslNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            var param = new TalretecParameterSet(this.SetId);

            var gradationangleset = new TalretecParameterSet(32785);
            gradationangleset.SetFloat(40962, (uint)10, (float)value);

            var gradationrunset = new TalretecParameterSet(32788);
            gradationrunset.SetItemSet(40964, gradationangleset);
            gradationrunset.SetUInt(40962, 6, 2);

            var itemset = new TalretecParameterSet(32804);
            itemset.SetItemSet(40962, gradationrunset);

            param.SetItemSet(28672, itemset);
            return param;
        }
    }
}
