/*
 * Checked when the active view, taken as a smart-tag view, reports paste option 0. The sibling
 * smart-tag updaters test the values 1, 2 and 3.
 */
using Talretec.Controls;
using HslAppModule;
using Hsl.View;

namespace Hsl.Updater.Edit
{
	class SmartTagOriginalUpdater : HslCheckableUpdater
	{
		protected override bool OnIsChecked()
		{
			var frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			var textView = frame.LayoutManager.GetView(frame.FrameProxy.GetActiveViewStyle()) as IHslSmartTagView;
			if (textView == null)
				return false;

			return textView.GetPasteOption() == 0;
		}

	}
}
