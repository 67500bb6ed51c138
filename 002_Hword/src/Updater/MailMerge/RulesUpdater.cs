/*
 * Disables the rules control until a marker exists with at least one mail merge record; after
 * that, the base check decides.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.MailMerge
{
    internal class RulesUpdater : CollapseDisableOnlineServiceUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (HwordApp.Marker == null)
                return false;

            if (HwordApp.Marker.GetMailMergeRecordCount() == 0)
                return false;

            return base.OnIsEnabled();
        }
    }
}
