/*
 * Fixes the values 0 to 5 for the timeline context menu commands.
 */
namespace Hsl.Controls.Widget
{
	public enum TimelineContextMenuType
	{
		StartByClick = 0,
		StartByWith = 1,
		StartByAfter = 2,
		SetEffect = 3,
		SetTiming = 4,
		SetRemove = 5
	}

}
