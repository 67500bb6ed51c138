using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Diagram
{
    // 오른쪽 가지 형태 액터
    class DiagramBranchRightActor : HslActor
    {
    }
}
