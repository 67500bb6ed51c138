/*
 * Drives the relative-height spin box, which is enabled only while the fixed-height parameter is
 * 1. Its value is the stored relative height scaled by 0.001, so a stored 50000 is shown as 50.
 */
using System.Collections.Generic;
using System.Linq;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;


namespace Hword.Updater.Shape
{
    class ShapeRelativeHeightSpinUpdater : HwordNumberEditableUpdater
    {
        protected override bool OnIsEnable()
        {
            var uiHelper = HwordFrame.GetUIHelper();
            var parameterSet = uiHelper.GetParameterSet(HwordAppModule.ParameterType.GraphicObject);
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDHEIGHT))
            {
                var heightType = parameterSet.GetInt((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDHEIGHT);
                if (heightType == 1)
                    return true;
            }
            return false;
        }

        protected override KeyValuePair<bool, float> OnGetValue()
        {
            // Last() returns the (true, value) pair only when the relative height was read. Every
            // early return yields the (false, 0) fallback added first.
            var valueList = new Dictionary<bool, float>();
            valueList.Add(false, 0);
            if (!OnIsEnable())
                return valueList.Last();

            var uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return valueList.Last();

            var parameterSet = uiHelper.GetParameterSet(HwordAppModule.ParameterType.GraphicObject);
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_GRAPHIC_HEIGHT_REL))
            {
                var value = parameterSet.GetFloat((int)HwordDefine.ParameterDef.PName.EXPG_GRAPHIC_HEIGHT_REL);
                // Multiplying by 0.001f keeps the result a float, so a stored 1234 becomes 1.234
                // rather than being truncated.
                valueList.Add(true, value * 0.001f);
            }
            return valueList.Last();
        }
    }
}
