/*
 * Selects the dash-style list entry by passing this updater's own ActionID to the inherited index
 * lookup.
 */
namespace Hword.Updater.Shape
{
    class TextDashStyleListUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            return this.GetSelectedIndex(this.ActionID);
        }
    }
}
