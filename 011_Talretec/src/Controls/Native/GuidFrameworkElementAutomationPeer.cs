/*
 * Gives each automation peer a stable automation ID. The ID is the caption from GetCaption, which
 * subclasses override; if that caption is empty, a GUID created once per peer instance is used
 * instead.
 */
using System.Windows;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    public class GuidFrameworkElementAutomationPeer : FrameworkElementAutomationPeer
    {
        private readonly string guid;
        public virtual string GetCaption()
        {
            return string.Empty;
        }
        public GuidFrameworkElementAutomationPeer(FrameworkElement owner)
            : base(owner)
        {
            guid = System.Guid.NewGuid().ToString();
        }

        protected override string GetAutomationIdCore()
        {
            string caption = GetCaption();
            if (!string.IsNullOrEmpty(caption))
            {
                return caption;
            }
            return guid;
        }
    }
}
