/*
 * Drives the outline colour picker. The base fills it using chart line or frame line, depending on
 * the selection. The colour is then cleared when frame parameter item 557 exists and is not 1.
 */
using System.Windows.Forms;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HwordAppModule;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.Shape
{
	class OutlineColorListUpdater : HwordColorPickerUpdater
	{
		#region Constructors
		public OutlineColorListUpdater()
			: base(ParameterType.FrameLine)
		{
		}
		#endregion

		#region Overrides
		protected override ParameterType GetParameterType()
		{
			HwordUIHelper Helper = HwordFrame.GetUIHelper();
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;
			SelectionType nselectionType = marker.GetSelectionType();
			if(nselectionType == SelectionType.Chart)
				return ParameterType.ChartFillLine;

			return ParameterType.FrameLine;
		}

		protected override void OnUpdate(Widget widget, int flag)
		{
			if(widget == null) return;

			ColorPicker control = widget as ColorPicker;
			if(null == control) return;

			HwordUIHelper Helper = HwordFrame.GetUIHelper();
			if(Helper == null) return;

			base.OnUpdate(widget, flag);

			// The frame parameter set is read for every selection type. If item 557 is absent, the
			// colour the base set stays.
			TalretecParameterSet ps = Helper.GetParameterSet(HwordAppModule.ParameterType.Frame, -1, -1);
			if(ps.ItemExist(557))
			{
				int nLine = ps.GetInt(557);
				// For example, a value of 0 clears the colour, and 1 keeps it.
				if(nLine != 1)
					control.CurrentColor = null;
			}
		}
		#endregion
	}

	class OutlineColorListWSUpdater : OutlineColorListUpdater
	{
		#region Constructors
		public OutlineColorListWSUpdater() : base()
		{
		}
		#endregion
	}
}
