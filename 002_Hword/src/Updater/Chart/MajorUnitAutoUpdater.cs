/*
 * Checks the major-unit auto box by returning the inverse of the MajorUnitAuto item in the axis
 * parameter set. A value of 1 unchecks the box and any other value checks it. A missing helper,
 * set or item leaves it unchecked.
 */
using HwordDefine;

namespace Hword.Updater.Chart
{
	internal class MajorUnitAutoUpdater : HwordCheckableUpdater
	{
		protected override bool OnIsChecked()
		{
			var helper = HwordFrame.GetUIHelper();
			if (null == helper)
			{
				return false;
			}
			var set = helper.GetParameterSet(HwordAppModule.ParameterType.eChartFormatAxisParam);
			if (null == set)
			{
				return false;
			}
			if (!set.ItemExist((int)EChartFormatAxisParamId.EChartFormatAxisParamId_MajorUnitAuto))
			{
				return false;
			}
			bool f = false;
			if (1 == set.GetUInt((int)EChartFormatAxisParamId.EChartFormatAxisParamId_MajorUnitAuto))
			{
				f = true;
			}
			set.Dispose();
			set = null;
			return !f;
		}
	}
}
