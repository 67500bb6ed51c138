using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Diagram
{
    // 다이어그램 삭제 액터
    class DiagramDeleteActor : HslActor
    {
    }
}
