/*
 * Checked when the active view, taken as a smart-tag view, reports paste option 2. It is unchecked
 * without a current frame, or when the active view does not implement the smart-tag view
 * interface.
 */
using Talretec.Controls;
using HslAppModule;
using Hsl.View;

namespace Hsl.Updater.Edit
{
	class SmarttagTextOnlyUpdater : HslCheckableUpdater
	{		
        protected override bool OnIsChecked()
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var textView = frame.LayoutManager.GetView(frame.FrameProxy.GetActiveViewStyle()) as IHslSmartTagView;
            if (textView == null)
                return false;

            return textView.GetPasteOption() == 2;
        }
	}
}
