using System.Windows;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Diagram
{
    // 앞으로 
    class DiagramPromoteActor : HslActor
    {
    }
}
