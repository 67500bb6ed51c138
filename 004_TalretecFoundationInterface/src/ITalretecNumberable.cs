namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 컨트롤에 대해 숫자에 대한 값에 대해 처리하는 인터페이스를 제공합니다.
    /// </summary>
    public interface ITalretecNumberable
    {
        /// <summary>
        /// 컨트롤에 숫자값을 설정합니다.
        /// </summary>
        double Value { get; set; }

        /// <summary>
        /// 컨트롤/위젯의 대표값이 없다는 표시를 지정합니다.
        /// </summary>
        bool IsDontCare { get; set; }
    }
}
