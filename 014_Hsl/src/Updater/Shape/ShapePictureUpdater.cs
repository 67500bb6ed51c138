/*
 * Reads the current frame's picture brightness and contrast from its image effect parameter set
 * and returns each as a flag and a value. Each getter goes from the frame to the effect set, then
 * to the nested brightness/contrast set, then to one float item, and scales that float by 100. The
 * color temperature, sharpen/soften and saturation updaters declare no members and behave exactly
 * as HslNumberEditableUpdater does.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    internal class PictureBrightnessUpdater : HslNumberEditableUpdater
    {
        /// <summary>
        /// Returns false with 0 when there is no frame or effect set, or when the nested set has no
        /// Brightness item. Returns true with 0 when the nested set itself is absent, so a picture
        /// with no brightness/contrast adjustment shows 0.
        /// </summary>
        protected override KeyValuePair<bool, float> OnGetValue()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return new KeyValuePair<bool, float>(false, 0.0f);

            TalretecParameterSet parameterSet = frame.PropertyCache.GetImageEffectSet();
            if (parameterSet == null)
                return new KeyValuePair<bool, float>(false, 0.0f);
            // A missing ImageBrightnessContrast entry is treated as an unadjusted picture, so the
            // flag is true and the value is 0.
            if (!parameterSet.ItemExist((int)Talretec.Office.Util.ParameterNameId.ImageBrightnessContrast))
            {
                parameterSet = null;
                return new KeyValuePair<bool, float>(true, 0.0f);
            }

            TalretecParameterSet imageBrightnessContrastSet = parameterSet.GetItemSet((int)Talretec.Office.Util.ParameterNameId.ImageBrightnessContrast);
            if (imageBrightnessContrastSet == null)
            {
                parameterSet = null;
                return new KeyValuePair<bool, float>(true, 0.0f);
            }
            if (!imageBrightnessContrastSet.ItemExist((int)Talretec.Office.Util.ParameterNameId.Brightness))
            {
                // The nested set obtained from GetItemSet is disposed on each path after it is
                // fetched. The outer set from the property cache is only released by clearing the
                // local.
                imageBrightnessContrastSet.Dispose();
                imageBrightnessContrastSet = null;
                parameterSet = null;
                return new KeyValuePair<bool, float>(false, 0.0f);
            }

            // The stored value is scaled by 100 for the editor, so a stored 0.25 becomes 25.
            float brightness = imageBrightnessContrastSet.GetFloat((int)Talretec.Office.Util.ParameterNameId.Brightness) * 100.0f;

            imageBrightnessContrastSet.Dispose();
            imageBrightnessContrastSet = null;
            parameterSet = null;
            return new KeyValuePair<bool, float>(true, brightness);
        }
    }

    internal class PictureContrastUpdater : HslNumberEditableUpdater
    {
        /// <summary>
        /// Follows the same path and return rules as the brightness getter but reads the Contrast
        /// item from the same nested set.
        /// </summary>
        protected override KeyValuePair<bool, float> OnGetValue()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return new KeyValuePair<bool, float>(false, 0.0f);

            TalretecParameterSet parameterSet = frame.PropertyCache.GetImageEffectSet();
            if (parameterSet == null)
                return new KeyValuePair<bool, float>(false, 0.0f);
            if (!parameterSet.ItemExist((int)Talretec.Office.Util.ParameterNameId.ImageBrightnessContrast))
            {
                parameterSet = null;
                return new KeyValuePair<bool, float>(true, 0.0f);
            }
            TalretecParameterSet imageBrightnessContrastSet = parameterSet.GetItemSet((int)Talretec.Office.Util.ParameterNameId.ImageBrightnessContrast);
            if (imageBrightnessContrastSet == null)
            {
                parameterSet = null;
                return new KeyValuePair<bool, float>(true, 0.0f);
            }
            if (!imageBrightnessContrastSet.ItemExist((int)Talretec.Office.Util.ParameterNameId.Contrast))
            {
                imageBrightnessContrastSet.Dispose();
                imageBrightnessContrastSet = null;
                parameterSet = null;
                return new KeyValuePair<bool, float>(false, 0.0f);
            }

            float contrast = imageBrightnessContrastSet.GetFloat((int)Talretec.Office.Util.ParameterNameId.Contrast) * 100.0f;

            imageBrightnessContrastSet.Dispose();
            imageBrightnessContrastSet = null;
            parameterSet = null;
            return new KeyValuePair<bool, float>(true, contrast);
        }
    }

    /// <summary>
    /// Declares no members, so the value comes entirely from HslNumberEditableUpdater.
    /// </summary>
    internal class PictureColorTemperatureUpdater : HslNumberEditableUpdater
    {
    }

    internal class PictureSharpenSoftenUpdater : HslNumberEditableUpdater
    {
    }

    internal class PictureColorSaturationUpdater : HslNumberEditableUpdater
    {
    }
}
