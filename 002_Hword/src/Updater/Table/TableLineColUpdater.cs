using Talretec.Controls;
using Talretec.Controls.Efx;
using Talretec.Controls.Widgets.Operational;

namespace Hword.Updater.Table
{
    /// <summary>
    /// Uses the base checkable behaviour unchanged.
    /// </summary>
    class TableLineColUpdater : HwordCheckableUpdater
    {
    }
}
