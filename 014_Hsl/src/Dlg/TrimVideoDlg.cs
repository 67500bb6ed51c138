/*
 * Runs a video trimming dialog. It hosts a media player inside the layout's player grid and loads
 * the file and trim points from the parameter set. The user sets the start and end either by
 * dragging the slider markers or by typing into two spin controls. OnInitDialog runs InitCtrl,
 * SetCtrl and InitCommanding in that order, so the control fields are filled before RegisterEvent
 * subscribes to them; the spins get real values only when the media first opens. The slider
 * handlers and the spin handlers copy values into each other, and the play button image follows
 * the player's closed or paused state after every user action or media event. On OK, three values
 * go back into the set: the slider start, the time left after the end, and the selected length.
 */
using System;
using Talretec.Office.Dlg;
using System.Windows.Controls;
using Hsl.Controls.HslMediaPlayer;
using System.Windows;
using TalretecParameterSetModule;
using Talretec.Controls.Views;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HslAppModule;
using Talretec.Foundation;
using Talretec.Controls;
using HslVideoPlayer = Lannelia.Controls.LanneliaMediaPlayer.LanneliaVideoPlayer;

namespace Hsl.Dlg
{
    /// <summary>
    /// 视频裁剪对话框
    /// </summary>
    internal sealed class TrimVideoDlg : ParameterSetDlg
    {
        /// <summary>
        /// These are keys into the parameter set, cast to int: because None is -1, IDC_TRIM_START
        /// is 0 and each later member is one higher, up to IDC_TRIM_TITLE at 5.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            /// <summary>
            /// 视频起点
            /// </summary>
            IDC_TRIM_START,
            /// <summary>
            /// 视频终点
            /// </summary>
            IDC_TRIM_END,
            /// <summary>
            /// 视频当前位置
            /// </summary>
            IDC_TRIM_CURRENT,
            /// <summary>
            /// 视频总时长
            /// </summary>
            IDC_TRIM_DURATION,
            /// <summary>
            /// 视频文件路径
            /// </summary>
            IDC_TRIM_PATH,
            /// <summary>
            /// 原始标题
            /// </summary>
            IDC_TRIM_TITLE,
        }

        public enum SetId
        {
            Main
        }

        /// <summary>
        /// 视频播放器controls
        /// </summary>
        public HslVideoPlayer videoPlayer;

        // 上一个按钮
        private Talretec.Controls.Widgets.Button prevButton;

        // 播放按钮
        private Talretec.Controls.Widgets.Button playButton;

        // 下一个按钮
        private Talretec.Controls.Widgets.Button nextButton;

        // 裁剪起点
        private Talretec.Controls.Widgets.Spin spinStart;

        // 裁剪终点
        private Talretec.Controls.Widgets.Spin spinEnd;


        /// <summary>
        /// 是否执行多媒体初始化时间
        /// </summary>
        private bool isinit = true;

        /// <summary>
        /// 裁剪视频对话框构造函数
        /// </summary>
        /// <param name="engine"></param>
        public TrimVideoDlg(Talretec.Controls.Engine engine)
            : base(engine, "hshow_trim_video_dlg.xml")
        {
            // The player is created before the layout exists; InitVideoPlayer later adds it to the
            // native grid behind IDC_PlayerView.
            videoPlayer = new HslVideoPlayer();
        }

        #region 函数重载
        /// <summary>
        /// UnregisterEvent must run before any field is nulled, because it reads the button, spin
        /// and player fields to know what to detach. Button images are disposed and cleared so the
        /// buttons no longer hold them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            UnregisterEvent();
            // Nulling only drops this dialog's reference; no dispose call is made on the player
            // here.
            if (videoPlayer != null)
            {
                videoPlayer = null;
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
        /// InitCtrl fills the button and spin fields and loads the video, SetCtrl sets the title,
        /// and InitCommanding then subscribes handlers to whichever of those fields were found.
        /// Subscribing earlier would find null fields and attach nothing.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitCtrl();
            SetCtrl();
            InitCommanding();
        }

        /// <summary>
        /// The trim values are written before base.OnOK runs; when the player reference is already
        /// null, nothing is written and the set keeps its earlier values.
        /// </summary>
        protected override void OnOK()
        {
            if (videoPlayer != null)
            {
                // 裁剪起点
                Set.SetDouble((int)ItemId.IDC_TRIM_START, 11, videoPlayer.videoSlider.StartSecondsValue);

                // 裁剪终点
                // 由于裁剪终点是视频的总时长 - 选区终点，所以当回传参数时需要改变
                double trimEndST = videoPlayer.videoSlider.TotalSeconds - videoPlayer.videoSlider.EndSecondsValue;
                // The stored end is the time remaining after the selection. For example, a total
                // of 60 with the end at 45 stores 15; an end past the total would go negative and
                // is clamped to 0.
                if (trimEndST < 0)
                {
                    trimEndST = 0;
                }
                // The duration written next is taken from the slider as end minus start, not from
                // the stored offset: start 10 and end 45 give 35.
                Set.SetDouble((int)ItemId.IDC_TRIM_END, 11, trimEndST);

                // 选择区间时长
                Set.SetDouble((int)ItemId.IDC_TRIM_DURATION, 11, videoPlayer.videoSlider.EndSecondsValue - videoPlayer.videoSlider.StartSecondsValue);
            }
            base.OnOK();
        }
        #endregion

        #region Ctrl初始化
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitCtrl()
        {
            // The player is loaded first, then each button gets its image, then both spins are
            // reset to 0 until SetSpinCtrl fills them after the media opens.
            InitVideoPlayer();
            InitButtonCtrl();
            InitSpinCtrl();
        }

        /// <summary>
        /// 初始化视频播放器
        /// </summary>
        private void InitVideoPlayer()
        {
            // The player is attached and the file opened only when the layout has the
            // IDC_PlayerView grid; otherwise no file is loaded and no media-failure handler is
            // added.
            Talretec.Controls.Panels.Grid gridPlayer = this.Find("IDC_PlayerView", true) as Talretec.Controls.Panels.Grid;
            if (gridPlayer != null && videoPlayer != null)
            {
                // The Talretec grid wraps a WPF Grid, and the player control is added to that
                // native grid's children so it renders inside the dialog.
                object renderObj = gridPlayer.GetNativeImpl();
                System.Windows.Controls.Grid player = renderObj as System.Windows.Controls.Grid;
                player.Children.Add(videoPlayer);

                // 载入视频并且设置 视频裁剪的起点和终点
                videoPlayer.OpenFile(Set.GetString((int)ItemId.IDC_TRIM_PATH));
                //设置滑动条起点终点
                videoPlayer.videoSlider.UpdateStartSecondsValue(Set.GetDouble((int)ItemId.IDC_TRIM_START));
                // Start and end are handed to the slider exactly as stored in the set, before any
                // media-opened event has fired.
                videoPlayer.videoSlider.UpdateEndSecondsValue(Set.GetDouble((int)ItemId.IDC_TRIM_END));

                // 当前位置
                if (Set.ItemExist((int)ItemId.IDC_TRIM_CURRENT))
                {
                    // When the set holds a current position, the playhead starts there.
                    videoPlayer.videoSlider.UpdateValueSeconds(Set.GetDouble((int)ItemId.IDC_TRIM_CURRENT));
                }
                else
                {
                    // Without a stored current position, the playhead starts at the trim start.
                    videoPlayer.videoSlider.UpdateValueSeconds(Set.GetDouble((int)ItemId.IDC_TRIM_START));
                }

                // 打开媒体文件失败事件
                videoPlayer.MediaFailedEvent += MediaPlayer_MediaFailedEvent;
            }
        }

        // 打开媒体文件失败
        private void MediaPlayer_MediaFailedEvent(object sender, RoutedEventArgs e)
        {
            // The dialog cancels after showing the localized message, so OnOK never runs and no
            // trim values are written back.
            Talretec.Controls.MessageBox.Show(Engine, Engine.StringManager.GetString("IDS_TrimMediaFailed"), "");
            OnCancel();
        }

        /// <summary>
        /// 初始化按钮控件
        /// </summary>
        private void InitButtonCtrl()
        {
            // 上一个按钮
            prevButton = this.Find("IDC_Previous", true) as Talretec.Controls.Widgets.Button;
            if (prevButton != null)
            {
                // Each button image is found by resource key through the framework, the path is
                // lowercased, and the image manager loads it; a button missing from the layout is
                // skipped.
                string path = ((Talretec.Controls.Framework)HslApp.Framework).GetPathName("IDB_MULTIMEDIA_PREV");
                prevButton.Image = Engine.ImageManager.GetFullPathImage(path.ToLower());
            }

            // “播放”按钮
            playButton = this.Find("IDC_Play", true) as Talretec.Controls.Widgets.Button;
            if (playButton != null)
            {
                string path = ((Talretec.Controls.Framework)HslApp.Framework).GetPathName("IDB_MULTIMEDIA_PLAY");
                playButton.Image = Engine.ImageManager.GetFullPathImage(path.ToLower());
            }

            // 下一个按钮
            nextButton = this.Find("IDC_Next", true) as Talretec.Controls.Widgets.Button;
            if (nextButton != null)
            {
                string path = ((Talretec.Controls.Framework)HslApp.Framework).GetPathName("IDB_MULTIMEDIA_NEXT");
                nextButton.Image = Engine.ImageManager.GetFullPathImage(path.ToLower());
            }
        }

        /// <summary>
        /// 初始化旋钮控件
        /// </summary>
        private void InitSpinCtrl()
        {
            // Both spins start at 0. On the first MediaOpened, SetSpinCtrl overwrites their values
            // and maximums using the video length.
            spinStart = this.Find("IDC_Start", true) as Spin;
            if (spinStart != null)
            {
                spinStart.Value = 0;
            }

            spinEnd = this.Find("IDC_End", true) as Spin;
            if (spinEnd != null)
            {
                spinEnd.Value = 0;
            }
        }

        /// <summary>
        /// 初始化视频裁剪时间
        /// </summary>
        private void SetCtrl()
        {
            SetTitle();
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        private void SetTitle()
        {
            // 视频名称
            Talretec.Controls.Widgets.Label labelTitle = this.Find("IDC_Title", true) as Talretec.Controls.Widgets.Label;
            if (labelTitle != null)
            {
                labelTitle.Caption = Set.GetString((int)ItemId.IDC_TRIM_TITLE);
            }
        }

        /// <summary>
        /// 设置旋钮控件默认值
        /// </summary>
        private void SetSpinCtrl()
        {
            // totalSec stays 0 when the player or slider is missing, which also makes both spin
            // maximums 0.
            double totalSec = 0d;
            if (this.videoPlayer != null && this.videoPlayer.videoSlider != null)
            {
                totalSec = this.videoPlayer.videoSlider.TotalSeconds;
            }
            // 起点
            if (spinStart != null)
            {
                // Values are rounded to three decimals of a second: a stored start of 12.34567
                // shows as 12.346, and the maximum is the rounded video length.
                double start = Set.GetDouble((int)ItemId.IDC_TRIM_START);
                spinStart.Value = Math.Round(start, 3);
                spinStart.Max = Math.Round(totalSec, 3);
            }

            // 由于视频裁剪的终点 等于 总时长 - 我们旋钮本身的值
            // 所以要兼容这种情况。
            if (spinEnd != null)
            {
                // The stored end counts back from the end of the video, so the spin shows total
                // minus it: a total of 60 and a stored 15 give 45. A stored value larger than the
                // total is clamped to 0.
                double end = totalSec - Set.GetDouble((int)ItemId.IDC_TRIM_END);
                if (end < 0)
                {
                    end = 0;
                }
                spinEnd.Value = Math.Round(end, 3);
                spinEnd.Max = Math.Round(totalSec, 3);
            }
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommanding()
        {
            RegisterEvent();
        }

        /// <summary>
        /// 更新播放按钮
        /// </summary>
        private void UpdatePlayButton()
        {
            if (videoPlayer != null)
            {
                // The button is found again by id rather than through the playButton field;
                // nothing changes if it is missing or the player is null.
                Talretec.Controls.Widgets.Button playBtn = this.Find("IDC_Play", true) as Talretec.Controls.Widgets.Button;
                if (playBtn != null)
                {
                    string path;
                    // A closed or paused player shows the play image and any other state shows
                    // pause, matching what playButton_Commanding will do on the next click.
                    if (videoPlayer.isClose || videoPlayer.isPause)
                    {
                        // 设置为播放
                        path = ((Talretec.Controls.Framework)HslApp.Framework).GetPathName("IDB_MULTIMEDIA_PLAY");
                        playBtn.Image = Engine.ImageManager.GetFullPathImage(path.ToLower());
                    }
                    else
                    {
                        // 设置为暂停
                        path = ((Talretec.Controls.Framework)HslApp.Framework).GetPathName("IDB_MULTIMEDIA_PAUSE");
                        playBtn.Image = Engine.ImageManager.GetFullPathImage(path.ToLower());
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvent()
        {
            // 上一个
            if (prevButton != null)
            {
                prevButton.Commanding += prevButton_Commanding;
            }

            // 播放
            if (playButton != null)
            {
                playButton.Commanding += playButton_Commanding;
            }

            // 下一个
            if (nextButton != null)
            {
                nextButton.Commanding += nextButton_Commanding;
            }

            // 起点
            if (spinStart != null)
            {
                spinStart.Commanding += spinStart_Commanding;
            }

            // 终点
            if (spinEnd != null)
            {
                spinEnd.Commanding += spinEnd_Commanding;
            }

            // 视频Slider事件
            if (videoPlayer != null 
                && videoPlayer.videoSlider != null
                && videoPlayer.HasMediaElement())
            {
                // 起点
                videoPlayer.videoSlider.StartPosition.MouseMove += startPosition_Commanding;
                // MouseMove and MouseUp share one handler, so the start spin follows the marker
                // while dragging and takes the final value on release; PreviewMouseUp only
                // refreshes the play button. The end marker below is wired the same way.
                videoPlayer.videoSlider.StartPosition.MouseUp += startPosition_Commanding;
                // 结束鼠标按下
                videoPlayer.videoSlider.StartPosition.PreviewMouseUp += startPositionMouseUp_Commanding;

                // 终点
                videoPlayer.videoSlider.EndPosition.MouseMove += endPosition_Commanding;
                videoPlayer.videoSlider.EndPosition.MouseUp += endPosition_Commanding;
                // 结束鼠标按下
                videoPlayer.videoSlider.EndPosition.PreviewMouseUp += endPositionMouseUp_Commanding;
                
                // Thumb滑块的MouseUp事件
                videoPlayer.videoSlider.Thumb.PreviewMouseUp += Thumb_PreviewMouseUp;

                // 整个滑动条滑完后的MouseUp事件
                videoPlayer.videoSlider.MouseUp += videoSlider_MouseUp;

                // 媒体播放完毕
                videoPlayer.SetMediaOpendEvent(MediaOpendedHandler);
                // The opened, ended and pause events all lead to UpdatePlayButton; the opened
                // handler also fills the spins the first time it fires.
                videoPlayer.SetMediaEndedEvent(MediaEndedHandler);

                // 媒体暂停执行代理
                videoPlayer.MediaPauseEvent += MediaPauseHandler;
            }
        }

        /// <summary>
        /// 视频打开之后的操作
        /// </summary>
        private void MediaOpendedHandler(object sender, RoutedEventArgs e)
        {
            // isinit makes SetSpinCtrl run only on the first MediaOpened, so later opened events
            // do not reset the spins to the stored values.
            if (isinit)
            {
                SetSpinCtrl();
                isinit = false;
            }
            UpdatePlayButton();
        }

        /// <summary>
        /// 取消事件注册
        /// </summary>
        private void UnregisterEvent()
        {
            // 上一个
            if (prevButton != null)
            {
                prevButton.Commanding -= prevButton_Commanding;
            }

            // 播放
            if (playButton != null)
            {
                playButton.Commanding -= playButton_Commanding;
            }

            // 下一个
            if (nextButton != null)
            {
                nextButton.Commanding -= nextButton_Commanding;
            }

            // 起点
            if (spinStart != null)
            {
                spinStart.Commanding -= spinStart_Commanding;
            }

            // 终点
            if (spinEnd != null)
            {
                spinEnd.Commanding -= spinEnd_Commanding;
            }

            // 视频Slider事件
            if (videoPlayer != null 
                && videoPlayer.videoSlider != null
                && videoPlayer.screen != null)
            {
                // 起点
                videoPlayer.videoSlider.StartPosition.MouseMove -= startPosition_Commanding;
                // Each handler detached here matches one attached in RegisterEvent, so the
                // markers, the slider and the player no longer call into this dialog once it is
                // disposed.
                videoPlayer.videoSlider.StartPosition.MouseUp -= startPosition_Commanding;
                // 鼠标按下
                videoPlayer.videoSlider.StartPosition.PreviewMouseUp -= startPositionMouseUp_Commanding;

                // 终点
                videoPlayer.videoSlider.EndPosition.MouseMove -= endPosition_Commanding;
                videoPlayer.videoSlider.EndPosition.MouseUp -= endPosition_Commanding;
                // 鼠标按下
                videoPlayer.videoSlider.EndPosition.PreviewMouseUp -= endPositionMouseUp_Commanding;
                
                // Thumb滑块的MouseUp事件
                videoPlayer.videoSlider.Thumb.PreviewMouseUp -= Thumb_PreviewMouseUp;

                // 整个滑动条滑完后的MouseUp事件
                videoPlayer.videoSlider.MouseUp -= videoSlider_MouseUp;

                // 媒体播放完毕
                videoPlayer.RemoveMediaOpendEvent(MediaOpendedHandler);
                videoPlayer.RemoveMediaEndedEvent(MediaEndedHandler);

                // 媒体暂停执行代理
                videoPlayer.MediaPauseEvent -= MediaPauseHandler;
            }
        }

        #region 媒体播放器控件事件
        /// <summary>
        /// 点击“上一个控件”
        /// </summary>
        private void prevButton_Commanding(object sender, EventArgs e)
        {
            // 跳转到上一个关键帧
            if (videoPlayer != null)
            {
                // The button image is refreshed after the jump by reading the player's closed and
                // paused flags again.
                videoPlayer.MediaPrevious();
                UpdatePlayButton();
            }
        }

        /// <summary>
        /// 点击“下一个”
        /// </summary>
        private void nextButton_Commanding(object sender, EventArgs e)
        {
            if (videoPlayer != null)
            {
                videoPlayer.MediaNext();
                UpdatePlayButton();
            }
        }

        /// <summary>
        /// 点击“播放与暂停按钮”
        /// </summary>
        private void playButton_Commanding(object sender, EventArgs e)
        {
            if (videoPlayer != null)
            {
                // 未播放时才会播放,暂停时会再开始
                if (videoPlayer.isClose || videoPlayer.isPause)
                {
                    // The click toggles playback: a closed or paused player starts, a playing one
                    // pauses. It uses the same test as UpdatePlayButton, so the image flips
                    // afterwards.
                    videoPlayer.MediaPlay();
                }
                else
                {
                    videoPlayer.MediaPause();
                }
                UpdatePlayButton();
            }
        }
        #endregion

        #region 裁剪开始
        /// <summary>
        /// 选中“裁剪开始按钮”
        /// </summary>
        private void startPosition_Commanding(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (videoPlayer != null
                && videoPlayer.videoSlider != null)
            {
                //设置起点旋钮控件的值  
                Talretec.Controls.Widgets.Spin spin = this.Find("IDC_Start", true) as Talretec.Controls.Widgets.Spin;
                if (spin != null)
                {
                    // The start spin is found by id and gets the slider's start in seconds, with
                    // no rounding.
                    spin.Value = videoPlayer.videoSlider.StartSecondsValue;
                }
            }
        }

        /// <summary>
        /// 释放”裁剪开始按钮“
        /// </summary>
        private void startPositionMouseUp_Commanding(object sender, System.Windows.Input.MouseEventArgs e)
        {
            UpdatePlayButton();
        }
        #endregion

        #region 裁剪终点
        /// <summary>
        /// 选中“裁剪终止按钮”
        /// </summary>
        private void endPosition_Commanding(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (videoPlayer != null
                && videoPlayer.videoSlider != null)
            {
                // 设置终点旋钮控件的值  
                Spin spin = this.Find("IDC_End", true) as Spin;
                if (spin != null)
                {
                    // The end spin holds the slider's end position in seconds, the same quantity
                    // OnOK subtracts from the total.
                    spin.Value = videoPlayer.videoSlider.EndSecondsValue;
                }
            }
        }

        /// <summary>
        /// 释放”裁剪终止按钮“
        /// </summary>
        private void endPositionMouseUp_Commanding(object sender, System.Windows.Input.MouseEventArgs e)
        {
            UpdatePlayButton();
        }
        #endregion

        /// <summary>
        /// 裁剪开始旋钮事件
        /// </summary>
        private void spinStart_Commanding(object sender, EventArgs e)
        {
            Spin spin = sender as Spin;
            if (spin != null && videoPlayer != null)
            {
                double val = spin.Value;
                // 当裁剪开始时间大于结束时间时, 使裁剪开始等于裁剪结束等于输入的值
                if (val > videoPlayer.videoSlider.EndSecondsValue)
                {
                    // A start past the current end is clamped to the end and written back into the
                    // spin: typing 50 while the end is 45 sets both to 45.
                    val = videoPlayer.videoSlider.EndSecondsValue;
                    spin.Value = val;
                }

                // 更新开始时间
                videoPlayer.videoSlider.UpdateStartSecondsValue(val);

                // 更新滑动条位置
                videoPlayer.videoSlider.UpdateValueSeconds(val);

                // After the start changes, the playhead jumps to the new start and the middle line
                // is redrawn to match the new selection.
                videoPlayer.videoSlider.UpdateMiddleLine();
            }
        }

        /// <summary>
        /// 裁剪结束旋钮事件
        /// </summary>
        private void spinEnd_Commanding(object sender, EventArgs e)
        {
            Spin spin = sender as Spin;
            if (spin != null && videoPlayer != null)
            {
                double val = spin.Value;
                // An unchanged value, such as one the end marker handler has just copied from the
                // slider, skips every update below.
                if (videoPlayer.videoSlider.EndSecondsValue == val)
                {
                    return;
                }

                // 当裁剪结束时间小于开始时间时, 使裁剪结束等于裁剪开始
                if (val < videoPlayer.videoSlider.StartSecondsValue)
                {
                    // An end before the start is clamped up to the start and written back: typing
                    // 5 with a start of 10 sets both to 10.
                    val = videoPlayer.videoSlider.StartSecondsValue;
                    spin.Value = val;
                }

                // 更新结束时间
                videoPlayer.videoSlider.UpdateEndSecondsValue(val);

                // 更新滑动条位置
                videoPlayer.videoSlider.UpdateValueSeconds(videoPlayer.videoSlider.StartSecondsValue);
                // Unlike the start spin, a new end sends the playhead back to the trim start
                // rather than to the new end.
                videoPlayer.videoSlider.UpdateMiddleLine();
            }
        }

        /// <summary>
        /// 播放结束
        /// </summary>
        private void MediaEndedHandler(object sender, RoutedEventArgs e)
        {
            // The ended, pause, thumb-release and slider-release handlers only refresh the play
            // button image.
            UpdatePlayButton();
        }

        /// <summary>
        /// 播放暂停
        /// </summary>
        private void MediaPauseHandler(object sender, EventArgs e)
        {
            UpdatePlayButton();
        }

        /// <summary>
        /// 拖动小滑块开始处理事件
        /// </summary>
        private void Thumb_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            UpdatePlayButton();
        }

        /// <summary>
        /// 整个滑动条滑完后的MouseUp事件
        /// </summary>
        private void videoSlider_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            UpdatePlayButton();
        }
    }
}
