using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HslAppModule;
using Talretec.Foundation.Interface;


namespace Hsl.Updater.Shape
{
    // 渐变选项按钮
    class FillGradationOptionDlgUpdater : HslUpdater
    {
    }
}
