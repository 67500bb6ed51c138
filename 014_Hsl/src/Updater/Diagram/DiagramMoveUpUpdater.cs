using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramMoveUp
    // SmartArt 디자인창 - 개체 위로 이동
    internal class DiagramMoveUpUpdater : HslUpdater
    {
    }//class
}
