namespace Hsl.Controls.ViewModel
{
    /// <summary>
    /// 자동 탭
    /// </summary>
    public enum StandardTabType
    {
        /// <summary>
        /// Standard has the value 1 here, the same number as UserTabType.Standard.
        /// </summary>
        None,
        /// <summary>
        /// 자동 탭
        /// </summary>
        Standard,
    }
}
