/*
 * Sets the checked state of the outline toggle. For a chart selection it unchecks when the chart
 * brush type is 7 and otherwise defers to the base updater. For other selections it checks only
 * when frame parameter item 557 is 0.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class OutlineEmptyUpdater : HwordNoneColorUpdater
	{
		#region Constructors
		public OutlineEmptyUpdater()
			: base(ParameterType.FrameLine)
		{
		}
		#endregion

		#region Overrides
		protected override void OnUpdate(Widget widget, int flag)
		{ 
			if(widget == null) return;

			HwordUIHelper Helper = HwordFrame.GetUIHelper();
			if(Helper == null) return;

			ITalretecCheckable checkable = widget as ITalretecCheckable;
			if(null == checkable) return;
			// GetParameterType is overridden below, so this branch follows the current selection,
			// not the type given to the constructor.
			if(GetParameterType() == ParameterType.ChartFillLine)
			{
				int nLine = Helper.GetChartBrushType(true);
				if(nLine == 7)
				{
					checkable.IsChecked = false;
					return;
				}

				base.OnUpdate(widget, flag);
			}
			else
			{
				TalretecParameterSet ps = Helper.GetParameterSet(HwordAppModule.ParameterType.Frame, -1, -1);

				// When item 557 is missing, the checked state is left as it was.
				if(ps.ItemExist(557))
				{
					int nLine = ps.GetInt(557);
					checkable.IsChecked = (nLine == 0);
				}
			}
		}

		protected override ParameterType GetParameterType()
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;
			SelectionType nselectionType = marker.GetSelectionType();
			if(nselectionType == SelectionType.Chart)
				return ParameterType.ChartFillLine;

			return ParameterType.FrameLine;
		}

		#endregion
	}
}
