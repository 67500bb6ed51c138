/*
 * Automation peer for WidgetMenuItemImpl that reports constant class and name strings and, by
 * returning false from IsControlElementCore, keeps the item out of the UI Automation control view.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    public class WidgetMenuItemImplAutomationPeer : MenuItemBaseImplAutomationPeer
    {
        public WidgetMenuItemImplAutomationPeer(WidgetMenuItemImpl owner) : base(owner)
        {
        }


        protected override string GetClassNameCore()
        {
            return "WidgetMenuItemImpl";
        }

        protected override string GetNameCore()
        {
            return "WidgetMenuItem";
        }

        protected override bool IsControlElementCore()
        {
            return false;
        }
    }
}
