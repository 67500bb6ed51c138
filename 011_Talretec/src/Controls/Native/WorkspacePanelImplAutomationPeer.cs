/*
 * Presents a workspace panel to UI Automation as a ToolBar with fixed class and name strings. It
 * keeps the panel out of the control view by returning false from IsControlElementCore.
 * GetChildrenCore collects peers only for items that are WorkspaceImpl instances and creates its
 * list on first use. As a result, it returns null when there are no items or none of them yields a
 * peer.
 */
namespace Talretec.Controls.Native
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation.Peers;

    public class WorkspacePanelImplAutomationPeer : GuidFrameworkElementAutomationPeer
    {
        public WorkspacePanelImplAutomationPeer(WorkspacePanelImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "WorkspacePanelImpl";
        }

        protected override string GetNameCore()
        {
            return "WorkspacePanel";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ToolBar;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            // The constructor accepts only a WorkspacePanelImpl, so this cast matches the owner
            // passed at construction.
            WorkspacePanelImpl workspacePanelImplPanel = this.Owner as WorkspacePanelImpl;

            if (workspacePanelImplPanel.Items == null || workspacePanelImplPanel.Items.Count < 1)
                return null;
            List<AutomationPeer> automationChildren = null;

            foreach (var child in workspacePanelImplPanel.Items)
            {
                if (child is WorkspaceImpl)
                {
                    AutomationPeer automationChild = UIElementAutomationPeer.CreatePeerForElement(child as UIElement);
                    if (automationChild != null)
                    {
                        if (automationChildren == null)
                            automationChildren = new List<AutomationPeer>();
                        automationChildren.Add(automationChild);
                    }
                }
            }
            return automationChildren;
        }

        protected override bool IsControlElementCore()
        {
            return false;
        }
    }
}
