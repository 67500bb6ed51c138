/*
 * Exposes a message box to UI Automation. MessageBoxImplAutomationPeer builds one accessible name
 * from the box's title, message, button captions with mnemonics and, when shown, the don't-again
 * caption. It also reports a fixed order of child peers: the message text, the button panel, the
 * close element and the don't-again panel. The message text is wrapped in a
 * TextBlockAutomationPeer so that its text becomes that child's name. The peer reads the owner's
 * part fields directly, so those parts must be reachable from this class.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Provides the UI Automation peer for the System.Windows.Controls.TextBlock control.
    /// </summary>
    public class TextBlockAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// A new instance is created on every GetChildrenCore call, so it holds no state beyond its
        /// owner TextBlock.
        /// </summary>
        public TextBlockAutomationPeer(TextBlock owner)
            :base(owner)
        {
        }

        protected override string GetNameCore()
        {
            // Both null and empty text return string.Empty, so the reported name is never null.
            if(string.IsNullOrEmpty((this.Owner as TextBlock).Text))
            {
                return string.Empty;
            }

            return (this.Owner as TextBlock).Text;
        }
    }

    public class MessageBoxImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public MessageBoxImplAutomationPeer(MessageBoxImpl owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Implements GetClassName()
        /// </summary>
        /// <returns></returns>
        protected override string GetClassNameCore()
        {
            // The same class name is reported for every message box, whatever its content.
            return "MessageBoxImpl";
        }

        /// <summary>
        /// Each present section ends with a newline. For example, title "Save" and message
        /// "Discard?" give "Save", newline, "Discard?", newline. A button with caption "Yes" and
        /// mnemonic "Y" then adds "YesY " with a trailing space.
        /// </summary>
        protected override string GetNameCore()
        {
            StringBuilder result = new StringBuilder();
            if (!string.IsNullOrEmpty((this.Owner as MessageBoxImpl).Title))
            {
                result.AppendFormat("{0}", (this.Owner as MessageBoxImpl).Title);
                result.AppendFormat("{0}", System.Environment.NewLine);
            }
            if (!string.IsNullOrEmpty((this.Owner as MessageBoxImpl).Message))
            {
                result.AppendFormat("{0}", (this.Owner as MessageBoxImpl).Message);
                result.AppendFormat("{0}", System.Environment.NewLine);
            }
            MessageBoxImpl current = this.Owner as MessageBoxImpl;
            if (current != null)
            {
                // The newline after the buttons is added whenever the panel has a Children
                // collection, even if none of its children is a DialogButton.
                if (current.partButtonPanel != null && current.partButtonPanel.Children != null)
                {
                    foreach (var item in current.partButtonPanel.Children)
                    {
                        // Children that are not DialogButton are skipped without adding text.
                        DialogButton button = item as DialogButton;
                        if (button != null)
                        {
                            result.AppendFormat("{0}{1} ", button.Caption, button.Mnemonic);
                        }
                    }
                    result.AppendFormat("{0}", System.Environment.NewLine);
                }
                // The checkbox text comes last with no trailing newline, and only while
                // IsShowDontAgain is true.
                if (current.partCheck != null && current.IsShowDontAgain)
                {
                    result.AppendFormat("{0}{1}", current.partCheck.Caption, current.partCheck.Mnemonic);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Overridden by derived classes to return a value of the enumeration
        /// </summary>
        /// <returns></returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Reported as a Window, so automation clients treat the box as a top-level dialog.
            return AutomationControlType.Window;
        }

        /// <summary>
        /// Children are added in this order: message, button panel, close, don't-again panel. A
        /// null owner or an empty result returns null rather than an empty list.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            MessageBoxImpl current = this.Owner as MessageBoxImpl ;
            if (current == null)
            {
                return null;
            }

            List<AutomationPeer> childList = new List<AutomationPeer>();
            if (current.partMessage != null)
            {
                TextBlock textBlock = current.partMessage as TextBlock;
                if (textBlock != null)
                {
                    AutomationPeer peer = new TextBlockAutomationPeer(textBlock);
                    if (peer != null)
                    {
                        childList.Add(peer);
                    }
                }
            }
            if (current.partButtonPanel != null)
            {
                // The panel contributes the peer of its native UIElement, not peers for its
                // individual buttons.
                UIElement element = current.partButtonPanel.GetNativeImpl();
                if (element != null)
                {
                    AddUIElementPeer(childList, element);
                }
            }
            if (current.partClose != null)
            {   
                UIElement element3 = current.partClose as UIElement;
                if (element3 != null)
                {
                    AddUIElementPeer(childList, element3);
                }
            }
            if (current.partDontAgainPanel != null)
            {
                UIElement element2 = current.partDontAgainPanel.GetNativeImpl();
                if (element2 != null)
                {
                    AddUIElementPeer(childList, element2);
                }
            }
            // An empty list becomes null, the same result as having no owner.
            if (childList.Count <= 0)
            {
                return null;
            }  
            return childList;
        }

        /// <summary>
        /// ָУKUIElementPeer
        /// </summary>
        /// <param name="list"></param>
        /// <param name="element"></param>
        private void AddUIElementPeer(List<AutomationPeer> list, UIElement element)
        {
            // CreatePeerForElement returns the element's peer, and elements that yield none are
            // left out.
            AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(element);
            if (peer != null)
            {
                list.Add(peer);
            }
        }
    }
}
