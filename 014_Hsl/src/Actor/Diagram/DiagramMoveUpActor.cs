using System.Windows;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Diagram
{
    // 다이어그램 위로 올리기 액터
    class DiagramMoveUpActor : HslActor
    {
    }
}
