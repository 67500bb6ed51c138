using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HslAppModule;
using Talretec.Office.Util;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 倒角 - 顶端的更新应用类
    /// </summary>
    internal class ShapeBevelTopUpdater : HslUpdater
    {
        /// <summary>
        /// Runs on each refresh of the top-bevel group box; any other widget type is ignored.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            GroupBox panel = widget as GroupBox;
            if (panel == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            // The top-bevel width and height come from the frame's property cache, read again on
            // every update.
            TalretecParameterSet parameter = frame.PropertyCache.GetBevelSet(ParameterType.ParamBevelTop);
            // No top-bevel set means the selection has no common bevel, so the panel is shown as
            // don't-care and the effect sub-panel is disabled.
            if (parameter == null)
            {
                if (panel.Find("IDC_BevelTopEffectSubPanel", true) != null)
                {
                    // This only happens when the sub-panel is present; without it, the widgets
                    // keep their previous state.
                    DonCareMaker.Set(widget);
                    (panel.Find("IDC_BevelTopEffectSubPanel", true) as Widget).IsEnabled = false;
                }
                return;
            }
            else
            {
                // The sub-panel is enabled again as soon as a set exists, even if the set ID check
                // below rejects it.
                if (panel.Find("IDC_BevelTopEffectSubPanel", true) != null)
                    (panel.Find("IDC_BevelTopEffectSubPanel", true) as Widget).IsEnabled = true;
                // Only a top/bottom bevel set carries width and height items; any other set leaves
                // the controls unchanged.
                if (parameter.GetSetID() != (int)ParameterSetId.Topbottomset)
                {
                    parameter = null;
                    return;
                }
            }

            if (parameter != null)
            {
                //宽度
                Slider widthSlider = panel.Find("IDC_BevelTopWidthSlider", true) as Slider;
                // The slider and the spin are filled separately, so a layout with only one of them
                // still works.
                if (widthSlider != null)
                {
                    // A missing item means the selected shapes differ in width, so the control
                    // shows don't-care and gets no value.
                    if (parameter.ItemExist((int)ParameterNameId.Width))
                        widthSlider.Value = parameter.GetFloat((int)ParameterNameId.Width);
                    else
                        widthSlider.IsDontCare = true;
                }

                Spin widthSpin = panel.Find("IDC_BevelTopWidthSpin", true) as Spin;
                if (widthSpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Width))
                        widthSpin.Value = parameter.GetFloat((int)ParameterNameId.Width);
                    else
                        widthSpin.IsDontCare = true;
                }

                //高度
                Slider heightSlider = panel.Find("IDC_BevelTopHeightSlider", true) as Slider;
                if (heightSlider != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Height))
                        heightSlider.Value = parameter.GetFloat((int)ParameterNameId.Height);
                    else
                        heightSlider.IsDontCare = true;
                }

                Spin heightSpin = panel.Find("IDC_BevelTopHeightSpin", true) as Spin;
                if (heightSpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Height))
                        heightSpin.Value = parameter.GetFloat((int)ParameterNameId.Height);
                    else
                        heightSpin.IsDontCare = true;
                }
            }

            parameter = null;
        }
    }

    /// <summary>
    /// 倒角 - 底端的更新应用类
    /// </summary>
    internal class ShapeBevelBottomUpdater : HslUpdater
    {
        /// <summary>
        /// Mirrors the top-bevel updater, but for the bottom bevel and its own control IDs.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            GroupBox panel = widget as GroupBox;
            if (panel == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            TalretecParameterSet parameter = frame.PropertyCache.GetBevelSet(ParameterType.ParamBevelBottom);
            // With no bottom-bevel set, the panel becomes don't-care and the bottom effect
            // sub-panel is disabled.
            if (parameter == null)
            {
                if (panel.Find("IDC_BevelBottomEffectSubPanel", true) != null)
                {
                    DonCareMaker.Set(widget);
                    (panel.Find("IDC_BevelBottomEffectSubPanel", true) as Widget).IsEnabled = false;
                }
                return;
            }
            else
            {
                if (panel.Find("IDC_BevelBottomEffectSubPanel", true) != null)
                    (panel.Find("IDC_BevelBottomEffectSubPanel", true) as Widget).IsEnabled = true;
                // As with the top bevel, the sub-panel is re-enabled before the set ID is checked.
                if (parameter.GetSetID() != (int)ParameterSetId.Topbottomset)
                {
                    parameter = null;
                    return;
                }
            }

            if (parameter != null)
            {
                //宽度
                Slider widthSlider = panel.Find("IDC_BevelBottomWidthSlider", true) as Slider;
                if (widthSlider != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Width))
                        widthSlider.Value = parameter.GetFloat((int)ParameterNameId.Width);
                    else
                        widthSlider.IsDontCare = true;
                }

                Spin widthSpin = panel.Find("IDC_BevelBottomWidthSpin", true) as Spin;
                if (widthSpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Width))
                        widthSpin.Value = parameter.GetFloat((int)ParameterNameId.Width);
                    else
                        widthSpin.IsDontCare = true;
                }

                //高度
                Slider heightSlider = panel.Find("IDC_BevelBottomHeightSlider", true) as Slider;
                if (heightSlider != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Height))
                        heightSlider.Value = parameter.GetFloat((int)ParameterNameId.Height);
                    else
                        heightSlider.IsDontCare = true;
                }

                Spin heightSpin = panel.Find("IDC_BevelBottomHeightSpin", true) as Spin;
                if (heightSpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Height))
                        heightSpin.Value = parameter.GetFloat((int)ParameterNameId.Height);
                    else
                        heightSpin.IsDontCare = true;
                }
            }

            parameter = null;
        }
    }

    /// <summary>
    /// The depth widget is enabled only when the selected chart form reports -1, and disabled for
    /// any other value.
    /// </summary>
    internal class Shape3DDepthUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            // The value comes fresh from the UI helper on each refresh, so the enabled state
            // follows the current selection.
            widget.IsEnabled = (uiHelper.GetSelectedChartForm() == -1 ? true : false);
        }
    }

    /// <summary>
    /// 3D格式 - 让扶手的更新应用类
    /// </summary>
    internal class ShapeExtrusionHeightUpdater : HslUpdater
    {
        /// <summary>
        /// Item ID read from the 3D shape set for the extrusion height value.
        /// </summary>
        private const int ExtrusionHeightItemId = 40964;

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            // The same updater serves both a slider and a spin; whichever cast succeeds is the one
            // that is filled.
            Slider slider = widget as Slider;
            Spin spin = widget as Spin;
            if (slider == null && spin == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            TalretecParameterSet parameter = frame.PropertyCache.GetSp3DSet(ParameterType.ParamExtrusionHeight);
            // Any set other than a 3D shape set leaves the control as it was, with no don't-care
            // marking.
            if (parameter == null || parameter.GetSetID() != (int)ParameterSetId.Sp3Dset)
            {
                if (parameter != null)
                    parameter = null;
                return;
            }

            if (parameter != null)
            {
                if (slider != null)
                {
                    // A missing item marks the control don't-care instead of writing a default
                    // height.
                    if (parameter.ItemExist(ExtrusionHeightItemId))
                        slider.Value = parameter.GetFloat(ExtrusionHeightItemId);
                    else
                        slider.IsDontCare = true;
                }

                if (spin != null)
                {
                    if (parameter.ItemExist(ExtrusionHeightItemId))
                        spin.Value = parameter.GetFloat(ExtrusionHeightItemId);
                    else
                        spin.IsDontCare = true;
                }
            }

            parameter = null;
        }
    }

    /// <summary>
    /// 3D格式 - 让扶手颜色的更新应用类
    /// </summary>
    internal class ShapeExtrusionColorUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            ColorButton colorButton = widget as ColorButton;
            if (colorButton == null)
                return;

            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            // The colour is read from the same 3D shape set that the extrusion height uses.
            TalretecParameterSet parameter = frame.PropertyCache.GetSp3DSet(ParameterType.ParamExtrusionHeight);
            if (parameter == null || parameter.GetSetID() != (int)ParameterSetId.Sp3Dset)
            {
                if (parameter != null)
                    parameter = null;
                return;
            }

            if (parameter != null && colorButton != null)
            {
                //设置颜色
                if (parameter.ItemExist((int)ParameterNameId.ExtrusionColorDestination1))
                {
                    ColorInfo foregroundColorInfo = parameter.GetItemSet((int)ParameterNameId.ExtrusionColorDestination1).ToColorInfo();
                    // The colour is linked to the current colour scheme, so theme-based colours
                    // resolve against the document theme.
                    if (foregroundColorInfo != null)
                    {
                        TalretecParameterSet colorSchemeSet = uiHelper.GetParameterSet(ParameterType.ParamColorScheme);
                        ColorScheme colorScheme = null;
                        if (colorSchemeSet != null)
                        {
                            colorScheme = colorSchemeSet.ToColorScheme();
                            // The scheme set is disposed once it has been converted, and only the
                            // resulting ColorScheme is kept.
                            colorSchemeSet.Dispose();
                        }
                        // If no scheme set is available, the reference is set to null rather than
                        // left as it was.
                        foregroundColorInfo.ColorSchemeRef = colorScheme;
                    }
                    // A null ColorInfo from the conversion is still assigned, which clears the
                    // button.
                    colorButton.ColorInfo = foregroundColorInfo;
                }
                else
                    colorButton.ColorInfo = null;
            }

            parameter = null;
        }
    }

    /// <summary>
    /// 3D格式 - 材质的更新应用类
    /// </summary>
    internal class Shape3DMaterialUpdater : HslUpdater
    {
        /// <summary>
        /// The material button is enabled only when a 3D shape set is found.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Button button = widget as Button;
            if (button == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return; 
            
            TalretecParameterSet parameter = frame.PropertyCache.GetSp3DSet(ParameterType.ParamMaterial);
            // When the set is missing or of another kind, the method returns before any of the
            // enable logic runs.
            if (parameter == null || parameter.GetSetID() != (int)ParameterSetId.Sp3Dset)
            {
                if (parameter != null)
                    parameter = null;
                return;
            }

            if (parameter == null)
            {
                DonCareMaker.Set(widget);
                button.IsEnabled = false;
            }
            else
                button.IsEnabled = true;

            parameter = null;
        }
    }

    /// <summary>
    /// 三维格式 - 光源的更新应用类
    /// </summary>
    internal class Shape3DLightUpdater : HslUpdater
    {
        /// <summary>
        /// The lighting button depends on the 3D scene set, not the 3D shape set.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Button button = widget as Button;
            if (button == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return; 
            
            TalretecParameterSet parameter = frame.PropertyCache.GetScene3DSet(ParameterType.ParamLightRig);
            // When the set is missing or of another kind, the button state is left as it was.
            if (parameter == null || parameter.GetSetID() != (int)ParameterSetId.Scene3Dset)
            {
                if (parameter != null)
                    parameter = null;
                return;
            }

            if (parameter == null)
            {
                DonCareMaker.Set(widget);
                button.IsEnabled = false;
            }
            else
                button.IsEnabled = true;

            parameter = null;
        }
    }

    /// <summary>
    /// 三维格式 - 光源角度的更新应用类
    /// </summary>
    internal class ShapeEffect3DLightAngleUpdater : HslUpdater
    {
        /// <summary>
        /// The light angle is read from the 3D scene set.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Spin angleSpin = widget as Spin;
            if (angleSpin == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return; 
            
            TalretecParameterSet parameter = frame.PropertyCache.GetScene3DSet(ParameterType.ParamLightRigAngle);
            // Unlike the other updaters, a missing or foreign set resets the spin to 0 instead of
            // leaving the old value.
            if (parameter == null || parameter.GetSetID() != (int)ParameterSetId.Scene3Dset)
            {
                angleSpin.Value = 0;
                if (parameter != null)
                    parameter = null;
                return;
            }

            if (parameter != null && angleSpin != null)
            {
                // A missing angle item means the selected shapes differ, so the spin shows
                // don't-care.
                if (parameter.ItemExist((int)ParameterNameId.LightRigAngle))
                    angleSpin.Value = parameter.GetFloat((int)ParameterNameId.LightRigAngle);
                else
                    angleSpin.IsDontCare = true;
            }

            parameter = null;

        }
    }

    /// <summary>
    /// 三维格式 - 旋转的更新应用类
    /// </summary>
    internal class Effect3DRotationUpdater : HslUpdater
    {
        /// <summary>
        /// Item ID read from the 3D shape set for the shape depth shown in the rotation panel.
        /// </summary>
        private const int ShapeDepthItemId = 40967;

        /// <summary>
        /// Fills the X, Y and Z rotation spins from the scene set, then the depth spin from the
        /// shape set.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Linear panel = widget as Linear;
            if (panel == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            TalretecParameterSet parameter = frame.PropertyCache.GetScene3DSet(ParameterType.ParamEffect3DRotation);
            // A missing scene set returns early, so the depth spin is not refreshed either.
            if (parameter == null || parameter.GetSetID() != (int)ParameterSetId.Scene3Dset)
            {
                if (parameter != null)
                    parameter = null;
                return;
            }

            if (parameter != null)
            {
                //X
                Spin xSpin = panel.Find("IDC_Effect3DRotationXSpin", true) as Spin;
                // Each axis is handled on its own, so an axis that differs across the selection
                // shows don't-care without affecting the others.
                if (xSpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Effect3DRotationX))
                        xSpin.Value = parameter.GetFloat((int)ParameterNameId.Effect3DRotationX);
                    else
                        xSpin.IsDontCare = true;
                }

                //Y
                Spin ySpin = panel.Find("IDC_Effect3DRotationYSpin", true) as Spin;
                if (ySpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Effect3DRotationY))
                        ySpin.Value = parameter.GetFloat((int)ParameterNameId.Effect3DRotationY);
                    else
                        ySpin.IsDontCare = true;
                }

                //Z
                Spin zSpin = panel.Find("IDC_Effect3DRotationZSpin", true) as Spin;
                if (zSpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Effect3DRotationZ))
                        zSpin.Value = parameter.GetFloat((int)ParameterNameId.Effect3DRotationZ);
                    else
                        zSpin.IsDontCare = true;
                }

                //FOV
                Label fovLabel = panel.Find("IDC_Effect3DRotationFOVLabel", true) as Label;
                Spin fovSpin = panel.Find("IDC_Effect3DRotationFOVSpin", true) as Spin;
                Button fovNarrowButton = panel.Find("IDC_Effect3DRotationFOVNarrowButton", true) as Button;
                Button fovWideButton = panel.Find("IDC_Effect3DRotationFOVWideButton", true) as Button;

                //先暂时不管，因为隐藏掉了
                fovLabel.Visibility = AttrType.Visibility_Collapsed;
                fovSpin.Visibility = AttrType.Visibility_Collapsed;
                fovNarrowButton.Visibility = AttrType.Visibility_Collapsed;
                fovWideButton.Visibility = AttrType.Visibility_Collapsed;
                if (fovSpin.Visibility != AttrType.Visibility_Collapsed && fovSpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.CameraFOV))
                    {
                        // A field-of-view value is shown and editable only for the right-angle
                        // axonometric camera type; other types show 0 and are disabled.
                        if (uiHelper.GetCameraType() == (int)ToolbarCheckID.RightAngleAxonometric)
                        {
                            fovSpin.Value = parameter.GetFloat((int)ParameterNameId.CameraFOV);
                            fovSpin.IsEnabled = true;
                        }
                        else
                        {
                            fovSpin.Value = 0.0f;
                            fovSpin.IsEnabled = false;
                        }
                    }
                    else
                        fovSpin.IsDontCare = true;
                }
            }
            parameter = null;

            // The depth value comes from the 3D shape set, a different source from the rotation
            // values above.
            TalretecParameterSet parameter2 = frame.PropertyCache.GetSp3DSet(ParameterType.ParamEffect3DDepth);
            if (parameter2 == null || parameter2.GetSetID() != (int)ParameterSetId.Sp3Dset)
            {
                if (parameter2 != null)
                    parameter2 = null;
                return;
            }

            if (parameter2 != null)
            {
                Spin depthSpin = panel.Find("IDC_Effect3DRotationShapeDepthSpin", true) as Spin;
                if (depthSpin != null)
                {
                    if (parameter2.ItemExist(ShapeDepthItemId))
                        depthSpin.Value = parameter2.GetFloat(ShapeDepthItemId);
                    else
                        depthSpin.IsDontCare = true;
                }
            }

            parameter = null;
            parameter2 = null;
        }
    }

    //文本区域垂直平铺的方式
    internal class FlatTextUpdater : HslCheckableUpdater
    {
    }

    //重置三维效果的更新应用类
    internal class ResetShape3DEffectUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Button button = widget as Button;
            if (button == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            // The reset button is active only when the selection has some 3D effect to clear.
            if (uiHelper.IsEmptyShape3DSet())
            {
                // An empty set marks the button don't-care and disables it.
                DonCareMaker.Set(widget);
                button.IsEnabled = false;
                return;
            }

            button.IsEnabled = true;
        }
    }
}
