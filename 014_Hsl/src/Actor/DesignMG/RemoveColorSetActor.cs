/*
 * Keeps the numeric group parsing from ApplyColorSetAgreePageActor. Its constructor replaces the
 * inherited ColorSchema parameter type with DocSummaryInfo.
 */
using TalretecParameterSetModule;
using Hsl.Define;
using Talretec.Controls;
using HslAppModule;
namespace Hsl.Actor.DesignMG {
    class RemoveColorSetActor : ApplyColorSetAgreePageActor {
        public RemoveColorSetActor() {
            this.ParameterType = ParameterType.DocSummaryInfo;
        }
    }
}
