/*
 * Names a SliderImpl for UI Automation from its caption, its current Cur value and its access key.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    public class SliderImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public SliderImplAutomationPeer(SliderImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "SliderImpl";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Slider;
        }

        /// <summary>
        /// The result reads "Caption : value ALT+key"; for example caption Size, Cur 25 and
        /// mnemonic S give "Size : 25 ALT+S". Cur is the mapped value, so with Mid set the name
        /// shows the caller's scale, formatted with the current culture. Empty text comes back when
        /// the owner is not a SliderImpl.
        /// </summary>
        protected override string GetNameCore()
        {
            SliderImpl sliderImpl = Owner as SliderImpl;
            if (sliderImpl == null)
            {
                return string.Empty;
            }

            // Cur is numeric, so its text is never empty; the value text is always appended.
            string caption = ((!string.IsNullOrEmpty(sliderImpl.Caption)) ? sliderImpl.Caption : string.Empty);
            string valueText = ((!string.IsNullOrEmpty(sliderImpl.Cur.ToString())) ? sliderImpl.Cur.ToString() : string.Empty);
            string mnemonic = ((!string.IsNullOrEmpty(sliderImpl.Mnemonic)) ? sliderImpl.Mnemonic : string.Empty);
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(caption))
            {
                stringBuilder.Append(string.Format("{0} : ", caption));
            }

            if (!string.IsNullOrEmpty(valueText))
            {
                stringBuilder.Append(string.Format("{0} ", valueText));
            }

            if (!string.IsNullOrEmpty(mnemonic))
            {
                stringBuilder.Append(string.Format("ALT+{0}", mnemonic));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// No child peers are exposed, so the thumb and track are not reported separately.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            return null;
        }
    }
}
