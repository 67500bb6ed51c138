using Hsl.Controls.ViewModel;
using System.Windows.Input;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Every handler receives the thumbnail view model, not the UI element. Each returns a bool to
    /// the caller.
    /// </summary>
    public interface IHslThumbnailEventHandler
    {
        /// <summary>
        /// 마우스 버튼이 눌렀을 때
        /// </summary>
        bool OnMouseButtonDown(HslThumbnailItemBase item, MouseButtonEventArgs e);
        /// <summary>
        /// 마우스 왼쪽 버튼을 땠을 때
        /// </summary>
        bool OnMouseLeftLButtonUp(HslThumbnailItemBase item);
        /// <summary>
        /// 마우스가 썸네일 ui에 들어왔을 때
        /// </summary>
        bool OnMouseEnterImage(HslThumbnailItemBase item);
        /// <summary>
        /// 마우스가 썸네일 ui에 벗어났을 때
        /// </summary>
        bool OnMouseLeaveImage(HslThumbnailItemBase item);
        /// <summary>
        /// 마우스 Tooltip
        /// </summary>
        string GetThumbnailTooltip(string pageGUID);
        /// <summary>
        /// Takes the same item argument as the mouse handlers.
        /// </summary>
        bool OnClickAnimationIcon(HslThumbnailItemBase item);
    }
}
