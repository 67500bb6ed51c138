/*
 * Selects, in the dash-style list, the index equal to the table border dash style from the engine
 * property. The value is used directly as the list position, and 0 stays selected if the call
 * leaves it unchanged.
 */
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordDefine;
using Hword;

namespace Hword.Updater.Table
{
	class TableDashStyleListUpdater : HwordUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			if( widget == null )
				return;

			Talretec.Controls.Widgets.List list = widget as Talretec.Controls.Widgets.List;
			if( list == null )
				return;

			int scale = 0;
			HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordDefine.HwordPropertyId.HWORD_PROP_TABLE_BORDER_DASHSTYLE, ref scale);

			list.SelectedIndex = scale;
		}
	}
}
