using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramToShape
    // SmartArt 디자인창 - 도형으로 변환
    internal class DiagramToShapeUpdater : HslUpdater
    {
    }//class
}
