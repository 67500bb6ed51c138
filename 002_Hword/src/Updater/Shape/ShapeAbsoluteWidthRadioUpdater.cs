/*
 * Selects item 0 of the absolute-width radio when the fixed-width parameter is 0. Returns -1 when
 * that parameter is absent or holds any other value; the relative-width radio keys on 1 instead.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;


namespace Hword.Updater.Shape
{
    class ShapeAbsoluteWidthRadioUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            var uiHelper = HwordFrame.GetUIHelper();
            var parameterSet = uiHelper.GetParameterSet(HwordAppModule.ParameterType.GraphicObject);
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDWIDTH))
            {
                var widthType = parameterSet.GetInt((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDWIDTH);
                if (widthType == 0)
                    return 0;
            }
            return -1;
        }
    }
}
