namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 컨트롤의 수치값을 제어할 수 있는 인터페이스를 제공합니다.
    /// </summary>
    public interface ITalretecRangeable : ITalretecNumberEditable, ITalretecNumberable, ITalretecCommanding
    {
        /// <summary>
        /// 컨트롤 입력 Feedback 값을 지정합니다.
        /// </summary>
        double CurValue { get; set; }

        /// <summary>
        /// 컨트롤 범위의 Min 값을 지정합니다.
        /// </summary>
        double Min { get; set; }

        /// <summary>
        /// 컨트롤 범위의 Max 값을 지정합니다.
        /// </summary>
        double Max { get; set; }
    }
}
