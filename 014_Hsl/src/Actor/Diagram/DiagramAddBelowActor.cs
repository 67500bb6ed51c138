using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Diagram
{
    // 아래쪽에 도형 추가 액터
    class DiagramAddBelowActor : HslActor
    {
    }
}
