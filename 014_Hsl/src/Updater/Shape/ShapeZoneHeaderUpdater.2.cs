using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls.Primitives;

using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.ViewParts;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Office.Foundation;
using Hsl.Data;
using Hsl.Model;
using Hsl.Action;
using Hsl.Engine;
using Hsl.Define;
using Hsl.Control;
using Hsl.Util;
using HslAppModule;
using Hsl.Updater;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// Marks one of five bevel presets in the zone header panel, or enables a bevel button when the
    /// selection supports bevels.
    /// </summary>
    class ShapeBevelZoneHeaderUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return;

            HslAppModule.HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return;

            if (widget is Talretec.Controls.Panels.Panel)
            {
                // The effect index is mapped to a button column below. It is not itself a column.
                int ndex = uiHelper.GetShapeEffectUIIndex(ActionId);

                string[] idc = new string[] { 
                    "IDC_Effect1",
                    "IDC_Effect2",
                    "IDC_Effect3",
                    "IDC_Effect4",
                    "IDC_Effect5",
                };
                // Every preset is cleared first, so an index with no column leaves nothing
                // checked.
                foreach (string str in idc)
                {
                    (((Panel)widget).Find(str, true) as ITalretecCheckable).IsChecked = false;
                }

                // -1 means no column. The range check below then skips the check step.
                int col = -1;
                // The mapping is not in order: 0→0, 1→2, 2→3, 4→4, 5→1. Index 3 and any unknown
                // index have no button.
                switch (ndex)
                {
                    case 0://IDE_SHAPE_BB_PNG_TYPE_RECT 矩形
                        col = 0;
                        break;
                    case 1://IDE_SHAPE_BB_PNG_TYPE_CONVEX  凸起
                        col = 2;
                        break;
                    case 2://IDE_SHAPE_BB_PNG_TYPE_SLOPEUP  斜面	
                        col = 3;
                        break;
                    case 4://IDE_SHAPE_BB_PNG_TYPE_CIRCLE  圆形	
                        col = 4;
                        break;
                    case 5://IDE_SHAPE_BB_PNG_TYPE_DRAGON_SCALE  龙鳞
                        col = 1;
                        break;
                    case 3://IDE_SHAPE_BB_PNG_TYPE_SPAN  跨过
                    default:
                        break;
                }
                // Guards against a mapped column outside the five ids, for example if the switch
                // changes.
                if (col >= 0 && col < idc.Length)
                {
                    (((Panel)widget).Find(idc[col], true) as ITalretecCheckable).IsChecked = true;
                }
            }
            else if (widget is Button)
            {
                // Enabled exactly tracks bevel support, so it is set both ways on each update.
                if (!uiHelper.IsSupportedBevel())
                {
                    (widget as Button).IsEnabled = false;
                }
                else
                {
                    (widget as Button).IsEnabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Marks the 3D rotation preset whose column equals the rotation index.
    /// </summary>
    class ShapeRotation3DZoneHeaderUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Only the panel holding the preset buttons is handled. Other widgets are left
            // untouched.
            if (!(widget is Talretec.Controls.Panels.Panel))
                return;

            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return;

            HslAppModule.HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return;

            //三维旋转
            KeyValuePair<int, int> pair = uiHelper.GetShape3DRoationIndex();
            //0: 无；1：平行；2：透视；3：倾斜
            int rotationIndex = pair.Value;

            string[] idc = new string[] { 
                    "IDC_Effect1",
                    "IDC_Effect2",
                    "IDC_Effect3",
                    "IDC_Effect4",
                    "IDC_Effect5",
            };
            foreach (string str in idc)
            {
                (((Panel)widget).Find(str, true) as ITalretecCheckable).IsChecked = false;
            }

            int col = -1;
            // The mapping is identity for 0 to 4. Any other index leaves every preset cleared.
            switch (rotationIndex)
            {
                case 0:
                    col = 0;
                    break;
                case 1:
                    col = 1;
                    break;
                case 2:
                    col = 2;
                    break;
                case 3:
                    col = 3;
                    break;
                case 4:
                    col = 4;
                    break;
                default:
                    break;
            }
            if (col >= 0 && col < idc.Length)
            {
                (((Panel)widget).Find(idc[col], true) as ITalretecCheckable).IsChecked = true;
            }
        }
    }

    class AddFillOverlayDlgUpdater : HslUpdater
    {
    }

    /// <summary>
    /// Hides the fill overlay group when tables are selected, and enables it only when the helper
    /// allows fill overlay.
    /// </summary>
    class ShapeFillOverlayUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return;

            // The widget is cast straight to View, so a widget of another type throws here rather
            // than returning.
            Talretec.Controls.Panels.Linear element = ((Talretec.Controls.Views.View)widget).Find("IDC_FillOverlay", true) as Talretec.Controls.Panels.Linear;
            if (element == null)
                return;

            // A table selection hides the group and returns early, so Visible is only set for
            // non-table selections.
            if (HslEnableUtilHelper.IsSelectedTables(Frame.FrameProxy))
            {
                element.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
                return;
            }
            element.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
        }

        protected override bool OnIsEnabled()
        {
            // The base rule is checked first. A false from it wins over the helper's answer.
            if (!base.OnIsEnabled())
                return false;
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return false;

            HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return false;

            return uiHelper.IsEnableFillOverlay();
        }
    }

    /// <summary>
    /// Does two jobs. It sets sample captions on the five overlay buttons, and it marks the current
    /// overlay preset on the panel.
    /// </summary>
    class ShapeFillOverlayZoneHeaderUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {

            // Captions are built only once. The Contains test stops the sample prefix being added
            // again on later updates.
            if (widget is Button && ((Button)widget).Caption != null)
            {
                Button button = widget as Button;
                string strFillOverlay = HslApp.StringManager.GetString("IDS_FillOverlaySample", false);
                //底纹样式示例##
                if (!((Button)button).Caption.Contains(strFillOverlay))
                {
                    // Each button shows the localized sample text followed by a fixed suffix. For
                    // example, IDC_Effect2 becomes the sample text plus "10".
                    switch (((Button)button).Id)
                    {
                        case "IDC_Effect1":
                            ((Button)button).Caption = string.Format("{0}{1}", strFillOverlay, "7");
                            break;
                        case "IDC_Effect2":
                            ((Button)button).Caption = string.Format("{0}{1}", strFillOverlay, "10");
                            break;
                        case "IDC_Effect3":
                            ((Button)button).Caption = string.Format("{0}{1}", strFillOverlay, "4");
                            break;
                        case "IDC_Effect4":
                            ((Button)button).Caption = string.Format("{0}{1}", strFillOverlay, "1");
                            break;
                        case "IDC_Effect5":
                            ((Button)button).Caption = string.Format("{0}{1}", strFillOverlay, "8");
                            break;
                    }
                }
            }

            // Buttons stop here. Only the panel goes on to the checked-state logic.
            if (!(widget is Panel))
                return;

            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return;

            HslAppModule.HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return;

            int ndex = uiHelper.GetShapeEffectUIIndex(ActionId);

            string[] idc = new string[] { 
                    "IDC_Effect1",
                    "IDC_Effect2",
                    "IDC_Effect3",
                    "IDC_Effect4",
                    "IDC_Effect5",
            };
            foreach (string str in idc)
            {
                (((Panel)widget).Find(str, true) as ITalretecCheckable).IsChecked = false;
            }

            int col = -1;
            // Only overlay indices 6, 9, 3, 0 and 7 have buttons, at columns 0 to 4. Indices 4, 5,
            // 8 and unknown values leave all presets cleared.
            switch (ndex)
            {
                case 6://鹅卵石底纹
                    col = 0;
                    break;
                case 9://大理石底纹
                    col = 1;
                    break;
                case 3://咸肉丁底纹
                    col = 2;
                    break;
                case 0://波浪底纹
                    col = 3;
                    break;
                case 7://花束底纹
                    col = 4;
                    break;
                case 4://木纹底纹
                case 5://餐巾纸底纹
                case 8://水滴底纹
                default:
                    break;
            }
            if (col >= 0 && col < idc.Length)
            {
                (((Panel)widget).Find(idc[col], true) as ITalretecCheckable).IsChecked = true;
            }
        }
    }

    //无
    class ShapeEffectNoneUpdater : HslUpdater
    {
        /// <summary>
        /// Reflects whether this "none" action is checked. A checkable widget takes the flag, and a
        /// select list selects item 0 or nothing.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget is ITalretecCheckable)
            {
                (widget as ITalretecCheckable).IsChecked = OnIsChecked();
            }
            else if (widget is ITalretecSelectEditable)
            {
                ITalretecSelectEditable selectEditable = widget as ITalretecSelectEditable;
                if (OnIsChecked())
                    selectEditable.SelectedIndex = 0;
                else
                    selectEditable.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// With no current frame this reports unchecked, and derived "none" updaters inherit that.
        /// </summary>
        protected virtual bool OnIsChecked()
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return false;
            return Frame.IsCheckedAction(ActionId);
        }
    }

    //无
    class ShapeShadowNoneUpdater : ShapeEffectNoneUpdater
    {
    }

    //无
    class ShapeReflectionNoneUpdater : ShapeEffectNoneUpdater
    {
    }

    //无
    class ShapeGlowNoneUpdater : ShapeEffectNoneUpdater
    {
    }

    //无
    class ShapeSoftEdgeNoneUpdater : ShapeEffectNoneUpdater
    {
    }

    //无
    class ShapeBevelTopNoneUpdater : ShapeEffectNoneUpdater
    {
        /// <summary>
        /// Runs the checked-state logic from the base first, then enables or disables the widget by
        /// bevel support.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // The base call must come first, since it does not depend on the frame and must still
            // run when the frame or helper is null.
            base.OnUpdate(widget, flag);

            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return;

            HslAppModule.HslUIHelper uiHelper = Frame.GetUIHelper();
            if (uiHelper == null)
                return;

            if (widget is Button)
            {
                if (!uiHelper.IsSupportedBevel())
                {
                    (widget as Button).IsEnabled = false;
                }
                else
                {
                    (widget as Button).IsEnabled = true;
                }
            }
            else if (widget is ITalretecSelectEditable)
            {
                // A select list gets the same enable rule as a button.
                if (!uiHelper.IsSupportedBevel())
                {
                    (widget as ITalretecSelectEditable).IsEnabled = false;
                }
                else
                {
                    (widget as ITalretecSelectEditable).IsEnabled = true;
                }
            }
        }
    }

    //无
    class ShapeBevelBottomNoneUpdater : ShapeEffectNoneUpdater
    {
    }

    //无
    class ShapeRotation3DNoneUpdater : ShapeEffectNoneUpdater
    {
    }

    //无
    class ShapeFillOverlayNoneUpdater : ShapeEffectNoneUpdater
    {
    }

    //阴影“灰度”按钮触发动作
    class ShapeShadowOptionDlgUpdater : HslUpdater
    {
    }

    //倒影“灰度”按钮触发动作
    class ShapeReflectionOptionDlgUpdater : HslUpdater
    {
    }

    //发光“灰度”按钮触发动作
    class ShapeGlowOptionDlgUpdater : HslUpdater
    {
    }

    //柔化边缘“灰度”按钮触发动作
    class ShapeSoftEdgeOptionDlgUpdater : HslUpdater
    {
    }

    //棱台顶端“灰度”按钮触发动作
    class ShapeBevelOptionDlgUpdater : HslUpdater
    {
    }

    //三维旋转“灰度”按钮触发动作
    class ShapeRotation3DOptionDlgUpdater : HslUpdater
    {
    }

    //阴影颜色
    class ShapeShadowColorListUpdater : HslColorPickerUpdater
    {
        public ShapeShadowColorListUpdater()
            : base(ParameterType.HSL_PARAMETER_TYPE_SHADOW)
        { }
    }

    //发光颜色
    class ShapeGlowColorListUpdater : HslColorPickerUpdater
    {
        public ShapeGlowColorListUpdater()
            : base(ParameterType.HSL_PARAMETER_TYPE_GLOW)
        { }
    }

    //更多轮廓颜色
    class ShapeExtrusionColorListUpdater : HslColorPickerUpdater
    {
        public ShapeExtrusionColorListUpdater()
            : base(ParameterType.HSL_PARAMETER_TYPE_EXTRUSION_COLOR)
        { }
    }
}
