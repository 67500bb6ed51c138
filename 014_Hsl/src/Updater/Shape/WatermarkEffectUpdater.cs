/*
 * Checks a box when the current picture's watermark effect holds the preset brightness 0.7 and
 * contrast -0.5, and unchecks it otherwise. OnUpdate walks from the frame's image effect set to
 * its watermark item set, unchecking and returning as soon as a set or item is missing.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecParameterSetModule;

using System;

namespace Hsl.Updater.Shape
{
    class WatermarkEffectUpdater : HslUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            var checkBox = widget as Check;
            if (checkBox == null)
                return;

            double brightness = 0;
            double contrast = 0;

            var frame = HslApp.Instance.Current;
            // With no current frame the box keeps whatever state it had; every later failure path
            // sets it to false.
            if (frame == null)
                return;

            TalretecParameterSet imageEffectSet = frame.PropertyCache.GetImageEffectSet();
            if (imageEffectSet == null)
            {
                checkBox.IsChecked = false;
                return;
            }
            if(imageEffectSet.ItemExist((uint)ImageEffect.WATERMARK_NO) == false)
            {
                checkBox.IsChecked = false;
                imageEffectSet = null;
                return;
            }
            TalretecParameterSet watermarkEffect = imageEffectSet.GetItemSet((uint)ImageEffect.WATERMARK_NO);
            if (watermarkEffect == null)
            {
                checkBox.IsChecked = false;
                imageEffectSet = null;
                return;
            }

            // Both values must exist before they can be compared. The watermark set is disposed on
            // these exits as well as at the end.
            if (watermarkEffect.ItemExist((uint)WATERMARK.Brightnessp) == false)
            {
                checkBox.IsChecked = false;
                watermarkEffect.Dispose();
                watermarkEffect = null;
                imageEffectSet = null;
                return;
            }
            if (watermarkEffect.ItemExist((uint)WATERMARK.Contrast) == false)
            {
                checkBox.IsChecked = false;
                watermarkEffect.Dispose();
                watermarkEffect = null;
                imageEffectSet = null;
                return;
            }

            brightness = watermarkEffect.GetFloat((uint)WATERMARK.Brightnessp);
            contrast = watermarkEffect.GetFloat((uint)WATERMARK.Contrast);

            // GetFloat's float result widened to double is not exactly 0.7, so each value is
            // matched within a tolerance: 0.0001 for brightness and 0.001 for contrast. For
            // example, brightness 0.70005 and contrast -0.4995 differ by 0.00005 and 0.0005, so
            // the box is checked.
            if(Math.Abs(brightness - 0.7) < 0.0001 && Math.Abs(contrast - (-0.5)) < 0.001)
            {
                checkBox.IsChecked = true;
            }
            else
            {
                checkBox.IsChecked = false;
                watermarkEffect.Dispose();
                watermarkEffect = null;
                imageEffectSet = null;
                return;
            }

            // The checked path ends here with the same cleanup as the unchecked paths.
            watermarkEffect.Dispose();
            watermarkEffect = null;
            imageEffectSet = null;
        }
    }
}
