/*
 * Drives the fill colour picker. The base updater fills it using the parameter type for the
 * selection, chart fill for charts and frame fill otherwise. The colour is then cleared unless the
 * shape fill type index is 1.
 */
using System.Windows.Forms;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HwordAppModule;


namespace Hword.Updater.Shape
{
	class FillColorListUpdater : HwordColorPickerUpdater
	{
		#region Constructors
		public FillColorListUpdater()
			: base(ParameterType.FrameFill)
		{
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Chosen again on each call, so the picker follows the selection; the constructor's
		/// FrameFill is only the starting value.
		/// </summary>
		protected override ParameterType GetParameterType()
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;
			SelectionType nselectionType = marker.GetSelectionType();
			if(nselectionType == SelectionType.Chart)
				return ParameterType.ChartFillFill;

			return ParameterType.FrameFill;
		}
		
		protected override void OnUpdate(Widget widget, int flag)
		{
			if(widget == null) return;

			ColorPicker control = widget as ColorPicker;
			if(null == control) return;

			HwordUIHelper Helper = HwordFrame.GetUIHelper();
			if(Helper == null) return;

			base.OnUpdate(widget, flag);

			// For example, index 0 or 2 leaves the picker with no current colour; only 1 keeps the
			// colour the base set.
			int nFillType = Helper.GetShapeFillTypeIndex();
			if(nFillType != 1)
				control.CurrentColor = null;
		}
		#endregion
	}

	/// <summary>
	/// Same behaviour as FillColorListUpdater under a separate type name.
	/// </summary>
	class FillColorListWSUpdater : FillColorListUpdater
	{
		#region Constructors
		public FillColorListWSUpdater() : base()
		{
		}
		#endregion
	}
}
