/*
 * Before running the inherited update, sets ActionID to 55111 for a chart selection and to 45464
 * for any other selection.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.Shape
{
	class ShapeShadowNoneUpdater : ShapeEffectNoneUpdater
	{
		#region Overrides
		protected override void OnUpdate(Widget widget, int flag)
		{			
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;
			
			SelectionType selectionType = marker.GetSelectionType();
			if(selectionType == SelectionType.Chart)
				ActionID = 55111;
			else
				ActionID = 45464;

			base.OnUpdate(widget, flag);
		}
		#endregion
	}
}
