/*
 * Exposes the tool box to UI Automation with fixed class and name strings and a child list built
 * from the owner's content. GetChildrenCore takes peers for each UIElement in the owner's
 * StackPanel content, except SeparatorImpl entries. When the template's scroll panel yields
 * exactly two child peers, it puts the first before those peers and the second after them. It
 * returns null instead of an empty list when the owner is not a ToolBoxImpl, its content is not a
 * StackPanel, or nothing was collected.
 */
namespace Talretec.Controls.Native
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;

    public class ToolBoxImplAutomationPeer : GuidFrameworkElementAutomationPeer
    {
        public ToolBoxImplAutomationPeer(FrameworkElement owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "ToolBoxImpl";
        }

        protected override string GetNameCore()
        {
            return "ToolBox";
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            List<AutomationPeer> automationChildren = new List<AutomationPeer>();
            AutomationPeer automationChild;
            ToolBoxImpl toolBoxImpl = this.Owner as ToolBoxImpl;
            if (toolBoxImpl == null)
                return null;

            StackPanel panel = toolBoxImpl.Content as StackPanel;
            if (panel == null)
                return null;

            if (panel.Children != null)
            {
                foreach (var child in panel.Children)
                {
                    automationChild = null;
                    // Separators are left out of the tree, and a child whose peer comes back null
                    // is skipped.
                    if (child is UIElement && !(child is SeparatorImpl))
                    {
                        automationChild = UIElementAutomationPeer.CreatePeerForElement(child as UIElement);
                        if (automationChild != null)
                            automationChildren.Add(automationChild);
                    }
                }
            }

            if (toolBoxImpl.panelScroll != null)
            {
                AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(toolBoxImpl.panelScroll);
                if (peer != null)
                {
                    List<AutomationPeer> childrenPeer = peer.GetChildren();
                    // Example: content peers A and B with scroll peers S0 and S1 give S0, A, B,
                    // S1. Any other count from the scroll panel adds nothing.
                    if (childrenPeer != null && childrenPeer.Count == 2)
                    {
                        automationChildren.Insert(0, childrenPeer[0]);
                        automationChildren.Add(childrenPeer[childrenPeer.Count - 1]);
                    }
                }
            }

            if (0 >= automationChildren.Count)
                return null;

            return automationChildren;
        }
    }
}
