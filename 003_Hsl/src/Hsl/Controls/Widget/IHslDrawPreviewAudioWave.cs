/*
 * Implementers render a wave image at the given integer width and height.
 */
using Talretec.Controls;

namespace Hsl.Controls.Widget
{
	public interface IHslDrawPreviewAudioWave
	{
		Image GetWaveImage(int width, int height);
	}
}
