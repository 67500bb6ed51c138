using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramBranchLeft
    internal class DiagramBranchLeftUpdater : HslUpdater
    {
    }//class
}
