/*
 * Enables the outline colour button for line, shape, text and chart selections, or for a text-box
 * cursor. A math range or math-only selection disables it. Unlike FillColorUpdater, line shapes
 * are not excluded.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Shape
{
	class OutlineColorUpdater : HwordColorButtonUpdater
	{
		#region Constructors
		public OutlineColorUpdater() :
			base(HwordDefine.Default.FrameProperty.PROPERTY_OUTLINE_COLOR)
		{
		}
		#endregion

		#region Overrides
		protected override bool OnIsEnabled()
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;

			if(marker == null)
				return false;

			bool bEnable = false;
			switch(marker.GetSelectionType())
			{
				case SelectionType.ObjLine:
				case SelectionType.ObjShape:
				case SelectionType.ObjText:
				case SelectionType.Chart:
					bEnable = true;
					break;
			}

			if(marker.IsInTextBox())
				bEnable = true;

			// Runs last, so math wins over the text-box rule.
			if(marker.IsInMathRange() || marker.IsOnlyMathSelection())
				bEnable = false;

			return bEnable;
		}
		#endregion
	}
}
