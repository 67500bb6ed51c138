/*
 * Drives the relative-width spin box, which is enabled only while the fixed-width parameter is 1.
 * Its value is the stored relative width scaled by 0.001, so a stored 25000 is shown as 25.
 */
using System.Collections.Generic;
using System.Linq;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;


namespace Hword.Updater.Shape
{
    class ShapeRelativeWidthSpinUpdater : HwordNumberEditableUpdater
    {
        protected override bool OnIsEnable()
        {
            var uiHelper = HwordFrame.GetUIHelper();
            var parameterSet = uiHelper.GetParameterSet(HwordAppModule.ParameterType.GraphicObject);
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDWIDTH))
            {
                var widthType = parameterSet.GetInt((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDWIDTH);
                if (widthType == 1)
                    return true;
            }
            return false;
        }

        protected override KeyValuePair<bool, float> OnGetValue()
        {
            // Last() returns the (true, value) pair only when the relative width was read. Every
            // early return yields the (false, 0) fallback added first.
            var valueList = new Dictionary<bool, float>();
            valueList.Add(false, 0);
            if (!OnIsEnable())
                return valueList.Last();

            var uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return valueList.Last();

            var parameterSet = uiHelper.GetParameterSet(HwordAppModule.ParameterType.GraphicObject);
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_GRAPHIC_WIDTH_REL))
            {
                var value = parameterSet.GetFloat((int)HwordDefine.ParameterDef.PName.EXPG_GRAPHIC_WIDTH_REL);
                valueList.Add(true, value * 0.001f);
            }
            return valueList.Last();
        }
    }
}
