/*
 * Enables the text outline style button when a text box is selected or the selected shape contains
 * a text box. It is disabled when there is no active frame or marker.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
	class TextOutlineStyleButtonUpdater : HwordUpdater
	{
		protected override bool OnIsEnabled()
        {
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
				return false;
			HwordMarkerProxy markerProxy = frame.Marker;
			if (markerProxy == null)
				return false;

            SelectionType markerType = markerProxy.GetSelectionType();
			if (markerType == SelectionType.SEL_TEXTBOX)
				return true;

			if (markerProxy.HasTextboxInSeletedShape() == true)
				return true;

			return false;
        }
	}
}
