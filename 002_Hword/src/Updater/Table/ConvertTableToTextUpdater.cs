/*
 * Enables the convert-table-to-text widget only when the active frame's marker allows table
 * editing; with no active frame the widget is left unchanged.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;
using HwordDefine;
using Hword;

namespace Hword.Updater.Table
{
	class ConvertTableToTextUpdater : HwordUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (null == frame)
			{
				return;
			}

			widget.IsEnabled = frame.Marker.CanEditTable() ;
		}
		
	}
}
