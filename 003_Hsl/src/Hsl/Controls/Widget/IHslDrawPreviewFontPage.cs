/*
 * Implementers supply a page preview image at the requested width and height.
 */
using Talretec.Controls;

namespace Hsl.Controls.Widget
{
	public interface IHslDrawPreviewFontPage
	{
		Image GetPageImage(double width, double height);
	}
}
