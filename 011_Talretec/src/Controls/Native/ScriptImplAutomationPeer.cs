/*
 * Exposes ScriptImpl to UI automation as a custom element named "Script" with the class name
 * "ScriptImpl". Its children are the inner edit and then the line-number panel, each included only
 * when that element exists and a peer can be made for it. It reports itself as not being a control
 * element.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    public class ScriptImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public ScriptImplAutomationPeer(ScriptImpl owner) : base(owner)
        { }

        protected override string GetClassNameCore()
        {
            return "ScriptImpl";
        }

        protected override string GetNameCore()
        {
            return "Script";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            ScriptImpl owner = Owner as ScriptImpl;
            // Returns null when the owner is not a ScriptImpl.
            if (owner == null)
                return null;

            List<AutomationPeer> children = null;

            if (owner.PartLinePanel != null)
            {
                // The line panel is added first but ends up second, because the edit is later
                // inserted in front of it.
                AutomationPeer linePanelAutomationPeer = CreatePeerForElement(owner.PartLinePanel);
                if (linePanelAutomationPeer != null)
                {
                    if (children == null)
                        children = new List<AutomationPeer>();

                    children.Add(linePanelAutomationPeer);
                }
            }

            if (owner.Edit != null)
            {
                AutomationPeer editAutomationPeer = CreatePeerForElement(owner.Edit.GetNativeImpl() as EditImpl);
                if (editAutomationPeer != null)
                {
                    if (children == null)
                        children = new List<AutomationPeer>();

                    // Inserting at index 0 puts the edit peer first in the child order.
                    children.Insert(0, editAutomationPeer);
                }
            }

            if (children != null)
                return children;

            return null;
        }

        protected override bool IsControlElementCore()
        {
            // Returning false keeps this wrapper out of the automation control view, while its
            // children are still reported.
            return false;
        }
    }
}
