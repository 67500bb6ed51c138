using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Peer for the spin box; the name combines caption, text, unit suffix and mnemonic.
    /// </summary>
    public class SpinImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public SpinImplAutomationPeer(SpinImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "SpinImpl";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            SpinImpl spinImpl = Owner as SpinImpl;
            if (spinImpl == null)
            {
                return AutomationControlType.Edit;
            }

            // Reported as Edit when the edit area is visible, otherwise as Spinner.
            AutomationControlType result = ((!spinImpl.EditVisibility) ? AutomationControlType.Spinner : AutomationControlType.Edit);
            return result;
        }

        protected override string GetNameCore()
        {
            SpinImpl spinImpl = Owner as SpinImpl;
            if (spinImpl == null)
            {
                return string.Empty;
            }

            string text = ((!string.IsNullOrEmpty(spinImpl.Caption)) ? spinImpl.Caption : string.Empty);
            string text2 = ((!string.IsNullOrEmpty(spinImpl.Text)) ? spinImpl.Text : string.Empty);
            // The unit suffix is read from Unit, so an empty text still announces the unit.
            // Example: "Width : 12.5 mm ALT+W".
            string text3 = UnitTypeConverter.ToUnitText(spinImpl.Unit);
            string text4 = ((!string.IsNullOrEmpty(spinImpl.Mnemonic)) ? spinImpl.Mnemonic : string.Empty);
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(text))
            {
                stringBuilder.Append(string.Format("{0} : ", text));
            }
            if (!string.IsNullOrEmpty(text2))
            {
                stringBuilder.Append(string.Format("{0} ", text2));
            }
            if (!string.IsNullOrEmpty(text3))
            {
                stringBuilder.Append(string.Format("{0} ", text3));
            }
            if (!string.IsNullOrEmpty(text4))
            {
                stringBuilder.Append(string.Format("ALT+{0}", text4));
            }
            return stringBuilder.ToString();
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            return null;
        }
    }
}
