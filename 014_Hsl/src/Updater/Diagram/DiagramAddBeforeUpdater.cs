using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramAddBefore
    // SmartArt 디자인창 - 개체 삽입 - 앞에 삽입
    internal class DiagramAddBeforeUpdater : HslUpdater
    {
    }//class
}
