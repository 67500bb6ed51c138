/*
 * Reports a toolbar to UI Automation as a custom control. Its children are the peers of its
 * panel's items, bracketed by the scroll part's children.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    public class ToolBarImplAutomationPeer : GuidFrameworkElementAutomationPeer
    {
        public ToolBarImplAutomationPeer(FrameworkElement owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "ToolBarImpl";
        }

        protected override string GetNameCore()
        {
            return "ToolBar";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Only content that is a Panel yields children. Each UIElement child that has a peer is
        /// added in panel order. Then, if the scroll part's peer reports exactly two children, the
        /// first goes in front and the last at the end; three items give [scroll child 0, item 1,
        /// item 2, item 3, scroll child 1]. Any other count of scroll children adds none, and an
        /// empty result is returned as null.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            ToolBarImpl toolBarImpl;
            if ((toolBarImpl = Owner as ToolBarImpl) == null || toolBarImpl.Content == null || !(toolBarImpl.Content is Panel))
            {
                return null;
            }

            List<AutomationPeer> automationPeers = new List<AutomationPeer>();
            Panel panels = toolBarImpl.Content as Panel;
            if (panels.Children != null)
            {
                foreach (object child in panels.Children)
                {
                    if (child is UIElement)
                    {
                        AutomationPeer automationPeer = UIElementAutomationPeer.CreatePeerForElement(child as UIElement);
                        if (automationPeer != null)
                        {
                            automationPeers.Add(automationPeer);
                        }
                    }
                }
            }

            if (toolBarImpl.PanelScroll != null)
            {
                AutomationPeer automationPeer1 = UIElementAutomationPeer.CreatePeerForElement(toolBarImpl.PanelScroll);
                if (automationPeer1 != null)
                {
                    List<AutomationPeer> children = automationPeer1.GetChildren();
                    if (children != null && children.Count == 2)
                    {
                        automationPeers.Insert(0, children[0]);
                        automationPeers.Add(children[children.Count - 1]);
                    }
                }
            }

            if (0 >= automationPeers.Count)
            {
                return null;
            }
            return automationPeers;
        }
    }
}
