/*
 * Enables the row/column picker only while the active frame's marker has no selection and disables
 * it while one exists; with no active frame nothing changes.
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
	class InsertTableRowColUpdater : HwordUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (null == frame)
            {
                return;
            }

            Talretec.Controls.Widgets.RowCol rowcol = widget as Talretec.Controls.Widgets.RowCol;

            // Example: a caret with nothing selected makes HasSelection false, so the picker is
            // enabled.
            if (!frame.Marker.HasSelection())
            {
                rowcol.IsEnabled = true;
            }
            else
            {
                rowcol.IsEnabled = false;
            }
            
        }
	}
}
