/*
 * Drives the relative-width radio. Item 0 is selected while the fixed-width parameter is 1, and -1
 * is set otherwise, the opposite condition from the absolute-width radio.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;

namespace Hword.Updater.Shape
{
    class ShapeRelativeWidthRadioUpdater : HwordSelectEditableUpdater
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
            if (parameterSet.ItemExist((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDWIDTH))
            {
                var widthType = parameterSet.GetInt((int)HwordDefine.ParameterDef.PName.EXPG_FIXEDWIDTH);
                if (widthType == 1)
                    return 0;
            }
            return -1;
        }
    }
}
