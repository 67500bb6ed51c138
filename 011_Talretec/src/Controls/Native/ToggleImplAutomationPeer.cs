/*
 * Automation peer for controls implementing ITalretecAAToggleButton. It reports a Custom control
 * type outside the control view and lists only the peers of the inner toggle button and sub panel
 * as children. The automation ID comes from the GUID-based base class.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    public class ToggleImplAutomationPeer : GuidFrameworkElementAutomationPeer
    {
        public ToggleImplAutomationPeer(FrameworkElement owner)
            : base(owner)
        {
        }
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom is used because the owner combines a toggle button and a sub panel rather
            // than matching one standard control type.
            return AutomationControlType.Custom;
        }
        /// <summary>
        /// The sub panel is listed only when SubCount is above zero. Returns null instead of an
        /// empty list when there are no children, or when the owner is not ITalretecAAToggleButton.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Only owners implementing this interface have children; any other owner gets none.
            ITalretecAAToggleButton tBtnBase = this.Owner as ITalretecAAToggleButton;
            if (tBtnBase == null)
                return null;

            // Children are added in a fixed order, with the toggle button first and then the sub
            // panel.
            List<AutomationPeer> list = new List<AutomationPeer>();
            if (tBtnBase.ToggleButton != null)
            {
                if (tBtnBase.ToggleButton != null)
                {
                    UIElement toggleButton = tBtnBase.ToggleButton as UIElement;
                    // CreatePeerForElement reuses the element's existing peer if it has one, so
                    // repeated child queries do not create a new peer each time.
                    AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(toggleButton);
                    if (peer != null)
                    {
                        list.Add(peer);
                    }
                }
            }
            if (tBtnBase.SubPanel != null)
            {
                if (tBtnBase.SubPanel != null && 0 < tBtnBase.SubCount)
                {
                    AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(tBtnBase.SubPanel as UIElement);
                    if (peer != null)
                    {
                        list.Add(peer);
                    }
                }
            }

            if (0 >= list.Count)
            {
                return null;
            }

            return list;
        }

        protected override bool IsControlElementCore()
        {
            // False keeps this wrapper out of the control view, where clients see its children
            // instead.
            return false;
        }
    }
}
