/*
 * Checks the automatic-hyphenation toggle when the auto-hyphenation item in the document property
 * set equals 1. The set is reached from the active frame's marker through its status manager and
 * doc-properties handler. A missing item counts as 0, so the toggle is then unchecked. Widgets
 * that are not checkable are ignored.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Page
{
	class HyphenationAutoUpdater : HwordUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			ITalretecCheckable checkable = widget as ITalretecCheckable;
			if (checkable == null)
				return;

			// A null UI helper stops the update before any document state is read.
			HwordUIHelper hwordUIHelper = HwordFrame.GetUIHelper();
			if (hwordUIHelper == null)
				return;

			HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
			TalretecParameterSet result = marker.GetStatusManagerProxy().GetDocPropertiesSetHandlerProxy().GetDocPropertiesSet();
			int curVal = 0;
			if (result.ItemExist((int)ParameterItemType.PI_DO_AUTO_HYPHENATION))
			{
				curVal = result.GetUInt((int)ParameterItemType.PI_DO_AUTO_HYPHENATION);
			}
			// Only the value 1 checks the toggle; 0 or any other value unchecks it.
			checkable.IsChecked = (curVal == 1 ? true : false);


		}
	}
}
