/*
 * Fills the glow section of a format panel from the glow effect set held in the current frame's
 * property cache. When no set is available, the whole panel is put into the don't-care state and
 * its glow sub panel is disabled. Otherwise the sub panel is enabled and, if the set really is a
 * glow set, the color button, the alpha slider and spin, and the size slider and spin are filled
 * from their items. Each editor whose item is missing is marked don't care. The update stops
 * quietly when the panel, frame or UI helper is absent.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    class GlowEffectUpdater : HslUpdater
    {
        /// <summary>
        /// Chooses the text glow parameter type instead of the shape one; it starts false here, so
        /// the shape glow set is read unless a derived class sets it.
        /// </summary>
        protected bool isTextTab;

        public GlowEffectUpdater()
            : base()
        {
            isTextTab = false;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            var panel = widget as Linear;
            if (panel == null)
            {
                return;
            }

            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            TalretecParameterSet set = frame.PropertyCache.GetEffectSet(
                isTextTab ?
                    ParameterType.MPT_TEXT_GLOW :
                    ParameterType.MPT_GLOW);
            if (set == null)
            {
                // The reset only happens when the panel holds the glow sub panel. DonCareMaker.Set
                // then clears every number, check, list and text editor in the whole panel, not
                // just the sub panel, before the sub panel is disabled.
                if (widget.Find("IDC_GlowEffectSubPanel", true) != null)
                {
                    DonCareMaker.Set(widget);
                    (widget.Find("IDC_GlowEffectSubPanel", true) as Widget).IsEnabled = false;
                }
                return;
            }
            else
            {
                // The sub panel is re-enabled as soon as any set exists, before the set ID is
                // checked, so a set of another kind returns with the sub panel enabled and the
                // previous values still shown.
                if (widget.Find("IDC_GlowEffectSubPanel", true) != null)
                {
                    (widget.Find("IDC_GlowEffectSubPanel", true) as Widget).IsEnabled = true;
                }
            }

            if (set.GetSetID() != ParameterSetID.MMPS_GLOWEFF) {
                set = null;
                return;
            }

            ColorButton colorButton = panel.Find("IDC_GlowColorButton", true) as ColorButton;
            if (colorButton != null)
            {
                // The color item is a nested set that is converted to a ColorInfo. When that
                // conversion succeeds, the current color scheme from the UI helper is attached so
                // scheme-based colors can be resolved. The scheme set is disposed right after
                // conversion, and the nested color set after the button is updated.
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_GLOWEFF_COLOR))
                {
                    TalretecParameterSet colorSet = set.GetItemSet((int)PARAEFFAMT.PARAEFFAMT_GLOWEFF_COLOR);
                    ColorInfo st = ParameterSetUtil.ToColorInfo(colorSet);
                    if (st != null)
                    {
                        TalretecParameterSet colorSchemeSet = uiHelper.GetParameterSet(ParameterType.MPT_COLORSCHEME, -1, -1);
                        ColorScheme cs = null;
                        if (colorSchemeSet != null)
                        {
                            cs = ParameterSetUtil.ToColorScheme(colorSchemeSet);
                            colorSchemeSet.Dispose();
                            colorSchemeSet = null;
                        }
                        st.ColorSchemeRef = cs;
                    }
                    colorButton.ColorInfo = st;
                    colorSet.Dispose();
                }
                else
                    colorButton.ColorInfo = null;
            }

            var colorAlphaSlider = panel.Find("IDC_GlowAlphaSlider", true) as Slider;
            if (colorAlphaSlider != null)
            {
                // Alpha is stored as a fraction and shown as a percentage, so 0.4 displays as 40;
                // the slider and the spin are filled separately from the same item.
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_GLOWEFF_ALPHA))
                    colorAlphaSlider.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_GLOWEFF_ALPHA) * 100;
                else
                    colorAlphaSlider.IsDontCare = true;
            }
            var colorAlphaSpin = panel.Find("IDC_GlowAlphaSpin", true) as Spin;
            if (colorAlphaSpin != null)
            {
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_GLOWEFF_ALPHA))
                    colorAlphaSpin.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_GLOWEFF_ALPHA) * 100;
                else
                    colorAlphaSpin.IsDontCare = true;
            }

            var sizeSlider = panel.Find("IDC_GlowSizeSlider", true) as Slider;
            if (sizeSlider != null)
            {
                // Size goes to the editors unscaled, unlike alpha.
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_GLOWEFF_SIZE))
                    sizeSlider.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_GLOWEFF_SIZE);
                else
                    sizeSlider.IsDontCare = true;
            }
            var sizeSpin = panel.Find("IDC_GlowSizeSpin", true) as Spin;
            if (sizeSpin != null)
            {
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_GLOWEFF_SIZE))
                    sizeSpin.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_GLOWEFF_SIZE);
                else
                    sizeSpin.IsDontCare = true;
            }
            
            set = null;
        }
    }
}
