/*
 * Supplies an owner-drawn list of 18 gradient presets with 42 by 42 images, split into a bright
 * group and a dark group by the list id. The selected entry, the action run on a pick and the
 * enabled state all branch on whether a chart area is selected. Chart selections use the chart
 * gradient brush index and the chart fill type. Other selections use the marker's gradient index,
 * remapped by the object's back fill type. The two static gradient type getters are also used by
 * the gradation button updater and the gradient type updater.
 */
using System.Collections.Generic;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HwordAppModule;
using HwordDefine;
using Hword.Util;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
	class FillGradationListUpdater : HwordListOwnerDrawUpdater
	{
		public FillGradationListUpdater ()
		{
			ImageWidth = 42;
			ImageHeight = 42;
		}

		protected override bool IsOwnerDrawItemClear ()
		{
			return true;
		}

		protected override int OnGetItemCount (string id)
		{
			return 18;
		}

		/// <summary>
		/// Maps the list id to its group: IDC_Bright and IDC_Dark get their group values, while
		/// null or any other id gets 0.
		/// </summary>
		protected override int OnGetGroupIndex (string id)
		{
			if (id == null) {
				return 0;
			}
			if (id.Equals ("IDC_Bright")) return (int)FillGradationGroup.Bright;
			if (id.Equals ("IDC_Dark")) return (int)FillGradationGroup.Dark;

			return 0;
		}

		/// <summary>
		/// For a chart area, the brush index is returned only in the list whose group matches the
		/// brush's bright flag. For example, a brush (5, false) selects item 5 in IDC_Dark and -1
		/// in IDC_Bright. Shape selections return the same remapped index in either list.
		/// </summary>
		protected override int OnGetSelectedIndex (string id)
		{
			if (id == null) {
				return -1;
			}
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null) return -1;

			HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper ();
			if (uiHelper == null) return -1;
			HwordMarkerProxy markerProxy = frame.Marker;

			SelectionType markerType = markerProxy.GetSelectionType ();
			if(markerType == SelectionType.SEL_CHART_AREA)
			{
				KeyValuePair<int, bool> chartBrush = uiHelper.GetChartGradientBrushIndex();

				int chartBrushType = chartBrush.Value ? (int)FillGradationGroup.Bright : (int)FillGradationGroup.Dark;
				int chartBrushIndex = chartBrush.Key;
				int groupType = OnGetGroupIndex(id);
				if(chartBrushType == groupType)
					return chartBrushIndex;
				else
					return -1;
			}
			else
			{
				return GetShapeSelectedGradientIndex();
			}
		}

		/// <summary>
		/// The action follows the same chart-or-shape split, so a pick made while a chart area is
		/// selected sets the chart gradient brush.
		/// </summary>
		protected override int OnGetActionId ()
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null) return -1;
			HwordMarkerProxy markerProxy = frame.Marker;

			SelectionType markerType = markerProxy.GetSelectionType ();
			if(markerType == SelectionType.SEL_CHART_AREA)
			{
				return CommandId.ExecuteSetChartGradientBrushAction;
			}
			else
			{
			    return CommandId.ExecuteSetGradientTypeFromListAction;
			}
		}
		/// <summary>
		/// Returns UNDEFINED when the frame, helper, object set, back fill item or gradient type
		/// item is missing, so callers can compare the result against GRADIENT_SHAPE directly.
		/// </summary>
		public static HwordCoreDef.GradientType GetShapeSelectedGridentType()
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null) return HwordCoreDef.GradientType.UNDEFINED;
			HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper ();
			if(uiHelper == null) return HwordCoreDef.GradientType.UNDEFINED;
			TalretecParameterSet paraset = uiHelper.GetParameterSet (ParameterType.PARA_OBJECT, -1, -1);
			if(paraset == null) return HwordCoreDef.GradientType.UNDEFINED;
			if (!paraset.ItemExist (HwordDefine.Default.ParameterName.NAME_OBJ_BACK_FILL)) return HwordCoreDef.GradientType.UNDEFINED;
			TalretecParameterSet setObjBackFill = paraset.GetItemSet (HwordDefine.Default.ParameterName.NAME_OBJ_BACK_FILL);
			if (!setObjBackFill.ItemExist (HwordDefine.Default.ParameterName.NAME_BACK_FILL_GRADIENT_TYPE))  return HwordCoreDef.GradientType.UNDEFINED;
			return (HwordCoreDef.GradientType)setObjBackFill.GetInt (HwordDefine.Default.ParameterName.NAME_BACK_FILL_GRADIENT_TYPE);
		}
		/// <summary>
		/// Follows the same pattern for charts: the global fill item of the chart attribute set
		/// supplies the gradient type. It returns UNDEFINED when the helper, the set or the fill
		/// item is missing.
		/// </summary>
		public static HwordCoreDef.GradientType GetChartSelectedGridentType()
		{
			HwordUIHelper uiHelper = HwordFrame.GetUIHelper ();
			if(uiHelper == null) return HwordCoreDef.GradientType.UNDEFINED;
			TalretecParameterSet paraSet = uiHelper.GetParameterSet (ParameterType.PARA_CHART_ATTR, -1, -1);
			if (paraSet == null) return HwordCoreDef.GradientType.UNDEFINED;
			if (!paraSet.ItemExist (HwordDefine.Default.ParameterName.NAME_CHART_GLOBAL_FILL)) return HwordCoreDef.GradientType.UNDEFINED;
			TalretecParameterSet gradientFill = paraSet.GetItemSet (HwordDefine.Default.ParameterName.NAME_CHART_GLOBAL_FILL);
			if (gradientFill == null) return HwordCoreDef.GradientType.UNDEFINED;
			return (HwordCoreDef.GradientType)gradientFill.GetInt (HwordDefine.Default.ParameterName.NAME_CHART_GRADIENT_TYPE);
		}

		/// <summary>
		/// Translates the marker's gradient index into a list position for the current back fill
		/// type. With a linear gradient, 3 becomes 4 and 6 becomes 3. With a circle gradient, 2
		/// becomes 16. With a rectangle gradient, 2 becomes 17. Indices without a case, and every
		/// index for other types, pass through unchanged.
		/// </summary>
		private int GetShapeSelectedGradientIndex()
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null) return -1;
			HwordMarkerProxy markerProxy = frame.Marker;

			int GradientIndex = markerProxy.GetGradientIndex ();
			HwordCoreDef.GradientType gradientType = GetShapeSelectedGridentType ();
			if (gradientType == HwordCoreDef.GradientType.GRADIENT_LINEAR) {
				switch (GradientIndex) {
				case 3:
					GradientIndex = 4;
					break;
				case 4:
					GradientIndex = 5;
					break;
				case 5:
					GradientIndex = 6;
					break;
				case 6:
					GradientIndex = 3;
					break;
				}
			} else if (gradientType == HwordCoreDef.GradientType.GRADIENT_CIRCLE) {
				switch (GradientIndex) {
				case 0:
					GradientIndex = 8;
					break;
				case 1:
					GradientIndex = 9;
					break;
				case 2:
					GradientIndex = 16;
					break;
				case 3:
					GradientIndex = 12;
					break;
				case 4:
					GradientIndex = 13;
					break;
				}
			} else if (gradientType == HwordCoreDef.GradientType.GRADIENT_RECTANGLE) {
				switch (GradientIndex) {
				case 0:
					GradientIndex = 10;
					break;
				case 1:
					GradientIndex = 11;
					break;
				case 2:
					GradientIndex = 17;
					break;
				case 3:
					GradientIndex = 14;
					break;
				case 4:
					GradientIndex = 15;
					break;
				default:
					break;
				}
			}
			return GradientIndex;
		}

		/// <summary>
		/// The list is disabled while the current gradient type is the shape gradient, read from
		/// the chart or from the object as in the other methods.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy markerProxy = frame.Marker;

			SelectionType markerType = markerProxy.GetSelectionType();
			if(markerType == SelectionType.SEL_CHART_AREA)
				return !(FillGradationListUpdater.GetChartSelectedGridentType() == HwordCoreDef.GradientType.GRADIENT_SHAPE || false);
			else
			    return !(FillGradationListUpdater.GetShapeSelectedGridentType() == HwordCoreDef.GradientType.GRADIENT_SHAPE); 
		}
	}
}
