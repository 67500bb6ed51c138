using System.Windows.Automation.Peers;
using Talretec.Controls.Manager;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Automation peer of the recent file list: a list named by its caption whose items
    /// (RecentFileData) get RecentFileListItemAutomationPeer peers.
    /// </summary>
    public class RecentFileListImplAutomationPeer : WrapperItemsControlAutomationPeer
    {
        public RecentFileListImplAutomationPeer(RecentFileListImpl owner)
            : base(owner, typeof(RecentFileListItemAutomationPeer))
        {
        }

        protected override string GetClassNameCore()
        {
            return "RecentFileListImpl";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }

        protected override string GetNameCore()
        {
            RecentFileListImpl owner = this.Owner as RecentFileListImpl;
            if (owner == null || string.IsNullOrEmpty(owner.Caption))
                return string.Empty;

            return owner.Caption;
        }
    }

    /// <summary>
    /// Peer of one recent file entry, named by its file name (or its path when the name is
    /// empty). PeerUtil creates it by reflection with (item, parent peer).
    /// </summary>
    public class RecentFileListItemAutomationPeer : ItemAutomationPeer
    {
        public RecentFileListItemAutomationPeer(object item, ItemsControlAutomationPeer parent)
            : base(item, parent)
        {
        }

        protected override string GetClassNameCore()
        {
            return "RecentFileListItem";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        protected override string GetNameCore()
        {
            RecentFileData data = this.Item as RecentFileData;
            if (data == null)
                return string.Empty;

            if (!string.IsNullOrEmpty(data.FileName))
                return data.FileName;

            return data.PathName ?? string.Empty;
        }
    }
}
