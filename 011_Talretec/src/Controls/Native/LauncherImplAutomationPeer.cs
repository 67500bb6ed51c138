/*
 * Exposes the launcher to UI Automation under a fixed class name, name and the Custom control
 * type. Its children are the peers of the top, ad view and bottom category panels, the "don't show
 * again" check box and the body panel, in that order, with any element that is null or has no peer
 * left out.
 */
namespace Talretec.Controls.Native
{
    using System.Collections.Generic;

    using System.Windows;
    using System.Windows.Automation.Peers;

    public class LauncherImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public LauncherImplAutomationPeer(LauncherImpl owner) : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "LauncherImpl";
        }

        protected override string GetNameCore()
        {
            return "Launcher";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            var impl = Owner as LauncherImpl;
            if (impl == null)
            {
                // An owner that is not a LauncherImpl reports null rather than an empty list.
                return null;
            }

            var childrenCore = new List<AutomationPeer>();
            this.AddChildren(childrenCore, impl.CategoryTopPanel);
            this.AddChildren(childrenCore, impl.CategoryAdViewPanel);
            this.AddChildren(childrenCore, impl.CategoryBottomPanel);
            this.AddChildren(childrenCore, impl.Part_IsInitShow);
            this.AddChildren(childrenCore, impl.BodyPanel);

            return childrenCore;
        }

        private void AddChildren(List<AutomationPeer> children, UIElement target)
        {
            if (children == null || target == null)
            {
                return;
            }

            // CreatePeerForElement may return null for an element without a peer, and such an
            // element is skipped rather than added.
            var peer = UIElementAutomationPeer.CreatePeerForElement(target);
            if (peer != null)
            {
                children.Add(peer);
            }
        }
    }
}
