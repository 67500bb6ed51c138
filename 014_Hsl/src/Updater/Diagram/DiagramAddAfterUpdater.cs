using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramAddAfter
    // SmartArt 디자인창 - 개체 삽입 - 뒤에 삽입
    internal class DiagramAddAfterUpdater : HslUpdater
    {
    }//class
}
