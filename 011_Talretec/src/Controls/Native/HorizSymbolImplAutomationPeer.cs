/*
 * Automation peer for HorizSymbolImpl that reports a Custom control type and builds its spoken
 * name from the owner's caption and mnemonic. It exposes the owner's Panel as its only child, so
 * the panel's own peers appear beneath this element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    public class HorizSymbolImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public HorizSymbolImplAutomationPeer(HorizSymbolImpl owner)
            : base(owner)
        {

        }
        protected override string GetClassNameCore()
        {
            return "HorizSymbolImpl";
        }
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;

        }
        /// <summary>
        /// Caption "Size" with Mnemonic "S" gives "Size : ALT+S". A caption alone gives "Size : "
        /// with the separator kept, and neither gives an empty name.
        /// </summary>
        protected override string GetNameCore()
        {
            HorizSymbolImpl owner = Owner as HorizSymbolImpl;
            if (owner == null)
                return string.Empty;

            string caption = !string.IsNullOrEmpty(owner.Caption) ? owner.Caption : string.Empty;
            string mnemonic = !string.IsNullOrEmpty(owner.Mnemonic) ? owner.Mnemonic : string.Empty;

            StringBuilder name = new StringBuilder();

            if (!string.IsNullOrEmpty(caption))
            {
                name.Append(string.Format("{0} : ", caption));
            }

            if (!string.IsNullOrEmpty(mnemonic))
            {
                name.Append(string.Format("ALT+{0}", mnemonic));
            }

            return name.ToString();
        }
        /// <summary>
        /// Returns null when the owner is not a HorizSymbolImpl, has no Panel, or the panel yields
        /// no peer. Otherwise it returns a one-item list holding the panel's peer.
        /// </summary>
        protected override System.Collections.Generic.List<AutomationPeer> GetChildrenCore()
        {
            HorizSymbolImpl owner = Owner as HorizSymbolImpl;
            if (owner == null || owner.Panel == null)
                return null;
            
            List<AutomationPeer> children = null;

            AutomationPeer panelPeer = UIElementAutomationPeer.CreatePeerForElement(owner.Panel);

            if (panelPeer != null)
            {
                if (children == null)
                    children = new List<AutomationPeer>();

                children.Add(panelPeer);
            }

            return children;
        }
    }
}
