/*
 * Automation peer for the object tree view. It reports fixed class and name strings and puts a
 * peer for the header text block in front of the base children, so UI automation meets the header
 * first.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    public class ObjectTreeViewImplAutomationPeer : TreeViewImplAutomationPeer
    {
        public ObjectTreeViewImplAutomationPeer(ObjectTreeViewImpl owner) : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "ObjectTreeViewImpl";
        }

        protected override string GetNameCore()
        {
            return "ObjectTreeView";
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Returns null when the owner is not an ObjectTreeViewImpl. A missing header, or a
            // header with no peer, leaves the base children unchanged.
            if (!(Owner is ObjectTreeViewImpl myOwner))
            {
                return null;
            }

            var children = base.GetChildrenCore();

            var header = myOwner.part_HeaderTextBlockSite;
            if (header != null)
            {
                var peer = CreatePeerForElement(header);
                if (peer != null)
                {
                    if (children == null) children = new List<AutomationPeer>();
                    children.Insert(0, peer);
                }
            }
            return children;
        }
    }
}
