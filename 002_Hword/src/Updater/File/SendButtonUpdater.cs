/*
 * Adds no behaviour; all of its logic comes from CollapseDisableOnlineServiceUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.File
{
    class SendButtonUpdater : CollapseDisableOnlineServiceUpdater
    {
    }
}
