/*
 * Declares actors for the text and shape property panels. Most only reuse a base actor, or set a
 * tab, zone, action id or parameter type in their constructor. GradientTypeActor maps a clicked
 * gradient widget to a gradient kind. It asks the current frame's UI helper for a default gradient
 * set of that kind and runs it as the actor's action, wrapping it first for the pen variants. The
 * text shadow actors nest each set their base builds inside an outer set before it is sent. The
 * text fill color actors send colors as text brush sets and store the color taken back out of a
 * set as an app property.
 */
using System.Collections.Generic;
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using HslAppModule;
using static Hsl.Define.HslDef;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;

namespace Hsl.Actor.Shape
{
    /// <summary>
    /// Differs from FillTabActor only by turning isTextTab on in its constructor.
    /// </summary>
    class TextFillTabActor : FillTabActor
    {
        public TextFillTabActor()
        {
            isTextTab = true;
        }
    }

    /// <summary>
    /// Differs from LineTabActor only by turning isTextTab on in its constructor.
    /// </summary>
    class TextOutlineTabActor : LineTabActor
    {
        public TextOutlineTabActor()
        {
            isTextTab = true;
        }
    }

    /// <summary>
    /// Targets the IDC_ObjectProperty workspace and, when a tab is selected, moves the
    /// IDC_ShapeProperty tab to index 2.
    /// </summary>
    class TextPropertyDlgActor : HslWorkspaceViewActor
    {
        public TextPropertyDlgActor()
        {
            WorkspaceId = "IDC_ObjectProperty";
        }

        /// <summary>
        /// 当点击页签后操作
        /// </summary>
        /// <param name="workspaceitem">需要跳转的窗口</param>
        protected override void OnSelectTab(WorkspaceItem workspaceitem)
        {
            // A null workspace item, a control that is not found, or a control that is not a Tab
            // each end the method with nothing changed.
            var tab = workspaceitem?.Find("IDC_ShapeProperty", true)
                as Tab;
            if (tab == null)
                return;
            // Index 2 is fixed here, and TextPropertyWorkspaceActor inherits it unchanged.
            tab.SelectedIndex = 2;
        }
    }

    /// <summary>
    /// Adds nothing to TextPropertyDlgActor, so it uses the same workspace id and tab index.
    /// </summary>
    class TextPropertyWorkspaceActor : TextPropertyDlgActor
    {
        public TextPropertyWorkspaceActor()
        {

        }
    }
    /// <summary>
    /// Base for the gradient type buttons; the subclasses below only set isPen and parameterType in
    /// their constructors, and OnRun does the rest.
    /// </summary>
    class GradientTypeActor : HslFrameActor
    {
        /// <summary>
        /// Values start at -1, so Linear, Radar, Square and Path are 0 to 3, and these integers are
        /// what OnRun passes to GetDefaultGradientSet. Title has no entry in widgetMap, so the base
        /// OnGetGradationType never returns it.
        /// </summary>
        protected enum GradationType { None = -1, Linear , Radar , Square , Path, Title};
        protected HslAppModule.ParameterType parameterType { get; set; }
        /// <summary>
        /// When true, OnExecute nests the gradient set inside a new set before executing; when
        /// false the set is executed as it is.
        /// </summary>
        protected bool isPen { get; set; }
        /// <summary>
        /// Maps a widget id to a gradient kind; an id that is not listed yields None, and OnRun
        /// then returns false.
        /// </summary>
        protected Dictionary<string, GradationType> widgetMap = new Dictionary<string, GradationType>()
        {
            { "IDC_Gradient_Linear", GradationType.Linear },
            { "IDC_Gradient_Radar", GradationType.Radar},
            { "IDC_Gradient_Square", GradationType.Square},
            { "IDC_Gradient_Path", GradationType.Path},
        };
        /// <summary>
        /// Returns false at the first missing piece: args or sender, current frame, UI helper, a
        /// known gradient kind, or a default set. Example: a sender with id IDC_Gradient_Square
        /// maps to Square, so GetDefaultGradientSet(2) supplies the set passed to OnExecute.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null || args.Sender == null)
                return false;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            Widget widget = args.Sender;
            if (widget == null)
                return false;
            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return false;
            GradationType type = OnGetGradationType(widget.Id);
            if (type == GradationType.None)
                return false;

            TalretecParameterSet brushSet = uiHelper.GetDefaultGradientSet((int)type);
            if (brushSet == null)
                return false;
            bool ret = OnExecute(brushSet, isPen, widget.Id);

            // The default set is disposed here after OnExecute returns, whatever the result, so
            // OnExecute must not keep a reference to it.
            if (brushSet != null)
            {
                brushSet.Dispose();
                brushSet = null;
            }
            return ret;
        }

        /// <summary>
        /// For pens the brush set becomes item 40971 of a new 32789 set, and that wrapper is
        /// executed under ActionId and then disposed. Otherwise the brush set itself is executed.
        /// Either way the result of ExecuteSetAction is returned.
        /// </summary>
        protected virtual bool OnExecute(TalretecParameterSet brushSet, bool isPen, string widgetID)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            bool ret = false;
            if (isPen)
            {
                TalretecParameterSet itemSet = new TalretecParameterSet(32789);
                itemSet.SetItemSet(40971, brushSet);
                ret = frame.ExecuteSetAction(ActionId, itemSet);
                itemSet.Dispose();
                itemSet = null;
            }
            else
            {
                ret = frame.ExecuteSetAction(ActionId, brushSet);
            }
            return ret;
        }
        /// <summary>
        /// Returns None for a null or empty id, and for any id missing from widgetMap.
        /// </summary>
        protected virtual GradationType OnGetGradationType(string id)
        {
            if (string.IsNullOrEmpty(id) || !widgetMap.ContainsKey(id))
            {
                return GradationType.None;
            }
            return widgetMap[id];
        }
    }
    /// <summary>
    /// Brush variant: isPen is false, so the default gradient set is executed without a wrapper.
    /// </summary>
    class FillGradientTypeActor : GradientTypeActor
    {
        public FillGradientTypeActor()
        {
            isPen = false;
            parameterType = HslAppModule.ParameterType.HSL_LINEAR_GRADIENT_BRUSH;
        }
    }
    /// <summary>
    /// Pen variant: isPen is true, so OnExecute wraps the default set before executing it.
    /// </summary>
    class OutlineGradientTypeActor : GradientTypeActor
    {
        public OutlineGradientTypeActor()
        {
            isPen = true;
            parameterType = HslAppModule.ParameterType.HSL_PEN_GRADIENT_BRUSH;
        }
    }
    /// <summary>
    /// Text fill counterpart of FillGradientTypeActor, with the text fill gradient parameter type.
    /// </summary>
    class TextGradientTypeActor : GradientTypeActor
    {
        public TextGradientTypeActor()
        {
            isPen = false;
            parameterType = HslAppModule.ParameterType.HSL_TEXT_FILL_LINEAR_GRADIENT;
        }
    }
    /// <summary>
    /// Text outline counterpart of OutlineGradientTypeActor; the set is wrapped because isPen is
    /// true.
    /// </summary>
    class TextOutlineGradientTypeActor : GradientTypeActor
    {
        public TextOutlineGradientTypeActor()
        {
            isPen = true;
            parameterType = HslAppModule.ParameterType.HSL_TEXT_OUTLINE_LINEAR_GRADIENT;
        }
    }
    /// <summary>
    /// Marker fill variant, sent without a wrapper.
    /// </summary>
    class MarkerFillGradientTypeActor : GradientTypeActor
    {
        public MarkerFillGradientTypeActor()
        {
            isPen = false;
            parameterType = HslAppModule.ParameterType.HSL_MARKER_FILL_LINEAR_GRADIENT;
        }
    }
    /// <summary>
    /// Marker outline variant, wrapped like the other pen variants.
    /// </summary>
    class MarkerOutlineGradientTypeActor : GradientTypeActor
    {
        public MarkerOutlineGradientTypeActor()
        {
            isPen = true;
            parameterType = HslAppModule.ParameterType.HSL_MARKER_OUTLINE_LINEAR_GRADIENT;
        }
    }
    class GradationDirectionListActor : FillGradationListActor
    {
        public GradationDirectionListActor()
        {

        }
    }
    class TextFillGradientBrushAngleActor : GradientBrushAngleActor
    {
        public TextFillGradientBrushAngleActor()
        {

        }
    }

    class TextGradientPresetListActor : GradientPresetListActor
    {
        public TextGradientPresetListActor()
        {

        }
    }
    class TextHatchForegroundColorListActor : HatchForegroundColorListActor
    {
        public TextHatchForegroundColorListActor()
        {

        }
    }

    class TextHatchForegroundAlphaActor : HatchForegroundAlphaActor
    {
        public TextHatchForegroundAlphaActor()
        {

        }
    }
    class TextHatchBackgroundColorListActor : HatchBackgroundColorListActor
    {
        public TextHatchBackgroundColorListActor()
        {

        }
    }

    class TextHatchBackgroundAlphaActor : HatchBackgroundAlphaActor
    {
        public TextHatchBackgroundAlphaActor()
        {

        }
    }

    class TextFillImageTransparencyActor : FillImageTransparencyActor
    {
        public TextFillImageTransparencyActor()
        {

        }
    }

    /// <summary>
    /// SetTextTileStyleActor, TextImageStretchWidgetSetActor and TextImageTileWidgetSetActor all
    /// set actionID to 45736, so a change to that id has to be made in all three.
    /// </summary>
    class SetTextTileStyleActor : SetTileStyleActor
    {
        public SetTextTileStyleActor()
        {
            actionID = 45736;
        }
    }

    class TextImageStretchWidgetSetActor : ImageStretchWidgetSetActor
    {
        public TextImageStretchWidgetSetActor()
        {
            actionID = 45736;
        }
    }
    class TextImageTileWidgetSetActor : ImageTileWidgetSetActor
    {
        public TextImageTileWidgetSetActor()
        {
            actionID = 45736;
        }
    }
    /// <summary>
    /// Editable selection list that works with the pattern pen image parameter type.
    /// </summary>
    class TextStyleListActor : HslSelectEditableActor
    {
        public TextStyleListActor() : base()
        {
            ParameterType = HslAppModule.ParameterType.HSL_PATTERN_PEN_IMAGE;
        }
    }

    class TextEffectNoneActor : HslActor
    {

    }
    /// <summary>
    /// Runs the base action and, only when it succeeds, clears the stored text outline color by
    /// setting that property to null.
    /// </summary>
    class TextOutlineEmptyActor : HslActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            bool ret = base.OnExecute(set);
            if (ret)
            {
                HslApp.Instance.AppProperty.SetProperty(HslFrameProperty.HSL_PROPERTY_TEXT_OUTLINE_COLOR, null);
            }
            return ret;
        }
    }

    /// <summary>
    /// Binds the color button to the text outline color property and passes the string
    /// TextOutlineEmpty to the base.
    /// </summary>
    class TextOutlineColorActor : HslColorButtonActor
    {
        public TextOutlineColorActor() : base(Define.HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_OUTLINE_COLOR, "TextOutlineEmpty")
        {

        }
    }

    class TextOutlineColorListActor : HslColorPickerActor
    {
        public TextOutlineColorListActor()
            : base(Define.HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_OUTLINE_COLOR)
        {

        }
    }

    class TextPenCapActor : PenCapActor
    {
        public TextPenCapActor()
        {

        }
    }

    class TextPenJoinActor : PenJoinActor
    {
        public TextPenJoinActor()
        {

        }
    }

    class TextLineCompoundListActor : LineCompoundListActor
    {
        public TextLineCompoundListActor()
        {

        }
    }

    /// <summary>
    /// Same pattern as TextOutlineEmptyActor, but it clears the text fill color property.
    /// </summary>
    class TextFillEmptyActor : HslActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            bool ret = base.OnExecute(set);
            if (ret)
            {
                HslApp.Instance.AppProperty.SetProperty(HslFrameProperty.HSL_PROPERTY_TEXT_COLOR, null);
            }
            return ret;
        }
    }

    /// <summary>
    /// Text fill color button. Colors are sent as text brush sets, not plain color sets. The color
    /// pulled back out of a set is what gets stored under globalColorKey.
    /// </summary>
    class TextFillColorActor : HslColorButtonActor
    {
        public TextFillColorActor() : base(Define.HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_COLOR, "TextFillEmpty")
        {

        }
        /// <summary>
        /// A null colorInfo yields null; otherwise the color is turned into a text brush set built
        /// with 616 and 16384.
        /// </summary>
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            if (colorInfo == null)
                return null;
            return ParameterSetUtil.ToTextBrushParameterSet(colorInfo, 616,
                16384);
        }

        /// <summary>
        /// A null set stores nothing. Otherwise the color is read from the text brush with the same
        /// 16384 that OnToParameterSet uses, and the result replaces the value under
        /// globalColorKey.
        /// </summary>
        protected override void OnSaveColorSet(TalretecParameterSet set)
        {
            if (set == null)
                return;
            TalretecParameterSet temp = ParameterSetUtil.GetColorFromTextBrush(
                set, 16384);
            HslApp.Instance.AppProperty.SetProperty(globalColorKey, temp);
            temp = null;
        }
    }

    /// <summary>
    /// Same conversion pair as TextFillColorActor, used by the color picker list.
    /// </summary>
    class TextFillColorListActor : HslColorPickerActor
    {
        public TextFillColorListActor() : base(Define.HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_COLOR)
        {

        }
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            if (colorInfo == null)
                return null;
            return ParameterSetUtil.ToTextBrushParameterSet(colorInfo, 616,
                16384);
        }

        protected override void OnSaveColorSet(TalretecParameterSet set)
        {
            if (set == null)
                return;
            TalretecParameterSet temp = ParameterSetUtil.GetColorFromTextBrush(
                set, 16384);
            HslApp.Instance.AppProperty.SetProperty(globalColorKey, temp);
            temp = null;
        }
    }

    class TextFillPictureDlgActor : FillPictureDlgActor
    {
        public TextFillPictureDlgActor()
        {

        }

    }

    /// <summary>
    /// Text fill gradient list that uses the text fill linear gradient parameter type.
    /// </summary>
    class TextFillGradationListActor : FillGradationListActor
    {
        public TextFillGradationListActor()
        {
            ParameterType = HslAppModule.ParameterType.HSL_TEXT_FILL_LINEAR_GRADIENT;
        }
    }
    /// <summary>
    /// Text outline gradient direction list that uses the text outline linear gradient parameter
    /// type.
    /// </summary>
    class TextOutlineGradientDirectionActor : OutlineGradationListActor
    {
        public TextOutlineGradientDirectionActor()
        {
            ParameterType = HslAppModule.ParameterType.HSL_TEXT_OUTLINE_LINEAR_GRADIENT;
        }
    }
    /// <summary>
    /// Opens the object property workspace on tab 2, zone IDC_Fill, detail tab 2. The texture and
    /// hatch option actors below differ only by detail tab 4 and 3.
    /// </summary>
    class TextFillGradationOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public TextFillGradationOptionDlgActor()
        {
            TabIndex = 2;
            ZoneId = "IDC_Fill";
            DetailTabId = "IDC_Fill";
            DetailTabIndex = 2;
        }
    }
    class TextFillTextureListActor : FillTextureListActor
    {
        public TextFillTextureListActor()
        {

        }
    }

    class TextFillTextureOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public TextFillTextureOptionDlgActor()
        {
            TabIndex = 2;
            ZoneId = "IDC_Fill";
            DetailTabId = "IDC_Fill";
            DetailTabIndex = 4;
        }
    }
    class TextFillHatchListActor : FillHatchListActor
    {
        public TextFillHatchListActor()
        {

        }
    }
    class TextFillHatchOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public TextFillHatchOptionDlgActor()
        {
            TabIndex = 2;
            ZoneId = "IDC_Fill";
            DetailTabId = "IDC_Fill";
            DetailTabIndex = 3;
        }
    }
    class TextDashStyleListActor : DashStyleListActor
    {
        /// <summary>
        /// Item -1 gives -1 and item 0 gives 45732 in every group; all other items use the base
        /// mapping.
        /// </summary>
        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            // 选项“无直线”的特殊情况
            if (itemIndex == -1)
                return -1;
            else if (itemIndex == 0)
                return 45732;
            return base.OnGetActionId(groupIndex, itemIndex);
        }
    }
    class TextOutlineGradientPresetListActor : GradientPresetListActor
    {
        public TextOutlineGradientPresetListActor()
        {

        }
    }

    /// <summary>
    /// Uses action id 45735 for the text outline gradient stops.
    /// </summary>
    class TextOutlineGradientStopActor : OutlineGradientStopActor
    {
        public TextOutlineGradientStopActor()
        {
            ActionId = 45735;
        }
    }
    class TextOutlineGradientBrushAngleActor : OutlineGradientBrushAngleActor
    {
        public TextOutlineGradientBrushAngleActor()
        {

        }
    }
    class TextPenWidthStyleListActor : PenWidthStyleListActor
    {
        public TextPenWidthStyleListActor()
        {

        }
    }

    /// <summary>
    /// Opens tab 2 on zone IDC_Line and sets no detail tab.
    /// </summary>
    class TextOutlineOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public TextOutlineOptionDlgActor()
        {
            TabIndex = 2;
            ZoneId = "IDC_Line";
        }

    }
    class TextShadowZoneHeaderActor : ShapeShadowZoneHeaderActor
    {
        public TextShadowZoneHeaderActor()
        {

        }
    }

    class TextReflectionZoneHeaderActor : ShapeReflectionZoneHeaderActor
    {
        public TextReflectionZoneHeaderActor()
        {
        }
    }
    class TextGlowZoneHeaderActor : ShapeGlowZoneHeaderActor
    {
        public TextGlowZoneHeaderActor()
        {

        }
    }

    class TextShadowListActor : ShapeShadowListActor
    {
        public TextShadowListActor()
        {

        }
    }
    /// <summary>
    /// Sends text shadow settings as an outer shadow. The set the base builds for a value is nested
    /// as item 40971 in a new 32795 set, the inner set is disposed, and the wrapper is returned. A
    /// null from the base is passed through as null.
    /// </summary>
    class TextShadowTransparencyActor : ShapeShadowTransparencyActor
    {
        protected override HslAppModule.ParameterType GetParameterType()
        {
            return HslAppModule.ParameterType.HSL_OUTER_SHADOW;
        }
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet itemSet = base.OnGetParameterSet(value);
            if (itemSet == null)
                return null;
            TalretecParameterSet set = new TalretecParameterSet(32795);
            set.SetItemSet(40971, itemSet);
            itemSet.Dispose();
            itemSet = null;
            return set;
        }
    }

    /// <summary>
    /// Same outer shadow wrapping as TextShadowTransparencyActor, applied to the blur value.
    /// </summary>
    class TextShadowBlurActor : ShapeShadowBlurActor
    {
        protected override HslAppModule.ParameterType GetParameterType()
        {
            return HslAppModule.ParameterType.HSL_OUTER_SHADOW;
        }
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet itemSet = base.OnGetParameterSet(value);
            if (itemSet == null)
                return null;
            TalretecParameterSet set = new TalretecParameterSet(32795);
            set.SetItemSet(40971, itemSet);
            itemSet.Dispose();
            itemSet = null;
            return set;
        }
    }
    /// <summary>
    /// Same outer shadow wrapping as TextShadowTransparencyActor, applied to the size value.
    /// </summary>
    class TextShadowSizeActor : ShapeShadowSizeActor
    {
        protected override HslAppModule.ParameterType GetParameterType()
        {
            return HslAppModule.ParameterType.HSL_OUTER_SHADOW;
        }
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet itemSet = base.OnGetParameterSet(value);
            if (itemSet == null)
                return null;
            TalretecParameterSet set = new TalretecParameterSet(32795);
            set.SetItemSet(40971, itemSet);
            itemSet.Dispose();
            itemSet = null;
            return set;
        }
    }
    /// <summary>
    /// Same outer shadow wrapping as TextShadowTransparencyActor, applied to the skew value.
    /// </summary>
    class TextShadowSkewActor : ShapeShadowSkewActor
    {
        protected override HslAppModule.ParameterType GetParameterType()
        {
            return HslAppModule.ParameterType.HSL_OUTER_SHADOW;
        }
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet itemSet = base.OnGetParameterSet(value);
            if (itemSet == null)
                return null;
            TalretecParameterSet set = new TalretecParameterSet(32795);
            set.SetItemSet(40971, itemSet);
            itemSet.Dispose();
            itemSet = null;
            return set;
        }
    }
    /// <summary>
    /// Same outer shadow wrapping as TextShadowTransparencyActor, applied to the distance value.
    /// </summary>
    class TextShadowDistanceActor : ShapeShadowDistanceActor
    {
        protected override HslAppModule.ParameterType GetParameterType()
        {
            return HslAppModule.ParameterType.HSL_OUTER_SHADOW;
        }
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet itemSet = base.OnGetParameterSet(value);
            if (itemSet == null)
                return null;
            TalretecParameterSet set = new TalretecParameterSet(32795);
            set.SetItemSet(40971, itemSet);
            itemSet.Dispose();
            itemSet = null;
            return set;
        }
    }
    /// <summary>
    /// Same outer shadow wrapping as TextShadowTransparencyActor, applied to the angle value.
    /// </summary>
    class TextShadowAngleActor : ShapeShadowAngleActor
    {
        protected override HslAppModule.ParameterType GetParameterType()
        {
            return HslAppModule.ParameterType.HSL_OUTER_SHADOW;
        }
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet itemSet = base.OnGetParameterSet(value);
            if (itemSet == null)
                return null;
            TalretecParameterSet set = new TalretecParameterSet(32795);
            set.SetItemSet(40971, itemSet);
            itemSet.Dispose();
            itemSet = null;
            return set;
        }
    }

    class TextReflectionListActor : ShapeReflectionListActor
    {
        public TextReflectionListActor()
        {

        }
    }

    class TextReflectionTransparencyActor : ShapeReflectionTransparencyActor
    {
        public TextReflectionTransparencyActor()
        {

        }
    }

    class TextReflectionSizeActor : ShapeReflectionSizeActor
    {
        public TextReflectionSizeActor()
        {

        }
    }

    class TextReflectionDistanceActor : ShapeReflectionDistanceActor
    {
        public TextReflectionDistanceActor()
        {

        }
    }

    class TextReflectionBlurActor : ShapeReflectionBlurActor
    {
        public TextReflectionBlurActor()
        {

        }
    }
    class TextGlowListActor : ShapeGlowListActor
    {
        public TextGlowListActor()
        {

        }
    }

    class TextGlowTransparencyActor : ShapeGlowTransparencyActor
    {
        public TextGlowTransparencyActor()
        {

        }
    }
    class TextGlowSizeActor : ShapeGlowSizeActor
    {
        public TextGlowSizeActor()
        {

        }
    }
    class TextTransformListActor : HslSelectEditableActor
    {
        /// <summary>
        /// Group 0 is used only for the IDC_TextTransformFollowPathList id; any other id, null
        /// included, falls into group 1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_TextTransformFollowPathList")
                return 0;
            else
                return 1;
        }
    }
    class TextShadowNoneActor : HslActor
    {

    }
    class TextReflectionNoneActor : HslActor
    {

    }
    class TextGlowNoneActor : HslActor
    {

    }
    class TextTransformNoneActor : HslActor
    {

    }
    /// <summary>
    /// The text effect option actors open tab 3 with their matching zone, while the shape effect
    /// option actors use tab 1.
    /// </summary>
    class TextShadowOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public TextShadowOptionDlgActor()
        {
            TabIndex = 3;
            ZoneId = "IDC_Shadow";
        }
    }

    class TextReflectionOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public TextReflectionOptionDlgActor()
        {
            TabIndex = 3;
            ZoneId = "IDC_Reflection";
        }
    }

    class TextGlowOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public TextGlowOptionDlgActor()
        {
            TabIndex = 3;
            ZoneId = "IDC_Glow";
        }
    }

    class TextTransformOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public TextTransformOptionDlgActor()
        {
            TabIndex = 3;
            ZoneId = "IDC_Trnasform";
        }
    }

    class TextShadowColorListActor : ShapeShadowColorListActor
    {
        public TextShadowColorListActor()
        {

        }
    }

    class TextGlowColorListActor : ShapeGlowColorListActor
    {
        public TextGlowColorListActor()
        {

        }
    }
}
