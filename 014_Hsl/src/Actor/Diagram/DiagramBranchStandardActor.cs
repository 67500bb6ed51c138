using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Diagram
{
    // 표준 가지 형태 액터
    class DiagramBranchStandardActor : HslActor
    {
    }
}
