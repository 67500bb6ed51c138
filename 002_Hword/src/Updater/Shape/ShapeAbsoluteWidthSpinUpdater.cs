/*
 * Drives the absolute-width spin box for the selected graphic object. It is enabled only while the
 * fixed-width parameter is 0, matching the absolute-width radio. Its value is the stored graphic
 * width converted from twips to EMU by HwordUnitConverter.
 */
using System.Collections.Generic;
using System.Linq;
using Hword.Util;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;


namespace Hword.Updater.Shape
{
    class ShapeAbsoluteWidthSpinUpdater : HwordNumberEditableUpdater
    {
        protected override bool OnIsEnable()
        {
            var uiHelper = HwordFrame.GetUIHelper();
            var parameterSet = uiHelper.GetParameterSet(HwordAppModule.ParameterType.GraphicObject);
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDWIDTH))
            {
                var widthType = parameterSet.GetInt((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDWIDTH);
                if (widthType == 0)
                    return true;
            }
            return false;
        }

        protected override KeyValuePair<bool, float> OnGetValue()
        {
            // The first entry, (false, 0), is returned on every early exit. A (true, width) pair
            // is added only once the width has been read and converted. Last() then yields that
            // pair, and otherwise the fallback: when disabled, when there is no UI helper, or when
            // the width entry is missing.
            var valueList = new Dictionary<bool, float>();
            valueList.Add(false, 0);
            if (!OnIsEnable())
                return valueList.Last();

            var uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return valueList.Last();

            var parameterSet = uiHelper.GetParameterSet(HwordAppModule.ParameterType.GraphicObject);
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_GRAPHIC_WIDTH))
            {
                var width = parameterSet.GetFloat((int)HwordDefine.ParameterDef.PName.EXPG_GRAPHIC_WIDTH);
                width = HwordUnitConverter.ConvertTwipToEmu(width);
                valueList.Add(true, width);
            }
            return valueList.Last();
        }
    }
}
