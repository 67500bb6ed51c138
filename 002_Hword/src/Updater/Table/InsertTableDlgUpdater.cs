/*
 * Disables the insert-table widget while the marker's story type is Footnote. Otherwise it enables
 * only the widget whose id is InsertTableButton2Part and leaves other widgets' state as it was.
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
	class InsertTableDlgUpdater : HwordUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (null == frame)
            {
                return;
            }

            HwordAppModule.HwordMarkerProxy nMarker = HwordFrameManager.Instance.ActiveFrame.Marker;

            HwordAppModule.StoryType nStoryType = nMarker.GetStoryType();
            // The footnote test runs first, so inside a footnote even InsertTableButton2Part is
            // disabled.
            if (nStoryType == StoryType.Footnote)
            {
                widget.IsEnabled = false;
                return;
            }

            if (widget.Id == "InsertTableButton2Part")
                widget.IsEnabled = true;
        }
	}
}
