using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Lannelia.Controls.LanneliaMediaPlayer
{
    /// <summary>
    /// The time bar of the media players and trim dialogs: a track over the media's length with
    /// a play-position thumb and two trim marks (StartPosition, EndPosition) whose range is
    /// highlighted by the middle line; below it the current and the full time. All values are in
    /// seconds. The user drags the thumb or the marks, or clicks the track to move the thumb;
    /// the owning player seeks on the mouse-up events (IsMoved tells a track click from the
    /// end of a thumb drag). ThumbChange reports the thumb's x position on the track, so a
    /// player can draw its own marker over a wave image.
    /// </summary>
    public class LanneliaMediaSlider : UserControl
    {
        public delegate void ThumbChangeEventHandler(double position);

        /// <summary>
        /// Raised with the thumb's x position (track coordinates) whenever it moves.
        /// </summary>
        public event ThumbChangeEventHandler ThumbChange;

        private const double MarkWidth = 8d;
        private const double ThumbWidth = 3d;

        private readonly Canvas track = new Canvas();
        private readonly Rectangle trackLine = new Rectangle();
        private readonly Rectangle middleLine = new Rectangle();
        private readonly TextBlock currentTime = new TextBlock();
        private readonly TextBlock positionBarTime = new TextBlock();

        private FrameworkElement dragging;

        public LanneliaMediaSlider()
        {
            Thumb = new Border { Width = ThumbWidth, Background = Brushes.White, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Cursor = Cursors.Hand };
            StartPosition = new Border { Width = MarkWidth, Background = Brushes.SeaGreen, Cursor = Cursors.SizeWE };
            EndPosition = new Border { Width = MarkWidth, Background = Brushes.IndianRed, Cursor = Cursors.SizeWE };
            FullTime = new TextBlock { HorizontalAlignment = HorizontalAlignment.Right, Text = LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(0) };
            currentTime.Text = LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(0);
            positionBarTime.Visibility = Visibility.Collapsed;

            trackLine.Height = 4;
            trackLine.Fill = Brushes.DimGray;
            middleLine.Height = 4;
            middleLine.Fill = Brushes.SteelBlue;

            track.Height = 24;
            track.Background = Brushes.Transparent;
            track.Children.Add(trackLine);
            track.Children.Add(middleLine);
            track.Children.Add(StartPosition);
            track.Children.Add(EndPosition);
            track.Children.Add(Thumb);
            track.Children.Add(positionBarTime);

            Grid times = new Grid();
            times.Children.Add(currentTime);
            times.Children.Add(FullTime);

            Grid root = new Grid();
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(track, 0);
            Grid.SetRow(times, 1);
            root.Children.Add(track);
            root.Children.Add(times);
            Content = root;

            IsMoved = true;
            track.SizeChanged += (s, e) => Layout();
            track.MouseLeftButtonDown += Track_MouseLeftButtonDown;
            foreach (FrameworkElement part in new FrameworkElement[] { Thumb, StartPosition, EndPosition })
            {
                part.MouseLeftButtonDown += Part_MouseLeftButtonDown;
                part.MouseMove += Part_MouseMove;
                part.MouseLeftButtonUp += Part_MouseLeftButtonUp;
            }
        }

        /// <summary>The player that owns the bar.</summary>
        public LanneliaMediaPlayer mediaPlayer { get; set; }

        /// <summary>The media file shown.</summary>
        public string FilePath { get; set; }

        /// <summary>The play-position thumb.</summary>
        public Border Thumb { get; private set; }

        /// <summary>The trim start mark.</summary>
        public Border StartPosition { get; private set; }

        /// <summary>The trim end mark.</summary>
        public Border EndPosition { get; private set; }

        /// <summary>The media's length as text.</summary>
        public TextBlock FullTime { get; private set; }

        /// <summary>
        /// False right after the thumb was released (the thumb's handler has already seeked),
        /// true otherwise; the players' mouse-up handlers re-arm it.
        /// </summary>
        public bool IsMoved { get; set; }

        /// <summary>Shows the thumb's time above the bar while it moves.</summary>
        public bool IsShowPositionBarTime { get; set; }

        public double TotalSeconds { get; private set; }
        public double ValueSeconds { get; private set; }
        public double StartSecondsValue { get; private set; }
        public double EndSecondsValue { get; private set; }

        /// <summary>Space left and right of the track inside the control.</summary>
        public double SliderLeftGap { get { return MarkWidth / 2; } }
        public double SliderRightGap { get { return MarkWidth / 2; } }

        /// <summary>Space the trim marks take at each end of the track.</summary>
        public double PositionLeftGap { get { return 0d; } }
        public double PositionRightGap { get { return 0d; } }

        /// <summary>
        /// Called when the media has opened: puts the thumb at the start mark when it lies outside
        /// the trimmed range, and lays the bar out.
        /// </summary>
        public void InitMediaPlayer()
        {
            if (ValueSeconds < StartSecondsValue || ValueSeconds > EndSecondsValue)
            {
                ValueSeconds = StartSecondsValue;
            }
            Layout();
        }

        public void UpdateTotalSeconds(double seconds)
        {
            TotalSeconds = Math.Max(0, seconds);
            FullTime.Text = LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(TotalSeconds);
            Layout();
        }

        public void UpdateValueSeconds(double seconds)
        {
            ValueSeconds = Clamp(seconds, 0, TotalSeconds > 0 ? TotalSeconds : seconds);
            SetCurrentTimeText(LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(ValueSeconds));
            Layout();
        }

        /// <summary>
        /// Sets the trim start as given (before the media has opened the length is not known, so
        /// nothing is clamped then).
        /// </summary>
        public void UpdateStartSecondsValue(double seconds)
        {
            StartSecondsValue = Math.Max(0, seconds);
            Layout();
        }

        /// <summary>
        /// Sets the trim end as given; before the media opens the players keep here the seconds
        /// cut from the end and turn them into the end time once the length is known.
        /// </summary>
        public void UpdateEndSecondsValue(double seconds)
        {
            EndSecondsValue = Math.Max(0, seconds);
            Layout();
        }

        /// <summary>Redraws the highlighted range between the trim marks.</summary>
        public void UpdateMiddleLine()
        {
            Layout();
        }

        public void SetCurrentTimeText(string text)
        {
            currentTime.Text = text;
            positionBarTime.Text = text;
        }

        private double TrackWidth
        {
            get { return Math.Max(0, track.ActualWidth - SliderLeftGap - SliderRightGap); }
        }

        private double SecondsToX(double seconds)
        {
            if (TotalSeconds <= 0)
            {
                return SliderLeftGap;
            }
            return SliderLeftGap + TrackWidth * Clamp(seconds, 0, TotalSeconds) / TotalSeconds;
        }

        private double XToSeconds(double x)
        {
            if (TrackWidth <= 0)
            {
                return 0;
            }
            return Clamp((x - SliderLeftGap) / TrackWidth, 0, 1) * TotalSeconds;
        }

        private void Layout()
        {
            double height = track.ActualHeight > 0 ? track.ActualHeight : track.Height;
            Canvas.SetLeft(trackLine, SliderLeftGap);
            Canvas.SetTop(trackLine, (height - trackLine.Height) / 2);
            trackLine.Width = TrackWidth;

            double start = SecondsToX(StartSecondsValue);
            double end = SecondsToX(EndSecondsValue);
            Canvas.SetLeft(middleLine, Math.Min(start, end));
            Canvas.SetTop(middleLine, (height - middleLine.Height) / 2);
            middleLine.Width = Math.Abs(end - start);

            PlaceMark(StartPosition, start, height);
            PlaceMark(EndPosition, end, height);

            double thumbX = SecondsToX(ValueSeconds);
            Thumb.Height = height;
            Canvas.SetLeft(Thumb, thumbX - ThumbWidth / 2);
            Canvas.SetTop(Thumb, 0);
            Canvas.SetLeft(positionBarTime, thumbX);
            Canvas.SetTop(positionBarTime, -16);

            if (ThumbChange != null)
            {
                ThumbChange(thumbX);
            }
        }

        private static void PlaceMark(FrameworkElement mark, double x, double height)
        {
            mark.Height = height / 2;
            Canvas.SetLeft(mark, x - MarkWidth / 2);
            Canvas.SetTop(mark, height / 2);
        }

        private void Track_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource != track && e.OriginalSource != trackLine && e.OriginalSource != middleLine)
            {
                return;
            }
            UpdateValueSeconds(XToSeconds(e.GetPosition(track).X));
        }

        private void Part_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            dragging = sender as FrameworkElement;
            if (dragging != null)
            {
                dragging.CaptureMouse();
                if (dragging == Thumb && IsShowPositionBarTime)
                {
                    positionBarTime.Visibility = Visibility.Visible;
                }
            }
        }

        private void Part_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragging == null || sender != dragging || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            double seconds = XToSeconds(e.GetPosition(track).X);
            if (dragging == Thumb)
            {
                UpdateValueSeconds(seconds);
            }
            else if (dragging == StartPosition)
            {
                UpdateStartSecondsValue(Math.Min(seconds, EndSecondsValue));
            }
            else if (dragging == EndPosition)
            {
                UpdateEndSecondsValue(Math.Max(seconds, StartSecondsValue));
            }
        }

        private void Part_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (dragging != null)
            {
                dragging.ReleaseMouseCapture();
            }
            dragging = null;
            positionBarTime.Visibility = Visibility.Collapsed;
        }

        private static double Clamp(double value, double min, double max)
        {
            return value < min ? min : (value > max ? max : value);
        }
    }

    /// <summary>
    /// Time text of the media players.
    /// </summary>
    public static class LanneliaMediaPlayerUtil
    {
        /// <summary>
        /// Seconds as "mm:ss.ff" (with hours, "h:mm:ss.ff"); for example 75.5 gives "01:15.50".
        /// Negative or non-finite values count as 0.
        /// </summary>
        public static string GetMediaPlayerTimeString(double seconds)
        {
            if (double.IsNaN(seconds) || double.IsInfinity(seconds) || seconds < 0)
            {
                seconds = 0;
            }
            TimeSpan time = TimeSpan.FromSeconds(Math.Round(seconds, 2));
            int hundredths = time.Milliseconds / 10;
            if (time.TotalHours >= 1)
            {
                return string.Format("{0}:{1:00}:{2:00}.{3:00}", (int)time.TotalHours, time.Minutes, time.Seconds, hundredths);
            }
            return string.Format("{0:00}:{1:00}.{2:00}", time.Minutes, time.Seconds, hundredths);
        }
    }
}
