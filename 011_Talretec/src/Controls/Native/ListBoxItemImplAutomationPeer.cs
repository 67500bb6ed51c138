/*
 * Exposes a list item to UI Automation as a plain ListBoxItem with the ListItem control type,
 * named from its data item and with no child peers.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    public class ListBoxItemImplAutomationPeer : SelectorItemAutomationPeer
    {
        public ListBoxItemImplAutomationPeer(object item, SelectorAutomationPeer peer)
            : base(item, peer)
        {
        }

        protected override string GetClassNameCore()
        {
            return "ListBoxItem";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        /// <summary>
        /// Items that are not Data get an empty name. A ToolTipData item is named by its tooltip
        /// ahead of its caption.
        /// </summary>
        protected override string GetNameCore()
        {
            if (this.Item == null || (this.Item as Data) == null)
            {
                return string.Empty;
            }
            else
            {
                if (this.Item is ToolTipData)
                    return (this.Item as ToolTipData).ToolTip;

                if (string.IsNullOrEmpty((this.Item as Data).Caption))
                {
                    return string.Empty;
                }
                return (this.Item as Data).Caption;
            }
        }

        /// <summary>
        /// Returning null exposes no child elements under the item.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            return null;
        }
    }
}
