namespace Hsl.Controls.ViewModel
{
    /// <summary>
    /// 탭 멈춤 위치 종례
    /// </summary>
    public enum UserTabType
    {
        /// <summary>
        /// Values run from None 0 to Decimal 5 in declaration order. Code that stores them as
        /// integers depends on this order.
        /// </summary>
        None,
        /// <summary>
        /// 자동 탭
        /// </summary>
        Standard,
        /// <summary>
        /// 왼쪽 탭 정렬
        /// </summary>
        Left,
        /// <summary>
        /// 가운데 탭 정렬
        /// </summary>
        Center,
        /// <summary>
        /// 오른쪽 탭 정렬
        /// </summary>
        Right,
        /// <summary>
        /// 소수점 탭 정렬
        /// </summary>
        Decimal
    }
}
