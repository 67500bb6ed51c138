namespace Hsl.Controls.Widget
{
	/// <summary>
	/// 타임라인 뷰 자세히 보기 단위
	/// </summary>
	public enum TimeLineViewLevel
	{
		/// <summary>
		/// 밀리초
		/// </summary>
		Milliseconds,
		/// <summary>
		/// 초
		/// </summary>
		Seconds,
		/// <summary>
		/// 분
		/// </summary>
		Minutes,
		/// <summary>
		/// 시
		/// </summary>
		Hours,
		/// <summary>
		/// 일
		/// </summary>
		Days,
		/// <summary>
		/// 주
		/// </summary>
		Weeks,
		/// <summary>
		/// 월
		/// </summary>
		Months,
		/// <summary>
		/// 년
		/// </summary>
		Years
	}
}
