/*
 * Declares an actor with an empty constructor and no behavior of its own beyond HslActor.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Chart
{
    class ChangeChartRowColActor : HslActor
    {
        public ChangeChartRowColActor()
        {
        }
    }
}
