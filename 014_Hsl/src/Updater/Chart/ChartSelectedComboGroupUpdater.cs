/*
 * Hides the widget when the helper reports no selected chart form (-1) and shows it otherwise. A
 * null widget, frame or helper leaves visibility unchanged.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HslAppModule;
using System.Windows;

namespace Hsl.Updater.Chart
{
    class ChartSelectedComboGroupUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null) return;
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return;
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            if (uiHelper.GetSelectedChartForm() == -1)
                widget.Visibility = AttrType.Visibility.Hidden;
            else
                widget.Visibility = AttrType.Visibility.Visible;
        }
    }
}
