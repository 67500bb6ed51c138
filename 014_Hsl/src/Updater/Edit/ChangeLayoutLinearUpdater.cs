/*
 * Extends the slide insertion linear updater so that its list reflects the working slide's layout.
 * After the base update, every expander's list is deselected. Then only the list under the current
 * theme's expander gets the working page's layout index selected. Any missing frame, helper, theme
 * or list leaves everything deselected.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HslAppModule;
using Talretec.Controls.Panels;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Edit
{
	class ChangeLayoutLinearUpdater : InsertSlideLinearUpdater
	{
		public ChangeLayoutLinearUpdater()
		{
			CommandName = "LayoutList";   // 단축 메뉴에서 사용.
		}

		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			// The base update runs first, and the selection reset and reselect below then override
			// any selection it made.
			base.OnUpdate(widget, flag);
			if (widget == null)
				return;

			Linear linear = widget as Linear;
			if (linear == null)
				return;

			// 기존에 선택되어 잇던 Item은 선택 해제.
			foreach (Expander expander in linear.Children)
			{
				var childList = expander.Child as Talretec.Controls.Widgets.List;
				if (childList == null)
					continue;

				// Setting -1 deselects each list, so at most one list ends up with a selection
				// after this method.
				childList.SelectedIndex = -1;
			}


			//select the layout of working slide
			var frame = HslApp.Instance.Current;
			if (frame == null)
				return;

			var uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return;

			int themeIndex = uiHelper.GetCurrentThemeIndex(true);
			// -1 means there is no current theme, so all lists stay deselected.
			if (themeIndex == -1)
				return;

			int layoutIndex = frame.GetLayoutIndexAtWorkingPage(themeIndex);

			// The expander is found by position, so theme index 2 selects within the third child
			// of the linear.
			var expanderItem = linear.GetAt(themeIndex) as Expander;
			if (expanderItem == null)
				return;

			var childList1 = expanderItem.Child as Talretec.Controls.Widgets.List;
			if (childList1 == null)
				return;

			childList1.SelectedIndex = layoutIndex;
		}
	}
}
