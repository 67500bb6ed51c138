/*
 * Enables shape alignment only when the selection is a shape, picture, text box or chart. A
 * missing frame or marker, or any other selection type, disables it.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class ShapeAlignButtonUpdater : HwordUpdater
	{
		

		protected override bool OnIsEnabled()
		{
			var frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
				return false;

			HwordMarkerProxy marker = frame.Marker;
			if (marker == null)
				return false;

			

			// The four listed selection types fall through to a single return true; the default
			// only breaks to the false return below.
			switch (marker.GetSelectionType())
			{
				case SelectionType.SELECTION_SHAPE:
				case SelectionType.SELECTION_PICTURE:
				case SelectionType.SELECTION_TEXTBOX:
				case SelectionType.SELECTION_CHART:
					return true;
				default:
					break;
			}

			return false;
		}
	}
}
