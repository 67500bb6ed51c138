/*
 * Gives a main menu item its UI Automation class name, and a name built from the owner's Caption
 * followed by a space and the Mnemonic when both are set. For example, Caption "File" and Mnemonic
 * "F" produce "File F". An empty Caption gives an empty name even when a Mnemonic exists.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    public class MainMenuItemImplAutomationPeer : MenuItemBaseImplAutomationPeer
    {
        public MainMenuItemImplAutomationPeer(MainMenuItemImpl owner)
            : base(owner)
        {
        }

        protected override String GetClassNameCore()
        {
            return "MainMenuItemImpl";
        }

        /// <summary>
        /// Owner is cast to MainMenuItemImpl each time it is read; the constructor accepts only
        /// that type.
        /// </summary>
        protected override String GetNameCore()
        {
            StringBuilder strBuilder = new StringBuilder();
            if (!string.IsNullOrEmpty((Owner as MainMenuItemImpl).Caption))
            {
                strBuilder.AppendFormat("{0}", (Owner as MainMenuItemImpl).Caption);
                if (!string.IsNullOrEmpty((Owner as MainMenuItemImpl).Mnemonic))
                {
                    strBuilder.AppendFormat(" {0}", (Owner as MainMenuItemImpl).Mnemonic);
                }
            }
            return strBuilder.ToString();
        }
    }
}
