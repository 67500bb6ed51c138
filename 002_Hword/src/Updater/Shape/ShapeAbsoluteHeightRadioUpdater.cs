/*
 * Selects item 0 of the absolute-height radio when the graphic object's fixed-height parameter is
 * 0. Returns -1 when that parameter has any other value or is absent; the relative-height radio
 * keys on 1 instead.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;


namespace Hword.Updater.Shape
{
    class ShapeAbsoluteHeightRadioUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            var uiHelper = HwordFrame.GetUIHelper();
            var parameterSet = uiHelper.GetParameterSet(HwordAppModule.ParameterType.GraphicObject);
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDHEIGHT))
            {
                var widthType = parameterSet.GetInt((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDHEIGHT);
                if (widthType == 0)
                    return 0;
            }
            return -1;
        }
    }
}
