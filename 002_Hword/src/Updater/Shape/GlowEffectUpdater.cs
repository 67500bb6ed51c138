/*
 * Fills a panel's glow-effect controls from the current selection's glow properties, using one of
 * two sources. OnUpdate reads the active frame's selection type. Chart selections go to
 * ChartGlowEffect, which reads a nested glow set from the chart shape-property parameter set;
 * every other selection goes to ShapeGlowEffect, which reads flat items from the shape-property
 * set. Both paths find controls by id inside the panel and skip any that are not found. They
 * attach the current colour scheme to the colour they show and mark a slider or spin as don't-care
 * when its item is missing.
 */
using System.Data.Common;
using System.Windows;
using System.Windows.Media;

using TalretecParameterSetModule;

using Talretec.Office.Util;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;

using TalretecOfficeModule;
using HwordAppModule;

using Hword.Util;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// Holds no fields; each update re-reads the parameter sets from the UI helper, so what the
    /// controls show depends only on the selection at call time.
    /// </summary>
    class GlowEffectUpdater : HwordUpdater
    {
        #region private member
        /// <summary>
        /// 차트가 선택되어 있는 경우 글로우 효과 업데이트
        /// </summary>
        /// <param name="linear"></param>
        private void ChartGlowEffect(Linear linear)
        {
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (null == uiHelper)
            {
                return;
            }

            var sub_widget = linear.Find("IDC_GlowEffectSubPanel") as Widget;
            if (null == sub_widget)
            {
                return;
            }

            TalretecParameterSet item_set = uiHelper.GetParameterSet(ParameterType.hscrat_shape_property_chart, -1, -1);
            // The chart set must contain a glow item. Otherwise the sub panel is disabled, the
            // whole panel is passed to DonCareMaker.Set, and the method returns.
            if (null == item_set || !item_set.ItemExist(ShapeConst.GLOW_EFFECT))
            {
                sub_widget.IsEnabled = false;
                DonCareMaker.Set(linear);
                return;
            }

            // The sub panel is enabled as soon as the glow item exists, before its subset is read.
            // A null subset therefore leaves the sub panel enabled while still handing the panel
            // to DonCareMaker.Set.
            sub_widget.IsEnabled = true;

            TalretecParameterSet glow_set = item_set.GetItemSet(ShapeConst.GLOW_EFFECT);
            if (null == glow_set)
            {
                DonCareMaker.Set(linear);
                return;
            }

            var color_btn = linear.Find("IDC_GlowColorButton") as ColorButton;
            // The presence check and the set read both use the colour key.
            if (glow_set.ItemExist(ShapeConst.SB_COLOR1))
            {
                // The colour subset is disposed right after conversion; only the ColorInfo built
                // from it is used afterwards.
                TalretecParameterSet color_set = glow_set.GetItemSet(ShapeConst.SB_COLOR1);
                ColorInfo color_info = ParameterSetUtil.ToColorInfo(color_set);

                color_set.Dispose();
                color_set = null;

                // The colour scheme is fetched separately. When it is unavailable, color_scheme
                // stays null, and null is what ColorSchemeRef receives.
                TalretecParameterSet scheme_set = uiHelper.GetParameterSet(ParameterType.hscrat_color_scheme, -1, -1);
                ColorScheme color_scheme = null;
                if (null != scheme_set)
                {
                    color_scheme = scheme_set.ToColorScheme();
                    scheme_set.Dispose();
                    scheme_set = null;
                }

                color_info.ColorSchemeRef = color_scheme;

                if (null != color_btn)
                {
                    color_btn.ColorInfo = color_info;
                }

                var color_picker = linear.Find("IDC_GlowColorPicker") as ColorPicker;
                if (null != color_picker)
                {
                    color_picker.CurrentColor = color_info;
                }
            }
            else
            {
                // Without a colour item only the button is marked don't-care; the picker keeps the
                // colour it already showed.
                if (null != color_btn)
                {
                    color_btn.IsDontCare = true;
                }
            }

            // The chart set stores alpha as a fraction, which is scaled here to a percentage, so
            // 0.35 becomes 35. A missing item shows 0 and marks both the slider and the spin
            // don't-care.
            bool is_dontcare_value = true;
            float glow_alpha = 0.0f;
            if (glow_set.ItemExist(ShapeConst.SB_ALPHA))
            {
                glow_alpha = glow_set.GetFloat(ShapeConst.SB_ALPHA) * 100;
                is_dontcare_value = false;
            }

            var alpha_slider = linear.Find("IDC_GlowAlphaSlider") as Slider;
            if (null != alpha_slider)
            {
                alpha_slider.Value = glow_alpha;
                alpha_slider.IsDontCare = is_dontcare_value;
            }

            var alpha_spin = linear.Find("IDC_GlowAlphaSpin") as Spin;
            if (null != alpha_spin)
            {
                alpha_spin.Value = glow_alpha;
                alpha_spin.IsDontCare = is_dontcare_value;
            }

            // The don't-care flag is reset before the size item so a missing alpha does not carry
            // over to the size pair. GL_RAD is shown unscaled.
            is_dontcare_value = true;
            float glow_base_pt = 0.0f;
            if (glow_set.ItemExist(ShapeConst.GL_RAD))
            {
                glow_base_pt = glow_set.GetFloat(ShapeConst.GL_RAD);
                is_dontcare_value = false;
            }

            var size_slider = linear.Find("IDC_GlowSizeSlider") as Slider;
            if (null != size_slider)
            {
                size_slider.Value = glow_base_pt;
                size_slider.IsDontCare = is_dontcare_value;
            }

            var size_spin = linear.Find("IDC_GlowSizeSpin") as Spin;
            if (null != size_spin)
            {
                size_spin.Value = glow_base_pt;
                size_spin.IsDontCare = is_dontcare_value;
            }

            // The glow subset and then its parent set are disposed once all controls have been
            // written.
            glow_set.Dispose();
            glow_set = null;

            item_set.Dispose();
            item_set = null;
        }

        /// <summary>
        /// 쉐이프가 선택되어 있는 경우 글로우 효과 업데이트
        /// </summary>
        /// <param name="widget"></param>
        private void ShapeGlowEffect(Widget widget)
        {
            // Unlike the chart path, this path takes the UI helper from the active frame's proxy
            // and reads flat items from the shape-property set.
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (null == frame)
            {
                return;
            }

            if (!(widget is Linear))
            {
                return;
            }

            Linear linear = widget as Linear;

            var sub_widget = linear.Find("IDC_GlowEffectSubPanel") as Widget;
            if (null == sub_widget)
            {
                return;
            }

            // The sub panel starts disabled, so each early return below leaves it disabled. It is
            // enabled only when item 592 holds a positive integer.
            sub_widget.IsEnabled = false;

            HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();
            if (null == uiHelper)
            {
                return;
            }

            TalretecParameterSet item_set = uiHelper.GetParameterSet(ParameterType.hscrat_shape_property, -1, -1);
            if (null == item_set)
            {
                return;
            }

            // When item 592 is absent the method returns before any glow control is written.
            if (!item_set.ItemExist(592))
            {
                return;
            }

            int effect_mask = item_set.GetInt(592);
            if (effect_mask > 0)
            {
                sub_widget.IsEnabled = true;
            }

            var alpha_slider = linear.Find("IDC_GlowAlphaSlider") as Slider;
            var alpha_spin = linear.Find("IDC_GlowAlphaSpin") as Spin;
            var color_btn = linear.Find("IDC_GlowColorButton") as ColorButton;

            if (item_set.ItemExist(ShapeConst.OUTLINE_GLOW))
            {
                // The glow colour comes from OUTLINE_GLOW and is converted with
                // HwordParameterSetUtil, whereas the chart path uses ParameterSetUtil.
                TalretecParameterSet color_set = item_set.GetItemSet(ShapeConst.OUTLINE_GLOW);
                ColorInfo color_info = HwordParameterSetUtil.ToColorInfo(color_set);

                color_set.Dispose();
                color_set = null;

                TalretecParameterSet scheme_set = uiHelper.GetParameterSet(ParameterType.hscrat_color_scheme, -1, -1);
                ColorScheme color_scheme = null;
                if (null != scheme_set)
                {
                    color_scheme = scheme_set.ToColorScheme();

                    scheme_set.Dispose();
                    scheme_set = null;
                }

                color_info.ColorSchemeRef = color_scheme;

                // Alpha is derived from the colour's ARGB alpha byte and inverted into a
                // percentage: A=255 gives 0, A=0 gives 100, and A=128 gives 100 - 12800/255 ≈
                // 49.8.
                Color sv_color = color_info.Argb;
                double glow_alpha = sv_color.A;
                glow_alpha = 100 - glow_alpha * 100 / 255;

                if (null != alpha_slider)
                {
                    alpha_slider.Value = glow_alpha;
                }

                if (null != alpha_spin)
                {
                    alpha_spin.Value = glow_alpha;
                }

                // The colour effect is cleared only after the alpha has been taken, and before the
                // colour reaches the button and picker.
                color_info.ColorEffect = null;
                if (null != color_btn)
                {
                    color_btn.ColorInfo = color_info;
                }

                var color_picker = linear.Find("IDC_GlowColorPicker") as ColorPicker;
                if (null != color_picker)
                {
                    color_picker.CurrentColor = color_info;
                }
            }
            else
            {
                // Without a glow colour, all three colour-derived controls are marked don't-care
                // and their values are not changed.
                if (null != alpha_slider)
                {
                    alpha_slider.IsDontCare = true;
                }

                if (null != alpha_spin)
                {
                    alpha_spin.IsDontCare = true;
                }

                if (null != color_btn)
                {
                    color_btn.IsDontCare = true;
                }
            }

            // Size comes from RD_GLOW_SIZE unscaled. If the item is missing, both size controls
            // show 0 and are marked don't-care.
            bool is_dontcare_value = true;
            float glow_base_pt = 0.0f;
            if (item_set.ItemExist(ShapeConst.RD_GLOW_SIZE))
            {
                glow_base_pt = item_set.GetFloat(ShapeConst.RD_GLOW_SIZE);
                is_dontcare_value = false;
            }

            var size_slider = linear.Find("IDC_GlowSizeSlider") as Slider;
            if (null != size_slider)
            {
                size_slider.Value = glow_base_pt;
                size_slider.IsDontCare = is_dontcare_value;
            }

            var size_spin = linear.Find("IDC_GlowSizeSpin") as Spin;
            if (null != size_spin)
            {
                size_spin.Value = glow_base_pt;
                size_spin.IsDontCare = is_dontcare_value;
            }

            item_set.Dispose();
            item_set = null;
        }
        #endregion

        #region protected member

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            if (!(widget is Linear))
            {
                return;
            }

            Linear linear = widget as Linear;

            // The active frame's marker supplies the selection type. Only hspst_chart goes to the
            // chart path; every other type goes to the shape path.
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = frame.Marker;
            SelectionType stype = marker.GetSelectionType();
            if (SelectionType.hspst_chart == stype)
            {
                ChartGlowEffect(linear);
            }
            else
            {
                ShapeGlowEffect(widget);
            }
        }
        #endregion
    }
}
