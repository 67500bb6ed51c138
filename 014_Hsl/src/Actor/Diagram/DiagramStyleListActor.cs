/*
 * Builds a 12289 set holding only the chosen style item index under key 28673. The group index is
 * not used, and an item of -1 yields null.
 */
using TalretecParameterSetModule;

namespace Hsl.Actor.Diagram
{
    // 다이어그램 스타일 목록 액터 입니다.
    class DiagramStyleListActor : HslSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
                return null;

            var param = new TalretecParameterSet(12289);
            param.SetUInt(28673, 8, itemIndex);
            return param;
        }
    }
}
