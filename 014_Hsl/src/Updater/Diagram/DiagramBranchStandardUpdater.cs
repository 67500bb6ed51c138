using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramBranchStandard
    internal class DiagramBranchStandardUpdater : HslUpdater
    {
    }//class
}
