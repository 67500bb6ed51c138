/*
 * Drives the relative-height radio. Item 0 is selected while the fixed-height parameter is 1, and
 * -1 is set otherwise, the opposite condition from the absolute-height radio.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hword.Updater.Shape
{
    class ShapeRelativeHeightRadioUpdater : HwordSelectEditableUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            var thisWidget = widget as ITalretecSelectEditable;
            if (thisWidget == null) return;

            // OnInit runs before the selection is assigned. The radio is disabled whenever
            // ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText() returns true, whatever its
            // selection.
            OnInit(widget);
            thisWidget.SelectedIndex = OnGetSelectedIndex(thisWidget.Id);
            thisWidget.IsEnabled = !ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText();
        }
        protected override int OnGetSelectedIndex(string id)
        {
            var uiHelper = HwordFrame.GetUIHelper();
            var parameterSet = uiHelper.GetParameterSet(HwordAppModule.ParameterType.GraphicObject);
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDHEIGHT))
            {
                var heightType = parameterSet.GetInt((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDHEIGHT);
                if (heightType == 1)
                    return 0;
            }
            return -1;
        }
    }
}
