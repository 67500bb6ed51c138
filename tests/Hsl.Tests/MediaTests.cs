/*
 * Checks the text the media players show for a time given in seconds. The text has minutes,
 * seconds and hundredths, and an hours field appears only from one hour up. Negative or NaN input
 * shows zeros.
 */
using Lannelia.Controls.LanneliaMediaPlayer;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// Media time text of the players.
    /// </summary>
    public class MediaTests
    {
        [Fact]
        public void Times_show_minutes_seconds_and_hundredths()
        {
            // 75.5 s is 1 min 15.5 s, shown with two-digit minute and second fields.
            Assert.Equal("01:15.50", LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(75.5));
            Assert.Equal("00:00.00", LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(0));
            // 3661.25 s is 1 h, 1 min and 1.25 s, and the hours field has no leading zero.
            Assert.Equal("1:01:01.25", LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(3661.25));
        }

        [Fact]
        public void Impossible_times_show_zero()
        {
            Assert.Equal("00:00.00", LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(-3));
            Assert.Equal("00:00.00", LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(double.NaN));
        }
    }
}
