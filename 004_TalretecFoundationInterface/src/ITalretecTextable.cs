namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 컨트롤에 대해 문자열 값을 처리하는 인터페이스를 제공합니다.
    /// </summary>
    public interface ITalretecTextable
    {
        /// <summary>
        /// 컨트롤의 문자열 값을 설정합니다.
        /// </summary>
        string Text { get; set; }
    }
}
