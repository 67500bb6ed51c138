/*
 * Video version of the base player, backed by a MediaElement named screen and a slider named
 * videoSlider. The constructor wires the element's opened, ended and failed events to the base
 * handlers and wires the slider's mouse events to seeking. When media opens, the handler sizes the
 * slider to the natural duration and leaves playback paused at the slider position. Play, pause
 * and close run the base bookkeeping first and then drive the element, and seeks go through
 * MediaContentsMove so the time text and position change together.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
namespace Lannelia.Controls.LanneliaMediaPlayer
{
    /// <summary>
    ///     LanneliaVideoPlayer.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LanneliaVideoPlayer : LanneliaMediaPlayer
    {
        protected override LanneliaMediaSlider Slider { get { return videoSlider; } }

        public LanneliaVideoPlayer()
        {
            InitializeComponent();

            // Gives the slider a reference back to this player.
            videoSlider.mediaPlayer = this;

            screen.Volume = 0.5;
            screen.IsMuted = false;
            sound.Volume = 0.5;
            sound.IsMuted = false;

            screen.MediaOpened += MediaOpenedHandler;
            screen.MediaEnded += MediaEndedHandler;
            screen.MediaFailed += MediaFailedHandler;

            videoSlider.Thumb.MouseDown += Event_ThumbMouseDown;
            videoSlider.Thumb.MouseUp += Event_ThumbMouseUp;
            videoSlider.MouseUp += Event_SliderMouseUp;

            screen.Stretch = Stretch.Uniform;
            // With scrubbing on, seeks made while paused update the displayed frame.
            screen.ScrubbingEnabled = true;

            videoSlider.IsShowPositionBarTime = true;
        }

        public override bool HasMediaElement()
        {
            if (screen == null)
                return false;

            return true;
        }

        protected override double CurrentSecondsFromMediaContents()
        {
            if (screen != null)
                return screen.Position.TotalSeconds;

            return 0;
        }

        public override bool SetMediaOpendEvent(RoutedEventHandler e)
        {
            if (screen == null)
                return false;

            screen.MediaOpened += e;
            return true;
        }

        public override bool RemoveMediaOpendEvent(RoutedEventHandler e)
        {
            if (screen == null)
                return false;

            screen.MediaOpened -= e;
            return true;
        }

        public override bool SetMediaEndedEvent(RoutedEventHandler e)
        {
            if (screen == null)
                return false;

            screen.MediaEnded += e;
            return true;
        }

        public override bool RemoveMediaEndedEvent(RoutedEventHandler e)
        {
            if (screen == null)
                return false;

            screen.MediaEnded -= e;
            return true;
        }

        protected override void MediaOpenedHandler(object sender, RoutedEventArgs e)
        {
            // Setup runs only when the media reports a finite duration. Otherwise the slider keeps
            // its previous total.
            if (screen.NaturalDuration.HasTimeSpan)
            {
                isClose = false;

                videoSlider.UpdateTotalSeconds(screen.NaturalDuration.TimeSpan.TotalSeconds);

                // Example: total 120 and current end value 10 gives 110. A negative result is
                // clamped to 0.
                double endSeconds = videoSlider.TotalSeconds - videoSlider.EndSecondsValue;

                if (endSeconds < 0)
                    endSeconds = 0;

                videoSlider.UpdateEndSecondsValue(endSeconds);

                isOpened = true;
                // Play followed by Pause, with isOpened set, classifies the play type and leaves
                // the element paused with the timer stopped.
                MediaPlay();
                MediaPause();
                MediaContentsMove(videoSlider.ValueSeconds);

                videoSlider.InitMediaPlayer();
                videoSlider.FullTime.Text = LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(videoSlider.TotalSeconds);
            }
        }

        public override void MediaContentsMove(double seconds)
        {
            base.MediaContentsMove(seconds);
            // Assigning Position seeks the element.
            screen.Position = TimeSpan.FromSeconds(seconds);
        }

        #region event
        private void Event_ThumbMouseDown(object sender, MouseEventArgs e)
        {
            // Pausing while the thumb is held keeps the timer from overwriting the dragged
            // position.
            MediaPause();
        }

        private void Event_ThumbMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (videoSlider == null)
                return;

            MediaContentsMove(videoSlider.ValueSeconds);
            videoSlider.IsMoved = false;
            // Marking the release handled keeps it from reaching the slider's MouseUp handler, so
            // a thumb drag seeks only once.
            e.Handled = true;
        }

        private void Event_SliderMouseUp(object sender, MouseButtonEventArgs e)
        {
            //먼저 재생되지 않는 화면에서 슬라이더 클릭시
            if (videoSlider == null)
                return;

            // A mouse-up while IsMoved is false only sets the flag and returns. A later mouse-up
            // is what seeks.
            if (!videoSlider.IsMoved)
            {
                videoSlider.IsMoved = true;
                return;
            }

            MediaContentsMove(videoSlider.ValueSeconds);
        }

        #endregion

        #region method
        public override void MediaPlay()
        {
            base.MediaPlay();
            screen.Play();
        }

        public override void MediaPause()
        {
            base.MediaPause();
            screen.Pause();
        }

        protected override void MediaClose()
        {
            base.MediaClose();
            // Only pauses the element and leaves its position. The next MediaPlay moves the slider
            // to the start value.
            screen.Pause();
        }

        public override void OpenFile(string filePath)
        {
            if (filePath == null)
                return;

            // Closing a loaded source first sets isClose, so the next MediaPlay begins from the
            // start value.
            if (screen.Source != null)
                MediaClose();

            // UriKind.Absolute makes a relative path throw UriFormatException.
            screen.Source = new Uri(filePath, UriKind.Absolute);
            videoSlider.FilePath = filePath;
            isOpened = true;
            // Play then Pause begins loading and leaves the element paused. MediaOpenedHandler
            // completes the slider setup once the media opens.
            MediaPlay();
            MediaPause();
            isStarting = false;
        }

        #endregion

    }
}
