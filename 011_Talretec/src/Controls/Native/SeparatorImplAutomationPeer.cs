/*
 * Exposes a separator to UI Automation, naming it by its caption and counting it as a control only
 * when a caption is set.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    public class SeparatorImplAutomationPeer : GuidFrameworkElementAutomationPeer
    {
        public SeparatorImplAutomationPeer(SeparatorImpl owner)
            : base(owner)
        {

        }

        /// <summary>
        /// Empty string when there is no caption; null when the owner is not a SeparatorImpl.
        /// </summary>
        public override string GetCaption()
        {
            return GetNameOrId(string.Empty);
        }

        protected override string GetClassNameCore()
        {
            return "SeparatorImpl";
        }

        /// <summary>
        /// Falls back to the fixed name "Separator" when the caption is null or empty.
        /// </summary>
        protected override string GetNameCore()
        {
            return GetNameOrId("Separator");
        }

        private string GetNameOrId(string result)
        {
            SeparatorImpl separatorImpl = Owner as SeparatorImpl;
            if (separatorImpl == null)
            {
                return null;
            }

            if (!string.IsNullOrEmpty(separatorImpl.Caption))
            {
                return separatorImpl.Caption;
            }

            return result;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Separator;
        }

        /// <summary>
        /// Reports no children, so automation clients see the separator as a leaf.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            return null;
        }

        /// <summary>
        /// Separators without a caption drop out of the control view and appear only in the raw
        /// view.
        /// </summary>
        protected override bool IsControlElementCore()
        {
            SeparatorImpl separatorImpl = Owner as SeparatorImpl;
            if (separatorImpl == null)
            {
                return base.IsControlElementCore();
            }

            if (!string.IsNullOrEmpty(separatorImpl.Caption))
            {
                return true;
            }

            return false;
        }
    }
}
