/*
 * Implementers give the page ratio, and a page image chosen by index and size.
 */
using Talretec.Controls;

namespace Hsl.Controls.Widget
{
	public interface IHslDrawPreviewHyperlinkSlide
	{
		double GetPageRatio();

		Image GetPageImage(int pageIndex, double width, double height);
	}
}
