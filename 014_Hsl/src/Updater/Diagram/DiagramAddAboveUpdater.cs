using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramAddAbove
    // SmartArt 디자인창 - 개체 삽입 - 위에 삽입
    internal class DiagramAddAboveUpdater : HslUpdater
    {
    }//class
}
