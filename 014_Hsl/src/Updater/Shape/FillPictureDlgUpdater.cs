using Talretec.Controls.Widgets;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 插入图片对话框按钮
    /// </summary>
    class FillPictureDlgUpdater : HslUpdater
    {
    }
}
