using Talretec.Controls;
using Talretec.Controls.Efx;
using Talretec.Controls.Widgets;
using Talretec.Controls.Widgets.Operational;
using Talretec.Foundation.Interface;

namespace Hword.Updater.Table
{
    /// <summary>
    /// Uses the base number-edit behaviour unchanged.
    /// </summary>
    class ModifyCellHeightUpdater : HwordNumberEditableUpdater
    {
    }
}
