/*
 * Cell-height number editor that uses HwordNumberEditableUpdater's behavior unchanged.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hword.Updater.Table
{
    class ModifyCellHeightUpdater : HwordNumberEditableUpdater
    {
    }
}
