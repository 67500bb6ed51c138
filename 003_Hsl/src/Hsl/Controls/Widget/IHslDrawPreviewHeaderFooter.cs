/*
 * Implementers render a page preview for one index, with the header, footer, slide number and
 * date-time each toggled.
 */
using Talretec.Controls;

namespace Hsl.Controls.Widget
{
	public interface IHslDrawPreviewHeaderFooter
	{
		Image GetPageImage(int activeIndex, double width, double height, bool isHeader, bool isFooter, bool isSlideNum, bool isDateTime);
	}
}
