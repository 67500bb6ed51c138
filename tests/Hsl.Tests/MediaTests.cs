using System.IO;
using System.Threading;
using HslAppModule;
using Lannelia.Controls.LanneliaMediaPlayer;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// Media time text of the players and the sound recorder stand-in behind the recording dialog.
    /// </summary>
    public class MediaTests
    {
        [Fact]
        public void Times_show_minutes_seconds_and_hundredths()
        {
            Assert.Equal("01:15.50", LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(75.5));
            Assert.Equal("00:00.00", LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(0));
            Assert.Equal("1:01:01.25", LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(3661.25));
        }

        [Fact]
        public void Impossible_times_show_zero()
        {
            Assert.Equal("00:00.00", LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(-3));
            Assert.Equal("00:00.00", LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(double.NaN));
        }

        [Fact]
        public void A_recording_is_saved_as_a_wave_file_of_its_length()
        {
            string path = Path.Combine(Path.GetTempPath(), "hsl-rec-" + Path.GetRandomFileName() + ".wav");
            using (HslAudioRecorderHelper recorder = new HslAudioRecorderHelper(null))
            {
                recorder.SetSampleRate(8000);
                Assert.True(recorder.OnRecord());
                Assert.True(recorder.IsRecording());
                Thread.Sleep(60);
                Assert.True(recorder.OnStop());
                Assert.True(recorder.GetExplain() > 0.05);
                Assert.True(recorder.SaveFile(path));
            }
            byte[] bytes = File.ReadAllBytes(path);
            File.Delete(path);
            Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(bytes, 0, 4));
            Assert.Equal("WAVE", System.Text.Encoding.ASCII.GetString(bytes, 8, 4));
            Assert.True(bytes.Length > 44 + 8000 * 2 / 20);
        }

        [Fact]
        public void Nothing_recorded_saves_and_plays_nothing()
        {
            using (HslAudioRecorderHelper recorder = new HslAudioRecorderHelper(null))
            {
                Assert.False(recorder.SaveFile(Path.Combine(Path.GetTempPath(), "never.wav")));
                Assert.False(recorder.OnPlay());
                Assert.False(recorder.OnStop());
            }
        }
    }
}
