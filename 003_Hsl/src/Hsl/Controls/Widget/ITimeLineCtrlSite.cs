/*
 * Host callback that gives the timeline a cursor for an integer type.
 */
using System.Windows.Input;

namespace Hsl.Controls.Widget
{
	public interface ITimeLineCtrlSite
	{
		Cursor GetCursor(int type);
	}
}
