using System.Windows;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Diagram
{
    // 다이어그램 도형 추가 액터
    class DiagramAddPrefActor : HslActor
    {
    }
}
