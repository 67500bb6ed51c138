/*
 * Host callbacks for the thumbnail tree view: tooltips by page GUID, cursors by type number,
 * layout and thumbnail updates, and loaded-item notice.
 */
using Hsl.Controls.ViewModel;
using System.Windows.Input;

namespace Hsl.Controls.Widget
{
    public interface IHslThumbnailTreeViewCtrlSite
    {
        string GetTooltip(string pageGUID);
        Cursor GetCursor(int type);
        void NotifyUpdateViewLayout();
        void LoadedItem(HslThumbnailTreeItem item, int index);
        void NotifyUpdateThumbnail();
    }
}
