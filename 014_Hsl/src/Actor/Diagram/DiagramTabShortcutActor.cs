using TalretecParameterSetModule;

namespace Hsl.Actor.Diagram
{
    // 고정 바로가기 : 다이어그램(문단입력) - Tab 
    class DiagramTabShortcutActor : HslActor
    {
    }
}
