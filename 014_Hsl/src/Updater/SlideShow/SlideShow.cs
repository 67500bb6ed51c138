/*
 * Keeps the slide-show navigator's document menu in step with the running show. Each menu item is
 * checked only when its Id equals the marker's current navigator document index. The other
 * updaters take the base behaviour unchanged.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Panels;
using System.Windows;
using HslAppModule;
using Hsl.Define;

namespace Hsl.Updater.SlideShow
{
	class ViewShowUpdater:HslUpdater
	{
	}
	class ShowCurrentUpdater : HslUpdater
	{
	}

	class ShowNextUpdater:HslUpdater
	{
	}

	class ShowPreviousUpdater : HslUpdater
	{
	}

	class ShowFirstUpdater : HslUpdater
	{
	}

	class ShowLastUpdater : HslUpdater
	{
	}
	class NavigatorDocListUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			MenuItemBase itemBase = widget as MenuItemBase;
			if (null == itemBase)
				return;
			// The check is cleared before any early return, so with no frame or marker every item
			// ends up unchecked.
			itemBase.IsChecked = false;
			HslFrame frame = HslApp.Instance.Current;
			if (null == frame)
				return;
			HslShowMarker marker = frame.GetShowMarker();
			if (null == marker)
				return;
			// The item's Id must hold an integer, because int.Parse throws on any other text.
			if (marker.GetCurrentNavigatorDocumentIndex() == int.Parse(itemBase.Id))
				itemBase.IsChecked = true;
		}
	}

}
