/*
 * Checks the automatic-color button when the current table border color converts to no color. It
 * reads PARAM_TYPE_TABLE_BORDER_COLOR from the frame UI helper, converts it to a ColorInfo, and
 * sets IsChecked to whether that ColorInfo is null.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using static Talretec.Controls.Data;
using Talretec.Controls.Views;
using Talretec.Foundation;
using TalretecParameterSetModule;
using HwordAppModule;


using Talretec.Office.Util;
using Talretec.Foundation.Interface;

namespace Hword.Updater.Table
{
    class TableBorderColorAutoUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // The parameter is read even when the widget is not a Button; only the IsChecked
            // assignment depends on the cast.
            Button colorButton = widget as Button;

            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            TalretecParameterSet paramSet = uiHelper.GetParameterSet(ParameterType.PARAM_TYPE_TABLE_BORDER_COLOR, -1, -1);
            ColorInfo color = ParameterSetUtil.ToColorInfo(paramSet);

            if (colorButton != null)
            {
                colorButton.IsChecked = color == null;
            }
        }
    }
}
