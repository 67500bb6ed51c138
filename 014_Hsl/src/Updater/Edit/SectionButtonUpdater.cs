/*
 * Enables the button only when the base check passes, a current frame exists and the frame reports
 * action 34175 enabled. It also supplies the button's DRM command name.
 */
using Talretec.Controls;
using HslAppModule;

namespace Hsl.Updater.Edit
{
	// 슬라이드 구역
	class SectionButtonUpdater : HslUpdater
	{
		protected override bool OnIsEnabled()
		{
			if (base.OnIsEnabled() == false)
				return false;

			var frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			if (frame.IsEnabledAction(34175, true) == false)
				return false;

			return true;
		}

		protected override string GetDRMCommandName()
		{
			return "SectionButton";
		}
	}

}
