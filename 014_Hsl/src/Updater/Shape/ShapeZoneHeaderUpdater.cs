/*
 * Updates the effect zone headers and panels of the shape effects UI. Each zone header is a Panel
 * holding five preset toggles, IDC_Effect1 to IDC_Effect5: an update first unchecks all five, then
 * maps the helper's current effect index to one column and checks that toggle, leaving all
 * unchecked when the index has no column. The panel updaters set visibility from the 3D renderer,
 * Sp3D support, the selected chart form or the table selection. The None updaters mirror a frame
 * action's checked state onto a toggle or list, and the color-picker updaters bind the shadow,
 * glow and extrusion colors to their parameter types.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls.Primitives;
using Talretec.Controls.Views;
using Hsl.Define;
using Hsl.Util;
using Hsl.Updater;

namespace Hsl.Updater.Shape
{
    // 阴影属性区域
    class ShapeShadowZoneHeaderUpdater : HslUpdater
    {
        /// <summary>
        /// False by default, so the shape shadow index is read; true reads the text shadow index,
        /// the same switch as in ShapeShadowListUpdater.
        /// </summary>
        protected bool isTextTab;

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Panel)) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            // Value is the shadow group and Key is the preset within it, matching
            // ShapeShadowListUpdater.
            KeyValuePair<int, int> res1 = isTextTab ? uiHelper.GetTextShadowIndex() : uiHelper.GetShapeShadowIndex();
            int itemId = res1.Value;
            int selectedIndex = res1.Key;
            string[] ctlIds = new string[5]
            {
                "IDC_Effect1",
                "IDC_Effect2",
                "IDC_Effect3",
                "IDC_Effect4",
                "IDC_Effect5",
            };


            // 重置
            for (int i = 0; i < ctlIds.Length; i++)
            {
                // Unchecking every toggle first means a previous preset does not stay checked when
                // the new index has no toggle.
                ITalretecCheckable checkButton1 = widget.Find(ctlIds[i], true) as ITalretecCheckable;
                checkButton1.IsChecked = false;
            }

            // Only outer shadows (group 0) have header toggles, so an inner or perspective shadow
            // leaves all five unchecked.
            if (itemId == 0) // 外阴影
            {
                int index = -1;
                // Keys 0 to 4 map one-to-one onto the five toggles. For example, Key 3 checks
                // IDC_Effect4, while Key 5 or -1 keeps index at -1 and checks nothing.
                switch (selectedIndex)
                {
                    case 0: index = 0; break;
                    case 1: index = 1; break;
                    case 2: index = 2; break;
                    case 3: index = 3; break;
                    case 4: index = 4; break;
                }

                if (index >= 0 && index < ctlIds.Length)
                {
                    ITalretecCheckable checkButton1 = widget.Find(ctlIds[index], true) as ITalretecCheckable;
                    checkButton1.IsChecked = true;
                }
            }
        }
    }

    // 倒影属性区域
    class ShapeReflectionZoneHeaderUpdater : HslUpdater
    {
        /// <summary>
        /// False by default; when true, the text effect index is read instead of the shape effect
        /// index.
        /// </summary>
        protected bool isTextTab;

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Panel)) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            // Unlike the shadow header there is no group, so any index from 0 to 4 checks a
            // toggle; for example, 0 checks IDC_Effect1.
            int selectedIndex = isTextTab ? uiHelper.GetTextEffectUIIndex(ActionId) : uiHelper.GetShapeEffectUIIndex(ActionId);
            string[] ctlIds = new string[5]
            {
                "IDC_Effect1",
                "IDC_Effect2",
                "IDC_Effect3",
                "IDC_Effect4",
                "IDC_Effect5",
            };


            // 重置
            for (int i = 0; i < ctlIds.Length; i++)
            {
                ITalretecCheckable checkButton1 = widget.Find(ctlIds[i], true) as ITalretecCheckable;
                checkButton1.IsChecked = false;
            }

            // An index outside 0 to 4 keeps -1, which leaves every toggle unchecked.
            int index = -1;
            switch (selectedIndex)
            {
                case 0: index = 0; break;
                case 1: index = 1; break;
                case 2: index = 2; break;
                case 3: index = 3; break;
                case 4: index = 4; break;
            }

            if (index >= 0 && index < ctlIds.Length)
            {
                ITalretecCheckable checkButton1 = widget.Find(ctlIds[index], true) as ITalretecCheckable;
                checkButton1.IsChecked = true;
            }
        }
    }

    // 发光属性区域
    class ShapeGlowZoneHeaderUpdater : HslUpdater
    {
        /// <summary>
        /// False by default, which selects shape glow; true selects text glow.
        /// </summary>
        protected bool isTextTab;

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Panel)) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            // The image manager renders the preview bitmaps placed on the five toggles below.
            HslUIImageManager imageMgr = frame.GetUIImageManager();

            Button button = null;
            string[] ctlIds = new string[5]
            {
                "IDC_Effect1",
                "IDC_Effect2",
                "IDC_Effect3",
                "IDC_Effect4",
                "IDC_Effect5",
            };

            // 重置
            for (int i = 0; i < ctlIds.Length; i++)
            {
                button = widget.Find(ctlIds[i], true) as Button;
                button.IsChecked = false;

                // Each pass renders preset i of this ActionId's gallery from group 0 and wraps the
                // returned bitmap handle as the toggle image, so the previews are rebuilt on every
                // update.
                IntPtr drawItem = imageMgr.GetDrawItem(ActionId, 0, i, 26, 26, 0.35f, 0);
                button.Image = Talretec.Controls.Image.CreateFromHBitmap(HslApp.ControlEngine, drawItem);
            }


            // The index is read after the images are set; values 0 to 4 check the matching toggle,
            // as in the reflection header.
            int selectedIndex = isTextTab ? uiHelper.GetTextEffectUIIndex(ActionId) : uiHelper.GetShapeEffectUIIndex(ActionId);
            
            int index = -1;
            switch (selectedIndex)
            {
                case 0: index = 0; break;
                case 1: index = 1; break;
                case 2: index = 2; break;
                case 3: index = 3; break;
                case 4: index = 4; break;
            }

            if (index >= 0 && index < ctlIds.Length)
            {
                if (null == button)
                    return;

                ITalretecCheckable checkButton1 = widget.Find(ctlIds[index], true) as ITalretecCheckable;
                checkButton1.IsChecked = true;
            }

        }
    }

    // 柔化边缘区域
    class ShapeSoftEdgeZoneUpdater : HslUpdater
    {
        /// <summary>
        /// Collapses the soft-edge zone while the helper reports a table and shows it otherwise;
        /// without a frame or helper, the visibility is left untouched.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            if (uiHelper.IsTable())
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            else
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
        }
    }

    // 柔化边缘区域
    class ShapeSoftEdgeZoneHeaderUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Panel)) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            // Soft edges have no text-tab variant, so only the shape effect index is read; values
            // 0 to 4 map straight to IDC_Effect1 through IDC_Effect5.
            int selectedIndex = uiHelper.GetShapeEffectUIIndex(ActionId);

            string[] ctlIds = new string[5]
            {
                "IDC_Effect1",
                "IDC_Effect2",
                "IDC_Effect3",
                "IDC_Effect4",
                "IDC_Effect5",
            };


            // 重置
            for (int i = 0; i < ctlIds.Length; i++)
            {
                ITalretecCheckable checkButton1 = widget.Find(ctlIds[i], true) as ITalretecCheckable;
                checkButton1.IsChecked = false;
            }

            int index = -1;
            switch (selectedIndex)
            {
                case 0: index = 0; break;
                case 1: index = 1; break;
                case 2: index = 2; break;
                case 3: index = 3; break;
                case 4: index = 4; break;
            }

            if (index >= 0 && index < ctlIds.Length)
            {
                ITalretecCheckable checkButton1 = widget.Find(ctlIds[index], true) as ITalretecCheckable;
                checkButton1.IsChecked = true;
            }
        }
    }

    /// <summary>
    /// Chooses between the shape 3D panel and the chart 3D panel inside the widget, both looked up
    /// by id; if either is missing, nothing changes.
    /// </summary>
    class Shape3DPanelUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            Linear shape3DPanel = widget.Find("IDC_Shape3DPanel", true) as Linear;
            if (shape3DPanel == null)
                return;

            Linear chart3DPanel = widget.Find("IDC_Chart3DPanel", true) as Linear;
            if (chart3DPanel == null)
                return;

            // The helper's chart form decides which panel applies, and -1 takes the shape path
            // below.
            int chartForm = uiHelper.GetSelectedChartForm();

            // Any chart form other than -1 hides the shape panel. The chart panel shows only for
            // forms 2, 3, 5, 6, 7 and 8, so forms 0, 1 and 4 hide both panels.
            if (chartForm != -1)
            {
                shape3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;

                if (chartForm == 2
                    || chartForm == 3
                    || chartForm == 5
                    || chartForm == 6
                    || chartForm == 7
                    || chartForm == 8)
                {
                    chart3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                }
                else
                {
                    chart3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                }
            }
            else
            {
                // With a chart form of -1, the shape panel follows the same renderer-started and
                // Sp3D test as ShapeBevelButtonUpdater, and the chart panel is collapsed.
                if (!TalretecOfficeModule.Render3DUtil.IsStarted() || !uiHelper.IsEnableSp3D())
                {
                    shape3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                }
                else
                {
                    shape3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                }

                chart3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
        }
    }

    /// <summary>
    /// Shows IDC_ShapeBevelPanel only when the 3D renderer is started and the helper enables Sp3D;
    /// a missing panel, frame or helper leaves it unchanged.
    /// </summary>
    class ShapeBevelPanelUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            Linear panel = widget.Find("IDC_ShapeBevelPanel", true) as Linear;
            if (panel == null)
                return;

            if (!TalretecOfficeModule.Render3DUtil.IsStarted() || !uiHelper.IsEnableSp3D())
            {
                panel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
            else
            {
                panel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            }
        }
    }

    /// <summary>
    /// Serves two widget kinds: a Panel has its five bevel toggles synced to the current bevel
    /// preset, and a Button is enabled only while the helper supports bevels.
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
                int ndex = uiHelper.GetShapeEffectUIIndex(ActionId);

                string[] idc = new string[] { 
                    "IDC_Effect1",
                    "IDC_Effect2",
                    "IDC_Effect3",
                    "IDC_Effect4",
                    "IDC_Effect5",
                };
                // All five toggles are cleared before one is set, so an unmapped index such as 3
                // leaves the header with none checked.
                foreach (string presetId in idc)
                {
                    (((Panel)widget).Find(presetId, true) as ITalretecCheckable).IsChecked = false;
                }

                int col = -1;
                // Helper indexes do not follow toggle order: 0 goes to column 0, 5 to column 1, 1
                // to column 2, 2 to column 3 and 4 to column 4. For example, index 5 checks
                // IDC_Effect2.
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
                if (col >= 0 && col < idc.Length)
                {
                    (((Panel)widget).Find(idc[col], true) as ITalretecCheckable).IsChecked = true;
                }
            }
            else if (widget is Button)
            {
                // The Button branch only sets enablement; any widget that is neither a Panel nor a
                // Button is ignored.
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
    /// Syncs the five 3D rotation toggles to the Value of GetShape3DRoationIndex, the same half
    /// that ShapeRotation3DListUpdater uses as the index within a group.
    /// </summary>
    class ShapeRotation3DZoneHeaderUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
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
            foreach (string presetId in idc)
            {
                (((Panel)widget).Find(presetId, true) as ITalretecCheckable).IsChecked = false;
            }

            int col = -1;
            // Values 0 to 4 map straight to columns. For example, 1 checks IDC_Effect2, while 5 or
            // -1 checks nothing.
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
    /// Hides the IDC_FillOverlay row while tables are selected, and enables the overlay control
    /// only when the base check passes and the helper allows fill overlays.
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

            // The widget is cast to View, so it must be a View for the lookup to run.
            Talretec.Controls.Panels.Linear element = ((Talretec.Controls.Views.View)widget).Find("IDC_FillOverlay", true) as Talretec.Controls.Panels.Linear;
            if (element == null)
                return;

            if (HslEnableUtilHelper.IsSelectedTables(Frame.FrameProxy))
            {
                // Hidden is used here rather than the Collapsed used elsewhere in these updaters,
                // and the early return keeps the row from being made visible again.
                element.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
                return;
            }
            element.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
        }

        /// <summary>
        /// The base result is checked first, so the helper is consulted only when the base would
        /// already enable the control.
        /// </summary>
        protected override bool OnIsEnabled()
        {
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
    /// Labels the five overlay toggles with sample captions and checks the one matching the current
    /// overlay, handling both Button and Panel widgets in one update.
    /// </summary>
    class ShapeFillOverlayZoneHeaderUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {

            // The caption step needs a Button whose Caption is already set; a null caption skips
            // it.
            if (widget is Button && ((Button)widget).Caption != null)
            {
                Button button = widget as Button;
                string strFillOverlay = HslApp.StringManager.GetString("IDS_FillOverlaySample", false);
                //底纹样式示例##
                if (!((Button)button).Caption.Contains(strFillOverlay))
                {
                    // Captions are rewritten only while they lack the sample prefix, so later
                    // updates keep them. Each number is the helper index plus one, matching
                    // ShapeFillOverlayListUpdater's sample captions; for example, IDC_Effect1
                    // shows sample 7 for index 6.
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

            // Only Panel widgets go on to the check-state sync below.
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
            foreach (string presetId in idc)
            {
                (((Panel)widget).Find(presetId, true) as ITalretecCheckable).IsChecked = false;
            }

            int col = -1;
            // The index-to-column mapping follows the captions: 6 goes to column 0, 9 to 1, 3 to
            // 2, 0 to 3 and 7 to 4. Indexes 4, 5, 8 and any others leave every toggle unchecked.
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
        /// Reflects whether the frame has this updater's ActionId checked: a checkable widget
        /// copies the flag, and a selectable widget selects item 0 when checked and -1 otherwise.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // The checkable test comes first, so a widget that is both checkable and selectable is
            // handled only as checkable.
            if (widget is ITalretecCheckable)
            {
                (widget as ITalretecCheckable).IsChecked = OnIsChecked();
            }
            else if (widget is ITalretecSelectEditable)
            {
                ITalretecSelectEditable selectEditable = widget as ITalretecSelectEditable;
                // Checked selects the first item; unchecked clears the selection with -1.
                if (OnIsChecked())
                    selectEditable.SelectedIndex = 0;
                else
                    selectEditable.SelectedIndex = -1;
            }
        }

        protected virtual bool OnIsChecked()
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return false;
            // With no current frame, the None option reads as unchecked.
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
        /// Applies the base checked state first, then enables the widget only while the helper
        /// supports bevels, the same test as the button branch of ShapeBevelZoneHeaderUpdater.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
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
                // Selectable widgets that are not buttons get the same enablement rule.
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
        /// <summary>
        /// Binds the shadow color picker to the shadow parameter type; the glow and extrusion
        /// pickers below do the same for their own types.
        /// </summary>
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
