using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramToggleRtl
    // SmartArt 디자인창 - 오른쪽에서 왼쪽으로
    internal class DiagramToggleRtlUpdater : HslUpdater
    {
    }//class
}
