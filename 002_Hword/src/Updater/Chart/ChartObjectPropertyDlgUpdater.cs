/*
 * Enables the command only when there is an active frame with a UI helper and a marker, and the
 * marker reports a chart selection. Every other case disables it.
 */
namespace Hword.Updater.Chart
{
	internal class ChartObjectPropertyDlgUpdater : HwordUpdater
	{
		protected override bool OnIsEnabled()
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (null == frame)
			{
				return false;
			}
			var helper = frame.FrameProxy.GetUIHelper();
			if (null == helper)
			{
				return false;
			}
			var marker = frame.Marker;
			if (null == marker)
			{
				return false;
			}
			var type = marker.GetSelectionType();
			if (type == HwordAppModule.SelectionType.eSelectionChart)
			{
				return true;
			}
			return false;
		}
	}
}
