using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Diagram
{
    // 일반도형 전환 액터
    class DiagramToShapeActor : HslActor
    {
    }
}
