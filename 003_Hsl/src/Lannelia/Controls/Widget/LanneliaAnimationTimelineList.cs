/*
 * Supplies UI Automation peers for a timeline list, so accessibility tools see the list as a List
 * and its entries as ListItems. The list peer names its item peer type, and each item is named
 * after the Caption of its LanneliaAnimationTimelineListItem.
 */
using Hsl.Controls.Widget;
using Talretec.Controls.Native;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Lannelia.Controls.Widget
{
    public class LanneliaAnimationTimelineListDataAutomationPeer : SelectorItemAutomationPeer
    {
        public LanneliaAnimationTimelineListDataAutomationPeer(object item, SelectorAutomationPeer peer) :
            base(item, peer)
        { }

        protected override string GetClassNameCore()
        {
            // Reports the class name of a standard list box item.
            return "ListBoxItem";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        protected override string GetNameCore()
        {
            // Items of any other type get an empty name.
            var timelineListItem = Item as LanneliaAnimationTimelineListItem;
            if (timelineListItem == null)
            {
                return string.Empty;
            }
            return timelineListItem.Caption;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Returns null, so no child elements are exposed for an item.
            return null;
        }
    }

    public class LanneliaAnimationTimelineListImplAutomationPeer : WrapperSelectorAutomationPeer
    {
        /// <summary>
        /// Passes the item peer type to the base, which creates an item peer of that type for each
        /// item.
        /// </summary>
        public LanneliaAnimationTimelineListImplAutomationPeer(HslAnimationTimelineListImpl owner)
            : base(owner, typeof(LanneliaAnimationTimelineListDataAutomationPeer))
        {
        }

        protected override string GetClassNameCore()
        {
            return "HslAnimationTimelineListImpl";
        }

        protected override string GetNameCore()
        {
            return string.Empty;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }
    }
}
