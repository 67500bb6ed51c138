/*
 * Describes a TreeViewImpl to UI automation as a tree control with class name "TreeViewImpl" and a
 * GUID string as its automation id.
 */
namespace Talretec.Controls.Native
{
    using System;
    using System.Windows.Automation.Peers;

    public class TreeViewImplAutomationPeer : TreeViewAutomationPeer
    {
        private readonly string guid;
        public TreeViewImplAutomationPeer(TreeViewImpl owner) : base(owner)
        {
            // The id is made once per peer, so it stays fixed for that peer's life but differs
            // between peers.
            guid = Guid.NewGuid().ToString();
        }

        protected override string GetAutomationIdCore()
        {
            return guid;
        }

        protected override string GetClassNameCore()
        {
            return "TreeViewImpl";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Tree;
        }
    }
}
