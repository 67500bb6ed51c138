using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using System;
using System.Collections.Generic;

namespace Hsl.Updater.Shape
{
    // 阴影属性区域
    class ShapeShadowZoneHeaderUpdater : HslUpdater
    {
        protected bool isTextTab;

        /// <summary>
        /// Only a Panel is handled; all five effect buttons are cleared and then at most one is
        /// checked.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Panel)) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            // In this pair the Value holds the shadow group and the Key holds the index within it.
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
                // Assumes every IDC_Effect id resolves to a checkable control.
                ITalretecCheckable checkButton1 = widget.Find(ctlIds[i], true) as ITalretecCheckable;
                checkButton1.IsChecked = false;
            }

            // Only group 0 marks a button, so shadows in any other group leave all five unchecked.
            if (itemId == 0) // 外阴影
            {
                int index = -1;
                // Only indexes 0 to 4 map to a button; any other index leaves index at -1, and no
                // button is checked.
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
        protected bool isTextTab;

        /// <summary>
        /// Only a Panel is handled; all five effect buttons are cleared and then at most one is
        /// checked.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Panel)) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            // The text and shape tabs read the effect index from different helper calls.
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

            // Only indexes 0 to 4 map to a button; any other index leaves index at -1, and no
            // button is checked.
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
        protected bool isTextTab;

        /// <summary>
        /// Redraws the five preview images on every update and checks the button for the current
        /// glow index.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Panel)) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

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

                // Each preview is drawn at 26 by 26 for item i in group 0.
                IntPtr drawItem = imageMgr.GetDrawItem(ActionId, 0, i, 26, 26, 0.35f, 0);
                button.Image = Talretec.Controls.Image.CreateFromHBitmap(HslApp.ControlEngine, drawItem);
            }


            // The index is read only after the buttons are reset and their images redrawn.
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
                // button holds the last button found in the loop, so a failed cast there stops the
                // check from being set.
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
        /// Collapsed when the selection is a table; otherwise visible.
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
        /// <summary>
        /// Uses the shape index only, with no text-tab variant.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Panel)) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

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

            // Only indexes 0 to 4 map to a button; any other index leaves index at -1, and no
            // button is checked.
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

    class Shape3DPanelUpdater : HslUpdater
    {
        /// <summary>
        /// A selected chart hides the shape 3-D panel; the chart 3-D panel appears only for certain
        /// chart forms.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            Linear panel = widget.Find("IDC_Shape3DPanel", true) as Linear;
            if (panel == null)
                return;

            Linear panel2 = widget.Find("IDC_Chart3DPanel", true) as Linear;
            if (panel2 == null)
                return;

            // A value of -1 means no chart form is selected, so the shape 3-D rules apply.
            int res1 = uiHelper.GetSelectedChartForm();

            if (res1 != -1)
            {
                panel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;

                // Only forms 2, 3, 5, 6, 7 and 8 show the chart 3-D panel.
                if (res1 == 2
                    || res1 == 3
                    || res1 == 5
                    || res1 == 6
                    || res1 == 7
                    || res1 == 8)
                {
                    panel2.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                }
                else
                {
                    panel2.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                }
            }
            else
            {
                // The shape 3-D panel needs both 3-D rendering started and 3-D enabled for the
                // selection.
                if (!TalretecOfficeModule.Render3DUtil.IsStarted() || !uiHelper.IsEnableSp3D())
                {
                    panel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                }
                else
                {
                    panel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                }

                panel2.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
        }
    }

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

            // Same rule as the bevel button: shown only when 3-D rendering has started and the
            // selection allows 3-D.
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
}
