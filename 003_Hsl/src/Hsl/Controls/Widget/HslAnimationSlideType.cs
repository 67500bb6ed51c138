namespace Hsl.Controls.Widget
{
	/// <summary> Slide Type </summary>
	public enum HslAnimationSlideType
	{
		/// <summary> undefined </summary>
		UnKnown,

		/// <summary> slide page</summary>
		SlidePage,

		/// <summary> slide layout</summary>
		SlideLayout,

		/// <summary> slide master</summary>
		SlideMaster,
	}

}
