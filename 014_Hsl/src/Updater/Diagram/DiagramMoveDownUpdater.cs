using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramMoveDown
    // SmartArt 디자인창 - 개체 아래로 이동
    internal class DiagramMoveDownUpdater : HslUpdater
    {
    }//class
}
