/*
 * Exposes a ListImpl to UI Automation as a List, with an automation id that is random per peer and
 * a name built from the owner's caption and mnemonic.
 */
using System.Text;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    public class ListImplAutomationPeer : WrapperSelectorAutomationPeer
    {
        /// <summary>
        /// A new value for each peer instance, so the automation id is not stable when a peer is
        /// created again.
        /// </summary>
        private string guid;
        public ListImplAutomationPeer(ListImpl owner)
            : base(owner, typeof(ListBoxItemImplAutomationPeer))
        {
            guid = System.Guid.NewGuid().ToString();
        }

        protected override string GetAutomationIdCore()
        {
            return guid;
        }

        protected override string GetClassNameCore()
        {
            return "ListImpl";
        }

        /// <summary>
        /// With caption "Files" and mnemonic "F" the name is "Files : ALT+F". With only a caption
        /// it is "Files : ", and with only a mnemonic it is "ALT+F".
        /// </summary>
        protected override string GetNameCore()
        {
            ListImpl owner = this.Owner as ListImpl;
            if (owner == null)
            {
                return string.Empty;
            }
            else
            {
                string nameItem = !string.IsNullOrEmpty(owner.Caption) ? owner.Caption : string.Empty;
                string naemShortCut = !string.IsNullOrEmpty(owner.Mnemonic) ? owner.Mnemonic : string.Empty;

                StringBuilder name = new StringBuilder();
                if (!string.IsNullOrEmpty(nameItem))
                {
                    name.Append(string.Format("{0} : ", nameItem));
                }

                if (!string.IsNullOrEmpty(naemShortCut))
                {
                    name.Append(string.Format("ALT+{0}", naemShortCut));
                }
                return name.ToString();
            }
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }
    }
}
