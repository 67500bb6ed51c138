using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Automation peer of a tool box gallery (the in-ribbon gallery with its scroll and drop-down
    /// buttons). It gets a GUID automation id like the other wrapper peers; its items and
    /// buttons are reached through the visual tree.
    /// </summary>
    public class ToolBoxGalleryImplAutomationPeer : GuidFrameworkElementAutomationPeer
    {
        public ToolBoxGalleryImplAutomationPeer(ToolBoxGalleryImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "ToolBoxGalleryImpl";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }
    }
}
