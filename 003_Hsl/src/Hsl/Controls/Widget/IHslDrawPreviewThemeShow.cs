/*
 * Implementers supply a theme preview image at the requested width and height.
 */
using Talretec.Controls;

namespace Hsl.Controls.Widget
{
	public interface IHslDrawPreviewThemeShow
	{
		Image GetImage(double width, double height);
	}
}
