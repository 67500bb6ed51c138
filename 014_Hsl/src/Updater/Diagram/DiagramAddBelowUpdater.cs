using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramAddBelow
    // SmartArt 디자인창 - 개체 삽입 - 아래에 삽입
    internal class DiagramAddBelowUpdater : HslUpdater
    {
    }//class
}
