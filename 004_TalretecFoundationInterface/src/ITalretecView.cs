namespace Talretec.Foundation.Interface
{
    using System.Windows;

    /// <summary>
    /// 프레임워크의 컨트롤의 기본 기능을 제공합니다.
    /// </summary>
    public interface ITalretecView
    {
        /// <summary>
        /// 컨트롤/위젯의 식별자를 지정합니다.
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// 해당 컨트롤/위젯의 상위 위젯을 가져옵니다.
        /// </summary>
        ITalretecView Parent { get; set; }

        /// <summary>
        /// 컨트롤/위젯의 활성화 상태를 지정합니다.
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// 컨트롤/위젯의 출력 상태를 지정합니다.
        /// </summary>
        AttrType.Visibility Visibility { get; set; }

        /// <summary>
        /// 컨트롤/위젯의 포커스를 설정합니다.
        /// </summary>
        void Focus();

        /// <summary>
        /// 컨트롤/위젯을 식별합니다.
        /// </summary>
        /// <param name="id">식별자를 지정합니다.</param>
        /// <param name="descendant">하위 위젯들에 대해 검색할 지의 여부를 지정합니다.</param>
        /// <returns>컨트롤 또는 위젯을 반환합니다.</returns>
        ITalretecView Find(string id, bool descendant = true);

        /// <summary>
        /// 위젯 갱신시 사용합니다.
        /// </summary>
        void Update(int flag);

        /// <summary>
        /// 원시 프레임웍 제어 인스턴스를 반환합니다.
        /// </summary>
        /// <returns>원시 프레임웍 제어 인스턴스를 반환합니다.</returns>
        FrameworkElement GetNativeImpl();
    }
}
