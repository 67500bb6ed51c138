/*
 * Handles the shadow, reflection and glow galleries, their "none" commands, and the option dialogs
 * for these and a few other effects. Most actors read the active frame's selection type and send
 * either a shape-specific action or a general one. Shadow lists map their widget id to a group
 * (outer 0, inner 1, perspective 2), while the reflection and glow lists always use group 0.
 * Option-dialog actors only set the workspace tab and zone: tab 1 for the effect zones, tab 3 for
 * text transform and tab 0 for gradient fill.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword.Util;
using HwordAppModule;
namespace Hword.Actor.Shape
{
    /// <summary>
    /// Applies a shadow preset; the gallery id gives the group, the selected entry gives the item,
    /// and the selection type picks SetShapeShadow or SetActionShadow.
    /// </summary>
    class ShapeShadowListActor : HwordFrameActor
    {
        const string OUTERID = "IDC_OuterShadow";
        const string INNERID = "IDC_InnerShadow";
        const string PERSPECTIVEID = "IDC_PerspectiveShadow";
        /// <summary>
        /// Per-instance lookup from shadow gallery id to group, filled once by CreateShapeMap; the
        /// Count check stops Dictionary.Add from throwing on repeat runs.
        /// </summary>
        Dictionary<string, int> shapeMap = new Dictionary<string, int>();

        private void CreateShapeMap()
        {
            if (shapeMap.Count > 0)
                return;
            shapeMap.Add(OUTERID, 0);
            shapeMap.Add(INNERID, 1);
            shapeMap.Add(PERSPECTIVEID, 2);
        }

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;
            CreateShapeMap();
            var list = args.Sender as List;
            if (list == null || list.Id == null)
                return false;
            int Index = -1;
            if (!shapeMap.TryGetValue(list.Id, out Index))
                return false;
            // Unlike ChangeShapeListActor, the list's selection is not reset after being read.
            int listIndex = list.SelectedIndex;
            if (Index < 0 || listIndex < 0)
                return false;

            bool bRet = false;
            HwordMarkerProxy MarkerProxy = frame.Marker;
            var SelectType = MarkerProxy.GetSelectionType();
            // Example: IDC_InnerShadow with item 2 and a shape selected calls
            // OnGroupItemSelected(proxy, SetShapeShadow, 1, 2).
            if (SelectType == SelectionType.SelectionIsShape)
                bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, (int)ActionType.SetShapeShadow, Index, listIndex);
            else
                bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, (int)ActionType.SetActionShadow, Index, listIndex);
            return bRet;
        }
    }

    /// <summary>
    /// Clears the shadow, returning -1 without a frame and otherwise the shape or general no-shadow
    /// id.
    /// </summary>
    class ShapeShadowNoneActor : HwordActor
    {
        protected override int OnGetActionId(HwordCommand command)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return -1;
            HwordMarkerProxy MarkerProxy = frame.Marker;
            var SelectType = MarkerProxy.GetSelectionType();
            if (SelectType == SelectionType.SelectionIsShape)
                ActionId = (int)HwordActionId.SetShapeShadowNone;
            else
                ActionId = (int)HwordActionId.SetActionShadowNone;
            return ActionId;
        }
    }

    /// <summary>
    /// Effect option dialogs: each opens workspace tab 1 at its own zone.
    /// </summary>
    class ShapeShadowOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public ShapeShadowOptionDlgActor()
        {
            TabIndex = 1;
            ZoneId = "IDC_Shadow";
        }
    }

    class ShapeReflectionOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public ShapeReflectionOptionDlgActor()
        {
            TabIndex = 1;
            ZoneId = "IDC_Reflection";
        }
    }

    class ShapeGlowOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public ShapeGlowOptionDlgActor()
        {
            TabIndex = 1;
            ZoneId = "IDC_Glow";
        }
    }

    class ShapeSoftEdgeOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public ShapeSoftEdgeOptionDlgActor()
        {
            TabIndex = 1;
            ZoneId = "IDC_SoftEdge";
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

    class FillGradationOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public FillGradationOptionDlgActor()
        {
            TabIndex = 0;
            ZoneId = "IDC_Fill";
        }
    }

    /// <summary>
    /// Reflection gallery: with a shape selected it applies nothing and returns false; other
    /// selections send SetReflection with group 0 and the selected item.
    /// </summary>
    class ShapeReflectionListActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            var list = args.Sender as List;
            if (list == null)
                return false;

            int itemIndex = list.SelectedIndex;
            if (itemIndex < 0)
                return false;

            bool bRet = false;
            HwordMarkerProxy MarkerProxy = frame.Marker;
            var SelectType = MarkerProxy.GetSelectionType();
            if (SelectType == SelectionType.SelectionIsShape)
                bRet = false;
            else
                bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, (int)ActionType.SetReflection, 0, itemIndex);
            return bRet;
        }
    }

    /// <summary>
    /// Returns SetReflectionNone whatever the selection or frame.
    /// </summary>
    class ShapeReflectionNoneActor : HwordActor
    {
        protected override int OnGetActionId(HwordCommand command)
        {
            return (int)HwordActionId.SetReflectionNone;
        }
    }

    /// <summary>
    /// Glow gallery, always group 0; the selection type picks SetShapeGlow or SetActionGlow.
    /// </summary>
    class ShapeGlowListActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            var list = args.Sender as List;
            if (list == null)
                return false;

            int itemIndex = list.SelectedIndex;
            if (itemIndex < 0)
                return false;

            bool bRet = false;
            HwordMarkerProxy MarkerProxy = frame.Marker;
            var SelectType = MarkerProxy.GetSelectionType();
            if (SelectType == SelectionType.SelectionIsShape)
                bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, (int)ActionType.SetShapeGlow, 0, itemIndex);
            else
                bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, (int)ActionType.SetActionGlow, 0, itemIndex);
            return bRet;
        }
    }

    /// <summary>
    /// Clears the glow, returning -1 without a frame and otherwise the shape or general no-glow id.
    /// </summary>
    class ShapeGlowNoneActor : HwordActor
    {
        protected override int OnGetActionId(HwordCommand command)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return -1;
            HwordMarkerProxy MarkerProxy = frame.Marker;
            var SelectType = MarkerProxy.GetSelectionType();
            if (SelectType == SelectionType.SelectionIsShape)
                ActionId = (int)HwordActionId.SetShapeGlowNone;
            else
                ActionId = (int)HwordActionId.SetActionGlowNone;
            return ActionId;
        }
    }
}
