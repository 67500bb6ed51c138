namespace Hsl.Controls.Widget
{
	/// <summary>
	/// 다중 선택 방식
	/// </summary>
	public enum AddSelectType
	{
		/// <summary>
		/// None is zero and differs from Default, which is a selection with no key held.
		/// </summary>
		None,
		/// <summary>
		/// 아무키도 누르지 않고 선택
		/// </summary>
		Default,
		/// <summary>
		/// ctrl 키를 누르고 선택
		/// </summary>
		Ctrl,
		/// <summary>
		/// shift 키를 누르고 선택
		/// </summary>
		Shift
	}
}
