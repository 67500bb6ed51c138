using Lannelia.Controls.LanneliaMediaPlayer;

namespace Hsl.Controls.HslMediaPlayer
{
    /// <summary>
    /// The presentation program's name for the media player base (the audio player derives from
    /// it in XAML): the Lannelia player with its play/pause/seek logic.
    /// </summary>
    public abstract class HslMediaPlayer : LanneliaMediaPlayer
    {
    }

    /// <summary>
    /// The presentation program's name for the media time bar, used in the audio player's XAML.
    /// </summary>
    public class HslMediaSlider : LanneliaMediaSlider
    {
    }
}
