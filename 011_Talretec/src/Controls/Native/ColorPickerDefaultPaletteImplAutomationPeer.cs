/*
 * Exposes a ColorPickerDefaultPaletteImpl to UI Automation as a button whose accessible name is
 * taken from the owner's highlight color tooltip text.
 */
using System.Collections.Generic;
using System.Windows.Automation;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// ColorPickerDefaultPaletteImpl的AutomationPeer
    /// </summary>
    public class ColorPickerDefaultPaletteImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public ColorPickerDefaultPaletteImplAutomationPeer(ColorPickerDefaultPaletteImpl owner)
            : base(owner)
        {
        }

        /// <summary>
        /// 返回类名
        /// </summary>
        protected override string GetClassNameCore()
        {
            // A fixed string, so the reported class name does not follow the runtime type of the
            // owner.
            return "ColorPickerDefaultPaletteImpl";
        }

        /// <summary>
        /// 返回控件类型
        /// </summary>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Button;
        }

        /// <summary>
        /// 返回控件名称
        /// </summary>
        protected override string GetNameCore()
        {
            var impl = this.Owner as ColorPickerDefaultPaletteImpl;
            // Guards against an owner of another type; the name is then empty rather than null.
            if (impl == null)
                return string.Empty;

            // 返回高亮颜色提示文本作为名称
            string tooltip = impl.GetHighlightColorToolTip();
            // Null or empty tooltip text falls through to the empty string, so the name is never
            // null.
            if (!string.IsNullOrEmpty(tooltip))
                return tooltip;

            return string.Empty;
        }

        /// <summary>
        /// 返回子元素
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Returning null means automation clients see no child elements under this peer.
            return null;
        }
    }
}
