/*
 * Enables the shape-effect button whenever the action manager reports action 55653 as enabled for
 * the active frame's marker, view and document. Unlike the picture-effect rule, it does not check
 * the selection type.
 */
using Talretec.Foundation;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class ShapeEffectButtonUpdater : HwordUpdater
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

			return res;
		}

	}
}
