/*
 * UI Automation peer for WorkspaceItemImpl that names the item by its Caption and exposes the UI
 * elements of its content panel as automation children. Without a caption the automation name
 * falls back to WorkspaceItem, GetCaption returns an empty string, and the item is not reported as
 * a control element.
 */
namespace Talretec.Controls.Native
{
    using System.Windows;
    using System.Windows.Controls;

    #region Class WorkspaceItemImplAutomationPeer

    public class WorkspaceItemImplAutomationPeer : GuidFrameworkElementAutomationPeer
    {
        /// <summary>
        /// Fallback automation name used when the owner has no caption.
        /// </summary>
        private readonly string originName;
        public WorkspaceItemImplAutomationPeer(WorkspaceItemImpl owner)
            : base(owner)
        {
            originName = "WorkspaceItem";
        }
        protected override string GetClassNameCore()
        {
            return "WorkspaceItemImpl";
        }
        public override string GetCaption()
        {
            // Unlike GetNameCore, this yields an empty string rather than WorkspaceItem when the
            // owner has no caption.
            return this.GetNameOrId(string.Empty);
        }
        protected override string GetNameCore()
        {
            return GetNameOrId(originName);
        }
        private string GetNameOrId(string result)
        {
            WorkspaceItemImpl ctrl = this.Owner as WorkspaceItemImpl;
            // A missing owner, or one of another type, yields an empty string even when a fallback
            // is supplied.
            if (ctrl == null) return string.Empty;

            if (!string.IsNullOrEmpty(ctrl.Caption)) return ctrl.Caption;
            return result;
        }

        protected override System.Collections.Generic.List<System.Windows.Automation.Peers.AutomationPeer> GetChildrenCore()
        {
            WorkspaceItemImpl owner = Owner as WorkspaceItemImpl;
            if (owner == null) return null;

            // Only Content that is a Panel is walked; any other content leaves the item with no
            // automation children.
            Panel panel = owner.Content as Panel;
            if (panel == null) return null;

            System.Collections.Generic.List<System.Windows.Automation.Peers.AutomationPeer> child = null;
            foreach (var item in panel.Children)
            {
                if (item is UIElement)
                {
                    var peer = System.Windows.Automation.Peers.UIElementAutomationPeer.CreatePeerForElement(item as UIElement);
                    if (peer != null)
                    {
                        // The list is created only when the first peer appears, so null rather
                        // than an empty list comes back when no child produced a peer.
                        if (child == null) child = new System.Collections.Generic.List<System.Windows.Automation.Peers.AutomationPeer>();
                        child.Add(peer);
                    }
                }
            }

            return child;
        }

        protected override bool IsControlElementCore()
        {
            WorkspaceItemImpl owner = Owner as WorkspaceItemImpl;
            if (owner == null) return base.IsControlElementCore();

            // A captioned item counts as a control element, while one without a caption is left
            // out of the control view.
            if (!string.IsNullOrEmpty(owner.Caption)) return true;
            return false;
        }
    }

    #endregion
}
