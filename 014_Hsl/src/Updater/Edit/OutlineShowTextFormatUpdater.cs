/*
 * The checked state is whatever the UI helper reports from IsEnableOutlineEditor for this
 * updater's ActionId. It is unchecked when there is no current frame or helper.
 */
using Talretec.Controls;

namespace Hsl.Updater.Edit
{
	class OutlineShowTextFormatUpdater : HslCheckableUpdater
	{
		protected override bool OnIsChecked()
		{
			var frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			var uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return false;

			return uiHelper.IsEnableOutlineEditor(ActionId);
		}
	}
}
