using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramAddAssistant
    // SmartArt 디자인창 - 개체 삽입 - 조수 영역 추가
    internal class DiagramAddAssistantUpdater : HslUpdater
    {
    }//class
}
