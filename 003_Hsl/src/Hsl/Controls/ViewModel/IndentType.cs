namespace Hsl.Controls.ViewModel
{
    /// <summary>
    /// 들여쓰기 형식
    /// </summary>
    public enum IndentType
    {
        /// <summary>
        /// None is zero, so a new field of this type reads as None.
        /// </summary>
        None,
        /// <summary>
        /// 시작 공백
        /// </summary>
        Space,
        Tab,
        /// <summary>
        /// 시작 공백, 탭 공백만 있는 탭 페이스터
        /// </summary>
        All,
        // The names the program's ruler uses for the same markers: first-line, hanging and left indent.
        First = Space,
        Hanging = Tab,
        Left = All
    }
}
