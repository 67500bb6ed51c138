using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;
using Hsl;
using HslAppModule;

namespace Hsl.Updater
{
    /// <summary>
    /// TalroToSeparatorUpdater 클래스
    /// </summary>
    /// <remarks>
    /// TalroTo옵션에 따라서 Separator의 Visibility를 설정해 주는 Updater입니다.
    /// </remarks>
    class TalroToSeparatorUpdater : HslUpdater
    {
        /// <summary>
        /// TalroTo 옵션에 따라 컨트롤의 보이기를 설정합니다.
        /// </summary>
        /// <param name="widget">보이기를 설정할 컨트롤</param>
        protected override void OnVisible(Widget widget)
        {
            // The separator is hidden whenever the TalroTo option is set, and shown again
            // otherwise, on every update.
            if (HslApp.Framework.IsOption("TalroTo"))
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            }
        }
    }
}
