using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramAddPref
    // SmartArt 디자인창 - 개체 삽입 - 앞에 삽입
    internal class DiagramAddPrefUpdater : HslUpdater
    {
    }//class
}
