/*
 * An automation peer for a button menu that reports a fixed class name, the name "ButtonMenu" and
 * the Button control type, is not listed as a control element, and exposes as children the peers
 * of those items that are UI elements.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    public class ButtonMenuImplAutomationPeer : GuidFrameworkElementAutomationPeer
    {
        public ButtonMenuImplAutomationPeer(ButtonMenuImpl owner) : base(owner)
        { }

        protected override string GetClassNameCore()
        {
            return "ButtonMenuImpl";
        }

        protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
        {
            return System.Windows.Automation.Peers.AutomationControlType.Button;
        }

        protected override string GetNameCore()
        {
            return "ButtonMenu";
        }

        /// <summary>
        /// Items that are not UIElement, or for which no peer is created, are skipped; when none
        /// remain the method returns null rather than an empty list, as it also does when the owner
        /// is not a ButtonMenuImpl.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            ButtonMenuImpl owner = this.Owner as ButtonMenuImpl;
            if (owner == null)
                return null;

            List<AutomationPeer> list = new List<AutomationPeer>();

            if (owner.HasItems)
            {
                foreach (var item in owner.Items)
                {
                    if (item is UIElement)
                    {
                        AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(item as UIElement);
                        if (peer != null)
                            list.Add(peer);
                    }
                }
            }

            if (list != null && list.Count >= 1)
            {
                return list;
            }
            else
            {
                return null;
            }
        }

        protected override bool IsControlElementCore()
        {
            return false;
        }
    }
}
