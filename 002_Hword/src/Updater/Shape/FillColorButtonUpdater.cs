/*
 * Enables the fill colour button for line, shape, text and chart selections, or for a cursor in a
 * text box. Any math range or math-only selection then disables it.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.Shape
{
    class FillColorButtonUpdater : HwordUpdater
	{		
		#region Overrides
		protected override void OnUpdate(Widget widget, int flag)
		{
			
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;

			if(HwordApp.Marker == null) return;
			
			bool bEnable = false;
			if(widget != null)
			{
				switch(marker.GetSelectionType())
				{
					case SelectionType.ObjLine:
					case SelectionType.ObjShape:
					case SelectionType.ObjText:
					case SelectionType.Chart:
						bEnable = true;
						break;
				}

				// The text-box rule can enable the button for other selection types. The math
				// check runs last, so it wins over both earlier rules.
				if(marker.IsInTextBox())
					bEnable = true;

				if(marker.IsInMathRange() || marker.IsOnlyMathSelection())
					bEnable = false;
			}
			widget.IsEnabled = bEnable;
		}
		#endregion
	}
}
