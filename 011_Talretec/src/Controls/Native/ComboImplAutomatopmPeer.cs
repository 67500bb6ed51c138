/*
 * Supplies UI Automation peers for ComboImpl and its items. Each item is named by its Data
 * caption, and the combo by its caption and access key; the combo exposes children only when it
 * has an editable text box.
 */
using System.Windows.Automation.Peers;
using System.Collections.Generic;
using System.Text;

namespace Talretec.Controls.Native
{
    public class ComboItemAutomationPeer : WrapperComboBoxItemAutomationPeer
    { 
        public ComboItemAutomationPeer(object item, SelectorAutomationPeer peer)
          : base(item, peer)
        { 
        }

        /// <summary>
        /// The item must be a Data object; its Caption is returned unchanged.
        /// </summary>
        protected override string GetNameCore()
        {
            return (Item as Data).Caption;
        }
    }

    public class ComboImplAutomationPeer : WrapperComboBoxAutomationPeer
    {
        public ComboImplAutomationPeer(ComboImpl owner)
            :
            base(owner, typeof(ComboItemAutomationPeer))
        {
        }

        protected override string GetClassNameCore()
        {
            return "ComboImpl";
        }

        protected override string GetNameCore()
        {
            ComboImpl showControl = Owner as ComboImpl;
            if (showControl == null)
            { 
                return string.Empty;
            }

            // Null becomes empty, and each part is appended only when non-empty. Caption "Font"
            // with mnemonic "F" gives "Font : ALT+F", the caption alone gives "Font : " with its
            // trailing separator, and the mnemonic alone gives "ALT+F".
            string caption = !string.IsNullOrEmpty(showControl.Caption) ? showControl.Caption : string.Empty;
            string mnemonic = !string.IsNullOrEmpty(showControl.Mnemonic) ? showControl.Mnemonic : string.Empty;

            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(caption))
            {
                sb.Append(string.Format("{0} : ", caption));
            }
            if (!string.IsNullOrEmpty(mnemonic))
            {
                sb.Append(string.Format("ALT+{0}", mnemonic));
            }
            return sb.ToString();
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            if ((Owner as ComboImpl).EditableTextBoxSite == null)
            {
                return null;
            }
            return base.GetChildrenCore();
        }
    }
}
