using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramBranchBoth
    internal class DiagramBranchBothUpdater : HslUpdater
    {
    }//class
}
