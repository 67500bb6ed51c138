using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Diagram
{
    // 왼쪽 가지 형태 액터
    class DiagramBranchLeftActor : HslActor
    {
    }
}
