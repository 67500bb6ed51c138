/*
 * Names a combo box item for UI Automation by joining the names of the child peers the base class
 * finds. It reports no children itself, so the item appears as a single ListItem.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Text;

namespace Talretec.Controls.Native
{
    public class ComboDataAutomatoinPeer : FrameworkElementAutomationPeer
    {
        public ComboDataAutomatoinPeer(ComboBoxItem owner) :
            base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "ComboItem";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        protected override string GetNameCore()
        {
            // Calls the base method explicitly because this class's own override returns null.
            // Names join with no separator, so "Red" and "Bold" give "RedBold".
            System.Collections.Generic.List<AutomationPeer> childrens = base.GetChildrenCore();
            StringBuilder sb = null;
            if (childrens != null)
            {
                sb = new StringBuilder();
                foreach (var it in childrens)
                { 
                    sb.Append((it as AutomationPeer).GetName());
                }
            }
            return sb != null ? sb.ToString() : string.Empty;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            return null;
        }
    }
}
