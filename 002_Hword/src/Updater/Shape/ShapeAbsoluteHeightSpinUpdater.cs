/*
 * Drives the absolute-height spin box for the selected graphic object. It is enabled only while
 * the fixed-height parameter is 0, the same condition the absolute-height radio uses. Its value is
 * the stored graphic height converted from twips to EMU by HwordUnitConverter.
 */
using System.Collections.Generic;
using System.Linq;
using Hword.Util;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;


namespace Hword.Updater.Shape
{
    class ShapeAbsoluteHeightSpinUpdater : HwordNumberEditableUpdater
    {
        protected override bool OnIsEnable()
        {
            var uiHelper =  HwordFrame.GetUIHelper();
            var parameterSet = uiHelper.GetParameterSet(HwordAppModule.ParameterType.GraphicObject);
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDHEIGHT))
            {
                var widthType = parameterSet.GetInt((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDHEIGHT);
                if (widthType == 0)
                    return true;
            }
            return false;
        }

        protected override KeyValuePair<bool, float> OnGetValue()
        {
            // The (false, 0) entry is the fallback. A (true, height) entry is added only after the
            // height has been read. Last() therefore returns that pair when it exists, and the
            // fallback when the spin is disabled, the UI helper is null or the height entry is
            // absent.
            var valueList = new Dictionary<bool, float>();
            valueList.Add(false, 0);
            if (!OnIsEnable())
                return valueList.Last();

            var uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return valueList.Last();

            var parameterSet = uiHelper.GetParameterSet(HwordAppModule.ParameterType.GraphicObject);
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_GRAPHIC_HEIGHT))
            {
                var value = parameterSet.GetFloat((int)HwordDefine.ParameterDef.PName.EXPG_GRAPHIC_HEIGHT);
                value = HwordUnitConverter.ConvertTwipToEmu(value);
                valueList.Add(true, value);
            }
            return valueList.Last();
        }
    }
}
