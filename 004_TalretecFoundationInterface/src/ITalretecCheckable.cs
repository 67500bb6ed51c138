namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 컨트롤에 대해 선택/비선택을 설정을 할 수 있는 인터페이스를 제공합니다.
    /// </summary>
    public interface ITalretecCheckable : ITalretecCommanding
    {
        /// <summary>
        /// Nullable so a control can report an indeterminate third state besides checked and
        /// unchecked.
        /// </summary>
        bool? IsChecked { get; set; }
    }
}
