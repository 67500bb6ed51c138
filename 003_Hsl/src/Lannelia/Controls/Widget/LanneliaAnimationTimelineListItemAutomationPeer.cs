using System.Windows.Automation.Peers;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Automation peer of a timeline row: a list item named by the row's Caption.
    /// </summary>
    public class LanneliaAnimationTimelineListItemAutomationPeer : ListBoxItemWrapperAutomationPeer
    {
        public LanneliaAnimationTimelineListItemAutomationPeer(LanneliaAnimationTimelineListItem owner)
            : base(owner)
        {
        }

        protected override string GetNameCore()
        {
            var item = Owner as LanneliaAnimationTimelineListItem;
            return item != null && item.Caption != null ? item.Caption : string.Empty;
        }
    }
}
