using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class ChangeShapeListUpdater : HwordSelectEditableUpdater
	{
		#region Overrides
		protected override void OnInit(Widget widget)
		{
			base.OnInit(widget);
		}

		protected override int OnGetSelectedIndex(string id)
		{
			// -1 leaves every item unselected, whatever the selection is.
			return -1;
		}

		/// <summary>
		/// Enabled unless the selection is a line shape; a missing marker disables it.
		/// </summary>
		protected override bool OnIsEnabled() 
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;

			if(null == marker)
				return false;

			bool isEnableLine = marker.IsLineShapeType();
			return !isEnableLine;
		}
		#endregion
	}
}
