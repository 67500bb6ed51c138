using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramDemote
    // SmartArt 디자인창 - 레벨 올림/내림 - 수준 내림
    internal class DiagramDemoteUpdater : HslUpdater
    {
    }//class
}
