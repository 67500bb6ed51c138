/*
 * Fills a panel's shadow controls from the current selection. OnUpdate picks a chart path or a
 * shape path from the active frame's selection type. The chart path reads a nested shadow set from
 * the chart shape-property set and writes colour, alpha, blur, size, skew, distance and angle
 * without setting don't-care flags on the sliders and spins. The shape path reads flat items from
 * the shape-property set and derives alpha from the shadow colour. It marks controls don't-care
 * when items are missing and leaves the size and skew values untouched when the shadow-off item
 * equals 1.
 */
using System.Data.Common;
using System.Windows;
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
    /// Holds no fields; both paths find controls by id under the panel and skip any that are not
    /// found.
    /// </summary>
    class ShadowEffectUpdater : HwordUpdater
    {
        #region private member

        /// <summary>
        /// 차트인 경우 쉐이도우 효과 업데이트
        /// </summary>
        /// <param name="linear"></param>
        private void ChartShadowEffectUpdater(Linear linear)
        {
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (null == uiHelper)
            {
                return;
            }

            var sub_widget = linear.Find("IDC_ShadowEffectSubPanel") as Widget;
            if (sub_widget == null)
            {
                return;
            }

            TalretecParameterSet item_set = uiHelper.GetParameterSet(ParameterType.hscrat_shape_property_chart, -1, -1);
            // A chart set without a shadow item disables the sub panel, passes the panel to
            // DonCareMaker.Set, and returns.
            if (item_set == null || !item_set.ItemExist(ShapeConst.SHADOW_EFFECT))
            {
                sub_widget.IsEnabled = false;
                DonCareMaker.Set(linear);
                return;
            }

            // The sub panel is enabled once the shadow item exists, even if its subset then turns
            // out to be null.
            sub_widget.IsEnabled = true;

            TalretecParameterSet shadow_set = item_set.GetItemSet(ShapeConst.SHADOW_EFFECT);
            if (shadow_set == null)
            {
                DonCareMaker.Set(linear);
                return;
            }

            int preset = 0;
            if (shadow_set.ItemExist(ShapeConst.SB_PRESET))
            {
                preset = (int)shadow_set.GetUInt(ShapeConst.SB_PRESET);
            }

            // Colour is written only when SB_COLOR1 exists. With no colour item, the button and
            // picker keep their current colour and are not marked don't-care.
            if (shadow_set.ItemExist(ShapeConst.SB_COLOR1))
            {
                // The chart path converts the colour subset with ParameterSetUtil, while the shape
                // path uses HwordParameterSetUtil.
                TalretecParameterSet color_set = shadow_set.GetItemSet(ShapeConst.SB_COLOR1);
                ColorInfo color_info = ParameterSetUtil.ToColorInfo(color_set);

                // The scheme set is fetched while the colour subset is still open. The colour
                // subset is disposed only after both controls have received the colour, and a
                // missing scheme leaves ColorSchemeRef null.
                TalretecParameterSet scheme_set = uiHelper.GetParameterSet(ParameterType.hscrat_color_scheme, -1, -1);
                ColorScheme color_scheme = null;
                if (null != scheme_set)
                {
                    color_scheme = scheme_set.ToColorScheme();
                    scheme_set.Dispose();
                    scheme_set = null;
                }

                color_info.ColorSchemeRef = color_scheme;

                var color_btn = linear.Find("IDC_ShadowColorButton") as ColorButton;
                if (null != color_btn)
                {
                    color_btn.ColorInfo = color_info;
                }

                var color_picker = linear.Find("IDC_ShadowColorPicker") as ColorPicker;
                if (null != color_picker)
                {
                    color_picker.CurrentColor = color_info;
                }

                color_set.Dispose();
                color_set = null;
            }

            // SB_ALPHA is stored as a fraction and shown as a percentage, so 0.5 becomes 50. The
            // chart path sets no don't-care flags, so a missing item simply shows 0.
            float shadow_alpha = 0.0f;
            if (shadow_set.ItemExist(ShapeConst.SB_ALPHA))
            {
                shadow_alpha = shadow_set.GetFloat(ShapeConst.SB_ALPHA) * 100;
            }

            var alpha_slider = linear.Find("IDC_ShadowAlphaSlider") as Slider;
            if (null != alpha_slider)
            {
                alpha_slider.Value = shadow_alpha;
            }

            var alpha_spin = linear.Find("IDC_ShadowAlphaSpin") as Spin;
            if (null != alpha_spin)
            {
                alpha_spin.Value = shadow_alpha;
            }

            // Blur, skew, distance and angle are copied unscaled; alpha and size are the only
            // values multiplied by 100.
            float shadow_blur = 0.0f;
            if (shadow_set.ItemExist(ShapeConst.SB_BLUR))
            {
                shadow_blur = shadow_set.GetFloat(ShapeConst.SB_BLUR);
            }

            var blur_slider = linear.Find("IDC_ShadowBlurSlider") as Slider;
            if (null != blur_slider)
            {
                blur_slider.Value = shadow_blur;
            }

            var blur_spin = linear.Find("IDC_ShadowBlurSpin") as Spin;
            if (null != blur_spin)
            {
                blur_spin.Value = shadow_blur;
            }

            // Size is scaled like alpha, so a stored 1.0 shows as 100.
            float shadow_size = 0.0f;
            if (shadow_set.ItemExist(ShapeConst.SH_SIZE))
            {
                shadow_size = shadow_set.GetFloat(ShapeConst.SH_SIZE) * 100;
            }

            var size_slider = linear.Find("IDC_ShadowSizeSlider") as Slider;
            if (null != size_slider)
            {
                size_slider.Value = shadow_size;
            }

            var size_spin = linear.Find("IDC_ShadowSizeSpin") as Spin;
            if (null != size_spin)
            {
                size_spin.Value = shadow_size;
            }

            float shadow_skew = 0.0f;
            if (shadow_set.ItemExist(ShapeConst.SH_SKW))
            {
                shadow_skew = shadow_set.GetFloat(ShapeConst.SH_SKW);
            }

            var skew_slider = linear.Find("IDC_ShadowSkewSlider") as Slider;
            if (null != skew_slider)
            {
                skew_slider.Value = shadow_skew;
            }

            var skew_spin = linear.Find("IDC_ShadowSkewSpin") as Spin;
            if (null != skew_spin)
            {
                skew_spin.Value = shadow_skew;
            }

            float shadow_distance = 0.0f;
            if (shadow_set.ItemExist(ShapeConst.SH_DST))
            {
                shadow_distance = shadow_set.GetFloat(ShapeConst.SH_DST);
            }

            var distance_slider = linear.Find("IDC_ShadowDistanceSlider") as Slider;
            if (null != distance_slider)
            {
                distance_slider.Value = shadow_distance;
            }

            var distance_spin = linear.Find("IDC_ShadowDistanceSpin") as Spin;
            if (null != distance_spin)
            {
                distance_spin.Value = shadow_distance;
            }

            float shadow_angle = 0.0f;
            if (shadow_set.ItemExist(ShapeConst.SH_ANG))
            {
                shadow_angle = shadow_set.GetFloat(ShapeConst.SH_ANG);
            }

            var angle_slider = linear.Find("IDC_ShadowAngleSlider") as Slider;
            if (null != angle_slider)
            {
                angle_slider.Value = shadow_angle;
            }

            var angle_spin = linear.Find("IDC_ShadowAngleSpin") as Spin;
            if (null != angle_spin)
            {
                angle_spin.Value = shadow_angle;
            }

            // The shadow subset is disposed before its parent set, after every control has been
            // written.
            shadow_set.Dispose();
            shadow_set = null;

            item_set.Dispose();
            item_set = null;
        }

        /// <summary>
        /// 쉐이프인 경우 쉐이도우 효과 업데이트
        /// </summary>
        /// <param name="widget"></param>
        private void ShapeShadowEffectUpdater(Widget widget)
        {
            // The UI helper comes from HwordFrame.GetUIHelper, the same source as the chart path,
            // but the values come from the flat shape-property set.
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();

            if (null == uiHelper)
            {
                return;
            }

            if (!(widget is Linear))
            {
                return;
            }

            Linear linear = widget as Linear;

            // The sub panel is looked up on widget, which is the same object as linear.
            var sub_widget = widget.Find("IDC_ShadowEffectSubPanel") as Widget;
            if (null == sub_widget)
            {
                return;
            }

            // The sub panel starts disabled, so each early return below leaves it disabled. Only a
            // positive EFFECT_MASK value enables it.
            sub_widget.IsEnabled = false;

            TalretecParameterSet item_set = uiHelper.GetParameterSet(ParameterType.hscrat_shape_property, -1, -1);
            if (null == item_set)
            {
                return;
            }

            // Without EFFECT_MASK the method stops before any shadow control is written.
            if (!item_set.ItemExist(ShapeConst.EFFECT_MASK))
            {
                return;
            }

            int effect_mask = item_set.GetInt(ShapeConst.EFFECT_MASK);
            if (effect_mask > 0)
            {
                sub_widget.IsEnabled = true;
            }

            var alpha_slider = linear.Find("IDC_ShadowAlphaSlider") as Slider;
            var alpha_spin = linear.Find("IDC_ShadowAlphaSpin") as Spin;
            var color_btn = linear.Find("IDC_ShadowColorButton") as ColorButton;

            // The shadow colour comes from OUTLINE_SHADOW, and its subset is disposed right after
            // conversion. The colour scheme is attached separately and is null when the scheme set
            // is unavailable.
            if (item_set.ItemExist(ShapeConst.OUTLINE_SHADOW))
            {
                TalretecParameterSet color_set = item_set.GetItemSet(ShapeConst.OUTLINE_SHADOW);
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

                // Alpha is the colour's alpha byte inverted into a percentage: A=255 gives 0, and
                // A=51 gives 100 - 5100/255 = 80.
                System.Windows.Media.Color sv_color = color_info.Argb;
                double shadow_alpha = sv_color.A;
                shadow_alpha = 100 - shadow_alpha * 100 / 255;

                if (null != alpha_slider)
                {
                    alpha_slider.Value = shadow_alpha;
                }

                if (null != alpha_spin)
                {
                    alpha_spin.Value = shadow_alpha;
                }

                // The colour effect is removed after the alpha is taken and before the colour is
                // handed to the button and picker.
                color_info.ColorEffect = null;
                if (null != color_btn)
                {
                    color_btn.ColorInfo = color_info;
                }

                var color_picker = linear.Find("IDC_ShadowColorPicker") as ColorPicker;
                if (null != color_picker)
                {
                    color_picker.CurrentColor = color_info;
                }
            }
            else
            {
                // Without a shadow colour, the alpha pair and the colour button are marked
                // don't-care and keep their current values.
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

            // Blur is shown unscaled. A missing item shows 0 with don't-care set.
            bool is_dontcare_value = true;
            float shadow_blur = 0.0f;
            if (item_set.ItemExist(ShapeConst.RD_SHADOW_BLUR))
            {
                shadow_blur = item_set.GetFloat(ShapeConst.RD_SHADOW_BLUR);
                is_dontcare_value = false;
            }

            var blur_slider = linear.Find("IDC_ShadowBlurSlider") as Slider;
            if (null != blur_slider)
            {
                blur_slider.Value = shadow_blur;
                blur_slider.IsDontCare = is_dontcare_value;
            }

            var blur_spin = linear.Find("IDC_ShadowBlurSpin") as Spin;
            if (null != blur_spin)
            {
                blur_spin.Value = shadow_blur;
                blur_spin.IsDontCare = is_dontcare_value;
            }

            // RD_SHADOW_OFF counts as set only when it equals exactly 1; an absent item or any
            // other value leaves is_off false.
            bool is_off = false;
            if (item_set.ItemExist(ShapeConst.RD_SHADOW_OFF))
            {
                is_off = item_set.GetUInt(ShapeConst.RD_SHADOW_OFF) == 1 ? true : false;
            }

            is_dontcare_value = true;
            float shadow_size = 0.0f;
            // Size is scaled by 100, so a stored 0.8 shows as 80.
            if (item_set.ItemExist(ShapeConst.RD_SHADOW_SIZE))
            {
                shadow_size = item_set.GetFloat(ShapeConst.RD_SHADOW_SIZE) * 100;
                is_dontcare_value = false;
            }

            var size_slider = linear.Find("IDC_ShadowSizeSlider") as Slider;
            if (null != size_slider)
            {
                // When is_off is true the size value is not written but the don't-care flag still
                // is, so the control keeps its previous number.
                if (false == is_off)
                {
                    size_slider.Value = shadow_size;
                }

                size_slider.IsDontCare = is_dontcare_value;
            }

            var size_spin = linear.Find("IDC_ShadowSizeSpin") as Spin;
            if (null != size_spin)
            {
                if (false == is_off)
                {
                    size_spin.Value = shadow_size;
                }
                size_spin.IsDontCare = is_dontcare_value;
            }

            is_dontcare_value = true;
            float shadow_skew = 0.0f;
            if (item_set.ItemExist(ShapeConst.RD_SHADOW_KX))
            {
                // Skew is read with GetInt and widened to float, unlike the other items here,
                // which use GetFloat.
                shadow_skew = item_set.GetInt(ShapeConst.RD_SHADOW_KX);
                is_dontcare_value = false;
            }

            var skew_slider = linear.Find("IDC_ShadowSkewSlider") as Slider;
            if (null != skew_slider)
            {
                // Skew follows the same rule as size: its value is skipped while is_off is true,
                // and only the don't-care flag is updated.
                if (false == is_off)
                {
                    skew_slider.Value = shadow_skew;
                }

                skew_slider.IsDontCare = is_dontcare_value;
            }

            var skew_spin = linear.Find("IDC_ShadowSkewSpin") as Spin;
            if (null != skew_spin)
            {
                if (false == is_off)
                {
                    skew_spin.Value = shadow_skew;
                }
                skew_spin.IsDontCare = is_dontcare_value;
            }

            // Distance and angle are written whether or not is_off is set.
            is_dontcare_value = true;
            float shadow_distance = 0.0f;
            if (item_set.ItemExist(ShapeConst.RD_SHADOW_DIST))
            {
                shadow_distance = item_set.GetFloat(ShapeConst.RD_SHADOW_DIST);
                is_dontcare_value = false;
            }

            var distance_slider = linear.Find("IDC_ShadowDistanceSlider") as Slider;
            if (null != distance_slider)
            {
                distance_slider.Value = shadow_distance;
                distance_slider.IsDontCare = is_dontcare_value;
            }

            var distance_spin = linear.Find("IDC_ShadowDistanceSpin") as Spin;
            if (null != distance_spin)
            {
                distance_spin.Value = shadow_distance;
                distance_spin.IsDontCare = is_dontcare_value;
            }

            is_dontcare_value = true;
            float shadow_angle = 0.0f;
            if (item_set.ItemExist(ShapeConst.RD_SHADOW_ANGLE))
            {
                shadow_angle = item_set.GetFloat(ShapeConst.RD_SHADOW_ANGLE);
                is_dontcare_value = false;
            }

            var angle_slider = linear.Find("IDC_ShadowAngleSlider") as Slider;
            if (null != angle_slider)
            {
                angle_slider.Value = shadow_angle;
                angle_slider.IsDontCare = is_dontcare_value;
            }

            var angle_spin = linear.Find("IDC_ShadowAngleSpin") as Spin;
            if (null != angle_spin)
            {
                angle_spin.Value = shadow_angle;
                angle_spin.IsDontCare = is_dontcare_value;
            }
            // The flat set is disposed after the last angle control has been written.
            item_set.Dispose();
            item_set = null;
        }
        #endregion

        #region protected member
        /// <summary>
        /// Only a Linear panel is handled, and nothing happens without an active frame.
        /// </summary>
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

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return;
            }

            // Only hspst_chart goes to the chart path; every other selection type goes to the
            // shape path.
            HwordMarkerProxy marker = frame.Marker;
            SelectionType stype = marker.GetSelectionType();
            if (SelectionType.hspst_chart == stype)
            {
                ChartShadowEffectUpdater(linear);
            }
            else
            {
                ShapeShadowEffectUpdater(widget);
            }
        }
        #endregion
    }
}
