using TalretecParameterSetModule;

namespace Hsl.Actor.Diagram
{
    // 다이어그램의 모든 도형 선택하기 액터
    class DiagramSelectAllActor : HslActor
    {
    }
}
