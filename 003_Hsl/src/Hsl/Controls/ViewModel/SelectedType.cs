namespace Hsl.Controls.ViewModel
{
    /// <summary>
    /// 선택된
    /// </summary>
    public enum SelectedType
    {
        /// <summary>
        /// None is zero, the value a field holds until something is selected.
        /// </summary>
        None,
        /// <summary>
        /// 들여쓰기
        /// </summary>
        Indent,
        /// <summary>
        /// 탭 멈춤 위치
        /// </summary>
        Usertab,
        /// <summary>
        /// 자동 탭 멈춤
        /// </summary>
        StandardTab
    }
}
