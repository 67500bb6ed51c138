/*
 * Returns -1 from OnGetSelectedIndex for every id, so no entry is reported as selected.
 */
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Insert
{
    class InsertDiagramListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            return -1;
        }
    }
}
