/*
 * Implementers render one album page, chosen by album id and page index, to a RenderTargetBitmap.
 */
using System.Windows.Media.Imaging;

namespace Hsl.Controls.Widget
{
	public interface IHslPreviewAlbum
	{
		RenderTargetBitmap GetPageImage(string albumId, int pageIndex, double width, double height);
	}
}
