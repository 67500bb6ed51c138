/*
 * Reports the color picker to UI Automation as a Button with a fixed class name and no children.
 * Its name is the description of the swatch currently highlighted in either palette, read through
 * the palette tooltips, and it is empty when nothing is highlighted. This lets the picker's
 * focus-changed events announce the hovered or arrowed-to color.
 */
using System.Windows.Automation.Peers;
using System.Collections.Generic;
using System.Windows;

namespace Talretec.Controls.Native
{
    public class ColorPickerStandardPaletteImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public ColorPickerStandardPaletteImplAutomationPeer(ColorPickerStandardPaletteImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "ColorPickerDefaultPaletteImpl";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Button;
        }

        protected override string GetNameCore()
        {
            ColorPickerStandardPaletteImpl showControl = Owner as ColorPickerStandardPaletteImpl;
            if (showControl == null) {
                return string.Empty;
            }

            string toolTip = showControl.GetHighlightColorToolTip();
            if (!string.IsNullOrEmpty(toolTip))
            {
                return toolTip;
            }

            return string.Empty;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            return null;
        }
    }
}
