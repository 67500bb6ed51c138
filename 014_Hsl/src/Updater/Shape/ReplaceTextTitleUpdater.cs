/*
 * Fills an edit widget with the replacement text title from the UI helper. When the helper reports
 * a chart form other than -1, it disables the widget instead.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using AttrType = Talretec.Foundation.Interface.AttrType;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using IView = Talretec.Foundation.Interface.ITalretecView;

namespace Hsl.Updater.Shape
{
    class ReplaceTextTitleUpdater : HslUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            Talretec.Controls.Widgets.Edit edit = widget as Talretec.Controls.Widgets.Edit;
            if(edit == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if(uiHelper == null)
            {
                return;
            }

            //图表部分图表不能用这个东西
            int nSelecteChartFormID = uiHelper.GetSelectedChartForm();
            // For any value but -1 the title is never read and the edit keeps its old text.
            // Widgets that are not edits, and an absent frame or helper, leave the widget
            // untouched.
            if(nSelecteChartFormID != -1)
            {
                (widget as IView).IsEnabled = false;
                return;
            }

            string replaceTitle = uiHelper.GetReplaceTextTitle();
            edit.Text = replaceTitle;
        }
    }
}
