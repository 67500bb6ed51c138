/*
 * Fills an edit widget with the replacement text content from the UI helper. When the helper
 * reports a chart form other than -1, it disables the widget instead.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using AttrType = Talretec.Foundation.Interface.AttrType;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using IView = Talretec.Foundation.Interface.ITalretecView;

namespace Hsl.Updater.Shape
{
    class ReplaceTextMessageUpdater : HslUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            Talretec.Controls.Widgets.Edit edit = widget as Talretec.Controls.Widgets.Edit;
            if (edit == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            int nSelecteChartFormID = uiHelper.GetSelectedChartForm();
            // Any value other than -1 disables the widget and returns before the content is read,
            // so the text is written only when the value is -1.
            if (nSelecteChartFormID != -1)
            {
                (widget as IView).IsEnabled = false;
                return;
            }

            // The edit's text is replaced with whatever the helper returns.
            string replaceContent = uiHelper.GetReplaceTextContent();
            edit.Text = replaceContent;
        }
    }
}
