/*
 * Checked when the active view, taken as a smart-tag view, reports paste option 3. It is unchecked
 * when there is no frame or no such view.
 */
using HslAppModule;
using Talretec.Controls;
using Hsl.View;

namespace Hsl.Updater.Edit
{
	class SmarttagPasteImageUpdater : HslCheckableUpdater
	{
		protected override bool OnIsChecked()
		{
			var frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			var textView = frame.LayoutManager.GetView(frame.FrameProxy.GetActiveViewStyle()) as IHslSmartTagView;
			if (textView == null)
				return false;

			return textView.GetPasteOption() == 3;
		}
	}
}
