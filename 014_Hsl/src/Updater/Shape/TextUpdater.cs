/*
 * Binds text-tab widgets to the state of the current frame. Many classes are thin subclasses: some
 * set isTextTab in their constructor so shared shape, outline, fill and effect logic serves text,
 * and others pass a text-specific property or parameter type to a color button or picker base.
 * Each override shown follows one path: take HslApp.Instance.Current, then its UI helper, and stop
 * with -1, null or a plain return if either is missing, then query a text-specific index or
 * parameter set. Parameter sets fetched inside OnUpdate are disposed there, while GetParameterSet
 * overrides hand theirs to the base class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;

using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hsl.Define;
using Hsl.Util;
using HslAppModule;
using Hsl.Updater;
using Talretec.Controls;

namespace Hsl.Updater.Shape
{
    //文本选项主题样式updater			**********
    class TextPropertyDlgUpdater : HslUpdater
    {
    }

    //文本选项主题样式updater 			**********
    class TextPropertyWorkspaceUpdater : HslUpdater
    {
    }

    //文字样式list	**********
    class TextStyleListUpdater : ShapeStyleListUpdater
    {
        /// <summary>
        /// The selected style index comes directly from the UI helper; -1 is returned when there is
        /// no current frame or helper.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return -1;

            HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetTextStyleIndex();
        }

        /// <summary>
        /// Returns true unconditionally, so every call from the base finds updates disabled for
        /// this list.
        /// </summary>
        protected override bool IsDisableUpdate()
        {
            return true;
        }
    }

    //文字：文本效果：无			********
    class TextEffectNoneUpdater : HslUpdater
    {
    }

    //文字：更多轮廓颜色			
    class TextOutlineColorUpdater : HslColorButtonUpdater
    {
        /// <summary>
        /// Hands the text outline color frame property to the color button base, which reads and
        /// shows it.
        /// </summary>
        public TextOutlineColorUpdater()
            : base(Hsl.Define.HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_OUTLINE_COLOR)
        { }

    }
    //文字：更多轮廓颜色	
    class TextOutlineColorListUpdater : HslColorPickerUpdater
    {
        /// <summary>
        /// Keys the picker to the text outline color parameter type rather than a shape outline
        /// type.
        /// </summary>
        public TextOutlineColorListUpdater()
            : base(ParameterType.HSL_PARAMETER_TYPE_TEXT_OUTLINE_COLOR)
        { }
    }

    //纯色

    class TextOutlineSolidBrushUpdater : OutlineSolidBrushUpdater
    {
        /// <summary>
        /// isTextTab is set in the constructor, before any update runs, so the inherited outline
        /// solid brush logic sees the text-tab flag from the first update.
        /// </summary>
        public TextOutlineSolidBrushUpdater()
        {
            isTextTab = true;
        }
    }

    //渐变色

    class TextOutlineGradientBrushUpdater : OutlineGradientBrushUpdater
    {
        public TextOutlineGradientBrushUpdater()
        {
            isTextTab = true;
        }
    }

    //渐变斜角			*********
    class TextOutlineGradientBrushAngleUpdater : OutlineGradientBrushAngleUpdater
    {
        public TextOutlineGradientBrushAngleUpdater()
        {
            isTextTab = true;
        }
    }

    //渐变色 tabstrip触发动作
    class TextGradientStopColorPickerUpdater : HslColorPickerUpdater
    {
        public TextGradientStopColorPickerUpdater()
            : base(ParameterType.HSL_PARAMETER_TYPE_TEXT_GRADIENT_STOP_COLOR)
        { }
    }

    /// <summary>
    /// Reuses the line style logic for the text outline by setting the same isTextTab flag.
    /// </summary>
    class TextOutlineStyleUpdater : LineStyleUpdater
    {
        public TextOutlineStyleUpdater()
        {
            isTextTab = true;
        }
    }

    //文字：文本轮廓：阴影			
    class TextShadowEffectUpdater : ShadowEffectUpdater
    {
        /// <summary>
        /// The shadow, reflection and glow effect updaters below each reuse a shape effect base and
        /// set isTextTab.
        /// </summary>
        public TextShadowEffectUpdater()
        {
            isTextTab = true;
        }
    }
    //文字：文本轮廓：倒影			
    class TextReflectionEffectUpdater : ReflectionEffectUpdater
    {
        public TextReflectionEffectUpdater()
        {
            isTextTab = true;
        }
    }

    //文字：文本轮廓：发光			
    class TextGlowEffectUpdater : GlowEffectUpdater
    {
        public TextGlowEffectUpdater()
        {
            isTextTab = true;
        }
    }

    //没有轮廓cb**********
    class TextOutlineEmptyUpdater : OutlineEmptyUpdater
    {
        public TextOutlineEmptyUpdater()
        {
            isTextTab = true;
        }
    }

    //更多字体颜色

    class TextFillColorUpdater : HslColorButtonUpdater
    {
        /// <summary>
        /// Hands the text color frame property to the color button base.
        /// </summary>
        public TextFillColorUpdater()
            : base(Hsl.Define.HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_COLOR)
        { }

    }
    //更多颜色
    class TextFillColorListUpdater : HslColorPickerUpdater
    {
        /// <summary>
        /// Uses the same text gradient stop color parameter type as
        /// TextGradientStopColorPickerUpdater, not a separate fill color type.
        /// </summary>
        public TextFillColorListUpdater()
            : base(ParameterType.HSL_PARAMETER_TYPE_TEXT_GRADIENT_STOP_COLOR)
        { }
    }

    //图片，纹理

    class TextFillPictureDlgUpdater : HslUpdater
    {
    }

    //无
    class TextFillEmptyUpdater : HslCheckableUpdater
    {
    }

    //纯色

    class TextFillSolidBrushUpdater : SolidBrushUpdater
    {
        public TextFillSolidBrushUpdater()
        {
            isTextTab = true;
        }
        /// <summary>
        /// Supplies the text brush set from GetTextBrushSet(false) in place of the base's own
        /// lookup; null when no frame or helper exists.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet GetParameterSet()
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return null;

            HslAppModule.HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            return uiHelper.GetTextBrushSet(false);
        }
    }

    //纯色滑块		**********
    class TextFillColorTransparencyUpdater : HslNumberEditableUpdater
    {
        /// <summary>
        /// Shows the text fill transparency: fetches the text color set, takes its nested fill set,
        /// and writes the transparency times 100 into a number editor, e.g. a stored 0.25 shows as
        /// 25.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return;

            HslAppModule.HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return;


            //文本填充
            TalretecParameterSetModule.TalretecParameterSet pSet = uiHelper.GetParameterSet(ParameterType.HSL_PARAMETER_TYPE_TEXT_COLOR, -1, -1);
            // Without a text color set there is nothing to read, and nothing has been fetched yet
            // that needs disposing.
            if (pSet == null)
                return;


            //图形区填充
            TalretecParameterSetModule.TalretecParameterSet fillSet = null;
            if (pSet.ItemExist(Talretec.PublicFoundation.TalretecParameterItemDef.ParameterItemType.PT_FILLSET))
            {
                fillSet = pSet.GetItemSet(Talretec.PublicFoundation.TalretecParameterItemDef.ParameterItemType.PT_FILLSET);
            }

            // No fill set means nothing to show; the outer set is still disposed on this early
            // return.
            if (fillSet == null)
            {
                pSet.Dispose();
                pSet = null;
                return;
            }

            if (widget is ITalretecNumberEditable)
            {
                // Defaults to 0 when the transparency item is absent, so the editor then shows 0.
                float fTrans = 0.0f;
                if (fillSet.ItemExist(Talretec.PublicFoundation.TalretecParameterItemDef.ParameterItemType.PT_FILL_COLORTRANSPARENCY))
                {
                    fTrans = fillSet.GetFloat(Talretec.PublicFoundation.TalretecParameterItemDef.ParameterItemType.PT_FILL_COLORTRANSPARENCY) * 100;
                }


                ITalretecNumberEditable nunbereditor = widget as ITalretecNumberEditable;
                if (nunbereditor != null)
                    nunbereditor.Value = Convert.ToDouble(fTrans);
            }

            // Both sets are disposed, inner first, after the value has been copied into the
            // editor.
            if (fillSet != null)
            {
                fillSet.Dispose();
                fillSet = null;
            }

            pSet.Dispose();
            pSet = null;
        }
    }

    //渐变

    class TextFillGradationLinearUpdater : FillGradationLinearUpdater
    {
        /// <summary>
        /// The gradient group type is read from the helper for text; 0 is returned when there is no
        /// frame or helper.
        /// </summary>
        protected override int GetGradientGroupType()
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null) return 0;

            HslAppModule.HslUIHelper helper = Frame.GetUIHelper();
            if (helper == null) return 0;
            //文本的渐变方向
            return helper.GetTextGradientGroupType(false);
        }
    }
    //渐变色系
    class TextFillGradationListUpdater : FillGradationListUpdater
    {
        /// <summary>
        /// The helper returns (index, flag); flag true maps to FILL_TAB, false to LINE_TAB. The
        /// index is returned only when that tab equals the group index for id, e.g. (3, true) with
        /// an id in the FILL_TAB group gives 3, but with an id in the LINE_TAB group gives -1.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            // A null id returns -1 before any frame lookup.
            if (id == null)
                return -1;

            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return -1;

            HslAppModule.HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            KeyValuePair<int, bool> pair = uiHelper.GetGradientBrushIndex(ParameterType.HSL_PARAMETER_TYPE_TEXT_GRADIENT_BRUSH);
            int type = pair.Value ? (int)Department.FILL_TAB : (int)Department.LINE_TAB;
            int idx = pair.Key;
            int groupIdx = OnGetGroupIndex(id);

            if (type == groupIdx)
            {
                return idx;
            }

            return -1;
        }
    }

    //更多渐变 tabstrip触发动作
    class TextFillGradationOptionDlgUpdater : HslUpdater
    {
    }

    //渐变 tabstrip触发动作

    class TextFillGradientBrushUpdater : GradientBrushUpdater
    {
        public TextFillGradientBrushUpdater()
        {
            isTextTab = true;
        }
        /// <summary>
        /// Returns the text color set only when it contains a gradient brush item; otherwise null,
        /// so the base gets no set.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet GetParameterSet()
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return null;
            HslAppModule.HslUIHelper helper = Frame.GetUIHelper();
            if (helper == null)
                return null;
            TalretecParameterSetModule.TalretecParameterSet pSet = helper.GetParameterSet(ParameterType.HSL_PARAMETER_TYPE_TEXT_COLOR, -1, -1);
            if (pSet == null)
                return null;
            if (!pSet.ItemExist(Talretec.PublicFoundation.TalretecParameterItemDef.ParameterItemType.PT_FILL_GRADIENT_BRUSH))
                return null;

            return pSet;
        }
    }

    //渐变 tabstrip触发动作

    class TextFillGradientBrushAngleUpdater : GradientBrushAngleUpdater
    {
        public TextFillGradientBrushAngleUpdater()
        {
            isTextTab = true;
        }
        /// <summary>
        /// Same lookup as TextFillGradientBrushUpdater: the text color set is passed on only if it
        /// holds a gradient brush item.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet GetParameterSet()
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return null;
            HslAppModule.HslUIHelper helper = Frame.GetUIHelper();
            if (helper == null)
                return null;
            TalretecParameterSetModule.TalretecParameterSet pSet = helper.GetParameterSet(ParameterType.HSL_PARAMETER_TYPE_TEXT_COLOR, -1, -1);
            if (pSet == null)
                return null;
            if (!pSet.ItemExist(Talretec.PublicFoundation.TalretecParameterItemDef.ParameterItemType.PT_FILL_GRADIENT_BRUSH))
                return null;

            return pSet;
        }
    }

    //图片或纹理填充
    class TextFillTextureListUpdater : FillTextureListUpdater
    {
    }
    //图片或纹理动作
    class TextFillTextureOptionDlgUpdater : HslUpdater
    {

    }
    //图案填充
    class TextFillHatchListUpdater : FillHatchListUpdater
    {
        /// <summary>
        /// The selected hatch pattern index comes from the helper's text hatch query; -1 without a
        /// frame or helper.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return -1;

            HslAppModule.HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetTextHatchBrushIndex();
        }
    }
    //图案样式
    class TextFillHatchBrushUpdater : HatchBrushUpdater
    {
        public TextFillHatchBrushUpdater()
        {
            isTextTab = true;
        }
    }

    //前景色：01-15			09.777 自定义 
    class TextHatchForegroundColorListUpdater : HslColorPickerUpdater
    {
        /// <summary>
        /// The foreground and background pickers use separate text hatch parameter types, so each
        /// reflects its own color.
        /// </summary>
        public TextHatchForegroundColorListUpdater()
            : base(ParameterType.HSL_PARAMETER_TYPE_TEXT_HATCHBRUSH_FOREGROUND_COLOR)
        { }
    }

    //背景色			09.777 自定义 
    class TextHatchBackgroundColorListUpdater : HslColorPickerUpdater
    {
        public TextHatchBackgroundColorListUpdater()
            : base(ParameterType.HSL_PARAMETER_TYPE_TEXT_HATCHBRUSH_BACKGROUND_COLOR)
        { }
    }

    //更多图案			 
    class TextFillHatchOptionDlgUpdater : HslUpdater
    {
    }

    //图片填充
    class TextFillImageBrushUpdater : ImageBrushUpdater
    {
        /// <summary>
        /// Sets isTextTab so the inherited image brush logic serves the text fill.
        /// </summary>
        public TextFillImageBrushUpdater()
        {
            isTextTab = true;
        }
    }

    //虚线线型
    class TextDashStyleListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// The selected dash style index comes from the helper's text dash query; -1 without a
        /// frame or helper.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return -1;

            HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetTextDashStyleIndex();
        }
    }

    //粗细
    class TextPenWidthStyleListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// The selected thickness index comes from the helper's text thickness query; -1 without a
        /// frame or helper.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return -1;

            HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetTextThicknessIndex();
        }
    }

    //更多轮廓 tabstrip触发动作
    class TextOutlineOptionDlgUpdater : HslUpdater
    {
    }

    //渐变色 tabstrip触发动作
    class TextOutlineGradientStopColorPickerUpdater : HslColorPickerUpdater
    {
        public TextOutlineGradientStopColorPickerUpdater()
            : base(ParameterType.HSL_PARAMETER_TYPE_TEXT_OUTLINE_COLOR)
        { }
    }
    //渐变色 tabstrip触发动作
    class TextOutlineGradientDirectionUpdater : FillGradationListUpdater
    {
        /// <summary>
        /// Same tab matching as TextFillGradationListUpdater, but reads the text outline gradient
        /// brush, so the selection follows the outline, not the fill.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            if (id == null)
                return -1;

            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return -1;

            HslAppModule.HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            KeyValuePair<int, bool> pair = uiHelper.GetGradientBrushIndex(ParameterType.HSL_PARAMETER_TYPE_TEXT_OUTLINE_GRADIENT_BRUSH);
            int type = pair.Value ? (int)Department.FILL_TAB : (int)Department.LINE_TAB;
            int idx = pair.Key;
            int groupIdx = OnGetGroupIndex(id);

            if (type == groupIdx)
            {
                return idx;
            }

            return -1;
        }
    }

    /// <summary>
    /// The shadow, reflection and glow zone headers each reuse the shape header base and set
    /// isTextTab.
    /// </summary>
    class TextShadowZoneHeaderUpdater : ShapeShadowZoneHeaderUpdater
    {
        public TextShadowZoneHeaderUpdater()
        {
            isTextTab = true;
        }
    }
    class TextReflectionZoneHeaderUpdater : ShapeReflectionZoneHeaderUpdater
    {
        public TextReflectionZoneHeaderUpdater()
        {
            isTextTab = true;
        }
    }
    class TextGlowZoneHeaderUpdater : ShapeGlowZoneHeaderUpdater
    {
        public TextGlowZoneHeaderUpdater()
        {
            isTextTab = true;
        }
    }

    //文字：文本轮廓：阴影list			
    class TextShadowListUpdater : ShapeShadowListUpdater
    {
        /// <summary>
        /// Unlike the reflection and glow lists below, the shadow list keeps the base selection
        /// logic and only sets isTextTab.
        /// </summary>
        public TextShadowListUpdater()
        {
            isTextTab = true;
        }
    }
    class TextReflectionListUpdater : ShapeReflectionListUpdater
    {
        /// <summary>
        /// Passes this updater's ActionId, so the helper returns the index for the list that asked.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return -1;

            HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetTextEffectUIIndex(ActionId);
        }
    }

    //文字：文本轮廓：发光			
    class TextGlowListUpdater : ShapeGlowListUpdater
    {
        /// <summary>
        /// Same lookup as the reflection list: the index comes from the helper for this ActionId.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return -1;

            HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetTextEffectUIIndex(ActionId);
        }
    }

    //无
    class TextShadowNoneUpdater : ShapeEffectNoneUpdater
    {
    }
    //无
    class TextReflectionNoneUpdater : ShapeEffectNoneUpdater
    {
    }

    //无
    class TextGlowNoneUpdater : ShapeEffectNoneUpdater
    {
    }

    //阴影“灰度”按钮触发动作
    class TextShadowOptionDlgUpdater : HslUpdater
    {
    }
    //倒影“灰度”按钮触发动作
    class TextReflectionOptionDlgUpdater : HslUpdater
    {
    }

    //发光“灰度”按钮触发动作
    class TextGlowOptionDlgUpdater : HslUpdater
    {
    }

    //转换更多选项对话框x
    class TextTransformOptionDlgUpdater : HslUpdater
    {
    }

    //阴影颜色			09.777 自定义 
    class TextShadowColorListUpdater : HslColorPickerUpdater
    {
        /// <summary>
        /// Shadow and glow pickers each use their own text parameter type.
        /// </summary>
        public TextShadowColorListUpdater()
            : base(ParameterType.HSL_PARAMETER_TYPE_TEXT_SHADOW_COLOR)
        { }
    }

    //发光颜色			09.777 自定义 
    class TextGlowColorListUpdater : HslColorPickerUpdater
    {
        public TextGlowColorListUpdater()
            : base(ParameterType.HSL_PARAMETER_TYPE_TEXT_GLOW_COLOR)
        { }
    }

    /// <summary>
    /// Adds nothing to ShapeEffectNoneUpdater.
    /// </summary>
    class TextTransformNoneUpdater : ShapeEffectNoneUpdater
    {
    }

    //转换：跟随路径无
    class TextTransformListUpdater : HslUpdater
    {
        /// <summary>
        /// The helper returns (unitType, warpIndex); unitType 1 selects the follow-path list and 2
        /// the warp list, and the other list is cleared to -1. E.g. (2, 5): the warp list selects 5
        /// and the follow-path list shows no selection.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return;

            HslAppModule.HslUIHelper uiHelpr = Frame.GetUIHelper();
            if (uiHelpr == null)
                return;

            KeyValuePair<int, int> pair = uiHelpr.GetTextWarpIndex();
            int unitType = pair.Key;
            int warpIndex = pair.Value;

            List widgetList = widget as List;

            // Lists with any other Id are left unchanged.
            if (widgetList.Id == "IDC_TextTransformFollowPathList")
            {
                if (unitType != 1)
                {
                    widgetList.SelectedIndex = -1;
                    return;
                }
                widgetList.SelectedIndex = warpIndex;
            }
            else if (widgetList.Id == "IDC_TextTransformWarpList")
            {
                if (unitType != 2)
                {
                    widgetList.SelectedIndex = -1;
                    return;
                }
                widgetList.SelectedIndex = warpIndex;
            }
        }
    }
}
