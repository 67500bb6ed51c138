/*
 * Internal UI states for an animation item: none, top, middle, and the extended or folded bottom.
 */
namespace Hsl.Controls.Widget
{
	enum AnimationItemUIState
	{
		None,
		Top,
		Middle,
		ExtendedBottom,
		FoldedBottom
	}
}
