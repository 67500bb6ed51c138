/*
 * Base for a media player control that moves a slider from a 0.1-second DispatcherTimer and stops
 * playback at a point chosen by where play began. MediaPlay compares the slider position with the
 * slider's start and end values to pick a play type, seeks the media, and starts the timer only
 * when isOpened is set. Each tick reads the media position through the overridable
 * CurrentSecondsFromMediaContents and moves the slider, pausing at a range edge or closing at the
 * total length. The isPause, isClose and isOpened flags are shared with subclasses, which supply
 * the slider, the media element and seeking.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Lannelia.Controls.LanneliaMediaPlayer
{
    /// <summary>
    /// 미디어 플레이어에 대한 정보를 출력하는 컨트롤
    /// </summary>
    public abstract class LanneliaMediaPlayer : UserControl
    {
        public delegate void MediaPauseEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised by the timer tick when it stops at a limit, whether it paused or closed the
        /// media.
        /// </summary>
        public event MediaPauseEventHandler MediaPauseEvent;
        public event RoutedEventHandler MediaFailedEvent;

        /// <summary>
        /// Set only by MediaPlay and read on every tick to choose the stop point.
        /// </summary>
        private CurrentPlayType playType;            //구간 반복하기 위한 정보

        public bool isPause = true;                  //일시 정지 여부를 알기 위함
        public bool isClose;                         //컨텐츠 정지 여부
        /// <summary>
        /// MediaPlay starts the timer only while this is true, and MediaClose clears it.
        /// </summary>
        protected bool isOpened;
        public DispatcherTimer mediaTimer = new DispatcherTimer(); //MediaElemet 제어에 사용되는 DispatcherTimer
        public bool isStarting = true;               //재생되는 부분이 구간반복인지 구분하기 위함. (재생버튼을 눌렀을때 첫화면에 재생한다)
        public LanneliaMediaPlayer()
        {
            mediaTimer.Tick += MediaTimer;
            // Position is checked every 0.1 s, so the media can pass a stop point by up to about
            // one tick before the slider is pinned to it.
            mediaTimer.Interval = TimeSpan.FromSeconds(0.1);
        }

        /// <summary>
        /// Never assigned here, so it is null in the base class, and the timer, MediaPlay and
        /// seeking do nothing until a subclass overrides it.
        /// </summary>
        protected virtual LanneliaMediaSlider Slider { get; private set; }

        /// <summary>
        /// 오디오 혹은 비디오 컨텐츠에 대한 정보
        /// </summary>

        public virtual bool HasMediaElement()
        {
            return false;
        }

        protected virtual double CurrentSecondsFromMediaContents()
        {
            return 0;
        }

        /// <summary>
        /// Base returns false because there is no media element to subscribe to. Overrides return
        /// true after attaching.
        /// </summary>
        public virtual bool SetMediaOpendEvent(RoutedEventHandler e)
        {
            return false;
        }

        public virtual bool RemoveMediaOpendEvent(RoutedEventHandler e)
        {
            return false;
        }

        public virtual bool SetMediaEndedEvent(RoutedEventHandler e)
        {
            return false;
        }

        public virtual bool RemoveMediaEndedEvent(RoutedEventHandler e)
        {
            return false;
        }

        protected virtual void MediaFailedHandler(object sender, ExceptionRoutedEventArgs e)
        {
            if (MediaFailedEvent == null) return;
            MediaFailedEvent(sender, e);
        }

        protected virtual void MediaOpenedHandler(object sender, RoutedEventArgs e)
        {
        }

        protected virtual void MediaEndedHandler(object sender, RoutedEventArgs e)
        {
            if (Slider == null)
                return;

            // Pins the slider to the full length before closing, so the display shows the end.
            Slider.UpdateValueSeconds(Slider.TotalSeconds);
            MediaClose();
        }

        private void MediaTimer(object sender, EventArgs e)
        {
            //Player가 정상적으로 생성 된 이후에 동작한다.
            if (Slider == null)
                return;

            double currentSeconds = CurrentSecondsFromMediaContents();
            double stopSeconds = Slider.TotalSeconds;
            // Example: start 30, end 60, play from 45 gives MiddleRange, so the stop point is 60.
            // Play from 70 gives AfterEndPoint, and the stop point stays at TotalSeconds.
            switch (playType)
            {
                case CurrentPlayType.BeforeStartPoint:
                    stopSeconds = Slider.StartSecondsValue;
                    break;
                case CurrentPlayType.MiddleRange:
                    stopSeconds = Slider.EndSecondsValue;
                    break;
                case CurrentPlayType.AfterEndPoint:
                    break;
            }
            if (currentSeconds >= stopSeconds)
            {
                Slider.UpdateValueSeconds(stopSeconds);
                // Closing sets isClose, so the next MediaPlay restarts from the start value. The
                // other cases only pause and keep the position.
                if (playType == CurrentPlayType.AfterEndPoint)
                {
                    MediaClose();
                }
                else
                {
                    MediaPause();
                }
                if (MediaPauseEvent != null)
                    MediaPauseEvent.Invoke(sender, e);
            }
            else
            {
                Slider.UpdateValueSeconds(currentSeconds);
            }
        }

        public virtual void MediaContentsMove(double seconds)
        {
            if (Slider == null)
                return;

            // Only refreshes the time text from the slider's value and ignores the seconds
            // argument. Overrides do the actual seek.
            Slider.SetCurrentTimeText(LanneliaMediaPlayerUtil.GetMediaPlayerTimeString(Slider.ValueSeconds));
        }

        public virtual void MediaPlay()
        {
            if (Slider == null)
                return;

            // 방금전에 곡을 셋팅하고 MediaClose를 호출했으면 isClose의 값은 true;
            // 1. Close 상태
            if (isClose)
            {
                //start 지점으로 이동 
                Slider.UpdateValueSeconds(Slider.StartSecondsValue);

                // Restores isOpened so the timer can start again after a close.
                isOpened = true;
                isClose = false;
            }
            // 2. 재생된 곡이 끝난 후에 열린 미디어가 재생될때
            else if (Slider.ValueSeconds == Slider.EndSecondsValue)
            {
                Slider.UpdateValueSeconds(Slider.StartSecondsValue);
            }

            // Example: start 30, end 60. A value of 10 is BeforeStartPoint, 45 is MiddleRange, and
            // 60 or more is AfterEndPoint.
            if (Slider.ValueSeconds < Slider.StartSecondsValue)
            {
                playType = CurrentPlayType.BeforeStartPoint;
            }
            else if (Slider.ValueSeconds < Slider.EndSecondsValue)
            {
                playType = CurrentPlayType.MiddleRange;
            }
            else
            {
                playType = CurrentPlayType.AfterEndPoint;
            }

            MediaContentsMove(Slider.ValueSeconds);

            // Without an opened file the flag is updated but no ticks run.
            if (isOpened)
                mediaTimer.Start();

            isPause = false;
        }

        public virtual void MediaPause()
        {
            mediaTimer.Stop();
            isPause = true;
        }

        public virtual void MediaPrevious()
        {
            MediaPause();
            if (Slider != null)
            {
                double seconds = Slider.ValueSeconds;
                // Steps back 5 seconds, clamped at 0. For example, 3.0 becomes 0.0.
                seconds -= 5.0;
                if (seconds < 0.0)
                    seconds = 0.0;
                Slider.UpdateValueSeconds(seconds);
                MediaContentsMove(seconds);
            }
        }

        public virtual void MediaNext()
        {
            MediaPause();

            if (Slider != null)
            {
                double seconds = Slider.ValueSeconds;
                seconds += 5.0;
                // Clamped to the total length. For example, total 100 and value 98 gives 100.
                if (seconds > Slider.TotalSeconds)
                    seconds = Slider.TotalSeconds;
                Slider.UpdateValueSeconds(seconds);
                MediaContentsMove(seconds);
            }
        }

        //Stop과 같은 역할
        protected virtual void MediaClose()
        {
            // Stopping the timer first prevents a tick from acting on the closed state.
            mediaTimer.Stop();
            isClose = true;
            isOpened = false;
        }

        public virtual void OpenFile(string filePath)
        {

        }
        public virtual void StopMediaFile()
        {
            MediaClose();
        }

        private enum CurrentPlayType
        {
            BeforeStartPoint,
            MiddleRange,
            AfterEndPoint
        }
    }
}
