/*
 * Enables the command only when a current frame has a marker whose selection is text. Unlike most
 * updaters here, it does not consult the base OnIsEnabled.
 */
using Talretec.Controls;
using HslAppModule;

namespace Hsl.Updater.Edit
{
	class SmartSearchUpdater : HslUpdater
	{
		protected override bool OnIsEnabled()
		{
			var frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			var hslMarker = frame.GetMarker();
			if (hslMarker == null)
				return false;

			//Text가 선택된 경우에만 수행이 되어야 함.
			if (hslMarker.IsSelectionText() == false)
				return false;

			return true;
		}
	}
}
