using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Automation peer of the frame window's title bar, named by the window caption; its
    /// children (caption buttons, quick menu) are found through the visual tree as usual.
    /// </summary>
    public class TitleBarImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public TitleBarImplAutomationPeer(TitleBarImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "TitleBarImpl";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.TitleBar;
        }

        protected override string GetNameCore()
        {
            TitleBarImpl owner = this.Owner as TitleBarImpl;
            if (owner == null || string.IsNullOrEmpty(owner.Caption))
                return string.Empty;

            return owner.Caption;
        }
    }
}
