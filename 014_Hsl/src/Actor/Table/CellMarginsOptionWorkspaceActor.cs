
/*
 * Opens the object property workspace on tab 5 in zone IDC_TextBox, with no detail tab selected.
 */
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Table
{
    class CellMarginsOptionWorkspaceActor : Hsl.Actor.Shape.ObjectPropertyWorkspaceBaseActor
    {
        public CellMarginsOptionWorkspaceActor()
        {
            TabIndex = 5;
            ZoneId = "IDC_TextBox";
            DetailTabId = "";
            DetailTabIndex = -1;
        }
    }
}
