/*
 * Fills the insert merge field menu with one item per mail merge column and enables the button
 * only when records exist. Each item runs the InsertMergeField command and carries its zero-based
 * column position as its tag.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.MailMerge
{
    internal class InsertMergeFieldButtonUpdater : CollapseDisableOnlineServiceUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (HwordApp.Marker == null)
                return false;

            if (HwordApp.Marker.GetMailMergeRecordCount() == 0)
                return false;

            return base.OnIsEnabled();
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            if (HwordApp.Marker == null)
                return;

            MenuItemBase buttonBase = widget as MenuItemBase;
            if (buttonBase == null)
                return;

            string[] mergeFieldList = HwordApp.Marker.GetAllMailMergeColumnNames();

            // A null list keeps the old items, while an empty list still clears the menu below.
            if (mergeFieldList == null)
                return;

            buttonBase.Clear();

            int mergeFieldOrder = 0;

            foreach (var mergeField in mergeFieldList)
            {
                MenuItemBase menuItem = buttonBase.Add(mergeField, "InsertMergeField");
                // With columns "Name" and "City", the tags are 0 and 1.
                menuItem.Tag = mergeFieldOrder;

                mergeFieldOrder++;
            }
        }
    }
}
