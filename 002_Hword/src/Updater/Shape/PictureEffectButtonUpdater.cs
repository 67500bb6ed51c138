/*
 * Enables the picture-effect button only when the action manager reports action 55653 as enabled
 * for the active frame's marker, view and document, and the selection is a picture. A missing
 * frame or marker disables it. The option-dialog updater inherits this rule.
 */
using Talretec.Foundation;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class PictureEffectButtonUpdater : HwordUpdater
	{
		protected override bool OnIsEnabled()
		{
			var frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
				return false;

			HwordMarkerProxy marker = frame.Marker;
			if (marker == null)
				return false;

			bool res = false;
			res = HwordActionManager.GetInstance().IsEnabledAction(marker, frame.ActiveView.GetViewProxy(), frame.Document, 55653);
			if (!res)
			{
				return false;
			}

			// The action check alone is not enough here; a non-picture selection still disables
			// the button.
			if (marker.GetSelectionType() != SelectionType.SEL_PICTURE)
			{
				return false;
			}

			return true;
		}
	}
}
