/*
 * Enables shape insertion unless the active frame has no marker, the caret is inside a math range,
 * or the current story is a text box, supertext or subtext story. Every other story type leaves
 * the button enabled.
 */
using Talretec.Foundation;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

using HwordAppModule;

namespace Hword.Updater.Shape
{
	class InsertShapeButtonUpdater : HwordUpdater
	{
		protected override bool OnIsEnabled()
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;

			if (marker == null)
				return false;

			// The math check runs before the story check, so a math range disables the button
			// whatever its story type.
			bool isInMath = marker.IsInMathRange();
			if (isInMath)
			{
				return false;
			}

			StoryType storyType = marker.GetStoryType();
			if (storyType == StoryType.STORY_TEXTBOX   ||
				storyType == StoryType.STORY_SUPERTEXT ||
				storyType == StoryType.STORY_SUBTEXT)
			{
				return false;
			}
			

			return true;
		}
	}
}
