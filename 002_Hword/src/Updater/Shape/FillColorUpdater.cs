/*
 * Enables the shape colour button for line, shape, text and chart selections, except line shapes.
 * A text-box cursor then enables it, and any math selection disables it.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Shape
{
	class FillColorUpdater : HwordColorButtonUpdater
	{
		#region Constructors
		public FillColorUpdater() :
			base(HwordDefine.Default.FrameProperty.PROPERTY_SHAPE_COLOR)
		{
		}
		#endregion
		
		#region Overrides
		protected override bool OnIsEnabled()
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;

			if(null == marker)
				return false;

			bool bEnable = false;

			switch(marker.GetSelectionType())
			{
				case SelectionType.ObjLine:
				case SelectionType.ObjShape:
				case SelectionType.ObjText:
				case SelectionType.Chart:
					{
						// For example, a selected line-type shape stays disabled, unless the
						// cursor is in a text box.
						bool isEnableLine = marker.IsLineShapeType();
						if(isEnableLine)
							bEnable = false;
						else
							bEnable = true;
						break;
					}
			}

			if(marker.IsInTextBox())
				bEnable = true;

			// Runs last, so a math range disables the button even inside a text box.
			if(marker.IsInMathRange() || marker.IsOnlyMathSelection())
				bEnable = false;
				
			return bEnable;
		}
		#endregion
	}
}
