/*
 * Fills the shadow section of a format panel from the shadow effect set in the current frame's
 * property cache. A missing set, or one whose ID is not the shadow set, puts the whole panel into
 * don't care and disables the shadow sub panel. Otherwise the sub panel is enabled and the color
 * button and the transparency, blur, size, distance and angle slider and spin pairs are filled.
 * Each editor whose item is missing is marked don't care. The preset shadow item decides whether
 * the size pair can be edited.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using System;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    class ShadowEffectUpdater : HslUpdater
    {
        /// <summary>
        /// Picks the text shadow parameter type instead of the shape one; it starts false here.
        /// </summary>
        protected bool isTextTab;

        public ShadowEffectUpdater()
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
                    ParameterType.MPT_TEXT_SHADOWEFF:
                    ParameterType.MPT_SHADOWEFF);
            // Unlike the other effect updaters, a set of the wrong kind is treated like no set at
            // all, so the panel is reset rather than left showing old values.
            if (set == null || set.GetSetID() != ParameterSetID.MMPS_SHADOWEFF)
            {
                // The reset only happens when the sub panel is found, and it clears every editor
                // of the whole panel, not just the sub panel.
                if (widget.Find("IDC_ShadowEffectSubPanel", true) != null)
                {
                    DonCareMaker.Set(widget);
                    (widget.Find("IDC_ShadowEffectSubPanel", true) as Widget).IsEnabled = false;
                }
                return;
            }
            else
            {
                if (widget.Find("IDC_ShadowEffectSubPanel", true) != null)
                {
                    (widget.Find("IDC_ShadowEffectSubPanel", true) as Widget).IsEnabled = true;
                }
            }

            if (set.GetSetID() != ParameterSetID.MMPS_SHADOWEFF) {
                set = null;
                return;
            }

            // Defaults to 0 when the preset item is absent, which keeps the size editors enabled.
            Int32 presetShadow = 0;
            if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_PRESETHADOW))
                presetShadow = set.GetUInt((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_PRESETHADOW);

            ColorButton colorButton = panel.Find("IDC_ShadowColorButton", true) as ColorButton;
            if (colorButton != null)
            {
                // The color item is a nested set turned into a ColorInfo. When the conversion
                // gives a value, the current color scheme fetched from the UI helper is attached
                // to it. Both the scheme set and the nested color set are disposed once used, and
                // a missing color item clears the button's color.
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_COLOR))
                {
                    TalretecParameterSet colorSet = set.GetItemSet((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_COLOR);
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

            var transppSlider = panel.Find("IDC_ShadowAlphaSlider", true) as Slider;
            if (transppSlider != null)
            {
                // Transparency is a fraction shown as a percentage, so 0.6 appears as 60.
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_TRANSPARENCY))
                    transppSlider.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_TRANSPARENCY) * 100;
                else
                    transppSlider.IsDontCare = true;
            }
            var transppSpin = panel.Find("IDC_ShadowAlphaSpin", true) as Spin;
            if (transppSpin != null)
            {
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_TRANSPARENCY))
                    transppSpin.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_TRANSPARENCY) * 100;
                else
                    transppSpin.IsDontCare = true;
            }

            var blurSlider = panel.Find("IDC_ShadowBlurSlider", true) as Slider;
            if (blurSlider != null)
            {
                // Blur, distance and angle go to the editors unscaled, unlike transparency and
                // size.
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_BLUR))
                    blurSlider.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_BLUR);
                else
                    blurSlider.IsDontCare = true;
            }
            var blurSpin = panel.Find("IDC_ShadowBlurSpin", true) as Spin;
            if (blurSpin != null)
            {
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_BLUR))
                    blurSpin.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_BLUR);
                else
                    blurSpin.IsDontCare = true;
            }

            var sizeSlider = panel.Find("IDC_ShadowSizeSlider", true) as Slider;
            if (sizeSlider != null)
            {
                // Preset shadow 1 disables the size pair and leaves its value as it was. Any other
                // value, including the default 0, enables the pair and shows the size scaled by
                // 100, so 1.0 appears as 100.
                if (presetShadow == 1)
                    sizeSlider.IsEnabled = false;
                else
                {
                    sizeSlider.IsEnabled = true;
                    if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_SIZE))
                        sizeSlider.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_SIZE) * 100;
                    else
                        sizeSlider.IsDontCare = true;
                }
            }
            var sizeSpin = panel.Find("IDC_ShadowSizeSpin", true) as Spin;
            if (sizeSpin != null)
            {
                if (presetShadow == 1)
                    sizeSpin.IsEnabled = false;
                else
                {
                    sizeSpin.IsEnabled = true;
                    if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_SIZE))
                        sizeSpin.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_SIZE) * 100;
                    else
                        sizeSpin.IsDontCare = true;
                }
            }

            var distanceSlider = panel.Find("IDC_ShadowDistanceSlider", true) as Slider;
            if (distanceSlider != null)
            {
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_DISTANCE))
                    distanceSlider.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_DISTANCE);
                else
                    distanceSlider.IsDontCare = true;
            }
            var distanceSpin = panel.Find("IDC_ShadowDistanceSpin", true) as Spin;
            if (distanceSpin != null)
            {
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_DISTANCE))
                    distanceSpin.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_DISTANCE);
                else
                    distanceSpin.IsDontCare = true;
            }

            var angleSlider = panel.Find("IDC_ShadowAngleSlider", true) as Slider;
            if (angleSlider != null)
            {
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_ANGLE))
                    angleSlider.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_ANGLE);
                else
                    angleSlider.IsDontCare = true;
            }
            var angleSpin = panel.Find("IDC_ShadowAngleSpin", true) as Spin;
            if (angleSpin != null)
            {
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_ANGLE))
                    angleSpin.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_SHADOWEFF_ANGLE);
                else
                    angleSpin.IsDontCare = true;
            }

            set = null;
        }
    }
}
