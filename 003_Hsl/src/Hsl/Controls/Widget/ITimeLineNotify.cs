/*
 * Owner-side callbacks for timeline events: expand or collapse by index, and changes to start
 * time, end time and text delay as uint values. The rest cover selection, context menu and dialog
 * pop-ups, scrolling, reordering by index lists, the end of preview, and deletion.
 */
using System.Collections.Generic;

namespace Hsl.Controls.Widget
{
	public interface ITimeLineNotify
	{
		void Notify_OnExpand(
			uint index,
			bool ixExpand);

		void Notify_ChangeStartEndTime(
			uint index,
			uint startTime,
			uint endTime,
            uint textDelay);

		void Notify_SelectItem();

		void Notify_SelectItems(List<int> selects);

		void Notify_PopUp_Context();

		void Notify_SetAbstractScroll(bool positive);

		void Notify_PopUp_Dialog(uint index);

		void NotifyChangeOrder(List<int> sourceIndexs, int targetIndex);
        
		void Notify_EndPreview();

        void Notify_DeleteItem();
	}
}
