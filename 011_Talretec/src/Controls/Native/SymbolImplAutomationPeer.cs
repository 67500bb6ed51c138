using System.Collections.Generic;
using System.Text;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Automation peer of the symbol gallery: named "Caption : ALT+M" like HorizSymbolImpl, with
    /// the symbol panel as its only child.
    /// </summary>
    public class SymbolImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public SymbolImplAutomationPeer(SymbolImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "SymbolImpl";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Either part is left out when empty, so a caption alone still ends in " : ".
        /// </summary>
        protected override string GetNameCore()
        {
            SymbolImpl owner = this.Owner as SymbolImpl;
            if (owner == null)
                return string.Empty;

            StringBuilder name = new StringBuilder();
            if (!string.IsNullOrEmpty(owner.Caption))
                name.Append(string.Format("{0} : ", owner.Caption));

            if (!string.IsNullOrEmpty(owner.Mnemonic))
                name.Append(string.Format("ALT+{0}", owner.Mnemonic));

            return name.ToString();
        }

        /// <summary>
        /// The panel's peer, or null while the template (and so the panel) is not applied.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            SymbolImpl owner = this.Owner as SymbolImpl;
            if (owner == null || owner.Panel == null)
                return null;

            AutomationPeer panelPeer = UIElementAutomationPeer.CreatePeerForElement(owner.Panel);
            if (panelPeer == null)
                return null;

            return new List<AutomationPeer> { panelPeer };
        }
    }
}
