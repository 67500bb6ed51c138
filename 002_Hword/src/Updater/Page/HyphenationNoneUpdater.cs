/*
 * Checks the no-hyphenation toggle when the auto-hyphenation item in the document property set
 * equals 0. A missing item also counts as 0, so the toggle is checked then. The set is reached
 * from the active frame's marker through its status manager and doc-properties handler. Widgets
 * that are not checkable are ignored.
 */
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;

using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Page
{
	class HyphenationNoneUpdater : HwordUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			ITalretecCheckable checkable = widget as ITalretecCheckable;
			if (checkable == null)
				return;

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
			// Any nonzero value, not just 1, unchecks this toggle.
			checkable.IsChecked = (curVal == 0 ? true : false);


		}
	}
}
