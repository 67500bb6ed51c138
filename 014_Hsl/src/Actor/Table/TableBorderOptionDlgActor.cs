
/*
 * Opens the object property workspace on tab 0 in zone IDC_TableBorder, with no detail tab.
 */
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Table
{
    class TableBorderOptionDlgActor : Hsl.Actor.Shape.ObjectPropertyWorkspaceBaseActor
    {
        public TableBorderOptionDlgActor()
        {
            TabIndex = 0;
            ZoneId = "IDC_TableBorder";
            DetailTabId = "";
            DetailTabIndex = -1;
        }
    }
}
