/*
 * Drives the combo that chooses what a shape's relative width is measured from. It is enabled only
 * while the fixed-width parameter is 1, matching the relative-width radio. Its selected index is
 * the anchor stored in the relative-width-from parameter, translated to the combo's item order.
 */
using Hword.Util;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    class ShapeRelativeWidthComboUpdater : HwordSelectEditableUpdater
    {
        protected override bool OnIsEnabled()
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

        protected override int OnGetSelectedIndex(string id)
        {
            var uiHelper = HwordFrame.GetUIHelper();
            var parameterSet = uiHelper.GetParameterSet(HwordAppModule.ParameterType.GraphicObject);
            // The method returns -1 when the parameter set has no relative-width-from entry.
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_REL_WIDTH_FROM))
            {
                var value = parameterSet.GetInt((int)HwordDefine.ParameterDef.PName.EXPG_REL_WIDTH_FROM);
                // Each known anchor maps to an item position: margin 0, page 1, left margin 2,
                // right margin 3, inside margin 4, outside margin 5. For example, a stored
                // ANCHOR_MARGIN_RIGHT selects item 3. An unlisted value matches no case and is
                // returned as the raw anchor number.
                switch ((HwordCoreDef.AnchorValue)value)
                {
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN:
                        value = 0;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_PAGE:
                        value = 1;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_LEFT:
                        value = 2;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_RIGHT:
                        value= 3;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_INSIDE:
                        value = 4;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_OUTSIDE:
                        value = 5;
                        break;
                }
                return value;
            }
            return -1;
        }
    }
}
