/*
 * Drives the combo that chooses what a shape's relative height is measured from. It is enabled
 * only while the fixed-height parameter is 1, the same state in which the relative-height radio is
 * selected. Its selected index is the anchor stored in the relative-height-from parameter,
 * translated to the combo's item order.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    class ShapeRelativeHeightComboUpdater : HwordSelectEditableUpdater
    {
        protected override bool OnIsEnabled()
        {
            var uiHelper = HwordFrame.GetUIHelper();
            var parameterSet = uiHelper.GetParameterSet(HwordAppModule.ParameterType.GraphicObject);
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDHEIGHT))
            {
                var widthType = parameterSet.GetInt((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDHEIGHT);
                if (widthType == 1)
                    return true;
            }
            return false;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            var uiHelper = HwordFrame.GetUIHelper();
            var parameterSet = uiHelper.GetParameterSet(HwordAppModule.ParameterType.GraphicObject);
            // The method returns -1 when the parameter set has no relative-height-from entry.
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_REL_HEIGHT_FROM))
            {
                var value = parameterSet.GetInt((int)HwordDefine.ParameterDef.PName.EXPG_REL_HEIGHT_FROM);
                // Each known anchor maps to an item position: margin 0, page 1, top margin 2,
                // bottom margin 3, inside margin 4, outside margin 5. For example, a stored
                // ANCHOR_PAGE selects item 1. Any other stored value passes through the default
                // case unchanged and is returned as the raw anchor number.
                switch ((HwordCoreDef.AnchorValue)value)
                {
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN:
                            value = 0;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_PAGE:
                            value = 1;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_TOP:
                            value = 2;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_BOTTOM:
                            value = 3;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_INSIDE:
                            value = 4;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_OUTSIDE:
                            value = 5;
                        break;
                    default:
                        break;
                }
                return value;
            }
            return -1;
        }
    }
}
