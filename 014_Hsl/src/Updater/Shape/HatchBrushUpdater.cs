/*
 * Fills the hatch-brush controls from the current frame's brush parameters. The outer set comes
 * from the whole-text parameters on the text tab and from GetParameterSet otherwise. Its 0xA005
 * item is the inner brush set, and every control reads from that inner set. Foreground and
 * background colors become ColorInfo values bound to the theme color scheme, and each alpha pair
 * (slider and spin) shows the stored value times 100. Once the controls are filled, the outer set
 * goes to SetRecentBrush and the inner set is disposed.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using System;
using static Talretec.Foundation.Interface.AttrType;
using static Talretec.Office.Util.ParameterSetUtil;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 图形 - 最近使用的颜色 - 网格。
    /// </summary>
    internal class HatchBrushUpdater : BrushUpdater
    {
        protected override void OnUpdate(Widget widget, Int32 flag)
        {
            if (widget == null)
            {
                return;
            }
            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            var helper = frame.GetUIHelper();
            if (helper == null)
            {
                return;
            }
            // The source depends on the inherited isTextTab flag: the text-whole parameter set, or
            // whatever the overridable GetParameterSet returns.
            TalretecParameterSet hatchBrushSet = null;
            if (isTextTab)
            {
                hatchBrushSet = helper.GetParameterSet(HslAppModule.ParameterType.TextWhole, -1, -1);
            }
            else
            {
                hatchBrushSet = GetParameterSet();
            }
            if (hatchBrushSet == null)
            {
                return;
            }
            // Without the 0xA005 item there is no inner brush set, so no control is touched and
            // SetRecentBrush is not called.
            if (!hatchBrushSet.ItemExist(0xA005))
            {
                hatchBrushSet = null;
                return;
            }
            var brushSet = hatchBrushSet.GetItemSet(0xA005);
            if (brushSet == null)
            {
                hatchBrushSet = null;
                return;
            }

            // The hatch style button must be present. If it is missing, the inner set is disposed
            // and the method returns before any color or alpha control is changed.
            if (!(widget.Find("IDC_HatchStyleButton", true) is Button hatchStyleButton))
            {
                brushSet.Dispose();
                brushSet = null;
                hatchBrushSet = null;
                return;
            }

            ColorButton foregroundColorButton = widget.Find("IDC_ForegroundColorButton", true) as ColorButton;
            ColorInfo foregroundColorInfo = null;
            // When the 0xA002 item is absent, foregroundColorInfo stays null and the button is set
            // to null rather than keeping its previous color.
            if (foregroundColorButton != null)
            {
                if (brushSet.ItemExist(0xA002))
                {
                    var foreColorSet = brushSet.GetItemSet(0xA002);
                    foregroundColorInfo = foreColorSet.ToColorInfo();
                    if (foregroundColorInfo != null)
                    {
                        // The theme scheme set is fetched and disposed for each color conversion.
                        // If it is unavailable, the color is left with a null ColorSchemeRef.
                        var schemeSet = helper.GetParameterSet(HslAppModule.ParameterType.ThemeColor, -1, -1);
                        ColorScheme colorScheme = null;
                        if (schemeSet != null)
                        {
                            colorScheme = schemeSet.ToColorScheme();
                            schemeSet.Dispose();
                            schemeSet = null;
                        }
                        foregroundColorInfo.ColorSchemeRef = colorScheme;
                    }
                    foreColorSet.Dispose();
                }
                foregroundColorButton.ColorInfo = foregroundColorInfo;
            }

            ITalretecNumberEditable foregroundAlphaSlider = widget.Find("IDC_ForegroundAlphaSlider", true) as ITalretecNumberEditable;
            ITalretecNumberEditable foregroundAlphaSpin = widget.Find("IDC_ForegroundAlphaSpin", true) as ITalretecNumberEditable;
            // Neither alpha control is updated unless both exist. A stored 0.25 shows as 25. An
            // absent item marks both as don't-care rather than zero.
            if (foregroundAlphaSlider != null && foregroundAlphaSpin != null)
            {
                if (brushSet.ItemExist(0xA004))
                {
                    Single alphaValue = brushSet.GetFloat(0xA004) * 100;
                    foregroundAlphaSlider.Value = alphaValue;
                    foregroundAlphaSpin.Value = alphaValue;
                }
                else
                {
                    foregroundAlphaSlider.IsDontCare = true;
                    foregroundAlphaSpin.IsDontCare = true;
                }
            }

            ColorButton backgroundColorButton = widget.Find("IDC_BackgroundColorButton", true) as ColorButton;
            ColorInfo backgroundColorInfo = null;
            // Mirrors the foreground block using item 0xA003, including setting the button to null
            // when the item is absent.
            if (backgroundColorButton != null)
            {
                if (brushSet.ItemExist(0xA003))
                {
                    var backColorSet = brushSet.GetItemSet(0xA003);
                    backgroundColorInfo = backColorSet.ToColorInfo();
                    if (backgroundColorInfo != null)
                    {
                        var schemeSet = helper.GetParameterSet(HslAppModule.ParameterType.ThemeColor, -1, -1);
                        ColorScheme colorScheme = null;
                        if (schemeSet != null)
                        {
                            colorScheme = schemeSet.ToColorScheme();
                            schemeSet.Dispose();
                            schemeSet = null;
                        }
                        backgroundColorInfo.ColorSchemeRef = colorScheme;
                    }
                    backColorSet.Dispose();
                }
                backgroundColorButton.ColorInfo = backgroundColorInfo;
            }

            ITalretecNumberEditable backgroundAlphaSlider = widget.Find("IDC_BackgroundAlphaSlider", true) as ITalretecNumberEditable;
            ITalretecNumberEditable backgroundAlphaSpin = widget.Find("IDC_BackgroundAlphaSpin", true) as ITalretecNumberEditable;
            if (backgroundAlphaSlider != null && backgroundAlphaSpin != null)
            {
                // Reads the inner set's 0xA005 item, the same key that located the inner set in
                // the outer one. A stored 0.6 shows as 60.
                if (brushSet.ItemExist(0xA005))
                {
                    Single alphaValue = brushSet.GetFloat(0xA005) * 100;
                    backgroundAlphaSlider.Value = alphaValue;
                    backgroundAlphaSpin.Value = alphaValue;
                }
                else
                {
                    backgroundAlphaSlider.IsDontCare = true;
                    backgroundAlphaSpin.IsDontCare = true;
                }
            }

            // Called only after every control has been filled, and it receives the outer set
            // rather than the inner one.
            SetRecentBrush(hatchBrushSet);

            // On this path the inner set is disposed, while the outer reference is only cleared.
            brushSet.Dispose();
            brushSet = null;
            hatchBrushSet = null;
        }
    }
}
