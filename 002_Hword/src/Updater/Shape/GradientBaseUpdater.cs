/*
 * Refreshes a gradient-editing panel from an array of gradient stops that subclasses supply by
 * overriding GetGradientStopData. OnUpdate asks for the stops first; null disables the whole
 * widget. Otherwise it loads the stops into the slider, enables the add and delete buttons by stop
 * count, and rebuilds the stop combo from the slider's selected index. It then fills the position,
 * color and transparency controls from the stop at the combo's selected index. The order matters:
 * the slider gets its data before its selection is read, and the combo's selection is set before
 * the per-stop controls read it.
 */
using System;
using System.Collections.Generic;
using System.Text;


using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    class GradientBaseUpdater : HwordUpdater
    {
        /// <summary>
        /// The default returns null, so this updater used as is always disables its widget;
        /// subclasses return stops read from the current selection.
        /// </summary>
        protected virtual GradientStopData[] GetGradientStopData()
        {
            return null;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            GradientStopData[] gardientStopData = GetGradientStopData();
            // Null means no gradient could be read, so the panel is greyed out and no child
            // control is touched.
            if (gardientStopData == null)
            {
                widget.IsEnabled = false;
                return;
            }
            int sizeGradientStopData = gardientStopData.Length;
            GradationSlider gradientSlider = widget.Find("IDC_GradationSlider", true) as GradationSlider;
            if (gradientSlider != null)
            {
                // The slider is loaded before anything else so that GetSelectedGradientStopIndex
                // below refers to this set of stops.
                gradientSlider.SetGradientStopsData(gardientStopData);
            }

            Button addButton = widget.Find("IDC_GradationAddStop", true) as Button;
            if (addButton != null)
            {
                // Adding is blocked once the count reaches the slider's limit: with
                // MaxGradientStops 10, ten stops disable the button and nine enable it.
                if (gradientSlider.MaxGradientStops <= sizeGradientStopData )
                {
                    addButton.IsEnabled = false;
                }
                else
                {
                    addButton.IsEnabled = true;
                }
            }

            Button deleteButton = widget.Find("IDC_GradationDeleteStop", true) as Button;
            if (deleteButton != null)
            {
                // Deleting stays off at two stops or fewer: three stops enable the button, two
                // disable it.
                if (sizeGradientStopData <= 2)
                {
                    deleteButton.IsEnabled = false;
                }
                else
                {
                    deleteButton.IsEnabled = true;
                }
            }
            int index = 0;
            Combo gradientStopsCombo = widget.Find("IDC_GradationStopsCombo", true) as Combo;
            if (gradientStopsCombo != null)
            {
                index = gradientSlider.GetSelectedGradientStopIndex();
                String gradientStopAliase = HwordApp.StringManager.GetString("IDS_GradientStop", false);
                gradientStopsCombo.Clear();
                // Each entry's caption is the localized stop label followed by its 1-based number,
                // and its value is the 0-based index, so stop 0 is listed as label plus "1".
                for (int i = 0; i < sizeGradientStopData; i++)
                {
                    gradientStopsCombo.Add(new Talretec.Controls.Data(gradientStopAliase + (i + 1), null, i));
                }
                // A slider index outside the stop range, such as -1 or one past the end after
                // stops shrank, falls back to the first entry.
                if (index >= 0 && index < sizeGradientStopData)
                {
                    gradientStopsCombo.SelectedIndex = index;
                }
                else
                {
                    gradientStopsCombo.SelectedIndex = 0;
                }
            }
            //刷新位置信息
            Spin gradientPosition = widget.Find("IDC_GradationPosition", true) as Spin;
            if (gradientPosition != null)
            {
                // The offset is scaled by 100 for display, so an offset of 0.25 shows as 25.
                gradientPosition.Value = gardientStopData[gradientStopsCombo.SelectedIndex].Offset * 100;
            }
            //颜色
            ColorButton gradientStopColor = widget.Find("IDC_GradationStopColor", true) as ColorButton;
            if (gradientStopColor != null)
            {
                // A new ColorInfo is built from the stop's color and its None effect entry is
                // dropped before it is shown; the picker below builds its own instance the same
                // way.
                ColorInfo colorInfo = new ColorInfo(gardientStopData[gradientStopsCombo.SelectedIndex].ColorInfo);
                if (colorInfo.ColorEffect != null)
                {
                    colorInfo.ColorEffect.Remove(ColorEffectType.None);
                }
                gradientStopColor.ColorInfo = colorInfo;
            }            
            ColorPicker gradientStopColorPicker = widget.Find("IDC_GradationStopColorPicker", true) as ColorPicker;
            if (gradientStopColorPicker != null)
            {
                ColorInfo colorInfo = new ColorInfo(gardientStopData[gradientStopsCombo.SelectedIndex].ColorInfo);
                if (colorInfo.ColorEffect != null)
                {
                    colorInfo.ColorEffect.Remove(ColorEffectType.None);
                }
                gradientStopColorPicker.CurrentColor = colorInfo;
            }            
            //透明度
            ITalretecNumberEditable gradientStopTransparencySlider = widget.Find("IDC_GradientStopTransparencySlider", true) as ITalretecNumberEditable;
            if (gradientStopTransparencySlider != null)
            {
                // Alpha is shown unchanged; the subclasses scale it to 0–100 before storing it in
                // the stop.
                gradientStopTransparencySlider.Value = gardientStopData[gradientStopsCombo.SelectedIndex].Alpha;
            }            
            ITalretecNumberEditable gradientStopTransparencySpin = widget.Find("IDC_GradientStopTransparencySpin", true) as ITalretecNumberEditable;
            if (gradientStopTransparencySpin != null)
            {
                gradientStopTransparencySpin.Value = gardientStopData[gradientStopsCombo.SelectedIndex].Alpha;
            }
        }
    }
}
