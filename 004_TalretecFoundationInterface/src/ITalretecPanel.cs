namespace Talretec.Foundation.Interface
{
    using System.Windows;

    /// <summary>
    /// 프레임워크의 컨트롤을 하나의 그룹핑하는데 사용되는 컨테이너 기능을 제공합니다.
    /// </summary>
    public interface ITalretecPanel : ITalretecWidget, ITalretecView
    {
        /// <summary>
        /// 패널 내 모든 위젯에 설정되는 Margin 값을 설정합니다.
        /// (ITalretecSheet 컨테이너에서만 사용되는 속성으로 다른 컨테이너에서는 사용하지 않는다)
        /// </summary>
        Thickness? ItemMargin { get; set; }

        /// <summary>
        /// 패널 인덱스로 위젯을 가져옵니다.
        /// </summary>
        /// <param name="index">패널에 위치한 인덱스 값을 의미합니다.</param>
        /// <returns>인덱스 값에 해당되는 위젯을 반환합니다.</returns>
        ITalretecWidget GetAt(int index);

        /// <summary>
        /// 패널에 위젯을 추가합니다.
        /// </summary>
        void Add(ITalretecWidget widget);

        /// <summary>
        /// 패널에 위치한 위젯의 총 개수를 가져옵니다.
        /// </summary>
        int Count { get; }
    }
}
