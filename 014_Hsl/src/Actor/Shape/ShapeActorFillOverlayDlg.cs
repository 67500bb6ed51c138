/*
 * Defines actors for the shape effect panels. The fill overlay zone header turns an effect widget
 * id into a linear fill parameter set from the UI helper. The bevel none actors run their action
 * with an optional parameter set they build themselves. The add fill overlay actor fills a set
 * with a file chosen in an open dialog. The rest only set a tab and zone for the property
 * workspace, or bind a color picker to no frame property.
 */
using System;
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using HslAppModule;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.Shape
{
    class ShapeFillOverlayZoneHeaderActor : ShapeEffectZoneHeaderActor
    {
        /// <summary>
        /// Returns null when there is no current frame or UI helper. Each known id fixes nType at 0
        /// and picks a nTypeData; for example, IDC_Effect2 asks for (0, 9). An unknown id keeps
        /// both values at -1 and is still passed to GetParameterSet.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            var app = HslApp.Instance.Current;
            if (app == null)
                return null;
            var uiHelper = app.GetUIHelper();
            if (uiHelper == null)
                return null;
            int nType = -1;
            int nTypeData = -1;
            switch (id)
            {
                case "IDC_Effect1":
                    nType = 0;
                    nTypeData = 6;
                    break;
                case "IDC_Effect2":
                    nType = 0;
                    nTypeData = 9;
                    break;
                case "IDC_Effect3":
                    nType = 0;
                    nTypeData = 3;
                    break;
                case "IDC_Effect4":
                    nType = 0;
                    nTypeData = 0;
                    break;
                case "IDC_Effect5":
                    nType = 0;
                    nTypeData = 7;
                    break;

            }
            return uiHelper.GetParameterSet(ParameterType.HSL_MATH_LINEAR_FILL, nType, nTypeData);
        }
    }

    class ShapeShadowNoneActor : HslActor
    {

    }

    class ShapeReflectionNoneActor : HslActor
    {

    }

    class ShapeGlowNoneActor : HslActor
    {

    }

    class ShapeSoftEdgeNoneActor : HslActor
    {

    }
    class ShapeBevelNoneCommonActor : HslFrameActor
    {
        /// <summary>
        /// A null from OnGetParameterSet, which the base version always returns, runs ActionId with
        /// no parameters. A set is instead run with ExecuteSetAction and disposed afterward, so
        /// overrides must return a new set each time.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            TalretecParameterSet parameterSet = OnGetParameterSet();
            bool ret = true;
            if (parameterSet == null)
            {
                ret = frame.ExecuteAction(ActionId);
            }
            else
            {
                ret = frame.ExecuteSetAction(ActionId, parameterSet);
                parameterSet.Dispose();
                parameterSet = null;
            }
            return ret;
        }
        protected virtual TalretecParameterSet OnGetParameterSet()
        {
            return null;
        }
    }
    class ShapeBevelTopNoneActor : ShapeBevelNoneCommonActor
    {
        /// <summary>
        /// Writes 6U and 0U into item 40968 of a new 32803 set; the bottom variant differs only by
        /// using item 40969.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet()
        {
            TalretecParameterSet itemSet = new TalretecParameterSet(32803);
            itemSet.SetUInt(40968, 6U, 0U);
            return itemSet;
        }
    }
    class ShapeBevelBottomNoneActor : ShapeBevelNoneCommonActor
    {
        protected override TalretecParameterSet OnGetParameterSet()
        {
            TalretecParameterSet itemSet = new TalretecParameterSet(32803);
            itemSet.SetUInt(40969, 6U, 0U);
            return itemSet;
        }
    }
    class ShapeRotation3DNoneActor : HslActor
    {

    }

    class ShapeFillOverlayNoneActor : HslActor
    {

    }

    /// <summary>
    /// The shape effect option actors each open tab 1 of the property workspace on their own zone.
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
    class ShapeBevelOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public ShapeBevelOptionDlgActor()
        {
            TabIndex = 1;
            ZoneId = "IDC_Bevel";
        }
    }

    class ShapeRotation3DOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public ShapeRotation3DOptionDlgActor()
        {
            TabIndex = 1;
            ZoneId = "IDC_Rotation3D";
        }
    }

    class AddFillOverlayDlgActor : HslActor
    {
        /// <summary>
        /// Returns 0 when there is no current frame, the dialog gives no info, or no file was
        /// picked. Otherwise the chosen FileName is placed in a one-element array, stored as item
        /// 28672 of the set, and 1 is returned.
        /// </summary>
        protected override int OnModify(ref TalretecParameterSet set)
        {
            var app = HslApp.Instance.Current;
            if (app == null) return 0;

            HslFileDialogManager.HslFileDialogInfo dlgInfo = null;
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.OpenFillOverlay, "", out dlgInfo, false, false, 0) 
                && dlgInfo == null)
            {
                return 0;
            }
            if (dlgInfo == null || dlgInfo.FileNames == null || dlgInfo.FileNames.Length == 0)
            {
                return 0;
            }
            TalretecParameterArray arry = new TalretecParameterArray(1);
            arry.SetString(0, dlgInfo.FileName);
            set.SetItemArray(28672, arry);

            // The array is disposed right after SetItemArray, so this method keeps no reference to
            // it.
            arry.Dispose();
            arry = null;

            return 1;
        }
    }

    /// <summary>
    /// Color picker tied to HSL_PROPERTY_NONE, unlike the text color pickers, which pass a text
    /// color property.
    /// </summary>
    class ShapeShadowColorListActor : HslColorPickerActor
    {
        public ShapeShadowColorListActor()
            : base(Define.HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
        {
        }
    }

    class ShapeGlowColorListActor : HslColorPickerActor
    {
        public ShapeGlowColorListActor()
            : base(Define.HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
        {
        }
    }
}
