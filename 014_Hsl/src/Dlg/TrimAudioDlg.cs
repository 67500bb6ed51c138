/*
 * Shows a dialog for choosing a trim range within an audio file and writes the chosen range back
 * to the dialog's parameter set. OnInitDialog reads the file path, start, end, optional current
 * position and title from the set. It hosts an HslAudioPlayer in the layout grid, then subscribes
 * to the buttons, the spins and the slider's start and end markers. The two spins and the slider
 * markers update each other. The spin values and maxima are filled once, on the first media-opened
 * event, because they depend on the slider's TotalSeconds. OnOK stores the end as seconds
 * remaining before the track's end, not as a position.
 */
using System;
using System.Text;

using System.Windows;
using System.Windows.Input;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls.Panels;

using Talretec.Office.Dlg;
using Hsl.Controls.HslMediaPlayer;
using HnCMB = Talretec.Controls.MessageBox;

namespace Hsl.Dlg
{
    /// <summary>
    /// The dialog layout comes from the XML resource named in the constructor. Values are exchanged
    /// with the caller through the inherited Set, using the ItemId keys.
    /// </summary>
    internal sealed class TrimAudioDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main = 0,
        }
        /// <summary>
        /// Keys are cast to int for Set lookups. IDC_TRIM_CURRENT is optional and is tested with
        /// ItemExist before it is read.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_TRIM_START = 0,
            IDC_TRIM_END = 1,
            IDC_TRIM_CURRENT = 2,
            IDC_TRIM_DURATION = 3,
            IDC_TRIM_PATH = 4,
            IDC_TRIM_TITLE = 5,
        }

        /// <summary>
        /// Created in the constructor so that it already exists when OnInitDialog adds it to the
        /// IDC_AudioView grid.
        /// </summary>
        public HslAudioPlayer audioPlayer;
        private Button prevButton;
        private Button playButton;
        private Button nextButton;
        private Spin spinStart;
        private Spin spinEnd;

        public TrimAudioDlg(Engine engine)
            : base(engine, "hshow_trim_audio_dlg.xml")
        {
            audioPlayer = new HslAudioPlayer();
        }
        /// <summary>
        /// UnregisterEvent must run before the fields are cleared, because it detaches handlers
        /// only from controls whose fields are still non-null. Button images are disposed here. The
        /// player and spin references are only cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            UnregisterEvent();

            if (audioPlayer != null)
            {
                audioPlayer = null;
            }

            if (prevButton != null)
            {
                if (prevButton.Image != null)
                {
                    prevButton.Image.Dispose();
                    prevButton.Image = null;
                }
                prevButton = null;
            }

            if (playButton != null)
            {
                if (playButton.Image != null)
                {
                    playButton.Image.Dispose();
                    playButton.Image = null;
                }
                playButton = null;
            }

            if (nextButton != null)
            {
                if (nextButton.Image != null)
                {
                    nextButton.Image.Dispose();
                    nextButton.Image = null;
                }
                nextButton = null;
            }

            if (spinStart != null)
            {
                spinStart = null;
            }

            if (spinEnd != null)
            {
                spinEnd = null;
            }

        }
        /// <summary>
        /// InitCtrl fills the button, spin and player fields that RegisterEvent checks.
        /// InitCommanding must therefore run last, or no handlers would be attached.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitCtrl();
            SetCtrl();

            InitCommanding();
        }

        /// <summary>
        /// Example: TotalSeconds 120, start marker 10, end marker 90. This stores start 10, end 120
        /// - 90 = 30, and duration 90 - 10 = 80. If the player is null, nothing is written and the
        /// dialog still closes with OK.
        /// </summary>
        protected override void OnOK()
        {
            if (audioPlayer != null)
            {
                Set.SetDouble((int)ItemId.IDC_TRIM_START, 11, audioPlayer.audioSlider.StartSecondsValue);
                double endValue = audioPlayer.audioSlider.TotalSeconds - audioPlayer.audioSlider.EndSecondsValue;
                // An end marker past TotalSeconds would give a negative remainder, so it is stored
                // as 0.
                if (endValue < 0)
                {
                    endValue = 0;
                }
                Set.SetDouble((int)ItemId.IDC_TRIM_END, 11, endValue);
                Set.SetDouble((int)ItemId.IDC_TRIM_DURATION, 11, (audioPlayer.audioSlider.EndSecondsValue - audioPlayer.audioSlider.StartSecondsValue));
            }
            base.OnOK();
        }

        //Init
        private void InitCtrl()
        {
            InitAudioPlayer();

            InitButtonCtrl();
            InitSpinCtrl();

        }

        /// <summary>
        /// Nothing is hosted or opened unless the IDC_AudioView grid is found. The player is added
        /// to the underlying WPF grid's children, then the stored start and end are applied to the
        /// slider before the playback position is chosen.
        /// </summary>
        private void InitAudioPlayer()
        {
            Grid grid = Find("IDC_AudioView", true) as Grid;
            if (grid != null)
            {
                if (audioPlayer != null)
                {
                    (grid.GetNativeImpl() as System.Windows.Controls.Grid).Children.Add(audioPlayer);
                    audioPlayer.OpenFile(Set.GetString((int)ItemId.IDC_TRIM_PATH));
                    audioPlayer.audioSlider.UpdateStartSecondsValue(Set.GetDouble((int)ItemId.IDC_TRIM_START));
                    audioPlayer.audioSlider.UpdateEndSecondsValue(Set.GetDouble((int)ItemId.IDC_TRIM_END));
                    //有动态修改播放时间的参数，就用动态的参数
                    if (Set.ItemExist((int)ItemId.IDC_TRIM_CURRENT))
                    {
                        audioPlayer.audioSlider.UpdateValueSeconds(Set.GetDouble((int)ItemId.IDC_TRIM_CURRENT));
                    }
                    else//没有动态的修改播放时间的参数，就用剪辑开始的参数
                    {
                        audioPlayer.audioSlider.UpdateValueSeconds(Set.GetDouble((int)ItemId.IDC_TRIM_START));
                    }
                    // A failed open triggers the handler below, which closes the dialog.
                    audioPlayer.MediaFailedEvent += audioPlayer_MediaFailedEvent;
                }
            }
        }

        /// <summary>
        /// Shows a warning with the IDS_TrimMediaFailed text, then cancels, so OnOK never writes
        /// trim values for media that could not be opened.
        /// </summary>
        void audioPlayer_MediaFailedEvent(object sender, RoutedEventArgs e)
        {
            HnCMB.Show(Engine, Engine.StringManager.GetString("IDS_TrimMediaFailed", true),
                "", HnCMB.ButtonStyle.Ok, HnCMB.IconStyle.Warning, null, null, 0);
            this.OnCancel();

        }
        /// <summary>
        /// Each found button gets its icon from a framework path name, lowercased before the image
        /// lookup. A missing button leaves its field null, and RegisterEvent then skips it.
        /// </summary>
        private void InitButtonCtrl()
        {
            //前一条
            prevButton = this.Find("IDC_Previous", true) as Button;
            if (prevButton != null)
            {
                string pathName = (HslApp.Framework as Framework).GetPathName("IDB_MULTIMEDIA_PREV");
                prevButton.Image = Engine.ImageManager.GetFullPathImage(pathName.ToLower());
            }
            //播放
            playButton = this.Find("IDC_Play", true) as Button;
            if (playButton != null)
            {
                string pathName = (HslApp.Framework as Framework).GetPathName("IDB_MULTIMEDIA_PLAY");
                playButton.Image = Engine.ImageManager.GetFullPathImage(pathName.ToLower());
            }
            //后一条
            nextButton = this.Find("IDC_Next", true) as Button;
            if (nextButton != null)
            {
                string pathName = (HslApp.Framework as Framework).GetPathName("IDB_MULTIMEDIA_NEXT");
                nextButton.Image = Engine.ImageManager.GetFullPathImage(pathName.ToLower());
            }
        }

        /// <summary>
        /// 设置开始结束部分的值
        /// </summary>
        private void InitSpinCtrl()
        {
            //起始部分
            spinStart = this.Find("IDC_Start", true) as Spin;
            // Zero is only a placeholder. SetSpinCtrl replaces it once the media has opened and
            // the total length is known.
            if (spinStart != null)
            {
                spinStart.Value = 0;
            }
            //终结部分
            spinEnd = this.Find("IDC_End", true) as Spin;
            if (spinEnd != null)
            {
                spinEnd.Value = 0;
            }

        }

        private void SetCtrl()
        {
            SetTitle();

        }

        /// <summary>
        /// 设置标题
        /// </summary>
        private void SetTitle()
        {
            Label labTitle = Find("IDC_Title", true) as Label;
            if (labTitle != null)
            {
                labTitle.Caption = Set.GetString((int)ItemId.IDC_TRIM_TITLE);
            }
        }
        /// <summary>
        /// Runs from MediaOpendedHandler. Example: TotalSeconds 120.4567, stored start 10.12345,
        /// stored end 30. The start spin shows 10.123, the end spin shows 120.4567 - 30 = 90.4567,
        /// shown as 90.457, and both maxima are 120.457. If the slider is missing, the total stays
        /// 0, so the end clamps to 0 and both maxima are 0.
        /// </summary>
        private void SetSpinCtrl()
        {
            double totalDuration = 0;
            if (audioPlayer != null && audioPlayer.audioSlider != null)
            {
                totalDuration = audioPlayer.audioSlider.TotalSeconds;
            }
            //起始部分
            if (spinStart != null)
            {
                double startValue = Set.GetDouble((int)ItemId.IDC_TRIM_START);
                spinStart.Value = Math.Round(startValue, 3);
                spinStart.Max = Math.Round(totalDuration, 3);
            }
            //终结部分
            if (spinEnd != null)
            {
                double configEnd = Set.GetDouble((int)ItemId.IDC_TRIM_END);
                // The stored end counts back from the track's end, so it is turned into a position
                // here. This is the inverse of the subtraction in OnOK.
                double endValue = totalDuration - configEnd;
                if (endValue < 0)
                {
                    endValue = 0;
                }
                spinEnd.Value = Math.Round(endValue, 3);
                spinEnd.Max = Math.Round(totalDuration, 3);
            }
        }


        //init commadning
        private void InitCommanding()
        {
            RegisterEvent();
        }
        /// <summary>
        /// Shows the play icon when the player is closed or paused, and the pause icon otherwise.
        /// It looks the button up again by name rather than using the playButton field.
        /// </summary>
        private void UpdatePlayButton()
        {
            if (audioPlayer != null)
            {
                Button playButton = this.Find("IDC_Play", true) as Button;
                if (playButton != null)
                {
                    if (audioPlayer.isClose)
                    {
                        string pathName = (HslApp.Framework as Framework).GetPathName("IDB_MULTIMEDIA_PLAY");
                        playButton.Image = Engine.ImageManager.GetFullPathImage(pathName.ToLower());
                    }
                    else
                    {
                        if (audioPlayer.isPause)
                        {
                            string pathName = (HslApp.Framework as Framework).GetPathName("IDB_MULTIMEDIA_PLAY");
                            playButton.Image = Engine.ImageManager.GetFullPathImage(pathName.ToLower());
                        }
                        else
                        {
                            string pathName = (HslApp.Framework as Framework).GetPathName("IDB_MULTIMEDIA_PAUSE");
                            playButton.Image = Engine.ImageManager.GetFullPathImage(pathName.ToLower());
                        }
                    }
                }

            }
        }

        /// <summary>
        /// The slider and media handlers attach only when the player reports a media element.
        /// UnregisterEvent tests the same condition so that the two sets of subscriptions stay
        /// paired.
        /// </summary>
        private void RegisterEvent()
        {
            if (prevButton != null)
            {
                prevButton.Commanding += new EventHandler(prevButton_Commanding);
            }
            if (playButton != null)
            {
                playButton.Commanding += new EventHandler(playButton_Commanding);
            }
            if (nextButton != null)
            {
                nextButton.Commanding += new EventHandler(nextButton_Commanding);
            }
            if (spinStart != null)
            {
                spinStart.Commanding += new EventHandler(spinStart_Commanding);
            }
            if (spinEnd != null)
            {
                spinEnd.Commanding += new EventHandler(spinEnd_Commanding);
            }
            if (audioPlayer != null && audioPlayer.audioSlider != null && audioPlayer.HasMediaElement())
            {
                // The marker handlers run both while dragging and on release, so the spin tracks
                // the marker continuously.
                audioPlayer.audioSlider.StartPosition.MouseMove += new MouseEventHandler(startPosition_Commanding);
                audioPlayer.audioSlider.StartPosition.MouseUp += new MouseButtonEventHandler(startPosition_Commanding);
                // The preview mouse-up only refreshes the play icon after the marker has been
                // moved.
                audioPlayer.audioSlider.StartPosition.PreviewMouseUp += new MouseButtonEventHandler(startPositionMouseUp_Commanding);


                audioPlayer.audioSlider.EndPosition.MouseMove += new MouseEventHandler(endPosition_Commanding);
                audioPlayer.audioSlider.EndPosition.MouseUp += new MouseButtonEventHandler(endPosition_Commanding);
                audioPlayer.audioSlider.EndPosition.PreviewMouseUp += new MouseButtonEventHandler(endPositionMouseUp_Commanding);
                //slider 点击 松开事件
                audioPlayer.audioSlider.Thumb.PreviewMouseUp += new MouseButtonEventHandler(Thumb_PreviewMouseUp);
                audioPlayer.audioSlider.MouseUp += new MouseButtonEventHandler(videoSlider_MouseUp);

                // These go through the player's Set/Remove methods rather than +=, so removal must
                // use the matching Remove calls in UnregisterEvent.
                audioPlayer.SetMediaOpendEvent(MediaOpendedHandler);
                audioPlayer.SetMediaEndedEvent(MediaEndedHandler);
                audioPlayer.MediaPauseEvent += new HslMediaPlayer.MediaPauseEventHandler(MediaPauseHandler);
            }
        }

        private void UnregisterEvent()
        {
            if (prevButton != null)
            {
                // Removal with a newly created delegate works because delegates compare equal when
                // both target and method match.
                prevButton.Commanding -= new EventHandler(prevButton_Commanding);
            }
            if (playButton != null)
            {
                playButton.Commanding -= new EventHandler(playButton_Commanding);
            }
            if (nextButton != null)
            {
                nextButton.Commanding -= new EventHandler(nextButton_Commanding);
            }
            if (spinStart != null)
            {
                spinStart.Commanding -= new EventHandler(spinStart_Commanding);
            }
            if (spinEnd != null)
            {
                spinEnd.Commanding -= new EventHandler(spinEnd_Commanding);
            }
            // If this condition differs from the one seen at registration, the slider handlers
            // stay attached.
            if (audioPlayer != null && audioPlayer.audioSlider != null && audioPlayer.HasMediaElement())
            {
                audioPlayer.audioSlider.StartPosition.MouseMove -= new MouseEventHandler(startPosition_Commanding);
                audioPlayer.audioSlider.StartPosition.MouseUp -= new MouseButtonEventHandler(startPosition_Commanding);
                audioPlayer.audioSlider.StartPosition.PreviewMouseUp -= new MouseButtonEventHandler(startPositionMouseUp_Commanding);

                audioPlayer.audioSlider.EndPosition.MouseMove -= new MouseEventHandler(endPosition_Commanding);
                audioPlayer.audioSlider.EndPosition.MouseUp -= new MouseButtonEventHandler(endPosition_Commanding);
                audioPlayer.audioSlider.EndPosition.PreviewMouseUp -= new MouseButtonEventHandler(endPositionMouseUp_Commanding);
                //slider 点击 松开事件
                audioPlayer.audioSlider.Thumb.PreviewMouseUp -= new MouseButtonEventHandler(Thumb_PreviewMouseUp);
                audioPlayer.audioSlider.MouseUp -= new MouseButtonEventHandler(videoSlider_MouseUp);

                audioPlayer.RemoveMediaOpendEvent(MediaOpendedHandler);
                audioPlayer.RemoveMediaEndedEvent(MediaEndedHandler);

                audioPlayer.MediaPauseEvent -= new HslMediaPlayer.MediaPauseEventHandler(MediaPauseHandler);
            }
        }



        /// <summary>
        /// The previous and next actions can change the play state, so the icon is refreshed
        /// afterwards.
        /// </summary>
        private void prevButton_Commanding(object sender, EventArgs e)
        {
            if (audioPlayer != null)
            {
                audioPlayer.MediaPrevious();
                //更新播放及暂停控件
                UpdatePlayButton();
            }
        }
        private void nextButton_Commanding(object sender, EventArgs e)
        {
            if (audioPlayer != null)
            {
                audioPlayer.MediaNext();
                //更新播放及暂停控件
                UpdatePlayButton();
            }
        }
        /// <summary>
        /// Toggles playback: it plays when the player is closed or paused and pauses otherwise,
        /// then refreshes the icon to match the new state.
        /// </summary>
        private void playButton_Commanding(object sender, EventArgs e)
        {
            if (audioPlayer != null)
            {
                if (audioPlayer.isClose || audioPlayer.isPause)
                {
                    audioPlayer.MediaPlay();
                }
                else
                {
                    audioPlayer.MediaPause();
                }
                //更新播放及暂停控件
                UpdatePlayButton();
            }
        }

        /// <summary>
        /// Copies the slider's start marker into the IDC_Start spin. This local shadows the
        /// spinStart field and is looked up by name.
        /// </summary>
        private void startPosition_Commanding(object sender, MouseEventArgs e)
        {
            if (audioPlayer != null && audioPlayer.audioSlider != null)
            {
                Spin spinStart = this.Find("IDC_Start", true) as Spin;
                if (spinStart != null)
                {
                    spinStart.Value = audioPlayer.audioSlider.StartSecondsValue;
                }
            }
        }

        private void startPositionMouseUp_Commanding(object sender, MouseEventArgs e)
        {
            UpdatePlayButton();
        }

        /// <summary>
        /// Copies the end marker position, not the remainder, into IDC_End. This matches what
        /// SetSpinCtrl shows.
        /// </summary>
        private void endPosition_Commanding(object sender, MouseEventArgs e)
        {
            if (audioPlayer != null && audioPlayer.audioSlider != null)
            {
                Spin spinEnd = this.Find("IDC_End", true) as Spin;
                if (spinEnd != null)
                {
                    spinEnd.Value = audioPlayer.audioSlider.EndSecondsValue;
                }
            }
        }


        private void endPositionMouseUp_Commanding(object sender, MouseEventArgs e)
        {
            UpdatePlayButton();
        }

        /// <summary>
        /// A typed start beyond the end marker is clamped. Example: end marker 40, typed 55. The
        /// spin is reset to 40 and the start becomes 40. The value is not checked against 0 here.
        /// </summary>
        private void spinStart_Commanding(object sender, EventArgs e)
        {
            Spin spinStart = sender as Spin;
            if (spinStart != null && audioPlayer != null)
            {
                double valueStart = spinStart.Value;
                if (valueStart > audioPlayer.audioSlider.EndSecondsValue)
                {
                    valueStart = audioPlayer.audioSlider.EndSecondsValue;
                    spinStart.Value = valueStart;
                }
                // After the start marker is moved, playback seeks to it and the highlighted span
                // between the markers is redrawn.
                audioPlayer.audioSlider.UpdateStartSecondsValue(valueStart);

                //跳转到选择截取开始位置
                audioPlayer.audioSlider.UpdateValueSeconds(valueStart);
                //更新播放条上的两个游标位置对应到PosStart与PosEnd
                audioPlayer.audioSlider.UpdateMiddleLine();
            }
        }

        private void spinEnd_Commanding(object sender, EventArgs e)
        {
            Spin spinEnd = sender as Spin;
            if (spinEnd != null && audioPlayer != null)
            {
                double valueEnd = spinEnd.Value;
                // Returns early when the value equals the current end marker. This avoids seeking
                // again when the spin fires without a real change, such as after
                // endPosition_Commanding has just set it.
                if (audioPlayer.audioSlider.EndSecondsValue == valueEnd)
                {
                    return;
                }

                // An end before the start marker is raised to the start. The end spin is updated
                // too, so it never shows an inverted range.
                if (valueEnd < audioPlayer.audioSlider.StartSecondsValue)
                {
                    valueEnd = audioPlayer.audioSlider.StartSecondsValue;
                    spinEnd.Value = valueEnd;
                }

                audioPlayer.audioSlider.UpdateEndSecondsValue(valueEnd);

                //跳转到选择截取开始位置
                audioPlayer.audioSlider.UpdateValueSeconds(audioPlayer.audioSlider.StartSecondsValue);
                //更新播放条上的两个游标位置对应到PosStart与PosEnd
                audioPlayer.audioSlider.UpdateMiddleLine();
            }
        }

        //Media Event
        private void MediaEndedHandler(object sender, RoutedEventArgs e)
        {
            UpdatePlayButton();
        }
        /// <summary>
        /// The isinit flag makes SetSpinCtrl run only on the first opened event. Any later open
        /// leaves the spin values and maxima untouched.
        /// </summary>
        private void MediaOpendedHandler(object sender, RoutedEventArgs e)
        {
            if (isinit)
            {
                SetSpinCtrl();
                isinit = false;
            }
            UpdatePlayButton();
        }

        private void MediaPauseHandler(object sender, EventArgs e)
        {
            UpdatePlayButton();
        }
        void Thumb_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            UpdatePlayButton();
        }

        void videoSlider_MouseUp(object sender, MouseButtonEventArgs e)
        {
            UpdatePlayButton();
        }

        /// <summary>
        /// Starts true and is cleared on the first media-opened event. It is never set back to
        /// true.
        /// </summary>
        private bool isinit = true;
    }


}
