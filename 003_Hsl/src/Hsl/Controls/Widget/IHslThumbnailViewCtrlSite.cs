/*
 * Host callbacks for the thumbnail view: tooltips by page GUID, drag start and end, cursors,
 * layout and thumbnail updates, and the current page and section indexes.
 */
using System.Windows.Input;

namespace Hsl.Controls.Widget
{
	public interface IHslThumbnailViewCtrlSite
	{
		string GetTooltip(string pageGUID);
		void NotifyStartDrag();
		void NotifyEndDrag();
		Cursor GetCursor(int type);
		void NotifyUpdateViewLayout();
        int GetWorkingPageIndex();
        int GetSelectSlideSectionIndex();
        void NotifyUpdateThumbnail();
	}
}
