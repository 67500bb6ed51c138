/*
 * On every update, clears a List widget's selection by setting SelectedIndex to -1. Other widgets
 * are left alone, and the base OnUpdate is not called.
 */
using System.Collections.Generic;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Master
{
	class InsertMasterLayoutListUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			List listWdg = widget as List;
			if (listWdg != null)
			{
				listWdg.SelectedIndex = -1;
			}
		}
	}
}
