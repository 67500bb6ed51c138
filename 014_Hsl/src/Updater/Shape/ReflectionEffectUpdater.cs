/*
 * Fills the reflection section of a format panel from the reflection effect set in the current
 * frame's property cache. With no set, the whole panel goes to don't care and the reflection sub
 * panel is disabled. With a set, the sub panel is enabled and, when the set ID is the reflection
 * one, the alpha, size, distance and blur slider and spin pairs are filled. Each editor whose item
 * is missing is marked don't care. The size pair is disabled rather than filled when the end alpha
 * matches the start alpha or equals 0.5.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using System;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    class ReflectionEffectUpdater : HslUpdater
    {
        /// <summary>
        /// Picks the text reflection parameter type instead of the shape one; it starts false here.
        /// </summary>
        protected bool isTextTab;

        public ReflectionEffectUpdater()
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
            
            TalretecParameterSet set = frame.PropertyCache.GetEffectSet(
                isTextTab ?
                    ParameterType.MPT_TEXT_ReflectionEff :
                    ParameterType.MPT_ReflectionEff);
            if (set == null)
            {
                // The reset only happens when the sub panel exists. DonCareMaker.Set then clears
                // all editors in the whole panel before the sub panel is disabled.
                if (widget.Find("IDC_ReflectionEffectSubPanel", true) != null)
                {
                    DonCareMaker.Set(widget);
                    (widget.Find("IDC_ReflectionEffectSubPanel", true) as Widget).IsEnabled = false;
                }
                return;
            }
            else
            {
                // The sub panel is enabled for any set, even one whose ID fails the next check.
                if (widget.Find("IDC_ReflectionEffectSubPanel", true) != null)
                {
                    (widget.Find("IDC_ReflectionEffectSubPanel", true) as Widget).IsEnabled = true;
                }
            }

            if (set.GetSetID() != ParameterSetID.MMPS_ReflectionEFF)
            {
                set = null;
                return;
            }

            var transppSlider = panel.Find("IDC_ReflectionAlphaSlider", true) as Slider;
            if (transppSlider != null)
            {
                // The start alpha is a fraction shown as a percentage, so 0.25 appears as 25.
                if (set.ItemExist((Int32)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_STARTA))
                    transppSlider.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_STARTA) * 100;
                else
                    transppSlider.IsDontCare = true;
            }
            var transppSpin = panel.Find("IDC_ReflectionAlphaSpin", true) as Spin;
            if (transppSpin != null)
            {
                if (set.ItemExist((Int32)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_STARTA))
                    transppSpin.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_STARTA) * 100;
                else
                    transppSpin.IsDontCare = true;
            }

            // Size editing is turned off only when both alpha items exist and the end alpha equals
            // either the start alpha or the 0.5 default. For example, start 0.3 with end 0.3
            // disables it, start 0.3 with end 0 leaves it enabled, and a missing end alpha leaves
            // it enabled.
            var isReflectionSize = false;
            if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_STARTA) && set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_ENDA))
            {
                var endAlpha = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_ENDA);
                if ((endAlpha == set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_STARTA))
                    || endAlpha == 0.5f) // 0.5f is the default setting
                {
                    isReflectionSize = true;
                }
            }

            var sizeSlider = panel.Find("IDC_ReflectionSizeSlider", true) as Slider;
            if (sizeSlider != null)
            {
                // Disabling leaves the current value in place; enabling fills the editor from the
                // end position, scaled by 100 like alpha, so 0.9 shows as 90.
                if (isReflectionSize)
                    sizeSlider.IsEnabled = false;
                else
                {
                    sizeSlider.IsEnabled = true;
                    if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_ENDPOS))
                        sizeSlider.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_ENDPOS ) * 100;
                    else
                        sizeSlider.IsDontCare = true;
                }
            }
            var sizeSpin = panel.Find("IDC_ReflectionSizeSpin", true) as Spin;
            if (sizeSpin != null)
            {
                if (isReflectionSize)
                    sizeSpin.IsEnabled = false;
                else
                {
                    sizeSpin.IsEnabled = true;
                    if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_ENDPOS))
                        sizeSpin.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_ENDPOS) * 100;
                    else
                        sizeSpin.IsDontCare = true;
                }
            }

            var distanceSlider = panel.Find("IDC_ReflectionDistanceSlider", true) as Slider;
            if (distanceSlider != null)
            {
                // Distance and blur radius are shown unscaled.
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_DISTANCE))
                    distanceSlider.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_DISTANCE);
                else
                    distanceSlider.IsDontCare = true;
            }
            var distanceSpin = panel.Find("IDC_ReflectionDistanceSpin", true) as Spin;
            if (distanceSpin != null)
            {
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_DISTANCE))
                    distanceSpin.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_DISTANCE);
                else
                    distanceSpin.IsDontCare = true;
            }

            var blurSlider = panel.Find("IDC_ReflectionBlurSlider", true) as Slider;
            if (blurSlider != null)
            {
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_BLURRAD))
                    blurSlider.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_BLURRAD);
                else
                    blurSlider.IsDontCare = true;
            }
            var blurSpin = panel.Find("IDC_ReflectionBlurSpin", true) as Spin;
            if (blurSpin != null)
            {
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_BLURRAD))
                    blurSpin.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_ReflectionEFF_BLURRAD);
                else
                    blurSpin.IsDontCare = true;
            }

            set = null;
        }
    }
}
