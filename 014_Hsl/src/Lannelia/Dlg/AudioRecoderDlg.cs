/*
 * Runs a dialog that records, plays back and saves audio through a recorder helper object, keeping
 * the enabled state of its controls in step with a three-value recording state. Buttons and the
 * quality combo forward to OnRecord, OnStop, OnPlay, OnSave and OnSelectQualityCombo. Each of
 * these first asks the helper and changes m_currentState only when the helper reports success,
 * then refreshes the controls with UpdateCtrl. While recording, a 100 ms Windows Forms timer
 * repaints the waveform preview, which draws from GetWaveImage, and refreshes the duration and
 * size labels. On OK the recording is written to a generated path, and the name and path are
 * stored in the parameter set.
 */
using System;
using TalretecOfficeModule;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Lannelia.Controls.Widget;
using LanneliaFileDialogManager = Hsl.HslFileDialogManager;
using ILanneliaDrawPreviewAudioWave = Hsl.Controls.Widget.IHslDrawPreviewAudioWave;
using ILanneliaAudioRecorderSite = HslAppModule.IHslAudioRecorderSite;
using LanneliaAudioRecorderHelper = HslAppModule.HslAudioRecorderHelper;

namespace Lannelia.Dlg
{
    /// <summary>
    /// 声音录制对话框
    /// </summary>

    public class AudioRecoderDlg : ParameterSetDlg, ILanneliaAudioRecorderSite, ILanneliaDrawPreviewAudioWave
    {
        /// <summary>
        /// Item ids double as keys into the parameter set: OnOK stores the sound name under
        /// IDC_Name (5) and the saved wave path under IDC_FilePath (6), while control lookups use
        /// the matching names as strings.
        /// </summary>
        public enum ItemId
        {
            None = -1,

            IDC_Start = 0,      // 录制 
            IDC_Stop = 1,       // 停止 
            IDC_Play = 2,       // 播放 
            IDC_Save = 3,       // 存储
            IDC_Quality = 4,    // 质量
            IDC_Name = 5,       // 声音名称
            IDC_FilePath = 6,    // 文件路径
            IDC_Ok = 7,    // 确定
        }

        public enum SetId
        {
            Main,
        }

        /// <summary>
        /// Recorder状态
        /// </summary>
        private enum RecorderState
        {
            RecorderStateRecording,
            RecorderStatePlaying,
            RecorderStateStop
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="engine"></param>
        public AudioRecoderDlg(Engine engine) : base(engine, "hshow_audio_recoder_dlg.xml")
        {
            // The helper is given this dialog as its site object, and every recorder handler below
            // calls into it without a null check, so it must exist before any button is wired.
            m_RecorderHelper = new LanneliaAudioRecorderHelper(this);
            m_currentState = RecorderState.RecorderStateStop;
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~AudioRecoderDlg()
        {
            // The finalizer passes false, so the timer and helper are left alone and only the base
            // cleanup and the disposed flag run.
            Dispose(false);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The flag turns a second call into a no-op, so the helper and timer are released at
            // most once.
            if (m_disposed)
                return;

            if (disposing)
            {
                // Stopping first ends any active recording or playback while the helper still
                // exists; if the helper refuses, OnStop returns early and the timer is still
                // disposed below.
                OnStop();

                if (AudioRecorderTimer != null)
                {
                    // Unhooking drops the timer's reference to this dialog's handler before the
                    // timer is released.
                    AudioRecorderTimer.Tick -= OnTimedEvent;
                    AudioRecorderTimer.Dispose();
                    AudioRecorderTimer = null;
                }

                if (m_RecorderHelper != null)
                {
                    m_RecorderHelper.Dispose();
                    m_RecorderHelper = null;
                }
            }

            base.Dispose(disposing);

            m_disposed = true;
        }

        /// <summary>
        /// 初始化对话框
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // SetTimeData writes to both labels without checks, so initialisation stops here if
            // either is missing; in that case no buttons are wired and the timer gets no Tick
            // handler.
            m_SecondLabel = this.Find("IDC_Second", true) as Talretec.Controls.Widgets.Label;
            if (m_SecondLabel == null) return;

            m_ByteLabel = this.Find("IDC_Byte", true) as Talretec.Controls.Widgets.Label;
            if (m_ByteLabel == null) return;

            // UpdateCtrl also puts the default sound name into an empty name box, and in the
            // initial Stop state it enables only Start, the quality combo and the name.
            UpdateCtrl();

            SetTimeData();

            InitCommanding();

            // The timer is only subscribed here; it stays stopped until OnRecord starts it.
            AudioRecorderTimer.Tick += OnTimedEvent;
        }

        /// <summary>
        /// 确定按钮事件
        /// </summary>
        protected override void OnOK()
        {
            // The name is stored even if writing the file then fails, but base.OnOK runs only
            // after a successful save, so a failed save keeps the dialog open.
            var editCtrl = this.Find("IDC_Name", true) as Talretec.Controls.Widgets.Edit;
            if (editCtrl == null) return;
            base.Set.SetString((int)ItemId.IDC_Name, editCtrl.Text);

            // The recording is written to a generated wav path, and that same path is handed back
            // through IDC_FilePath.
            string path = HslAppModule.HslBasePath.HslMakePathTemp("~X", 0u, "wav");

            if (!m_RecorderHelper.SaveFile(path))
                return;

            // Shares this counter with OnSave, where it numbers the default file name offered in
            // the save dialog.
            ++m_SaveIndex;

            base.Set.SetString((int)ItemId.IDC_FilePath, path);

            base.OnOK();
        }


        /// <summary>
        /// 播放已经停止
        /// </summary>
        public void OnNotifyStop()
        {
            // Only the state and controls change here; the timer and m_IsExistFile are left as
            // they are, so after playback Play, Save and OK stay enabled.
            m_currentState = RecorderState.RecorderStateStop;
            UpdateCtrl();
        }


        #region EventHandlers

        /// <summary>
        /// 录制定时器事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTimedEvent(object sender, EventArgs e)
        {
            // Each tick repaints the waveform and refreshes the labels; at the 100 ms interval set
            // in OnRecord this gives ten updates a second.
            DrawPreviewWave();

            SetTimeData();
        }

        /// <summary>
        /// 开始按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartBtn_Commanding(object sender, EventArgs e)
        {
            OnRecord();
        }

        /// <summary>
        /// 停止按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StopBtn_Commanding(object sender, EventArgs e)
        {
            OnStop();
        }

        /// <summary>
        /// 播放按钮时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PlayBtn_Commanding(object sender, EventArgs e)
        {
            OnPlay();
        }

        /// <summary>
        /// 存储按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveBtn_Commanding(object sender, EventArgs e)
        {
            OnSave();
            // Refreshes the controls after the save dialog closes, whether or not a file was
            // written.
            UpdateCtrl();
        }

        /// <summary>
        /// 下拉草单按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QualityCombo_Commanding(object sender, EventArgs e)
        {
            OnSelectQualityCombo();
        }
        #endregion

        #region Private Init
        /// <summary>
        /// 初始化命令反应事件
        /// </summary>
        private void InitCommanding()
        {
            // Buttons missing from the layout are skipped, and their handlers are never attached.
            Talretec.Controls.Widgets.Button startButton = this.Find("IDC_Start", true) as Talretec.Controls.Widgets.Button;
            if (startButton != null)
            {
                startButton.Commanding += new EventHandler(StartBtn_Commanding);
            }

            Talretec.Controls.Widgets.Button stopButton = this.Find("IDC_Stop", true) as Talretec.Controls.Widgets.Button;
            if (stopButton != null)
            {
                stopButton.Commanding += new EventHandler(StopBtn_Commanding);
            }

            Talretec.Controls.Widgets.Button playButton = this.Find("IDC_Play", true) as Talretec.Controls.Widgets.Button;
            if (playButton != null)
            {
                playButton.Commanding += new EventHandler(PlayBtn_Commanding);
            }

            Talretec.Controls.Widgets.Button saveButton = this.Find("IDC_Save", true) as Talretec.Controls.Widgets.Button;
            if (saveButton != null)
            {
                saveButton.Commanding += new EventHandler(SaveBtn_Commanding);
            }

            Talretec.Controls.Widgets.Combo qualityCombo = this.Find("IDC_Quality", true) as Talretec.Controls.Widgets.Combo;
            if (qualityCombo != null)
            {
                qualityCombo.Commanding += new EventHandler(QualityCombo_Commanding);
            }
        }

        /// <summary>
        /// 选择下拉单
        /// </summary>
        private void OnSelectQualityCombo()
        {
            Talretec.Controls.Widgets.Combo qualityCombo = (Talretec.Controls.Widgets.Combo)this.Find("IDC_Quality", true);
            if (qualityCombo == null) return;

            // Quality changes are ignored while recording, so the sample rate cannot change in the
            // middle of a take.
            if (m_RecorderHelper.IsRecording()) return;

            // This default is used when SelectedIndex is -1 or beyond the eight listed entries;
            // for example, index 4 gives 22050 and index 9 gives 16000.
            int sampleRate = 16000;
            int selectIndex = qualityCombo.SelectedIndex;
            switch (selectIndex)
            {
                case 0:
                    sampleRate = 8000;
                    break;
                case 1:
                    sampleRate = 11025;
                    break;
                case 2:
                    sampleRate = 12000;
                    break;
                case 3:
                    sampleRate = 16000;
                    break;
                case 4:
                    sampleRate = 22050;
                    break;
                case 5:
                    sampleRate = 24000;
                    break;
                case 6:
                    sampleRate = 32000;
                    break;
                case 7:
                    sampleRate = 44000;
                    break;
                default:
                    break;
            }

            m_RecorderHelper.SetSampleRate(sampleRate);
        }

        #endregion

        #region Recorder Handle

        /// <summary>
        /// 开始录制
        /// </summary>
        private void OnRecord()
        {
            // State, timer and controls change only if the helper actually started recording.
            if (!m_RecorderHelper.OnRecord())
                return;

            m_currentState = RecorderState.RecorderStateRecording;

            // The timer is started only when it is not already running.
            if (!AudioRecorderTimer.Enabled)
            {
                AudioRecorderTimer.Interval = 100;
                AudioRecorderTimer.Enabled = true;
                AudioRecorderTimer.Start();
            }

            UpdateCtrl();
        }

        /// <summary>
        /// 停止录制
        /// </summary>
        private void OnStop()
        {
            // If the helper reports it could not stop, the state stays as it was and the controls
            // are not refreshed.
            if (!m_RecorderHelper.OnStop())
                return;

            // Only a finished recording marks a file as existing and stops the timer; stopping
            // playback just returns to the Stop state.
            if (m_currentState == RecorderState.RecorderStateRecording)
            {
                m_IsExistFile = true;

                AudioRecorderTimer.Enabled = false;
                AudioRecorderTimer.Stop();
            }

            m_currentState = RecorderState.RecorderStateStop;

            UpdateCtrl();
        }

        /// <summary>
        /// 开始播放
        /// </summary>
        private void OnPlay()
        {
            // Playback begins only if the helper accepts; the Playing state goes back to Stop
            // through OnStop or OnNotifyStop.
            if (!m_RecorderHelper.OnPlay())
                return;

            m_currentState = RecorderState.RecorderStatePlaying;
            UpdateCtrl();
        }

        /// <summary>
        /// 另存为按钮事件
        /// </summary>
        private void OnSave()
        {
            LanneliaFileDialogManager.HslFileDialogInfo fileInfo = null;

            string soundString = Engine.StringManager.GetString("IDS_Sound");
            // The default name is the localized sound string followed by the counter padded to two
            // digits: index 1 ends in 01 and index 12 in 12, and from 100 on it grows to three
            // digits.
            string fileName = string.Format("{0}{1:00}", soundString, m_SaveIndex);

            // The file dialog is owned by this dialog's window; when it returns false, nothing is
            // saved and the counter stays unchanged.
            bool ret = LanneliaFileDialogManager.Instance.OnPopupDialog(
                LanneliaFileDialogManager.Type.SaveFileWav, fileName, out fileInfo, true, false, GetHandle());

            if (ret)
            {
                if (fileInfo == null || string.IsNullOrEmpty(fileInfo.FileName))
                    return;

                if (!m_RecorderHelper.SaveFile(fileInfo.FileName))
                    return;

                // The counter advances only after a successful write, so a failed save offers the
                // same default name next time.
                ++m_SaveIndex;
            }
        }

        private void StopPlaying()
        {
            if (m_currentState != RecorderState.RecorderStatePlaying) return;
            m_currentState = RecorderState.RecorderStateStop;
        }

        /// <summary>
        /// 更新控件
        /// </summary>
        private void UpdateCtrl()
        {
            // All seven controls must be present; if any lookup fails, the method returns before
            // the default name or any enabled state is changed.
            Talretec.Controls.Widgets.Button startButton = this.Find("IDC_Start", true) as Talretec.Controls.Widgets.Button;
            if (startButton == null) return;

            Talretec.Controls.Widgets.Button stopButton = this.Find("IDC_Stop", true) as Talretec.Controls.Widgets.Button;
            if (stopButton == null) return;

            Talretec.Controls.Widgets.Button playButton = this.Find("IDC_Play", true) as Talretec.Controls.Widgets.Button;
            if (playButton == null) return;

            Talretec.Controls.Widgets.Button saveButton = this.Find("IDC_Save", true) as Talretec.Controls.Widgets.Button;
            if (saveButton == null) return;

            Talretec.Controls.Widgets.DialogButton okButton = this.Find("IDC_Ok", true) as Talretec.Controls.Widgets.DialogButton;
            if (okButton == null) return;

            Talretec.Controls.Widgets.Combo qualityCombo = this.Find("IDC_Quality", true) as Talretec.Controls.Widgets.Combo;
            if (qualityCombo == null) return;

            Talretec.Controls.Widgets.Edit nameEdit = this.Find("IDC_Name", true) as Talretec.Controls.Widgets.Edit;
            if (nameEdit == null) return;

            string defName = Engine.StringManager.GetString("IDS_Audio");
            // An empty name is replaced with the localized default on every refresh, so the box is
            // refilled after each state change.
            if (string.IsNullOrEmpty(nameEdit.Text))
                nameEdit.Text = defName;

            switch (m_currentState)
            {
                // Recording and Playing lock everything except Stop, so quality, name and OK
                // cannot change while the helper is busy.
                case RecorderState.RecorderStateRecording:
                    startButton.IsEnabled = false;
                    stopButton.IsEnabled = true;
                    playButton.IsEnabled = false;
                    saveButton.IsEnabled = false;
                    qualityCombo.IsEnabled = false;
                    nameEdit.IsEnabled = false;
                    okButton.IsEnabled = false;
                    break;
                case RecorderState.RecorderStatePlaying:
                    startButton.IsEnabled = false;
                    stopButton.IsEnabled = true;
                    playButton.IsEnabled = false;
                    saveButton.IsEnabled = false;
                    qualityCombo.IsEnabled = false;
                    nameEdit.IsEnabled = false;
                    okButton.IsEnabled = false;
                    break;
                // In Stop, Play, Save and OK depend on whether a recording has completed; before
                // the first take only Start, the quality combo and the name are usable.
                case RecorderState.RecorderStateStop:
                    startButton.IsEnabled = true;
                    stopButton.IsEnabled = false;
                    playButton.IsEnabled = m_IsExistFile;
                    saveButton.IsEnabled = m_IsExistFile;
                    qualityCombo.IsEnabled = true;
                    nameEdit.IsEnabled = true;
                    okButton.IsEnabled = m_IsExistFile;
                    break;
                // Reached only by a state value outside the three named ones.
                default:
                    startButton.IsEnabled = true;
                    stopButton.IsEnabled = false;
                    playButton.IsEnabled = false;
                    saveButton.IsEnabled = false;
                    qualityCombo.IsEnabled = true;
                    nameEdit.IsEnabled = true;
                    okButton.IsEnabled = false;
                    break;
            }
        }

        /// <summary>
        /// 设置播放显示时间和大小
        /// </summary>
        private void SetTimeData()
        {
            string secondTips = Engine.StringManager.GetString("IDS_Sec");
            // Shows the helper's GetExplain value with two decimals, followed by the localized
            // seconds suffix.
            m_SecondLabel.Caption = (string.Format("{0:F2} {1}", m_RecorderHelper.GetExplain(), secondTips));

            string byteTips = Engine.StringManager.GetString("IDS_MegaByte");
            // Bytes are converted to binary megabytes, so 1,572,864 bytes displays as 1.50.
            double fbyte = m_RecorderHelper.GetByte() / 1024.0 / 1024.0;

            m_ByteLabel.Caption = (string.Format("{0:F2} {1}", fbyte, byteTips));
        }


        /// <summary>
        /// 绘制我们的音频波形图
        /// </summary>
        private void DrawPreviewWave()
        {
            LanneliaPreviewAudioWave previewAudio = null;

            previewAudio = this.Find("IDC_PreviewAudio", true) as LanneliaPreviewAudioWave;
            if (previewAudio != null)
            {
                // Before each repaint the widget is pointed at this dialog, so it can request the
                // waveform image from GetWaveImage.
                previewAudio.DrawPreviewIntf = this; //引用我们自己
                previewAudio.InvalidateVisual();
            }
        }

        /// <summary>
        /// 获取我们的波形图BitMap并转换为CoreImage
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public Talretec.Controls.Image GetWaveImage(int width, int height)
        {
            // The helper renders the wave into a bitmap handle of the requested size; a zero
            // handle yields null instead of an image.
            var hbitmap = m_RecorderHelper.DrawWave(width, height);

            if (hbitmap == IntPtr.Zero) return null;

            return Talretec.Controls.Image.CreateFromHBitmap(Engine, hbitmap);
        }
        #endregion

        #region Private Members

        LanneliaAudioRecorderHelper m_RecorderHelper;

        /// <summary>
        /// Changed only after the helper confirms an action, so it tracks what this dialog last
        /// asked the helper to do successfully.
        /// </summary>
        private RecorderState m_currentState = RecorderState.RecorderStateStop;  //当前Recorder设备状态

        /// <summary>
        /// Set by OnStop after a recording and never cleared, so once a take has finished, Play,
        /// Save and OK stay available in the Stop state.
        /// </summary>
        private bool m_IsExistFile = false; //保存是否录制了文件

        /// <summary>
        /// This is a Windows Forms timer, so Tick runs on the UI thread and can update controls
        /// directly; it runs only between OnRecord and OnStop.
        /// </summary>
        private System.Windows.Forms.Timer AudioRecorderTimer = new System.Windows.Forms.Timer();

        private Talretec.Controls.Widgets.Label m_SecondLabel; //显示录制秒钟的Label控件
        private Talretec.Controls.Widgets.Label m_ByteLabel;   //显示录制大小的Label控件

        private bool m_disposed = false;

        /// <summary>
        /// Starts at 1 and increases after each successful save from OnSave or OnOK.
        /// </summary>
        int m_SaveIndex = 1;

        #endregion
    }
}
