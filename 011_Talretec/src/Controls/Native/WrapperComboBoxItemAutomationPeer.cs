/*
 * Automation peer for a combo box item that reports the class name ComboBoxItem and the ListItem
 * control type and exposes no children. Its (item, SelectorAutomationPeer) constructor fits the
 * reflection call in PeerUtil when the parent peer is a selector.
 */
using System;
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    public class WrapperComboBoxItemAutomationPeer : SelectorItemAutomationPeer
    {
        public WrapperComboBoxItemAutomationPeer(Object item, SelectorAutomationPeer peer)
            : base(item, peer)
        {
        }

        protected override string GetClassNameCore()
        {
            return "ComboBoxItem";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            return null;
        }
    }
}
