using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Diagram
{
    // 보조 상자 추가 액터
    class DiagramAddAssistantActor : HslActor
    {
    }
}
