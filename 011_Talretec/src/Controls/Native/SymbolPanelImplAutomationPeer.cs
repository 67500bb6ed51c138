/*
 * Automation peer that presents a symbol panel to accessibility clients as a list item named after
 * its current symbol, with no children.
 */
using System.Collections.Generic;
using System.Windows.Controls;

using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    public class SymbolPanelImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public SymbolPanelImplAutomationPeer(SymbolPanelImpl owner)
            : base(owner)
        {
        }
        protected override string GetClassNameCore()
        {
            return "SymbolPanelImpl";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        /// <summary>
        /// The name is the symbol index, a space, then the caption, falling back to the old symbol
        /// when the caption is empty. It is empty when the owner is missing, nothing is selected,
        /// Items is null, or the index or old symbol is blank.
        /// </summary>
        protected override string GetNameCore()
        {
            SymbolPanelImpl symbolImpl = Owner as SymbolPanelImpl;
            if (symbolImpl == null || symbolImpl.SelectedIndex == -1 || symbolImpl.Items == null)
            {
            	return string.Empty;
            }
            
            if (string.IsNullOrWhiteSpace(symbolImpl.SymbolIndex) || string.IsNullOrWhiteSpace(symbolImpl.OldSymbol))
                return string.Empty;
            
            if(!string.IsNullOrEmpty(symbolImpl.SymbolCaption))
            	return symbolImpl.SymbolIndex + " " + symbolImpl.SymbolCaption;
            else
				return symbolImpl.SymbolIndex + " " + symbolImpl.OldSymbol;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Returning null exposes no child elements.
            return null;
        }
    }
}
