using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramPromote
    // SmartArt 디자인창 - 레벨 올림/내림 - 수준 올림
    internal class DiagramPromoteUpdater : HslUpdater
    {
    }//class
}
