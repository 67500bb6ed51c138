/*
 * Enables the button only when the base check passes, a current frame exists and the frame reports
 * action 53251 enabled.
 */
using Talretec.Controls;
using HslAppModule;

namespace Hsl.Updater.Transition
{
	// 애니메이션/슬라이드 전환 버튼 활성화 처리.
	class SlideTransitionButtonUpdater : HslUpdater
	{
		protected override bool OnIsEnabled()
		{
			if (base.OnIsEnabled() == false)
				return false;

			var frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			if (frame.IsEnabledAction(53251, true) == false)
				return false;

			return true;
		}
	}
}
