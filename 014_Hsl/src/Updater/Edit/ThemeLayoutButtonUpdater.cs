/*
 * Enables the button only when the base check passes, a current frame exists and the frame reports
 * action 34153 enabled. It also supplies the button's DRM command name. A failure at any of the
 * three checks disables the button.
 */
using Talretec.Controls;
using HslAppModule;

namespace Hsl.Updater.Edit
{
	// 슬라이드 레이아웃 관련
	class ThemeLayoutButtonUpdater : HslUpdater
	{
		protected override bool OnIsEnabled()
		{
			if (base.OnIsEnabled() == false)
				return false;

			var frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			if (frame.IsEnabledAction(34153, true) == false)
				return false;

			return true;
		}

        protected override string GetDRMCommandName()
        {
            return "ThemeLayoutButton";
        }
	}
}
