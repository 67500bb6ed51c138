/*
 * Plays audio through a WPF MediaElement that is driven by an audio slider. Pressing the slider
 * thumb pauses playback, and releasing the thumb or clicking the track seeks. OpenFile sets the
 * source and leaves it paused. Once the media reports a known duration, the opened handler sizes
 * the slider to that duration, seeks to the slider's value and starts DrawSoundWaveImage. That
 * method decodes the file with NAudio on a background task, draws one minimum/maximum line pair
 * per pixel column into a GDI+ bitmap, and sets the result as the wave canvas background. Play,
 * pause, close and seek each call the base class first and then act on the element.
 */
using NAudio.Wave;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Linq;

namespace Hsl.Controls.HslMediaPlayer
{
    public partial class HslAudioPlayer : HslMediaPlayer
    {
        /// <summary>
        /// Exposes audioSlider to the base class; DrawSoundWaveImage also reads its gap widths
        /// through this property.
        /// </summary>
        protected override Lannelia.Controls.LanneliaMediaPlayer.LanneliaMediaSlider Slider => audioSlider;

        /// <summary>
        /// Bitmap size in pixels, including the slider's left and right gaps; only the width
        /// between the gaps receives wave columns.
        /// </summary>
        private readonly int SoundWaveImageWidth = 435;
        private readonly int SoundWaveImageHeight = 80;

        /// <summary>
        /// GDI+ colors, because the waveform is drawn on a System.Drawing bitmap before it is
        /// converted for WPF.
        /// </summary>
        private readonly System.Drawing.Color WaveBackgroundColor = System.Drawing.Color.FromArgb(0, 0, 0);
        private readonly System.Drawing.Color WaveColor = System.Drawing.Color.FromArgb(0, 50, 160);
        private readonly System.Drawing.Color CenterLineColor = System.Drawing.Color.FromArgb(255, 255, 255);

        public HslAudioPlayer()
        {
            InitializeComponent();
            // Gives the slider its back-reference to this player before any media or mouse events
            // can reach it.
            audioSlider.mediaPlayer = this;

            mediaElement.MediaOpened += MediaOpenedHandler;
            mediaElement.MediaEnded += MediaEndedHandler;
            mediaElement.MediaFailed += MediaFailedHandler;

            // The thumb handlers take care of drag-and-release; the slider MouseUp handler takes
            // care of clicks on the track.
            audioSlider.Thumb.MouseDown += Event_ThumbMouseDown;
            audioSlider.Thumb.MouseUp += Event_ThumbMouseUp;
            audioSlider.MouseUp += Event_SliderMouseUp;

            audioSlider.ThumbChange += ChangeThumbPosition;
        }

        private void ResizeFrame(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Keeps the thumb as tall as the wave canvas. Any exception from the assignment is
                // swallowed, so a resize does not throw.
                Thumb.Height = soundWaveCanvas.ActualHeight;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Other overrides check the same condition: with no element, the event methods return
        /// false and the current time reads as 0.
        /// </summary>
        public override Boolean HasMediaElement()
        {
            return (mediaElement == null) ? false : true;
        }

        protected override double CurrentSecondsFromMediaContents()
        {
            return (mediaElement == null) ? 0
                : mediaElement.Position.TotalSeconds;
        }

        /// <summary>
        /// Returns false when there is no element, so the caller can tell the handler was not
        /// attached.
        /// </summary>
        public override bool SetMediaOpendEvent(RoutedEventHandler e)
        {
            if (mediaElement == null)
                return false;

            mediaElement.MediaOpened += e;
            return true;
        }

        public override bool RemoveMediaOpendEvent(RoutedEventHandler e)
        {
            if (mediaElement == null)
                return false;

            mediaElement.MediaOpened -= e;
            return true;
        }

        public override bool SetMediaEndedEvent(RoutedEventHandler e)
        {
            if (mediaElement == null)
                return false;

            mediaElement.MediaEnded += e;
            return true;
        }

        public override bool RemoveMediaEndedEvent(RoutedEventHandler e)
        {
            if (mediaElement == null)
                return false;

            mediaElement.MediaEnded -= e;
            return true;
        }

        protected override void MediaOpenedHandler(object sender, RoutedEventArgs e)
        {
            // Runs only once the duration is known; otherwise the slider, the seek and the
            // waveform are left untouched.
            if (mediaElement.NaturalDuration.HasTimeSpan)
            {
                isClose = false;
                audioSlider.UpdateTotalSeconds(mediaElement.NaturalDuration.TimeSpan.TotalSeconds);
                // Worked example: with a total of 180 s and EndSecondsValue 30 the result is 150;
                // with EndSecondsValue 200 the result is -20, which is clamped to 0.
                double endSecondsValue = audioSlider.TotalSeconds - audioSlider.EndSecondsValue;
                if (endSecondsValue < 0)
                {
                    endSecondsValue = 0;
                }
                audioSlider.UpdateEndSecondsValue(endSecondsValue);
                this.isOpened = true;
                // Play followed by Pause leaves the media loaded but paused, so the seek to the
                // slider's value below does not start playback.
                this.MediaPlay();
                this.MediaPause();
                this.MediaContentsMove(audioSlider.ValueSeconds);
                audioSlider.InitMediaPlayer();
                audioSlider.FullTime.Text =
                    Lannelia.Controls.LanneliaMediaPlayer.LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(audioSlider.TotalSeconds);
                DrawSoundWaveImage();
            }
        }

        public override void MediaContentsMove(double seconds)
        {
            // Base bookkeeping runs first, then the element's position is set from the same
            // seconds.
            base.MediaContentsMove(seconds);
            mediaElement.Position = TimeSpan.FromSeconds(seconds);
        }

        private void Event_ThumbMouseDown(object sender, MouseEventArgs e)
        {
            // Pauses as soon as the thumb is pressed, so audio does not keep playing while the
            // user drags.
            this.MediaPause();
        }

        private void Event_ThumbMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (audioSlider == null)
            {
                return;
            }
            MediaContentsMove(audioSlider.ValueSeconds);
            // Clears IsMoved, which makes the next track MouseUp skip its seek. Marking the event
            // handled stops the slider's own MouseUp handler from also running for this release.
            audioSlider.IsMoved = false;
            e.Handled = true;
        }

        private void Event_SliderMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (audioSlider == null)
            {
                return;
            }

            // The first MouseUp after IsMoved is cleared only re-arms the flag and does not seek;
            // later clicks on the track seek to the slider value.
            if (!audioSlider.IsMoved)
            {
                audioSlider.IsMoved = true;
                return;
            }

            MediaContentsMove(audioSlider.ValueSeconds);
        }

        public override void MediaPlay()
        {
            base.MediaPlay();
            mediaElement.Play();
        }

        public override void MediaPause()
        {
            base.MediaPause();
            mediaElement.Pause();
        }

        protected override void MediaClose()
        {
            base.MediaClose();
            // Closing only pauses the element; its source stays set.
            mediaElement.Pause();
        }

        private void ChangeThumbPosition(double position)
        {
            // Centres the thumb on the position, for example position 100 with thumb width 10 puts
            // its left edge at 95.
            Thumb.SetValue(Canvas.LeftProperty, position - Thumb.ActualWidth / 2);
        }

        public override void OpenFile(String filePath)
        {
            if (filePath == null)
                return;

            // An absolute Uri is required here, so a relative path throws a UriFormatException.
            mediaElement.Source = new Uri(filePath, UriKind.Absolute);
            audioSlider.FilePath = filePath;
            isOpened = true;
            mediaElement.Play();
            mediaElement.Pause();

            isStarting = false;
        }

        private async void DrawSoundWaveImage()
        {
            // Unescaping turns sequences such as %20 back into spaces so that the reader receives
            // a plain file path.
            String filePath = Uri.UnescapeDataString(this.mediaElement.Source.AbsolutePath);

            // Every failure inside the task yields null, and the code after the await then leaves
            // the canvas background unchanged.
            var res = await Task.Run(() =>
            {
                MediaFoundationReader mediaReader = null;
                try
                {
                    mediaReader = new MediaFoundationReader(filePath);
                }
                catch (Exception)
                {
                    // A file that Media Foundation cannot open produces no image.
                    return null;
                }
                using (mediaReader)
                {
                if (mediaReader == null || mediaReader.WaveFormat == null || mediaReader.ToSampleProvider() == null)
                {
                    return null;
                }
                int LeftGap = 0;
                int RightGap = 0;
                if (Slider != null)
                {
                    // Column gaps match the slider's track margins, so each wave column lines up
                    // with the slider position for that part of the file.
                    LeftGap = (int)this.Slider.SliderLeftGap + (int)this.Slider.PositionLeftGap;
                    RightGap = (int)this.Slider.SliderRightGap + (int)this.Slider.PositionRightGap;
                }

                int SoundWaveImageEffectiveWidth = SoundWaveImageWidth - LeftGap - RightGap;
                // Bytes per sample value, for example 2 for 16-bit audio or 4 for 32-bit float; a
                // zero value would make the division below invalid, so it ends the task.
                int perSampleByte = mediaReader.WaveFormat.BitsPerSample / 8;
                int totalSampleCount = 0;

                if (perSampleByte > 0)
                {
                    // Counts interleaved values across all channels, for example 1,680,000 bytes
                    // at 2 bytes each gives 840,000 values.
                    totalSampleCount = (int)(mediaReader.Length / perSampleByte);
                }
                else
                {
                    return null;
                }

                int getSampleCount = 0;

                if (SoundWaveImageEffectiveWidth > 0)
                {
                    // Values per column: 840,000 values over 420 effective columns gives 2000 per
                    // column. A file with fewer values than columns yields 0 here, so the first
                    // read returns nothing and only the centre line is drawn.
                    getSampleCount = (int)(totalSampleCount / SoundWaveImageEffectiveWidth);
                }
                else
                {
                    return null;
                }
                // One buffer is reused for every column.
                float[] samples = new float[getSampleCount];

                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(SoundWaveImageWidth, SoundWaveImageHeight);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap);
                if (g == null)
                {
                    return null;
                }

                System.Drawing.Brush brush = new System.Drawing.SolidBrush(WaveBackgroundColor);
                // Fills the whole bitmap, gaps included, with the background color.
                g.FillRectangle(brush, 0, 0, SoundWaveImageWidth, SoundWaveImageHeight);

                System.Drawing.Pen pen = new System.Drawing.Pen(WaveColor, 1);
                // Half the height (40 for 80 px) is the zero line, and a sample of ±1.0 spans the
                // full half-height.
                int centerY = SoundWaveImageHeight / 2;

                // The loop runs from LeftGap up to the effective width plus LeftGap.
                for (int i = LeftGap; i < SoundWaveImageEffectiveWidth + LeftGap; i++)
                {
                    // Each read consumes the next block of the file, so columns advance through
                    // the audio. When the data runs out the loop stops early and the remaining
                    // columns stay as background.
                    int readedCount = mediaReader.ToSampleProvider().Read(samples, 0, samples.Length);
                    if (readedCount == 0)
                    {
                        break;
                    }
                    float min = samples.Take(readedCount).DefaultIfEmpty().Min();
                    float max = samples.Take(readedCount).DefaultIfEmpty().Max();
                    // GDI+ y grows downward, so a negative minimum draws below the centre and a
                    // positive maximum draws above it; for example, max 0.5 draws from y 40 to 20.
                    g.DrawLine(pen, i, centerY, i, centerY - (int)(centerY * min));
                    g.DrawLine(pen, i, centerY, i, centerY - (int)(centerY * max));
                }
                System.Drawing.Pen centerPen = new System.Drawing.Pen(CenterLineColor, 1);
                // Drawn last so the centre line lies on top of the wave columns.
                g.DrawLine(centerPen, 0, centerY, SoundWaveImageWidth, centerY);

                return bitmap;
                }
            });

            if (res == null)
            {
                return;
            }

            MemoryStream ms = new MemoryStream();

            if (ms != null)
            {
                // The PNG is encoded into memory and the stream is rewound so that BitmapImage
                // reads it from the start.
                res.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                ms.Position = 0;
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = ms;
                // OnLoad makes the image read the whole stream during EndInit.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                ImageBrush bg = new ImageBrush();
                bg.ImageSource = bitmapImage;
                soundWaveCanvas.Background = bg;
            }
        }
    }
}
