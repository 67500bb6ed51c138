using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramDelete
    // SmartArt 삭제
    internal class DiagramDeleteUpdater : HslUpdater
    {
    }//class
}
