/*
 * Shows the active mail merge record number in the record box and enables the box while records
 * exist. With no records, the box is cleared and disabled.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.MailMerge
{
    internal class MoveRecordUpdater : CollapseDisableOnlineServiceUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            if (HwordApp.Marker == null)
                return;

            Talretec.Controls.Widgets.Edit edit = widget as Talretec.Controls.Widgets.Edit;

            if (edit == null)
                return;

            if (HwordApp.Marker.GetMailMergeRecordCount() > 0)
            {
                edit.IsEnabled = true;

                // The engine index starts at 0 and the box shows it from 1: the first record,
                // index 0, shows as 1.
                int index = HwordApp.Marker.GetMailMergeActiveRecordIndex() + 1;     // 0 base.
                edit.Text = System.Convert.ToString(index);
            }
            else
            {
                edit.IsEnabled = false;
                edit.Text = "";
            }
        }
    }
}
