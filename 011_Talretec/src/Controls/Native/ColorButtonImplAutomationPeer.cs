using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Automation peer of a colour button: a button (or menu item in a submenu, as for
    /// ButtonImpl) whose name also tells the colour it applies, e.g. "Font Colour : ALT+C, Red".
    /// </summary>
    public class ColorButtonImplAutomationPeer : ButtonImplAutomationPeer
    {
        public ColorButtonImplAutomationPeer(ColorButtonImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "ColorButtonImpl";
        }

        /// <summary>
        /// The ButtonImpl name, followed by the colour's description when it has one; nothing is
        /// added while the button is in the "don't care" state.
        /// </summary>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();

            ColorButtonImpl owner = this.Owner as ColorButtonImpl;
            if (owner == null || owner.IsDontCare || owner.ColorInfo == null || string.IsNullOrEmpty(owner.ColorInfo.Desc))
                return name;

            return string.IsNullOrEmpty(name) ? owner.ColorInfo.Desc : name + ", " + owner.ColorInfo.Desc;
        }
    }
}
