/*
 * Describes a RichEditImpl to UI automation as a Document with class name RichEditImpl. The
 * accessible name is the editor's text.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    public class RichEditImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public RichEditImplAutomationPeer(RichEditImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "RichEditImpl";
        }

        protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
        {
            return System.Windows.Automation.Peers.AutomationControlType.Document;
        }

        /// <summary>
        /// Returns null when there is no owner, no document or no text, so empty editors have no
        /// name.
        /// </summary>
        protected override string GetNameCore()
        {
            RichEditImpl impl = Owner as RichEditImpl;
            if (impl == null || impl.Document == null || string.IsNullOrEmpty(impl.Text))
            {
                return null;
            }
            return impl.Text;
        }

        /// <summary>
        /// Returning null gives the peer no automation children, so content inside the editor is
        /// not exposed to automation as separate elements.
        /// </summary>
        protected override System.Collections.Generic.List<System.Windows.Automation.Peers.AutomationPeer> GetChildrenCore()
        {
            return null;
        }
    }
}
