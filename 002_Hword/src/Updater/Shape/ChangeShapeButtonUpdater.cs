/*
 * Enables the change-shape button from the action manager's answer for action 55653, using the
 * active frame's marker, view and document. A missing frame or marker disables it.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.Shape
{
    class ChangeShapeButtonUpdater : HwordUpdater
	{
		protected override bool OnIsEnabled()
		{
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null) return false;

            HwordMarkerProxy marker = frame.Marker;
            if (marker == null) return false;

            bool IsEnabled = false;
            IsEnabled = (HwordActionManager.GetInstance().IsEnabledAction(marker, frame.ActiveView.GetViewProxy(), frame.Document, 55653) == true);
		
			return IsEnabled;
		}
	}
}
