/*
 * Describes a SpinImpl to UI Automation, reporting it as a spinner or an edit box. Its name is
 * built from the caption, shown text, unit label and access key.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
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

        /// <summary>
        /// Spinner when the edit part is hidden, otherwise Edit; an owner of another type also
        /// reports Edit.
        /// </summary>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            SpinImpl spinImpl = Owner as SpinImpl;
            if (spinImpl == null)
            {
                return AutomationControlType.Edit;
            }

            return ((!spinImpl.EditVisibility) ? AutomationControlType.Spinner : AutomationControlType.Edit);
        }

        /// <summary>
        /// Builds "Caption : text unit ALT+key" and skips empty pieces; for example caption Width,
        /// text 12.5, Milimeter and mnemonic W give "Width : 12.5 mm ALT+W". The displayed Text is
        /// used rather than Value. Unit None adds nothing because its label is empty.
        /// </summary>
        protected override string GetNameCore()
        {
            SpinImpl spinImpl = Owner as SpinImpl;
            if (spinImpl == null)
            {
                return string.Empty;
            }

            string caption = ((!string.IsNullOrEmpty(spinImpl.Caption)) ? spinImpl.Caption : string.Empty);
            string valueText = ((!string.IsNullOrEmpty(spinImpl.Text)) ? spinImpl.Text : string.Empty);
            string unitText = UnitTypeConverter.ToUnitText(spinImpl.Unit);
            string mnemonic = ((!string.IsNullOrEmpty(spinImpl.Mnemonic)) ? spinImpl.Mnemonic : string.Empty);
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(caption))
            {
                stringBuilder.Append(string.Format("{0} : ", caption));
            }
            if (!string.IsNullOrEmpty(valueText))
            {
                stringBuilder.Append(string.Format("{0} ", valueText));
            }
            if (!string.IsNullOrEmpty(unitText))
            {
                stringBuilder.Append(string.Format("{0} ", unitText));
            }
            if (!string.IsNullOrEmpty(mnemonic))
            {
                stringBuilder.Append(string.Format("ALT+{0}", mnemonic));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// No child peers, so inner parts are not exposed separately.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            return null;
        }
    }
}
