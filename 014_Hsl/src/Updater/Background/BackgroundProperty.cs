/*
 * Updaters that refresh the background-fill property panel from the current frame's brush data.
 * Each one takes HslApp.Instance.Current and its UI helper, fetches a parameter set (FillBrush,
 * GradientBrush, DocColorScheme or the background brush set), and walks nested item sets: glass,
 * then filling, gradient or hatch. It then pushes colors, indexes or percentages into the widget
 * it was handed. A missing frame, helper or nested item ends the update quietly, leaving the
 * widget as it was or returning -1, null or a false flag. Alpha and positions are stored as
 * fractions and shown multiplied by 100. Several updaters finish by handing the glass set to
 * SetRecentBrush.
 */
using System.Collections.Generic;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HslAppModule;
using Hsl.Define;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Hsl;

namespace Hsl.Updater.Background
{
    /// <summary>
    /// Adds nothing to HslUpdater; the constructor only chains to the base, so all behavior comes
    /// from the base class.
    /// </summary>
    class ApplyAllBackgroundFillUpdater : HslUpdater
    {
        public ApplyAllBackgroundFillUpdater() : base()
        {
        }
    }

    class BackgroundFillTabUpdater : HslUpdater
    {
        /// <summary>
        /// Selects the tab page that matches the background brush type, and enables the background
        /// property view only while pages are selected.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Tab wgtTab = widget as Tab;
            if (wgtTab == null)
                return;

            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return;

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            // The brush type is used directly as an index into the tab's children and as
            // SelectedIndex, so it must be -1 or a valid page index; -1 clears the selection and
            // returns before the view is touched.
            int brushType = uiHelper.GetBackgroundBrushType();
            if (brushType == -1)
            {
                wgtTab.SelectedIndex = -1;
                return;
            }

            // The property view is found by id with a recursive search in the current frame's
            // workspace; when it is absent, only the selected index is set below.
            Talretec.Controls.Views.View view = HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_BackgroundProperty", true);
            if (view != null)
            {
                // With no selected pages the view is disabled and page visibility is left alone,
                // but SelectedIndex is still set afterwards.
                if (curFrame.GetSelectPageCount() == 0)
                    view.IsEnabled = false;
                else
                {
                    view.IsEnabled = true;
                    // The page for the current brush type is made visible so that the selection
                    // made below shows it.
                    wgtTab.Children[brushType].Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                }
            }

            wgtTab.SelectedIndex = brushType;
        }
    }

    class BackgroundFillZoneHeaderColorUpdater : Shape.ZoneHeaderColorBaseUpdater
    {
        /// <summary>
        /// Builds the zone header color from the background parameter set; null when there is no
        /// frame, helper or set.
        /// </summary>
        protected override ColorInfo GetColorInfo()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            ColorInfo colorInfo = null;
            // Every GetParameterSet call in this file passes the same two -1 arguments.
            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(HslAppModule.ParameterType.Background, -1, -1);
            if (parameterSet != null)
            {
                // The color is converted before Dispose, so the returned ColorInfo is taken while
                // the set is still alive.
                colorInfo = parameterSet.ToColorInfo();
                parameterSet.Dispose();
                parameterSet = null;
            }
            return colorInfo;
        }
    }
    class BackgroundFillColorUpdater : HslColorButtonUpdater
    {
        /// <summary>
        /// The base is given HSL_PROPERTY_NONE; the color shown is read in OnUpdate instead.
        /// </summary>
        public BackgroundFillColorUpdater() : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
        {
        }

        /// <summary>
        /// Shows the solid background fill color on a ColorButton, linked to the document color
        /// scheme; non-button widgets are ignored.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return;

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            ColorButton button = null;


            if (widget is ColorButton)
                button = widget as ColorButton;

            if (button == null)
                return;

            // Path is FillBrush, then glass, then filling, then color; each step is checked with
            // ItemExist or a null test, and any missing link returns with the button unchanged.
            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(HslAppModule.ParameterType.FillBrush, -1, -1);
            if (parameterSet == null)
                return;

            TalretecParameterSet glasslSet = parameterSet.GetItemSet((uint)HslFillBrush.Prop.glass);
            if (glasslSet == null)
                return;

            if (!glasslSet.ItemExist((uint)HslGlass.Prop.filling))
                return;

            TalretecParameterSet fillingSet = glasslSet.GetItemSet((uint)HslGlass.Prop.filling);
            if (fillingSet == null)
                return;

            if (!fillingSet.ItemExist((uint)HslRGBAPixel.Prop.color))
                return;

            TalretecParameterSet colorSet = fillingSet.GetItemSet((uint)HslRGBAPixel.Prop.color);
            if (colorSet == null)
                return;

            ColorInfo colorInfo = colorSet.ToColorInfo();

            //내장된 색상 테마 참조 설정
            TalretecParameterSet strokeParamSet = uiHelper.GetParameterSet(HslAppModule.ParameterType.DocColorScheme, -1, -1);
            if (strokeParamSet != null)
            {
                // The scheme is attached only when a color was produced, and the scheme set is
                // disposed either way.
                ColorScheme strokeColorScheme = strokeParamSet.ToColorScheme();

                if (colorInfo != null)
                    colorInfo.ColorSchemeRef = strokeColorScheme;

                strokeParamSet.Dispose();
            }

            button.ColorInfo = colorInfo;

            // The recent brush is recorded only when this widget is visible; a hidden button still
            // gets its color.
            if(widget.Visibility == Talretec.Foundation.Interface.AttrType.Visibility.Visible)
                uiHelper.SetRecentBrush(glasslSet);

            // The top-level set is disposed only on this full path; the early returns above skip
            // it.
            parameterSet.Dispose();
        }
    }

    class BackgroundFillColorListUpdater : HslColorPickerUpdater
    {
        public BackgroundFillColorListUpdater()
            : base(HslAppModule.ParameterType.FillBrush)
        {
        }

        /// <summary>
        /// Follows the same FillBrush, glass, filling, color path as the color button, but returns
        /// the color without a color scheme reference; null at any missing link.
        /// </summary>
        protected override ColorInfo OnGetColorInfo()
        {
            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return null;

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(HslAppModule.ParameterType.FillBrush, -1, -1);
            if (parameterSet == null)
                return null;

            TalretecParameterSet glassSet = parameterSet.GetItemSet((uint)HslFillBrush.Prop.glass);
            if (glassSet == null)
                return null;

            if (!glassSet.ItemExist((uint)HslGlass.Prop.filling))
                return null;

            TalretecParameterSet fillingSet = glassSet.GetItemSet((uint)HslGlass.Prop.filling);
            if (fillingSet == null)
                return null;

            if (!fillingSet.ItemExist((uint)HslRGBAPixel.Prop.color))
                return null;

            TalretecParameterSet colorSet = fillingSet.GetItemSet((uint)HslRGBAPixel.Prop.color);
            if (colorSet == null)
                return null;

            ColorInfo colorInfo = null;
            if (colorSet != null)
                colorInfo = colorSet.ToColorInfo();

            // The top-level set is disposed after the color has been converted.
            parameterSet.Dispose();

            return colorInfo;
        }
    }

    //투명도
    class BackgroundSolidBrushUpdater : HslNumberEditableUpdater
    {
        /// <summary>
        /// Returns a pair of found flag and percentage, read from the background brush set (not
        /// FillBrush) through glass, filling and alpha. Any missing link gives (false, 0).
        /// </summary>
        protected override KeyValuePair<bool, float> OnGetValue()
        {
            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return new KeyValuePair<bool, float>(false, 0.0f);

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return new KeyValuePair<bool, float>(false, 0.0f);

            TalretecParameterSet parameterSet = uiHelper.GetBackgroundBrushSet();
            if (parameterSet == null)
                return new KeyValuePair<bool, float>(false, 0.0f);

            if (!parameterSet.ItemExist((uint)HslFillBrush.Prop.glass))
                return new KeyValuePair<bool, float>(false, 0.0f);

            TalretecParameterSet glassSet = parameterSet.GetItemSet((uint)HslFillBrush.Prop.glass);
            if (glassSet == null)
                return new KeyValuePair<bool, float>(false, 0.0f);

            if (!glassSet.ItemExist((uint)HslGlass.Prop.filling))
                return new KeyValuePair<bool, float>(false, 0.0f);

            TalretecParameterSet fillingSet = glassSet.GetItemSet((uint)HslGlass.Prop.filling);
            if (fillingSet == null)
                return new KeyValuePair<bool, float>(false, 0.0f);

            if (!fillingSet.ItemExist((uint)HslRGBAPixel.Prop.alpha))
                return new KeyValuePair<bool, float>(false, 0.0f);

            // Alpha is stored as a fraction; 0.35 becomes 35 for the editor.
            float alpha = fillingSet.GetFloat((uint)HslRGBAPixel.Prop.alpha) * 100.0f;

            return new KeyValuePair<bool, float>(true, alpha);
        }
    }

    class BackgroundFillGradientTypeUpdater : Shape.GradientTypeUpdater
    {
        /// <summary>
        /// Configures the base as a brush, not a pen, working on GradientBrush data.
        /// </summary>
        public BackgroundFillGradientTypeUpdater()
        {
            IsPen = false;
            type = HslAppModule.ParameterType.GradientBrush;
        }

        /// <summary>
        /// Style comes from the background gradient style; -1 when there is no frame or helper.
        /// </summary>
        protected override int GetStyle()
        {
            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return -1;

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetBackgroundGradientStyle();
        }
        /// <summary>
        /// The IDC_Gradient_Title button is fixed to style 4; every other id uses the base mapping.
        /// </summary>
        protected override int GetButtonStyle(string id)
        {
            if (id == "IDC_Gradient_Title")
                return 4;
            else
                return base.GetButtonStyle(id);
        }
    }

    class BackgroundGradationListButtonUpdater : Shape.GradationListButtonUpdater
    {
        public BackgroundGradationListButtonUpdater()
        {
            // Same brush and GradientBrush setup as the gradient type updater, with the style read
            // the same way below.
            IsPen = false; type = HslAppModule.ParameterType.GradientBrush;
        }

        protected override int GetStyle()
        {
            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return -1;

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetBackgroundGradientStyle();
        }
    }

    class BackgroundFillGradientDirectionUpdater : Shape.FillGradationListUpdater
    {

        /// <summary>
        /// GetGradientBrushIndex returns an index and a flag; a true flag maps to group 0 and false
        /// to group 1. The index is returned only to the list whose group matches. Example: (3,
        /// false) gives type 1, so a group 1 list selects 3 and a group 0 list gets -1.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            if (id == null)
                return -1;

            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return -1;

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            KeyValuePair<int, bool> result = uiHelper.GetGradientBrushIndex(HslAppModule.ParameterType.GradientBrush);

            int type = result.Value ? 0 : 1;

            int index = result.Key;

            if (type == OnGetGroupIndex(id))
                return index;

            return -1;
        }
    }

    class BackgroundGradientBrushAngleUpdater : HslNumberEditableUpdater
    {
        /// <summary>
        /// Shows the gradient angle in a Spin from FillBrush, glass, gradient, direction; the spin
        /// is disabled when direction is absent.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return;

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(HslAppModule.ParameterType.FillBrush, -1, -1);
            if (parameterSet == null)
                return;


            if (!parameterSet.ItemExist((uint)HslFillBrush.Prop.glass))
                return;

            TalretecParameterSet glassSet = parameterSet.GetItemSet((uint)HslFillBrush.Prop.glass);
            if (glassSet == null)
                return;

            if (!glassSet.ItemExist((uint)HslGlass.Prop.gradient))
                return;

            TalretecParameterSet gradSet = glassSet.GetItemSet((uint)HslGlass.Prop.gradient);
            if (gradSet == null)
                return;

            // A widget that is not a Spin is not changed, but the recent brush is still recorded
            // below.
            Spin wgtSpin = widget as Spin;
            if (wgtSpin != null)
            {
                if (gradSet.ItemExist((uint)HslGradient.Prop.direction))
                    wgtSpin.Value = gradSet.GetFloat((uint)HslGradient.Prop.direction);
                else
                    wgtSpin.IsEnabled = false;
            }

            uiHelper.SetRecentBrush(glassSet);

            // Disposal happens only after the full path; early returns skip it.
            parameterSet.Dispose();
        }
    }
    /// <summary>
    /// Fills the gradient stop editor: stop slider, stop combo, position spin, stop color button
    /// and transparency controls, all for the stop selected in the combo.
    /// </summary>
    class BackgroundGradientBrushUpdater : HslUpdater
    {
        /// <summary>
        /// Disables the widget to mark gradient data as unavailable.
        /// </summary>
        void SetDonCare(Widget widget)
        {
            if (widget == null)
                return;

            widget.IsEnabled = false;
        }
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return;

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(HslAppModule.ParameterType.FillBrush, -1, -1);
            if (parameterSet == null)
                return;

            if (!parameterSet.ItemExist((uint)HslFillBrush.Prop.glass))
                return;

            TalretecParameterSet glassSet = parameterSet.GetItemSet((uint)HslFillBrush.Prop.glass);
            if (glassSet == null)
                return;

            if (!glassSet.ItemExist((uint)HslGlass.Prop.gradient))
                return;

            TalretecParameterSet gradSet = glassSet.GetItemSet((uint)HslGlass.Prop.gradient);
            // A missing gradient set or stop list disables the whole widget; a missing gradient
            // item above returns without disabling it.
            if (gradSet == null)
            {
                SetDonCare(widget);
                return;
            }

            if(!gradSet.ItemExist((uint)HslGradient.Prop.gradientStops))
            {
                SetDonCare(widget);
                return;
            }

            TalretecParameterArray arySet = gradSet.GetItemArray((uint)HslGradient.Prop.gradientStops);
            if (arySet == null)
                return;

            int stopCount = arySet.GetCount();

            // One GradientStopData per stop, filled in array order so combo index i matches
            // datas[i].
            GradientStopData[] datas = new GradientStopData[stopCount];
            if (datas != null)
            {
                for (int i = 0; i < stopCount; i++)
                {
                    TalretecParameterSet itemSet = arySet.GetItemSet(i);

                    // Position is a fraction; alpha defaults to 0 when absent and is otherwise
                    // scaled to a percentage.
                    float offset = itemSet.GetFloat((uint)HslGradientStop.Prop.position);

                    float alpha = 0.0f;
                    if (itemSet.ItemExist((uint)HslGradientStop.Prop.alpha))
                        alpha = itemSet.GetFloat((uint)HslGradientStop.Prop.alpha) * 100.0f;

                    TalretecParameterSet colorSet = itemSet.GetItemSet((uint)HslGradientStop.Prop.color);
                    // A stop with no color, or a missing document color scheme, aborts the whole
                    // update before any widget is changed.
                    if (colorSet == null)
                        return;

                    ColorInfo info = colorSet.ToColorInfo();
                    if (info == null)
                        return;

                    // The document color scheme is fetched and disposed once per stop and attached
                    // to that stop's color.
                    TalretecParameterSet strokeParamSet = uiHelper.GetParameterSet(HslAppModule.ParameterType.DocColorScheme, -1, -1);
                    if (strokeParamSet == null)
                        return;

                    ColorScheme strokeColorScheme = null;
                    if (strokeParamSet != null)
                    {
                        strokeColorScheme = strokeParamSet.ToColorScheme();

                        strokeParamSet.Dispose();
                    }

                    info.ColorSchemeRef = strokeColorScheme;

                    if (info != null)
                    {

                        GradientStopData data = new GradientStopData(info, offset);
                        if (data != null)
                        {
                            datas[i] = data;

                            datas[i].Alpha = alpha;
                        }
                    }
                }
            }
            // The slider receives all stops; its current selection drives the combo below.
            GradationSlider GradationStopsSlider = widget.Find("IDC_GradationSlider", true) as GradationSlider;
            if (GradationStopsSlider != null)
                GradationStopsSlider.SetGradientStopsData(datas);

            int currentIndex = 0;
            Combo combo = widget.Find("IDC_GradationStopsCombo", true) as Combo;
            if (combo != null)
            {
                // The combo is rebuilt with one entry per stop, labeled with the resource string
                // plus a 1-based number; three stops give labels ending 1, 2 and 3, with data 0 to
                // 2. A slider index of -1 selects the first entry; an out-of-range index leaves
                // the selection as Clear and Add left it.
                currentIndex = GradationStopsSlider.GetSelectedGradientStopIndex();

                string gradationStopString = HslApp.StringManager.GetString("IDS_GradientStop");
                combo.Clear();
                for (int i = 0; i < stopCount; i++)
                    combo.Add(new Data(gradationStopString + (i + 1).ToString(), null, i));

                if (currentIndex == -1)
                    combo.SelectedIndex = 0;
                else if (currentIndex >= 0 && currentIndex < stopCount)
                    combo.SelectedIndex = currentIndex;
            }

            // With no selected stop, only the recent brush is recorded and the per-stop controls
            // keep their old values.
            if (combo.SelectedIndex < 0)
            {
                uiHelper.SetRecentBrush(glassSet);
                return;
            }

            Spin spinGradationPosition = widget.Find("IDC_GradationPosition", true) as Spin;
            if (spinGradationPosition != null)
                spinGradationPosition.Value = datas[combo.SelectedIndex].Offset * 100.0f;

            ColorButton colorBtn = widget.Find("IDC_GradationStopColor", true) as ColorButton;
            if (colorBtn != null)
            {
                // The button gets a new ColorInfo built from the stop's color with its alpha
                // effect removed; the stop's transparency is shown by the slider and spin below.
                ColorInfo newColorInfo = new ColorInfo(datas[combo.SelectedIndex].ColorInfo);
                //Transparency 제거.
                if(newColorInfo.ColorEffect != null)
                    newColorInfo.ColorEffect.Remove(Talretec.Controls.Widgets.ColorEffectType.Alpha);

                colorBtn.ColorInfo = newColorInfo;
            }


            // The slider and spin both show the stop alpha, already scaled to a percentage.
            ITalretecNumberEditable transparencySlider = widget.Find("IDC_GradientStopTransparencySlider", true) as ITalretecNumberEditable;
            if (transparencySlider != null)
                transparencySlider.Value = datas[combo.SelectedIndex].Alpha;

            ITalretecNumberEditable transparencySpin = widget.Find("IDC_GradientStopTransparencySpin", true) as ITalretecNumberEditable;
            if (transparencySpin != null)
                transparencySpin.Value = datas[combo.SelectedIndex].Alpha;

            uiHelper.SetRecentBrush(glassSet);
        }
    }

    //그라데이션 정지점 색상
    class BackgroundGradationStopColorPickerUpdater : HslColorPickerUpdater
    {
        /// <summary>
        /// The color button that owns the picker, taken from the picker's grandparent; once
        /// captured it is kept for later calls.
        /// </summary>
        ColorButton m_ColorButton;

        public BackgroundGradationStopColorPickerUpdater()
            : base(HslAppModule.ParameterType.GradientBrush)
        {
        }

        /// <summary>
        /// Runs the lookup only until a button is captured; if the grandparent is not a ColorButton
        /// the field stays null and a later call tries again.
        /// </summary>
        protected override void OnSetColorButton(ColorPicker colorPicker)
        {
            if (m_ColorButton != null)
                return;

            if(colorPicker.Parent == null)
                return;
            if(colorPicker.Parent.Parent == null)
                return;

            m_ColorButton = colorPicker.Parent.Parent as ColorButton;
        }

        /// <summary>
        /// The picker shows whatever color the owning button currently holds; null until the button
        /// is captured.
        /// </summary>
        protected override ColorInfo OnGetColorInfo()
        {
            if (m_ColorButton == null)
                return null;

            return m_ColorButton.ColorInfo;
        }
    }

    class BackgroundHatchBrushUpdater : Shape.BrushUpdater
    {
        /// <summary>
        /// Shows the hatch foreground and background colors and alphas from FillBrush, glass,
        /// hatch; each control is found by id and skipped when absent.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return;

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(HslAppModule.ParameterType.FillBrush, -1, -1);
            if (parameterSet == null)
                return;

            TalretecParameterSet glassSet = parameterSet.GetItemSet((uint)HslFillBrush.Prop.glass);
            if (glassSet == null)
                return;

            if (!glassSet.ItemExist((uint)HslGlass.Prop.hatch))
                return;

            TalretecParameterSet hatchSet = glassSet.GetItemSet((uint)HslGlass.Prop.hatch);
            if (hatchSet == null)
                return;

            // When the foreColor item is absent, the button is given a null color.
            ColorButton foregroundColorBtn = widget.Find("IDC_ForegroundColorButton", true) as ColorButton;
            ColorInfo colorInfo = null;
            if (foregroundColorBtn != null)
            {
                if (hatchSet.ItemExist((uint)HslHatch.Prop.foreColor))
                {
                    TalretecParameterSet foregroundColor = hatchSet.GetItemSet((uint)HslHatch.Prop.foreColor);
                    colorInfo = foregroundColor.ToColorInfo();
                    if (colorInfo != null)
                    {
                        TalretecParameterSet paramSet = uiHelper.GetParameterSet(HslAppModule.ParameterType.DocColorScheme, -1, -1);
                        ColorScheme docColorScheme = null;
                        if (paramSet != null)
                        {
                            docColorScheme = paramSet.ToColorScheme();
                            paramSet.Dispose();
                        }

                        colorInfo.ColorSchemeRef = docColorScheme;
                    }
                }

                foregroundColorBtn.ColorInfo = colorInfo;
            }

            ITalretecNumberEditable foregroundSlider = widget.Find("IDC_ForegroundAlphaSlider", true) as ITalretecNumberEditable;
            ITalretecNumberEditable foregroundSpin = widget.Find("IDC_ForegroundAlphaSpin", true) as ITalretecNumberEditable;
            // The slider and spin are updated only when both are found; a missing alpha puts both
            // into the don't-care state instead of showing a value.
            if (foregroundSlider != null && foregroundSpin != null)
            {
                if (hatchSet.ItemExist((uint)HslHatch.Prop.foreAlpha))
                {
                    // Alpha fraction scaled for display; 0.5 shows as 50.
                    float foregroundValue = hatchSet.GetFloat((uint)HslHatch.Prop.foreAlpha) * 100.0f;
                    foregroundSlider.Value = foregroundValue;
                    foregroundSpin.Value = foregroundValue;
                }
                else
                {
                    foregroundSlider.IsDontCare = true;
                    foregroundSpin.IsDontCare = true;
                }
            }

            // Same handling as the foreground: the color is linked to the document scheme, and the
            // button gets null when backColor is absent.
            ColorButton backgroundColorBtn = widget.Find("IDC_BackgroundColorButton", true) as ColorButton;
            ColorInfo backgroundColorInfo = null;

            if (backgroundColorBtn != null)
            {
                if (hatchSet.ItemExist((uint)HslHatch.Prop.backColor))
                {
                    backgroundColorInfo = hatchSet.GetItemSet((uint)HslHatch.Prop.backColor).ToColorInfo();
                    if (backgroundColorInfo != null)
                    {
                        TalretecParameterSet paramSet = uiHelper.GetParameterSet(HslAppModule.ParameterType.DocColorScheme, -1, -1);
                        ColorScheme docColorScheme = null;
                        if (paramSet != null)
                        {
                            docColorScheme = paramSet.ToColorScheme();
                            paramSet.Dispose();
                        }

                        backgroundColorInfo.ColorSchemeRef = docColorScheme;
                    }
                }

                backgroundColorBtn.ColorInfo = backgroundColorInfo;
            }

            ITalretecNumberEditable backgroundSlider = widget.Find("IDC_BackgroundAlphaSlider", true) as ITalretecNumberEditable;
            ITalretecNumberEditable backgroundSpin = widget.Find("IDC_BackgroundAlphaSpin", true) as ITalretecNumberEditable;


            // Same rule as the foreground alpha: both controls or neither, with don't-care when
            // backAlpha is absent.
            if (backgroundSlider != null && backgroundSpin != null)
            {
                if (hatchSet.ItemExist((uint)HslHatch.Prop.backAlpha))
                {
                    float backgroundValue = hatchSet.GetFloat((uint)HslHatch.Prop.backAlpha) * 100.0f;
                    backgroundSlider.Value = backgroundValue;
                    backgroundSpin.Value = backgroundValue;
                }
                else
                {
                    backgroundSlider.IsDontCare = true;
                    backgroundSpin.IsDontCare = true;
                }
            }

            uiHelper.SetRecentBrush(glassSet);
        }
    }
    class BackgroundFillHatchListUpdater : Shape.FillHatchListUpdater
    {
        /// <summary>
        /// The selected hatch pattern is the background hatch brush index; -1 when there is no
        /// frame or helper.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return -1;

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetBackgroundHatchBrushIndex();
        }
    }
    class BackgroundHatchForegroundColorListUpdater : HslColorPickerUpdater
    {
        /// <summary>
        /// The base is given DocColorScheme, while the color itself is read from the background
        /// brush set below.
        /// </summary>
        public BackgroundHatchForegroundColorListUpdater() : base(HslAppModule.ParameterType.DocColorScheme)
        { }

        /// <summary>
        /// Walks the background brush set through glass, hatch and foreColor using null checks
        /// only; any missing link returns null. The color set is disposed after conversion.
        /// </summary>
        protected override ColorInfo OnGetColorInfo()
        {
            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return null;

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return null;

            ColorInfo info = null;
            TalretecParameterSet parameterSet = uiHelper.GetBackgroundBrushSet();
            if (parameterSet == null)
                return info;

            TalretecParameterSet glassSet = parameterSet.GetItemSet((uint)HslFillBrush.Prop.glass);
            if (glassSet == null)
                return info;

            TalretecParameterSet hatchSet = glassSet.GetItemSet((uint)HslGlass.Prop.hatch);
            if (hatchSet == null)
                return info;

            TalretecParameterSet colorSet = hatchSet.GetItemSet((uint)HslHatch.Prop.foreColor);
            if (colorSet == null)
                return info;

            if (colorSet != null)
            {
                info = colorSet.ToColorInfo();
                colorSet.Dispose();
            }
            return info;
        }
    }
    /// <summary>
    /// Adds nothing to HslUpdater.
    /// </summary>
    class BackgroundHatchForegroundAlphaUpdater : HslUpdater
    {
    }
    class BackgroundHatchBackgroundColorListUpdater : HslColorPickerUpdater
    {
        public BackgroundHatchBackgroundColorListUpdater() : base(HslAppModule.ParameterType.DocColorScheme)
        { }

        /// <summary>
        /// Same walk as the foreground list, but reads backColor; null at any missing link.
        /// </summary>
        protected override ColorInfo OnGetColorInfo()
        {
            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return null;

            HslUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
                return null;

            ColorInfo info = null;
            TalretecParameterSet parameterSet = uiHelper.GetBackgroundBrushSet();
            if (parameterSet == null)
                return info;

            TalretecParameterSet glassSet = parameterSet.GetItemSet((uint)HslFillBrush.Prop.glass);
            if (glassSet == null)
                return info;

            TalretecParameterSet hatchSet = glassSet.GetItemSet((uint)HslGlass.Prop.hatch);
            if (hatchSet == null)
                return info;

            TalretecParameterSet colorSet = hatchSet.GetItemSet((uint)HslHatch.Prop.backColor);
            if (colorSet == null)
                return info;

            if (colorSet != null)
            {
                info = colorSet.ToColorInfo();
                colorSet.Dispose();
            }
            return info;
        }
    }
    /// <summary>
    /// Adds nothing to HslUpdater.
    /// </summary>
    class BackgroundHatchBackgroundAlphaUpdater : HslUpdater
    {
    }
}
