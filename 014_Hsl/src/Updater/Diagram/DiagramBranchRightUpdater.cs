using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramBranchRight
    internal class DiagramBranchRightUpdater : HslUpdater
    {
    }//class
}
