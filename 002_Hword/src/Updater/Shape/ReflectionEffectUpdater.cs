/*
 * Fills a panel's reflection controls from the selected shape's flat shape-property set. A chart
 * selection disables the whole panel and stops. Otherwise the panel is made visible and disabled,
 * then re-enabled only when item 586 holds a positive integer. After that, four slider/spin pairs
 * (alpha, size, distance, blur) receive their items unscaled; each pair is set to 0 and marked
 * don't-care when its item is missing.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;

using TalretecOfficeModule;
using HwordAppModule;

using Hword.Util;

using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// Holds no fields; each OnUpdate call reads a fresh parameter set from the UI helper.
    /// </summary>
    class ReflectionEffectUpdater : HwordUpdater
    {
        #region public member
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

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return;
            }

            HwordMarkerProxy marker = frame.Marker;
            SelectionType stype = marker.GetSelectionType();
            // For a chart selection the panel is only disabled; its visibility and control values
            // are left as they were.
            if (SelectionType.hspst_chart == stype)
            {
                linear.IsEnabled = false;
                return;
            }

            // Visibility is forced on and the panel disabled before any parameter is read, so each
            // early return below leaves the panel visible but disabled.
            linear.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            linear.IsEnabled = false;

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

            // A missing item 586 returns before any reflection control is written.
            if (!item_set.ItemExist(586))
            {
                return;
            }

            int effect_mask = item_set.GetInt(586);
            if (effect_mask > 0)
            {
                linear.IsEnabled = true;
            }

            // Each value is copied as stored, with no scaling, unlike the chart alpha in the glow
            // and shadow updaters. A stored 50 shows as 50.
            bool is_dontcare_value = true;
            float reflection_alpha = 0;
            if (item_set.ItemExist(ShapeConst.RD_REFLECT_ALPHA))
            {
                reflection_alpha = item_set.GetFloat(ShapeConst.RD_REFLECT_ALPHA);
                is_dontcare_value = false;
            }

            var alpha_slider = linear.Find("IDC_ReflectionAlphaSlider") as Slider;
            if (null != alpha_slider)
            {
                alpha_slider.Value = reflection_alpha;
                alpha_slider.IsDontCare = is_dontcare_value;
            }

            var alpha_spin = linear.Find("IDC_ReflectionAlphaSpin") as Spin;
            if (null != alpha_spin)
            {
                alpha_spin.Value = reflection_alpha;
                alpha_spin.IsDontCare = is_dontcare_value;
            }

            // The don't-care flag is reset before each item so a missing size does not inherit the
            // alpha result, and each later pair starts the same way.
            is_dontcare_value = true;
            float reflection_size = 0;
            if (item_set.ItemExist(ShapeConst.RD_REFLECT_SIZE))
            {
                reflection_size = item_set.GetFloat(ShapeConst.RD_REFLECT_SIZE);
                is_dontcare_value = false;
            }

            var size_slider = linear.Find("IDC_ReflectionSizeSlider") as Slider;
            if (null != size_slider)
            {
                size_slider.Value = reflection_size;
                size_slider.IsDontCare = is_dontcare_value;
            }

            var size_spin = linear.Find("IDC_ReflectionSizeSpin") as Spin;
            if (null != size_spin)
            {
                size_spin.Value = reflection_size;
                size_spin.IsDontCare = is_dontcare_value;
            }

            // The distance controls read the RD_REFLECT_OFFSET item; the control ids say distance
            // but the key is the offset item.
            is_dontcare_value = true;
            float reflection_distance = 0;
            if (item_set.ItemExist(ShapeConst.RD_REFLECT_OFFSET))
            {
                reflection_distance = item_set.GetFloat(ShapeConst.RD_REFLECT_OFFSET);
                is_dontcare_value = false;
            }

            var distance_slider = linear.Find("IDC_ReflectionDistanceSlider") as Slider;
            if (null != distance_slider)
            {
                distance_slider.Value = reflection_distance;
                distance_slider.IsDontCare = is_dontcare_value;
            }

            var distance_spin = linear.Find("IDC_ReflectionDistanceSpin") as Spin;
            if (null != distance_spin)
            {
                distance_spin.Value = reflection_distance;
                distance_spin.IsDontCare = is_dontcare_value;
            }

            // Blur follows the same pattern: the stored value when present, otherwise 0 with
            // don't-care set.
            is_dontcare_value = true;
            float reflection_blur = 0;
            if (item_set.ItemExist(ShapeConst.RD_REFLECT_BLUR))
            {
                reflection_blur = item_set.GetFloat(ShapeConst.RD_REFLECT_BLUR);
                is_dontcare_value = false;
            }

            var blur_slider = linear.Find("IDC_ReflectionBlurSlider") as Slider;
            if (null != blur_slider)
            {
                blur_slider.Value = reflection_blur;
                blur_slider.IsDontCare = is_dontcare_value;
            }

            var blur_spin = linear.Find("IDC_ReflectionBlurSpin") as Spin;
            if (null != blur_spin)
            {
                blur_spin.Value = reflection_blur;
                blur_spin.IsDontCare = is_dontcare_value;
            }

            // The set is disposed only after all four pairs have been written.
            item_set.Dispose();
            item_set = null;
        }
        #endregion
    }
}
