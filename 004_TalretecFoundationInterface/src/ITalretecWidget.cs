namespace Talretec.Foundation.Interface
{
    using System.Windows;

    public interface ITalretecWidget : ITalretecView
    {
        /// <summary>
        /// 컨트롤/위젯의 폭의 크기를 지정합니다.
        /// </summary>
        double Width { get; set; }

        /// <summary>
        /// 컨트롤/위젯의 높이의 크기를 지정합니다.
        /// </summary>
        double Height { get; set; }

        /// <summary>
        /// 컨트롤/위젯의 최소 폭의 크기를 지정합니다.
        /// </summary>
        double MinWidth { get; set; }

        /// <summary>
        /// 컨트롤/위젯의 최소 높이의 크기를 지정합니다.
        /// </summary>
        double MinHeight { get; set; }

        /// <summary>
        /// 컨트롤/위젯의 최대 폭의 크기를 지정합니다.
        /// </summary>
        double MaxWidth { get; set; }

        /// <summary>
        /// 컨트롤/위젯의 최대 높이의 크기를 지정합니다.
        /// </summary>
        double MaxHeight { get; set; }

        /// <summary>
        /// 컨트롤/위젯의 실제 폭의 크기를 가져옵니다.
        /// </summary>
        double ActualWidth { get; }

        /// <summary>
        /// 컨트롤/위젯의 실제 높이의 크기를 가져옵니다.
        /// </summary>
        double ActualHeight { get; }

        /// <summary>
        /// 컨트롤/위젯의 세로축 정렬 방식을 지정합니다.
        /// </summary>
        AttrType.VertAlign VertAlign { get; set; }

        /// <summary>
        /// 컨트롤/위젯의 가로축 정렬 방식을 지정합니다.
        /// </summary>
        AttrType.HorizAlign HorizAlign { get; set; }

        /// <summary>
        /// 컨트롤/위젯의 정렬 오프셋 여백을 지정합니다.
        /// </summary>
        Thickness Margin { get; set; }

        /// <summary>
        /// 컨트롤/위젯의 설명을 지정합니다.
        /// </summary>
        string Desc { get; set; }

        /// <summary>
        /// 컨트롤/위젯의 폰트 사이즈을 지정합니다.
        /// </summary>
        double FontSize { get; set; }

        /// <summary>
        /// 해당 위젯의 Command 가 유효한지의 여부를 반환한다.
        /// </summary>
        /// <returns>Command 의 유효 여부를 반환한다.</returns>
        bool IsCommandEnabled { get; }

        /// <summary>
        /// Write-only; the current tab order cannot be read back through this interface.
        /// </summary>
        int TabIndex { set; }

        /// <summary>
        /// Read-only effective visibility, separate from the Visibility attribute that add-ins set.
        /// </summary>
        bool IsVisible { get; }

        /// <summary>
        /// Attaches a context menu obtained from the frame engine to this widget.
        /// </summary>
        void SetContextMenu(ITalretecContextMenu contextMenu);
    }
}
