/*
 * Numbers the effect node kinds: click 0, after 1, with 2.
 */
namespace Hsl.Controls.Widget
{
	public enum NodeType
	{
		clickEffect = 0,
		afterEffect = 1,
		withEffect = 2,
	}
}
