/*
 * Enables the command only when the base updater allows it, a current frame exists and that frame
 * reports action 40969 as enabled.
 */
using Talretec.Controls.Widgets;
using Hsl.Define;
using HslAppModule;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 插入形状图片命令
    /// </summary>
    class InsertPictureClipboardUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }
            return frame.IsEnabledAction(40969, true);
        }
    }
}
