/*
 * The three ways a timeline item can change: move, or stretch its start or end.
 */
namespace Hsl.Controls.Widget
{
	public enum TimeLineAction
	{
		Move,
		StretchStart,
		StretchEnd,
	}
}
