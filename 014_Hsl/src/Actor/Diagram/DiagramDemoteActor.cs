using System.Windows;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Diagram
{
    // 하위 텍스트로
    class DiagramDemoteActor : HslActor
    {
    }
}
