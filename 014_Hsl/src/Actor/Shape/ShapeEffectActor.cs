/*
 * Actors for the shape effect lists and for the quick-pick buttons in the effect zone headers.
 * Each list actor chooses a ParameterType, and some also map the list control's id to a group
 * index. The zone header base class handles a button click: it moves focus to the editor view,
 * asks the virtual GetParameterSet for a preset, then runs the set action with that preset or runs
 * the plain action when there is none. Each subclass maps IDC_Effect1 to IDC_Effect5 onto one
 * group and item of its effect type, and lets the UI helper build the preset set.
 */
using System;

using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using Talretec.Foundation.Interface;

namespace Hsl.Actor.Shape
{
    /// <summary>
    /// 도형 효과 - 그림자
    /// </summary>
    class ShapeShadowListActor : HslSelectEditableActor
    {
        public ShapeShadowListActor()
        {
            this.ParameterType = HslAppModule.ParameterType.ShapeShadow;
        }

        /// <summary>
        /// The shadow list is split into three controls, and the control's id picks the group:
        /// outer 0, inner 1, perspective 2.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (null == id)
                return -1;

            // string.Equals is an ordinal, case-sensitive comparison, so the ids must match
            // exactly.
            if (id.Equals("IDC_OuterShadow"))
                return 0;
            else if (id.Equals("IDC_InnerShadow"))
                return 1;
            else if (id.Equals("IDC_PerspectiveShadow"))
                return 2;

            // A null or unknown id gives -1, meaning no group.
            return -1;
        }
    }

    /// <summary>
    /// 도형 효과 - 반사
    /// </summary>
    class ShapeReflectionListActor : HslSelectEditableActor
    {
        public ShapeReflectionListActor()
        {
            this.ParameterType = HslAppModule.ParameterType.ShapeReflection;
        }
    }

    /// <summary>
    /// 도형 효과 - 네온
    /// </summary>
    class ShapeGlowListActor : HslSelectEditableActor
    {
        public ShapeGlowListActor()
        {
            this.ParameterType = HslAppModule.ParameterType.ShapeGlow;
        }
    }

    /// <summary>
    /// 도형 효과 - 부드러운 가장자리
    /// </summary>
    class ShapeSoftEdgeListActor : HslSelectEditableActor
    {
        public ShapeSoftEdgeListActor()
        {
            this.ParameterType = HslAppModule.ParameterType.ShapeSoftEdge;
        }
    }

    /// <summary>
    /// 도형 효과 - 입체 효과
    /// </summary>
    class ShapeBevelTopListActor : HslSelectEditableActor
    {
        public ShapeBevelTopListActor()
        {
            this.ParameterType = HslAppModule.ParameterType.ShapeBevelTop;
        }
    }

    /// <summary>
    /// The bottom bevel list has no group mapping of its own and uses the base lookup.
    /// </summary>
    class ShapeBevelBottomListActor : HslSelectEditableActor
    {
        public ShapeBevelBottomListActor()
        {
            this.ParameterType = HslAppModule.ParameterType.ShapeBevelBottom;
        }
    }

    /// <summary>
    /// 도형 효과 - 제질
    /// </summary>
    class ShapeEffect3DMaterialListActor : HslSelectEditableActor
    {
        public ShapeEffect3DMaterialListActor()
        {
            this.ParameterType = HslAppModule.ParameterType.ShapeEffect3DMaterial;
        }

        /// <summary>
        /// IDC_SpecialEffect maps to 1 here but to 3 in the light list, so the same id means a
        /// different group in each actor.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (null == id)
                return -1;

            // The switch compares strings case-sensitively, and any id not listed falls through to
            // -1.
            switch (id)
            {
                case "IDC_Standard":
                    return 0;
                case "IDC_SpecialEffect":
                    return 1;
                case "IDC_Translucent":
                    return 2;
            }

            return -1;
        }
    }

    /// <summary>
    /// 도형 효과 - 조명
    /// </summary>
    class ShapeEffect3DLightListActor : HslSelectEditableActor
    {
        public ShapeEffect3DLightListActor()
        {
            this.ParameterType = HslAppModule.ParameterType.ShapeEffect3DLight;
        }

        /// <summary>
        /// Light groups are neutral 0, warm 1, cool 2 and special effect 3.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (null == id)
                return -1;

            switch (id)
            {
                case "IDC_Neutral":
                    return 0;
                case "IDC_Warm":
                    return 1;
                case "IDC_Cool":
                    return 2;
                case "IDC_SpecialEffect":
                    return 3;
            }

            return -1;
        }
    }

    /// <summary>
    /// 도형 효과 - 3차원 회전
    /// </summary>
    class ShapeRotation3DListActor : HslSelectEditableActor
    {
        public ShapeRotation3DListActor()
        {
            this.ParameterType = HslAppModule.ParameterType.ShapeRotation3D;
        }

        /// <summary>
        /// Rotation groups are parallel 0, perspective 1 and oblique 2.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (null == id)
                return -1;

            switch (id)
            {
                case "IDC_Parallel":
                    return 0;
                case "IDC_Perspective":
                    return 1;
                case "IDC_Oblique":
                    return 2;
            }

            return -1;
        }
    }

    class ShapeFillOverlayListActor : HslSelectEditableActor
    {
        public ShapeFillOverlayListActor()
        {
            this.ParameterType = HslAppModule.ParameterType.ShapeFillOverlay;
        }

        /// <summary>
        /// The fill overlay list has two groups: the sample control is 0 and the user control is 1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (null == id)
                return -1;

            switch (id)
            {
                case "IDC_Sample":
                    return 0;
                case "IDC_User":
                    return 1;
            }

            return -1;
        }
    }

    class ShapeEffectZoneHeaderActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Only Button senders are handled, because the button's Id picks the preset.
            var btn = args.Sender as Button;
            if (null == btn)
                return false;

            var hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return false;

            // The editor view gets focus before the action runs, so focus leaves the header button
            // first.
            hslFrame.SetFocusEditorView();

            var pSet = GetParameterSet(btn.Id);
            bool ret = true;
            // The base GetParameterSet always returns null, so an actor of the base class alone
            // always runs the plain action.
            if (null == pSet)
            {
                ret = hslFrame.ExecuteAction(ActionId);
            }
            else
            {
                ret = hslFrame.ExecuteSetAction(ActionId, pSet);
                // Only a set returned by GetParameterSet is disposed here; OnRun takes over every
                // set that hook returns.
                pSet.Dispose();
                pSet = null;
            }

            return ret;
        }

        /// <summary>
        /// Subclasses override this to return a new set for a button id, or null to fall back to
        /// the parameterless action.
        /// </summary>
        protected virtual TalretecParameterSet GetParameterSet(string id)
        {
            return null;
        }
    }

    class ShapeShadowZoneHeaderActor : ShapeEffectZoneHeaderActor
    {
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            var hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return null;

            var uiHelper = hslFrame.GetUIHelper();
            if (null == uiHelper)
                return null;

            // An id not in the switch leaves both indexes at -1, and they are passed on to the
            // helper unchanged.
            int groupIndex = -1;
            int itemIndex = -1;
            switch (id)
            {
                // Effect buttons 1 to 5 map in order to outer shadow types 1 to 5.
                case "IDC_Effect1":
                    groupIndex = (int)ShadowType.Outer;
                    itemIndex = (int)ShadowOuter.Type1;
                    break;
                case "IDC_Effect2":
                    groupIndex = (int)ShadowType.Outer;
                    itemIndex = (int)ShadowOuter.Type2;
                    break;
                case "IDC_Effect3":
                    groupIndex = (int)ShadowType.Outer;
                    itemIndex = (int)ShadowOuter.Type3;
                    break;
                case "IDC_Effect4":
                    groupIndex = (int)ShadowType.Outer;
                    itemIndex = (int)ShadowOuter.Type4;
                    break;
                case "IDC_Effect5":
                    groupIndex = (int)ShadowType.Outer;
                    itemIndex = (int)ShadowOuter.Type5;
                    break;
            }

            // The frame or helper may be missing; then this returns null and OnRun runs the plain
            // action instead.
            return uiHelper.GetParameterSet(HslAppModule.ParameterType.ShapeShadow, groupIndex, itemIndex);
        }
    }

    class ShapeReflectionZoneHeaderActor : ShapeEffectZoneHeaderActor
    {
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            var hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return null;

            var uiHelper = hslFrame.GetUIHelper();
            if (null == uiHelper)
                return null;

            int groupIndex = -1;
            int itemIndex = -1;
            // Buttons 1 to 5 map to the basic reflection presets in this order: touch,
            // close-touch, close, soft, half.
            switch (id)
            {
                case "IDC_Effect1":
                    groupIndex = (int)ShapeReflectionType.Basic;
                    itemIndex = (int)ShapeReflectionBasic.TouchType;
                    break;
                case "IDC_Effect2":
                    groupIndex = (int)ShapeReflectionType.Basic;
                    itemIndex = (int)ShapeReflectionBasic.ClosetouchType;
                    break;
                case "IDC_Effect3":
                    groupIndex = (int)ShapeReflectionType.Basic;
                    itemIndex = (int)ShapeReflectionBasic.CloseType;
                    break;
                case "IDC_Effect4":
                    groupIndex = (int)ShapeReflectionType.Basic;
                    itemIndex = (int)ShapeReflectionBasic.SoftType;
                    break;
                case "IDC_Effect5":
                    groupIndex = (int)ShapeReflectionType.Basic;
                    itemIndex = (int)ShapeReflectionBasic.HalfType;
                    break;
            }

            // The preset comes from the reflection parameter type, with the same -1 default for
            // unknown ids.
            return uiHelper.GetParameterSet(HslAppModule.ParameterType.ShapeReflection, groupIndex, itemIndex);
        }
    }

    class ShapeGlowZoneHeaderActor : ShapeEffectZoneHeaderActor
    {
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            var hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return null;

            var uiHelper = hslFrame.GetUIHelper();
            if (null == uiHelper)
                return null;

            int groupIndex = -1;
            int itemIndex = -1;
            // Buttons 1 to 5 map to basic glow types 1 to 5.
            switch (id)
            {
                case "IDC_Effect1":
                    groupIndex = (int)ShapeGlowType.Basic;
                    itemIndex = (int)ShapeGlowBasic.Type1;
                    break;
                case "IDC_Effect2":
                    groupIndex = (int)ShapeGlowType.Basic;
                    itemIndex = (int)ShapeGlowBasic.Type2;
                    break;
                case "IDC_Effect3":
                    groupIndex = (int)ShapeGlowType.Basic;
                    itemIndex = (int)ShapeGlowBasic.Type3;
                    break;
                case "IDC_Effect4":
                    groupIndex = (int)ShapeGlowType.Basic;
                    itemIndex = (int)ShapeGlowBasic.Type4;
                    break;
                case "IDC_Effect5":
                    groupIndex = (int)ShapeGlowType.Basic;
                    itemIndex = (int)ShapeGlowBasic.Type5;
                    break;
            }

            return uiHelper.GetParameterSet(HslAppModule.ParameterType.ShapeGlow, groupIndex, itemIndex);
        }
    }

    class ShapeSoftEdgeZoneHeaderActor : ShapeEffectZoneHeaderActor
    {
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            var hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return null;

            var uiHelper = hslFrame.GetUIHelper();
            if (null == uiHelper)
                return null;

            int groupIndex = -1;
            int itemIndex = -1;
            // Buttons 1 to 5 map to basic soft edge types 1 to 5.
            switch (id)
            {
                case "IDC_Effect1":
                    groupIndex = (int)ShapeSoftEdgeType.Basic;
                    itemIndex = (int)ShapeSoftEdgeBasic.Type1;
                    break;
                case "IDC_Effect2":
                    groupIndex = (int)ShapeSoftEdgeType.Basic;
                    itemIndex = (int)ShapeSoftEdgeBasic.Type2;
                    break;
                case "IDC_Effect3":
                    groupIndex = (int)ShapeSoftEdgeType.Basic;
                    itemIndex = (int)ShapeSoftEdgeBasic.Type3;
                    break;
                case "IDC_Effect4":
                    groupIndex = (int)ShapeSoftEdgeType.Basic;
                    itemIndex = (int)ShapeSoftEdgeBasic.Type4;
                    break;
                case "IDC_Effect5":
                    groupIndex = (int)ShapeSoftEdgeType.Basic;
                    itemIndex = (int)ShapeSoftEdgeBasic.Type5;
                    break;
            }

            return uiHelper.GetParameterSet(HslAppModule.ParameterType.ShapeSoftEdge, groupIndex, itemIndex);
        }
    }

    class ShapeBevelZoneHeaderActor : ShapeEffectZoneHeaderActor
    {
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            var hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return null;

            var uiHelper = hslFrame.GetUIHelper();
            if (null == uiHelper)
                return null;

            int groupIndex = -1;
            int itemIndex = -1;
            // Buttons 1 to 5 map to the basic bevel presets round, slope, rib, down and
            // competition.
            switch (id)
            {
                case "IDC_Effect1":
                    groupIndex = (int)ShapeBevelType.Basic;
                    itemIndex = (int)ShapeBevelBasic.RoundType;
                    break;
                case "IDC_Effect2":
                    groupIndex = (int)ShapeBevelType.Basic;
                    itemIndex = (int)ShapeBevelBasic.SlopeType;
                    break;
                case "IDC_Effect3":
                    groupIndex = (int)ShapeBevelType.Basic;
                    itemIndex = (int)ShapeBevelBasic.RibType;
                    break;
                case "IDC_Effect4":
                    groupIndex = (int)ShapeBevelType.Basic;
                    itemIndex = (int)ShapeBevelBasic.DownType;
                    break;
                case "IDC_Effect5":
                    groupIndex = (int)ShapeBevelType.Basic;
                    itemIndex = (int)ShapeBevelBasic.CompetitionType;
                    break;
            }

            // The header asks for the ShapeBevelTop parameter type, so these presets are built as
            // top bevels.
            return uiHelper.GetParameterSet(HslAppModule.ParameterType.ShapeBevelTop, groupIndex, itemIndex);
        }
    }

    class ShapeRotation3DZoneHeaderActor : ShapeEffectZoneHeaderActor
    {
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            var hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return null;

            var uiHelper = hslFrame.GetUIHelper();
            if (null == uiHelper)
                return null;

            int groupIndex = -1;
            int itemIndex = -1;
            // All five buttons use the parallel rotation group, with items Z, choice X, choice Y,
            // choice Z and fluid.
            switch (id)
            {
                case "IDC_Effect1":
                    groupIndex = (int)ShapeRotation3DType.ParallelType;
                    itemIndex = (int)ShapeRotation3DParallel.ZType;
                    break;
                case "IDC_Effect2":
                    groupIndex = (int)ShapeRotation3DType.ParallelType;
                    itemIndex = (int)ShapeRotation3DParallel.ChoiceXType;
                    break;
                case "IDC_Effect3":
                    groupIndex = (int)ShapeRotation3DType.ParallelType;
                    itemIndex = (int)ShapeRotation3DParallel.ChoiceYType;
                    break;
                case "IDC_Effect4":
                    groupIndex = (int)ShapeRotation3DType.ParallelType;
                    itemIndex = (int)ShapeRotation3DParallel.ChoiceZType;
                    break;
                case "IDC_Effect5":
                    groupIndex = (int)ShapeRotation3DType.ParallelType;
                    itemIndex = (int)ShapeRotation3DParallel.FluidType;
                    break;
            }

            // The indexes go to the helper under the ShapeRotation3D type, the same type the
            // rotation list actor uses.
            return uiHelper.GetParameterSet(HslAppModule.ParameterType.ShapeRotation3D, groupIndex, itemIndex);
        }
    }
}
