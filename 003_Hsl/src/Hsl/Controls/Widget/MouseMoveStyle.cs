namespace Hsl.Controls.Widget
{

    /// <summary>
    /// 인터렉션 타입 enum
    /// </summary>
	public  enum MouseMoveStyle
	{
        /// <summary>
        /// Default is zero, so an unset field reads as Default.
        /// </summary>
        Default,
		Drag,
		Selection
	}
}
