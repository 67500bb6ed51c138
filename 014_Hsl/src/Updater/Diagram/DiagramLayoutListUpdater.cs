/*
 * Reports the selected entry of the SmartArt layout list by asking the current frame's UI helper
 * for the layout index. With no frame or no helper it returns -1, meaning nothing is selected.
 */
using HslAppModule;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramLayoutList
    // 레이아웃
    internal class DiagramLayoutListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return -1;
            }

            HslUIHelper helper = hslFrame.GetUIHelper();
            if (helper == null)
            {
                return -1;
            }

            return helper.GetDiagramLayoutIndex();
        }
    }//class
}
