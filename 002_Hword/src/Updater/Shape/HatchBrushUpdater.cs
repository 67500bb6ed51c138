/*
 * Loads the hatch-fill settings of the current selection into the fill panel's foreground and
 * background colour buttons, colour pickers and alpha slider and spin pairs. OnUpdate checks the
 * active frame's selection type and hands chart selections to ChartHatchBrushUpdater and
 * everything else to ShapeHatchBrushUpdater. Both paths open a parent parameter set and take the
 * hatch sub-set from it. They turn each colour sub-set into a ColorInfo tied to the theme's colour
 * scheme, and they dispose each set they fetch as they go. The chart path stores alpha as a
 * fraction scaled to a percentage, while the shape path shows 100 minus the stored value.
 */
using System;
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using HwordAppModule;
using Hword.Util;


namespace Hword.Updater.Shape
{
    class HatchBrushUpdater : HwordUpdater
    {
        protected bool isTextTab;
        /// <summary>
        /// 更新回调
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="flag"></param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // The selection type alone decides the path; the widget is null-checked inside each
            // path, not here.
            HwordFrame pFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy pMarker = pFrame.Marker;
            SelectionType type = pMarker.GetSelectionType();

            if (type == SelectionType.eSelectionChart)
            {
                ChartHatchBrushUpdater(widget, flag);
                return;
            }                
            
            ShapeHatchBrushUpdater(widget, flag);
        }

        /// <summary>
        /// Reads the chart-cell parameter set and its hatch sub-set 40965, then fills the controls
        /// in this order: foreground colour, foreground alpha, background colour, background alpha.
        /// A missing style button or foreground colour button ends the update before any control is
        /// set. The alpha controls and the background colour button are each skipped on their own
        /// when absent.
        /// </summary>
        private void ChartHatchBrushUpdater(Widget widget, int flag)
        {
            if (widget == null)
                return;
            HwordUIHelper pUIHelper = HwordFrame.GetUIHelper();
            if (pUIHelper == null) return;


            //获取全部的参数集
            TalretecParameterSet AllParaset = pUIHelper.GetParameterSet(ParameterType.eParaSetChartCell, -1, -1);
            if (AllParaset == null) return;

            //获取有无内置填充的参数集
            if (!AllParaset.ItemExist(40965))
                return;

            // The chart-cell set must contain hatch sub-set 40965; inside that sub-set the same
            // number names the background alpha instead.
            TalretecParameterSet pParaset = AllParaset.GetItemSet(40965);
            if (pParaset == null) return;

            //获取样式
            Button pStyleButton = widget.Find("IDC_HatchStyleButton", true) as Button;
            // The style button must exist, or nothing else on the panel is updated.
            if (pStyleButton == null)
            {
                return;
            }
            if (pParaset.ItemExist(40961))
            {
                int val = pParaset.GetUInt(40961);
            }


            //设置前景色
            ColorButton pFColorButton = widget.Find("IDC_ForegroundColorButton", true) as ColorButton;

            if (pFColorButton == null)
            {
                return;
            }

            if (pParaset.ItemExist(40962))
            {
                TalretecParameterSet tempSetFColor = pParaset.GetItemSet(40962);
                ColorInfo pFColor = Talretec.Office.Util.ParameterSetUtil.ToColorInfo(tempSetFColor);
                tempSetFColor.Dispose();
                tempSetFColor = null;
                if (pFColor == null)
                {
                    return;
                }

                // A fresh theme set is fetched for each colour; when it is null, the colour keeps
                // a null scheme reference.
                TalretecParameterSet ThemeSetF = pUIHelper.GetParameterSet(ParameterType.eParaSetTheme, -1, -1);
                ColorScheme pFThemeColor = null;
                if (ThemeSetF != null)
                {
                    pFThemeColor = Talretec.Office.Util.ParameterSetUtil.ToColorScheme(ThemeSetF);
                    ThemeSetF.Dispose();
                    ThemeSetF = null;
                }
                pFColor.ColorSchemeRef = pFThemeColor;
                pFColorButton.ColorInfo = pFColor;
            }

            //设置前景色透明度
            if (pParaset.ItemExist(40964))
            {
                // Chart alpha is stored as a fraction, so 0.25 becomes 25, and the slider and spin
                // both receive that same value.
                float falpha = pParaset.GetFloat(40964) * 100;
                ITalretecNumberEditable pFAlphaSlider = widget.Find("IDC_ForegroundAlphaSlider", true) as ITalretecNumberEditable;
                if (pFAlphaSlider != null)
                {
                    pFAlphaSlider.Value = falpha;
                }

                ITalretecNumberEditable pFAlphaSpin = widget.Find("IDC_ForegroundAlphaSpin", true) as ITalretecNumberEditable;
                if (pFAlphaSpin != null)
                {
                    pFAlphaSpin.Value = falpha;
                }
            }


            //设置背景色
            ColorButton pBColorButton = widget.Find("IDC_BackgroundColorButton", true) as ColorButton;

            // Unlike the foreground, a missing background button only skips this block, so the
            // background alpha below is still set.
            if (pParaset.ItemExist(40963) && pBColorButton != null)
            {
                TalretecParameterSet tempSetBColor = pParaset.GetItemSet(40963);
                ColorInfo pBColor = Talretec.Office.Util.ParameterSetUtil.ToColorInfo(tempSetBColor);
                tempSetBColor.Dispose();
                tempSetBColor = null;
                // A background colour that fails to convert stops the update, so the background
                // alpha is left unchanged too.
                if (pBColor == null)
                {
                    return;
                }

                TalretecParameterSet ThemeSetB = pUIHelper.GetParameterSet(ParameterType.eParaSetTheme, -1, -1);
                ColorScheme pBThemeColor = null;
                if (ThemeSetB != null)
                {
                    pBThemeColor = Talretec.Office.Util.ParameterSetUtil.ToColorScheme(ThemeSetB);
                    ThemeSetB.Dispose();
                    ThemeSetB = null;
                }
                pBColor.ColorSchemeRef = pBThemeColor;

                pBColorButton.ColorInfo = pBColor;
            }

            //设置背景色透明度
            if (pParaset.ItemExist(40965))
            {
                // Same fraction-to-percent scaling as the foreground: 0.6 shows as 60.
                float balpha = pParaset.GetFloat(40965) * 100;
                ITalretecNumberEditable pBAlphaSlider = widget.Find("IDC_BackgroundAlphaSlider", true) as ITalretecNumberEditable;
                if (pBAlphaSlider != null)
                {
                    pBAlphaSlider.Value = balpha;
                }

                ITalretecNumberEditable pBAlphaSpin = widget.Find("IDC_BackgroundAlphaSpin", true) as ITalretecNumberEditable;
                if (pBAlphaSpin != null)
                {
                    pBAlphaSpin.Value = balpha;
                }
            }

            // The hatch sub-set is released before the parent set it came from.
            pParaset.Dispose();
            pParaset = null;

            AllParaset.Dispose();
            AllParaset = null;

        }

        /// <summary>
        /// Reads hatch sub-set 552 from the base-object parameter set. Item 517 holds the
        /// foreground colour and item 518 the background colour, with items 519 and 520 holding
        /// their alpha values. Each colour block runs only when its colour item exists. A colour
        /// that fails to convert ends the update at that point, so a failed foreground also leaves
        /// the background untouched.
        /// </summary>
        private void ShapeHatchBrushUpdater(Widget widget, int flag)
        {
            if (widget == null)
                return;
            HwordUIHelper pUIHelper = HwordFrame.GetUIHelper();
            if (pUIHelper == null) return;

            //获取全部的参数集
            TalretecParameterSet AllParaset = pUIHelper.GetParameterSet(ParameterType.eParaSetBaseObject, -1, -1);
            if (AllParaset == null) return;

            //获取有无内置填充的参数集
            if (!AllParaset.ItemExist(552))
                return;

            TalretecParameterSet pParaset = AllParaset.GetItemSet(552);

            //设置前景色
            if (pParaset.ItemExist(517))
            {
                TalretecParameterSet tempset = pParaset.GetItemSet(517);
                // Shape colours go through HwordParameterSetUtil, whereas the chart path uses the
                // Talretec.Office converter.
                ColorInfo Fcolor = HwordParameterSetUtil.ToColorInfo(tempset);
                tempset.Dispose();
                tempset = null;

                if (Fcolor == null)
                {
                    return;
                }


                TalretecParameterSet pTheme = pUIHelper.GetParameterSet(ParameterType.eParaSetTheme, -1, -1);
                ColorScheme themecolor = null;
                if (pTheme != null)
                {
                    themecolor = Talretec.Office.Util.ParameterSetUtil.ToColorScheme(pTheme);
                    pTheme.Dispose();
                    pTheme = null;
                }
                Fcolor.ColorSchemeRef = themecolor;

                // The stored value is shown as 100 minus itself after rounding to one decimal, so
                // 25.34 rounds to 25.3 and displays 74.7. Without item 519, the controls get 0.
                double Falpha = 0;
                if (pParaset.ItemExist(519))
                {
                    Falpha = pParaset.GetFloat(519);
                    Falpha = 100 - Math.Round(Falpha, 1);
                }
                Slider pFAphlaSlider = widget.Find("IDC_ForegroundAlphaSlider", true) as Slider;
                if (pFAphlaSlider != null)
                {
                    pFAphlaSlider.Value = Falpha;
                }

                Spin pFAphlaSpin = widget.Find("IDC_ForegroundAlphaSpin", true) as Spin;
                if (pFAphlaSpin != null)
                {
                    pFAphlaSpin.Value = Falpha;
                }

                // The colour effect is cleared before the ColorInfo reaches the button and picker,
                // so both receive the colour without it.
                Fcolor.ColorEffect = null;

                ColorButton pFColorButton = widget.Find("IDC_ForegroundColorButton", true) as ColorButton;
                if (pFColorButton != null)
                {
                    pFColorButton.ColorInfo = Fcolor;
                }


                // The same ColorInfo object goes to both the button and the picker.
                ColorPicker pFColorPicker = widget.Find("IDC_ForegroundColorPicker", true) as ColorPicker;

                if (pFColorPicker != null)
                {
                    pFColorPicker.CurrentColor = Fcolor;
                }
            }


            //设置背景色
            if (pParaset.ItemExist(518))
            {
                TalretecParameterSet tempset = pParaset.GetItemSet(518);
                ColorInfo Bcolor = HwordParameterSetUtil.ToColorInfo(tempset);
                tempset.Dispose();
                tempset = null;

                if (Bcolor == null)
                {
                    return;
                }
                TalretecParameterSet pTheme = pUIHelper.GetParameterSet(ParameterType.eParaSetTheme, -1, -1);
                ColorScheme themecolor = null;
                if (pTheme != null)
                {
                    themecolor = Talretec.Office.Util.ParameterSetUtil.ToColorScheme(pTheme);
                    pTheme.Dispose();
                    pTheme = null;
                }
                Bcolor.ColorSchemeRef = themecolor;

                // Same rule as the foreground: stored 80 shows as 20, and a missing item 520 shows
                // 0.
                double Balpha = 0;
                if (pParaset.ItemExist(520))
                {
                    Balpha = pParaset.GetFloat(520);
                    Balpha = 100 - Math.Round(Balpha, 1);
                }
                Slider pBAphlaSlider = widget.Find("IDC_BackgroundAlphaSlider", true) as Slider;
                if (pBAphlaSlider != null)
                {
                    pBAphlaSlider.Value = Balpha;
                }

                Spin pBAphlaSpin = widget.Find("IDC_BackgroundAlphaSpin", true) as Spin;
                if (pBAphlaSpin != null)
                {
                    pBAphlaSpin.Value = Balpha;
                }

                Bcolor.ColorEffect = null;

                ColorButton pBColorButton = widget.Find("IDC_BackgroundColorButton", true) as ColorButton;
                if (pBColorButton != null)
                {
                    pBColorButton.ColorInfo = Bcolor;
                }
                ColorPicker pBColorPicker = widget.Find("IDC_BackgroundColorPicker", true) as ColorPicker;

                if (pBColorPicker != null)
                {
                    pBColorPicker.CurrentColor = Bcolor;
                }
            }
            pParaset.Dispose();
            pParaset = null;

            AllParaset.Dispose();
            AllParaset = null;
        }
    }
}
