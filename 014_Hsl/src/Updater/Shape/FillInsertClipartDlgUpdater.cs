using Talretec.Controls.Widgets;
using Hsl.Define;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 填充对话框中的“图片”按钮
    /// </summary>
    class FillInsertClipartDlgUpdater : Hsl.Updater.Insert.InsertClipartDlgUpdater
    {
    }
}
