using Talretec.Controls;

using Talretec.Controls.Widgets;
using Microsoft.Win32;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.File
{
    /// <summary>
    /// Adds no behaviour of its own; everything comes from CollapseTalroToUpdater.
    /// </summary>
    class TalroTonDisableOnlineUpdater : CollapseTalroToUpdater
    {
    }
}
