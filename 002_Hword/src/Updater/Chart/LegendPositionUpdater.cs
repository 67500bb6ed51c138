/*
 * Picks the legend-position combo index from the Position item of the legend format parameter set.
 * It returns -1 when the helper, the set or the item is missing, and otherwise returns an index
 * from 0 to 4.
 */
using HwordDefine;

namespace Hword.Updater.Chart
{
	internal class LegendPositionUpdater : HwordSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			var helper = HwordFrame.GetUIHelper();
			if (null == helper)
			{
				return -1;
			}

			var set = helper.GetParameterSet(HwordAppModule.ParameterType.eChartLegendFormatDlgParam);
			if (null == set)
			{
				return -1;
			}
			if (!set.ItemExist((int)EChartLegendParamId.EChartLegendParamId_Position))
			{
				return -1;
			}

			int position = set.GetUInt((int)EChartLegendParamId.EChartLegendParamId_Position);
			// The combo's order is LegendPositionActor's (none, left, top, bottom, right); a position
			// not listed below, as none, selects index 0.
			int index = 0;
			switch (position)
			{
			case (int)eLegendPositionType.eLegendPositionTop: index = 2; break;
			case (int)eLegendPositionType.eLegendPositionLeft: index = 1; break;
			case (int)eLegendPositionType.eLegendPositionBottom: index = 3; break;
			case (int)eLegendPositionType.eLegendPositionRight: index = 4; break;
			// TopRight shares index 4 with Right, so both positions show the same combo entry.
			case (int)eLegendPositionType.eLegendPositionTopRight: index = 4; break;
			}
			set.Dispose();
			set = null;
			return index;
		}
	}
}
