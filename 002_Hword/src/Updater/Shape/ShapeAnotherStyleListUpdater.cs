/*
 * Gets the selected index from the marker's shape style. Both paths return -1, and so does a
 * missing frame, so no item is preselected.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;


using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.Shape
{
	class ShapeAnotherStyleListUpdater : HwordSelectEditableUpdater
	{
		#region Overrides
		protected override int OnGetSelectedIndex(string id)
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null) return -1;
			
			HwordMarkerProxy marker = frame.Marker;
			int NCPStyle = marker.GetShapeStyle();

			if(NCPStyle == -1)
				return NCPStyle;

			return -1;
		}
		#endregion
	}
}
