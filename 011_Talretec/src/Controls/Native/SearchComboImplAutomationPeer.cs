/*
 * Exposes SearchComboImpl to UI automation as a ComboBox with the class name "SearchComboImpl".
 * Its name is the current text of the edit site, or an empty string when the owner, the edit site
 * or the text is missing or empty. Its children are peers for the list items whose ListBoxItem
 * containers have been generated.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    public class SearchComboImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public SearchComboImplAutomationPeer(SearchComboImpl owner) : base(owner)
        { }

        protected override string GetClassNameCore()
        {
            return "SearchComboImpl";
        }

        protected override string GetNameCore()
        {
            SearchComboImpl owner = Owner as SearchComboImpl;
            // An empty string is returned, never null, when the owner or its edit site is missing.
            if (owner == null || owner.PartEditSite == null)
                return string.Empty;

            string text = owner.PartEditSite.Text;

            if (!string.IsNullOrEmpty(text))
                return text;
            else
                return string.Empty;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ComboBox;
        }
        
        protected override List<AutomationPeer> GetChildrenCore()
        {
            SearchComboImpl owner = Owner as SearchComboImpl;
            // Returns null when the owner is not a SearchComboImpl.
            if (owner == null)
                return null;

            List<AutomationPeer> children = null;


            ItemsControl itemsControl = owner.ListImplSite;
            // With no list or no items, children stays null and null is returned.
            if (itemsControl != null && itemsControl.HasItems)
            {

                children = new List<AutomationPeer>();
                for (int i = 0; i < itemsControl.Items.Count; i++)
                {
                    // ContainerFromIndex returns null for items whose container has not been
                    // generated, so those are skipped and the list can be shorter than
                    // Items.Count.
                    ListBoxItem itemContainerElement = itemsControl.ItemContainerGenerator.ContainerFromIndex(i) as ListBoxItem;
                    if (itemContainerElement != null)
                    {
                        AutomationPeer peer = CreatePeerForElement(itemContainerElement);
                        if (peer != null)
                        {
                            children.Add(peer);
                        }
                    }
                }

            }
            // May be an empty list when no container produced a peer.
            return children;
        }
    }
}
