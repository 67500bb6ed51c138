/*
 * An automation peer that reports "ButtonImpl" as its class name, builds an accessible name from
 * the button's caption and mnemonic, and maps submenu buttons and several button styles to the
 * MenuItem control type.
 */
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    public class ButtonImplAutomationPeer : MenuItemBaseImplAutomationPeer
    {
        public ButtonImplAutomationPeer(ButtonImpl owner) : base(owner)
        { }

        protected override string GetClassNameCore()
        {
            return "ButtonImpl";
        }

        /// <summary>
        /// With caption "Save" and mnemonic "S" the name is "Save : ALT+S"; with only mnemonic "S"
        /// it is "ALT+S". Without a mnemonic the caption is dropped and RenderCaption is returned
        /// instead.
        /// </summary>
        protected override string GetNameCore()
        {
            ButtonImpl button = this.Owner as ButtonImpl;
            if (button == null)
                return string.Empty;

            string strCaption = !string.IsNullOrEmpty(button.Caption) ? button.Caption : string.Empty;
            string strMnemonic = !string.IsNullOrEmpty(button.Mnemonic) ? button.Mnemonic : string.Empty;
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(strCaption))
            {
                sb.Append(string.Format("{0} : ", strCaption));
            }

            if (!string.IsNullOrEmpty(strMnemonic))
            {
                sb.Append(string.Format("ALT+{0}", strMnemonic));
            }
            else
            {
                return button.RenderCaption;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Submenu containers, and the Combo, TwoPart or IconTextUnderline styles in any container,
        /// report MenuItem; all other buttons report Button.
        /// </summary>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            ButtonImpl button = this.Owner as ButtonImpl;
            if (button.ContainerType == ContainerType.Submenu)
            {
                return AutomationControlType.MenuItem;
            }
            else if (button.ButtonStyle == ButtonStyle.Combo || button.ButtonStyle == ButtonStyle.TwoPart || button.ButtonStyle == ButtonStyle.IconTextUnderline)
            {
                return AutomationControlType.MenuItem;
            }

            return AutomationControlType.Button;
        }
    }
}
