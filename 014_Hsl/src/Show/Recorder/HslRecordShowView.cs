/*
 * Drives the recording toolbar and slide view of a rehearsal show. It turns the state of the owner
 * frame and its rehearsal manager into the enabled and checked states of the toolbar buttons, and
 * turns button clicks into frame actions, parameter-set actions or named actor runs. The owner
 * pushes changes in through Update, UpdateTime, UpdateCreateMovieInfo, ChangePage and the size and
 * quality setters. Each refresh first copies the manager and frame state into the cache fields,
 * and then every OnUpdate method reads those caches. AttachView must be called to place the slide
 * host in the layout, and Dispose detaches every handler that the constructor attached.
 */
namespace Hsl.Show.Recorder
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Markup;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Threading;

    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Native;
    using Talretec.Office.Util;
    using System.Windows.Interop;    
    using TalretecParameterSetModule;
    using HslAppModule;
    using HslDef = Hsl.Define.HslDef;
    using MessageBox = Talretec.Controls.MessageBox;

    /// <summary>
    /// HslRecordShowView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HslRecordShowView : Grid, IDisposable
    {
        #region Field

        /// <summary>
        /// Compared with the manager's GetNarrationType result: the camera button is checked, and
        /// preview is allowed, only when the value equals NarrationTypeCamera.
        /// </summary>
        private const uint NarrationTypeCamera = 0;
        private const uint NarrationTypeMic = 2;
        /// <summary>
        /// Action identifiers passed to ExecuteSetAction together with a rehearsal parameter set,
        /// one each for camera, microphone and camera preview.
        /// </summary>
        private const uint ActionRehearsalCamera = 53484;
        private const uint ActionRehearsalMic = 53485;
        private const uint ActionRehearsalPreviewCamera = 53486;
        /// <summary>
        /// Key used with the eRehearsalGeneral parameter type when a 1 or 0 flag is sent for the
        /// camera, microphone or preview actions.
        /// </summary>
        private const uint RehearsalGeneralValue = 6;
        /// <summary>
        /// IsSupportMp4 compares this value with the "PrivateLabel" framework option to choose
        /// which save-movie dialog type to open.
        /// </summary>
        private const int PrivateLabelSupportMp4 = 8;

        /// <summary>
        /// Window handle passed to the file dialog as its owner when a movie file is chosen;
        /// Dispose sets it back to zero.
        /// </summary>
        private IntPtr ownerWindowHandle = IntPtr.Zero;
        private HslFrame ownerFrame;
        /// <summary>
        /// Stays null when the constructor gets no owner frame, so most refresh and click paths
        /// check it before they use it.
        /// </summary>
        private HslRehearsalManagerProxy rehearsalManager;
        /// <summary>
        /// Slide view host, created lazily by CreateMainViewHost and disposed in Dispose.
        /// </summary>
        private HslRecordShowViewHost m_MainView;
        /// <summary>
        /// Shared palette filled by the static constructor; its order must match the InkColor1 to
        /// InkColor11 buttons.
        /// </summary>
        private static List<Color> inkColorList;
        /// <summary>
        /// Passed unchanged to the view host when it is created.
        /// </summary>
        private int showMode;
        /// <summary>
        /// True only while the deferred create-movie handler runs; Update returns early while it is
        /// set, so button states are not rewritten during the confirmation and file dialogs.
        /// </summary>
        private bool updateLock;
        private bool disposed;

        // 동영상 만들기 정보
        private string createMovieFilePath = "";
        /// <summary>
        /// File name part of the chosen movie path, shown in the status line while a movie is being
        /// created; it is empty when no file was chosen.
        /// </summary>
        private string createMovieFileName = "";
        /// <summary>
        /// Movie output size in device pixels. It stays zero until UpdateViewSize(Size) or
        /// InitCreateMovieSize sets it, and a zero side makes UpdateViewSize skip resizing.
        /// </summary>
        private Size createMovieViewSize = new Size(0d, 0d);
        /// <summary>
        /// Starts at 80, which GetQualityStr shows as high quality until UpdateSaveQuality replaces
        /// it.
        /// </summary>
        private uint cacheQuality = 80;

        /// <summary>
        /// Movie size in bytes; OnUpdateStatus divides it by 1024 twice to show megabytes.
        /// </summary>
        private long createMovieSize;
        /// <summary>
        /// Movie length in milliseconds, formatted by ConvertTimeStr with the hour always shown.
        /// </summary>
        private uint createMovieTime;
        /// <summary>
        /// Last create-movie flag read from the manager; Update resizes the view host only when the
        /// new flag differs from this one.
        /// </summary>
        private bool cacheIsCreateMovie = false;

        // 뷰 영역 사이즈
        private Size viewSize = new Size(0d, 0d);

        // 캐쉬 값들
        private bool cacheIsRecording = false;
        /// <summary>
        /// Starts at RecorderStateEnd, so before the first Update the info line shows the waiting
        /// text.
        /// </summary>
        private HslDef.HslRecorderState cacheRecordState = HslDef.HslRecorderState.RecorderStateEnd;
        private HslDef.HslShowStateEditorMode cacheStateEditorMode;
        /// <summary>
        /// Index last passed to ChangePage; OnUpdateStatus shows it as a slide number.
        /// </summary>
        private int cachePageIndex = 0;
        /// <summary>
        /// Navigator page count minus one, as set in ChangePage.
        /// </summary>
        private int cachePageCount = 0;
        /// <summary>
        /// Page and total times in milliseconds, set by ChangePage or UpdateTime and shown by
        /// OnUpdateInfo.
        /// </summary>
        private uint cacheRecordPageTime = 0;
        private uint cacheRecordTotalTime = 0;

        #endregion

        /// <summary>
        /// Fills the ink palette in the order white, red, yellow, green, blue, violet, black,
        /// orange, yellowish green, cyan and dark blue, which matches the colour tooltips.
        /// OnUpdateInk and InkColorButton_Click both map list index 0 to 10 to InkColor1Button
        /// through InkColor11Button, so reordering the list means changing both switches as well.
        /// </summary>
        static HslRecordShowView()
        {
            inkColorList = new List<Color>();
            inkColorList.Add(Color.FromRgb(0xFF, 0xFF, 0xFF));
            inkColorList.Add(Color.FromRgb(0xFF, 0x00, 0x00));
            inkColorList.Add(Color.FromRgb(0xFF, 0xFF, 0x00));
            inkColorList.Add(Color.FromRgb(0x00, 0x80, 0x00));
            inkColorList.Add(Color.FromRgb(0x00, 0x00, 0xFF));
            inkColorList.Add(Color.FromRgb(0x80, 0x00, 0x80));
            inkColorList.Add(Color.FromRgb(0x00, 0x00, 0x00));
            inkColorList.Add(Color.FromRgb(0xFF, 0x66, 0x00));
            inkColorList.Add(Color.FromRgb(0xBA, 0xFF, 0x1A));
            inkColorList.Add(Color.FromRgb(0x42, 0xC7, 0xF1));
            inkColorList.Add(Color.FromRgb(0x1B, 0x17, 0x60));
        }

        /// <summary>
        /// Stores the owner data, takes the rehearsal manager from the frame when there is one,
        /// enables record and play, attaches every handler, and sets the localized labels and
        /// tooltips. The slide host is not created here; AttachView does that.
        /// </summary>
        public HslRecordShowView(int showMode, HslFrame owner, IntPtr ownerWindowHandle)
        {
            this.InitializeComponent();
            this.showMode = showMode;
            this.ownerFrame = owner;
            this.ownerWindowHandle = ownerWindowHandle;
            // With a null owner the rehearsal manager stays null, and the refresh methods that
            // check it do nothing.
            if (null != this.ownerFrame)
            {
                this.rehearsalManager = this.ownerFrame.GetRehearsalManager();
            }

            // These are only starting values; the first Update sets RecordButton again from the
            // page and recording state.
            this.RecordButton.IsEnabled = true;
            this.PlayButton.IsEnabled = true;

            // Attaches one handler per button. The colour and stamp groups share one handler each,
            // which tells the buttons apart by Name.
            this.RegisterEvent();            

            this.InitTooltip();
        }

        #region Public Method

        /// <summary>
        /// Disposes this view and its host once; later calls return at once because of the disposed
        /// flag.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Event handlers and the host are released only on the disposing path; the flag is set on
        /// both paths so the work runs at most once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            // Handlers are removed before the host is disposed, so no click or size handler can
            // reach a disposed host or a cleared frame.
            if (disposing)
            {
                this.UnregisterEvent();
                if (null != m_MainView)
                {
                    m_MainView.Dispose();
                    m_MainView = null;
                }

                this.ownerWindowHandle = IntPtr.Zero;
                this.ownerFrame = null;
            }

            // Set last, after the managed cleanup, so the early return guards every later call.
            this.disposed = true;
        }

        /// <summary>
        /// Adds the host to PART_VIEW_HOST. The host is created on the first call only, and later
        /// calls add that same instance again.
        /// </summary>
        public void AttachView()
        {
            this.PART_VIEW_HOST.Children.Add(this.CreateMainViewHost());
        }

        /// <summary>
        /// Runs when the shown page changes: it loads the page note, caches the index and page
        /// count, reloads both times from the manager, and redraws the time line. It does nothing
        /// when there is no rehearsal manager.
        /// </summary>
        public void ChangePage(int index)
        {
            if (null == this.rehearsalManager)
            {
                return;
            }

            if (null != this.NoteTextBox)
            {
                // When the page has no note text, a localized placeholder is shown instead, so the
                // box never looks blank.
                string noteString = this.rehearsalManager.GetNoteString(index);
                if (string.IsNullOrEmpty(noteString))
                {
                    this.NoteTextBox.Text = HslApp.StringManager.GetString("IDS_PRESENTATOR_NONE_NOTE_TEXT");
                }
                else
                {
                    this.NoteTextBox.Text = noteString;
                }
            }

            // Only the cache is updated here; the status line with the slide number is redrawn by
            // the next OnUpdateStatus call.
            this.cachePageIndex = index;

            HslShowMarker marker = this.ownerFrame.GetShowMarker();
            if (null != marker)
            {
                // Example: a navigator count of 10 is stored as 9, and OnUpdateStatus shows it as
                // the total.
                this.cachePageCount = marker.GetNavigatorPageCount() - 1;
            }

            // The times are read back from the manager instead of being kept from the old page, so
            // the new page's values are shown at once.
            this.cacheRecordPageTime = this.rehearsalManager.GetRehearsalTime();
            this.cacheRecordTotalTime = this.rehearsalManager.GetRehearsalTotalTime();

            this.OnUpdateInfo();
        }

        /// <summary>
        /// Full refresh. It reads the record state, editor mode and recording flag into the caches,
        /// resizes the host if the create-movie flag changed, and then sets each button group from
        /// those caches.
        /// </summary>
        public void Update()
        {
            // Set while the create-movie dialogs are open, so the toggle the user just clicked is
            // not reset under them.
            if (this.updateLock)
            {
                Trace.WriteLine("Update - UpdateLock");
                return;
            }

            if (null == this.rehearsalManager)
            {
                return;
            }

            // While the manager saves data no state is read, and the buttons keep their last
            // values.
            if (this.rehearsalManager.IsSavingData())
            {
                return;
            }

            // The manager returns a raw number, which is cast straight to HslRecorderState; every
            // later check uses this cached value.
            this.cacheRecordState = (HslDef.HslRecorderState)this.rehearsalManager.GetRecordState();
            this.cacheStateEditorMode = this.ownerFrame.GetShowStateEditorMode();
            this.cacheIsRecording = this.rehearsalManager.IsRecording();
            // A change of create-movie mode switches the host between movie pixel size and the
            // fitted view size.
            if (this.cacheIsCreateMovie != this.rehearsalManager.IsCreateMovie())
            {
                this.cacheIsCreateMovie = this.rehearsalManager.IsCreateMovie();
                this.UpdateViewSize();
            }

            // Each OnUpdate reads only the caches set above plus the frame and manager, so their
            // order does not change the result.
            this.OnUpdateRecord();
            this.OnUpdatePause();
            this.OnUpdateStop();
            this.OnUpdateCreateMovie();
            this.OnUpdateCamera();
            this.OnUpdateMic();
            this.OnUpdatePreviewCamera();
            this.OnUpdateMouseCursor();
            this.OnUpdateInk();
            this.OnUpdateStamp();
            this.OnUpdatePrev();
            this.OnUpdateNext();
            this.OnUpdateSetup();
            this.OnUpdateStatus();
        }

        /// <summary>
        /// Receives page and total times in milliseconds and redraws the time line; the call is
        /// ignored while the manager is saving data.
        /// </summary>
        public void UpdateTime(uint pageTime, uint totalTime)
        {
            if (this.rehearsalManager.IsSavingData())
            {
                return;
            }

            this.cacheRecordPageTime = pageTime;
            this.cacheRecordTotalTime = totalTime;
            this.OnUpdateInfo();
        }

        /// <summary>
        /// Stores the running movie size and length and redraws the status line; the call is
        /// ignored while the manager is saving data.
        /// </summary>
        public void UpdateCreateMovieInfo(long size, uint time)
        {
            if (this.rehearsalManager.IsSavingData())
            {
                return;
            }

            // A negative size is stored as zero, so the megabyte figure in the status line never
            // goes below 0.00.
            if (0 <= size)
            {
                this.createMovieSize = size;
            }
            else
            {
                this.createMovieSize = 0L;
            }

            if (0 <= time)
            {
                this.createMovieTime = time;
            }
            else
            {
                this.createMovieTime = 0;
            }

            this.OnUpdateStatus();
        }

        /// <summary>
        /// Converts the view grid's actual size from device-independent units to pixels, with the
        /// flag set for the width and cleared for the height.
        /// </summary>
        public Size GetViewSize()
        {
            return new Size(
                CoordinateUtil.DipToPixel(this.PART_VIEW_GRID.ActualWidth, true)
                , CoordinateUtil.DipToPixel(this.PART_VIEW_GRID.ActualHeight, false));
        }

        /// <summary>
        /// Stores the movie output size in pixels; the host is resized at once only while a movie
        /// is being created, and otherwise the size is applied when create-movie mode next turns
        /// on.
        /// </summary>
        public void UpdateViewSize(Size size)
        {
            this.createMovieViewSize = size;
            if (true == this.cacheIsCreateMovie)
            {
                this.UpdateViewSize();
            }
        }

        /// <summary>
        /// Only stored; it takes effect in the status text at the next OnUpdateStatus call.
        /// </summary>
        public void UpdateSaveQuality(uint quality)
        {
            this.cacheQuality = quality;
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Creates the host on the first call and returns the same instance afterwards.
        /// </summary>
        private FrameworkElement CreateMainViewHost()
        {
            if (null == this.m_MainView)
            {
                this.m_MainView = new HslRecordShowViewHost(this.showMode, this.ownerFrame);
            }

            return this.m_MainView;
        }


        /// <summary>
        /// Subscribes sizing, visibility and button handlers. UnregisterEvent must remove the same
        /// set, since each click handler is attached exactly once here.
        /// </summary>
        private void RegisterEvent()
        {
            this.PART_VIEW_GRID.SizeChanged += new SizeChangedEventHandler(this.PART_VIEW_SizeChanged);
            this.PART_VIEW_GRID.IsVisibleChanged += new DependencyPropertyChangedEventHandler(this.PART_VIEW_GRID_IsVisibleChanged);

            this.RecordButton.Click += new RoutedEventHandler(this.RecordButton_Click);
            this.PauseButton.Click += new RoutedEventHandler(this.PauseButton_Click);
            this.StopButton.Click += new RoutedEventHandler(this.StopButton_Click);
            this.CameraButton.Click += new RoutedEventHandler(this.CameraButton_Click);
            this.MicButton.Click += new RoutedEventHandler(this.MicButton_Click);
            this.PreviewCameraButton.Click += new RoutedEventHandler(this.PreviewCameraButton_Click);
            this.PrevButton.Click += new RoutedEventHandler(this.PrevButton_Click);
            this.NextButton.Click += new RoutedEventHandler(this.NextButton_Click);
            this.ArrowButton.Click += new RoutedEventHandler(this.ArrowButton_Click);
            this.BigArrowButton.Click += new RoutedEventHandler(this.BigArrowButton_Click);
            this.FingerButton.Click += new RoutedEventHandler(this.FingerButton_Click);
            this.CatButton.Click += new RoutedEventHandler(this.CatButton_Click);
            this.LaserSpotButton.Click += new RoutedEventHandler(this.LaserSpotButton_Click);
            this.InkPenButton.Click += new RoutedEventHandler(this.InkPenButton_Click);
            this.InkSignPenButton.Click += new RoutedEventHandler(this.InkSignPenButton_Click);
            this.InkMarkerPenButton.Click += new RoutedEventHandler(this.InkMarkerPenButton_Click);
            this.InkEraseButton.Click += new RoutedEventHandler(this.InkEraseButton_Click);
            this.InkEraseAllButton.Click += new RoutedEventHandler(this.InkEraseAllButton_Click);
            this.InkColor1Button.Click += new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor2Button.Click += new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor3Button.Click += new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor4Button.Click += new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor5Button.Click += new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor6Button.Click += new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor7Button.Click += new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor8Button.Click += new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor9Button.Click += new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor10Button.Click += new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor11Button.Click += new RoutedEventHandler(this.InkColorButton_Click);
            this.YesStampButton.Click += new RoutedEventHandler(this.StampButton_Click);
            this.NoStampButton.Click += new RoutedEventHandler(this.StampButton_Click);
            this.UpStampButton.Click += new RoutedEventHandler(this.StampButton_Click);
            this.DownStampButton.Click += new RoutedEventHandler(this.StampButton_Click);
            this.GoodStampButton.Click += new RoutedEventHandler(this.StampButton_Click);            
            this.SetupButton.Click += new RoutedEventHandler(this.SetupButton_Click);
            this.CreateMovie.Click += new RoutedEventHandler(this.CreateMovie_Click);            
            this.CloseButton.Click += new RoutedEventHandler(this.CloseButton_Click);
        }

        /// <summary>
        /// Mirrors RegisterEvent handler for handler; a button added there must be removed here
        /// too, or Dispose leaves its handler attached.
        /// </summary>
        private void UnregisterEvent()
        {
            this.PART_VIEW_GRID.SizeChanged -= new SizeChangedEventHandler(this.PART_VIEW_SizeChanged);
            this.PART_VIEW_GRID.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(this.PART_VIEW_GRID_IsVisibleChanged);

            this.RecordButton.Click -= new RoutedEventHandler(this.RecordButton_Click);
            this.PauseButton.Click -= new RoutedEventHandler(this.PauseButton_Click);
            this.StopButton.Click -= new RoutedEventHandler(this.StopButton_Click);
            this.CameraButton.Click -= new RoutedEventHandler(this.CameraButton_Click);
            this.MicButton.Click -= new RoutedEventHandler(this.MicButton_Click);
            this.PreviewCameraButton.Click -= new RoutedEventHandler(this.PreviewCameraButton_Click);
            this.PrevButton.Click -= new RoutedEventHandler(this.PrevButton_Click);
            this.NextButton.Click -= new RoutedEventHandler(this.NextButton_Click);
            this.ArrowButton.Click -= new RoutedEventHandler(this.ArrowButton_Click);
            this.BigArrowButton.Click -= new RoutedEventHandler(this.BigArrowButton_Click);
            this.FingerButton.Click -= new RoutedEventHandler(this.FingerButton_Click);
            this.CatButton.Click -= new RoutedEventHandler(this.CatButton_Click);
            this.LaserSpotButton.Click -= new RoutedEventHandler(this.LaserSpotButton_Click);
            this.InkPenButton.Click -= new RoutedEventHandler(this.InkPenButton_Click);
            this.InkSignPenButton.Click -= new RoutedEventHandler(this.InkSignPenButton_Click);
            this.InkMarkerPenButton.Click -= new RoutedEventHandler(this.InkMarkerPenButton_Click);
            this.InkEraseButton.Click -= new RoutedEventHandler(this.InkEraseButton_Click);
            this.InkEraseAllButton.Click -= new RoutedEventHandler(this.InkEraseAllButton_Click);
            this.InkColor1Button.Click -= new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor2Button.Click -= new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor3Button.Click -= new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor4Button.Click -= new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor5Button.Click -= new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor6Button.Click -= new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor7Button.Click -= new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor8Button.Click -= new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor9Button.Click -= new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor10Button.Click -= new RoutedEventHandler(this.InkColorButton_Click);
            this.InkColor11Button.Click -= new RoutedEventHandler(this.InkColorButton_Click);
            this.YesStampButton.Click -= new RoutedEventHandler(this.StampButton_Click);
            this.NoStampButton.Click -= new RoutedEventHandler(this.StampButton_Click);
            this.UpStampButton.Click -= new RoutedEventHandler(this.StampButton_Click);
            this.DownStampButton.Click -= new RoutedEventHandler(this.StampButton_Click);
            this.GoodStampButton.Click -= new RoutedEventHandler(this.StampButton_Click);                        
            this.SetupButton.Click -= new RoutedEventHandler(this.SetupButton_Click);            
            this.CreateMovie.Click -= new RoutedEventHandler(this.CreateMovie_Click);
            
            this.CloseButton.Click -= new RoutedEventHandler(this.CloseButton_Click);
        }

        /// <summary>
        /// Sets the create-movie label, the frame's current font for the label and note box, and a
        /// localized tooltip for each button.
        /// </summary>
        private void InitTooltip()
        {
            this.CreateMovie.Content = HslApp.StringManager.GetString("IDS_Record_CreateMovie");
            this.CreateMovie.FontFamily = HslApp.ControlEngine.FrameSite.CurrentFontFamily;
            this.NoteTextBox.FontFamily = HslApp.ControlEngine.FrameSite.CurrentFontFamily;

            // Tooltips are looked up with the dialog container type, while the label and note
            // strings above use the default lookup.
            this.RecordButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Recording_Desc", ContainerType.Dialog);
            this.PauseButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Pause_Desc", ContainerType.Dialog);
            this.StopButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Stop_Desc", ContainerType.Dialog);
            this.PlayButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Play_Desc", ContainerType.Dialog);
            this.CreateMovie.ToolTip = HslApp.StringManager.GetString("IDS_Record_CreateMovie_Desc", ContainerType.Dialog);
            this.NoteButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Note_Desc", ContainerType.Dialog);
            this.CameraButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Camera_Desc", ContainerType.Dialog);
            this.MicButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Mic_Desc", ContainerType.Dialog);
            this.PreviewCameraButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_PreviewCamera_Desc", ContainerType.Dialog);
            this.SetupButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Setting_Desc", ContainerType.Dialog);
            this.CloseButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Close_Desc", ContainerType.Dialog);

            this.PageInfo.ToolTip = HslApp.StringManager.GetString("IDS_Record_Time_Desc", ContainerType.Dialog);
            this.PrevButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Prev_Desc", ContainerType.Dialog);
            this.NextButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Next_Desc", ContainerType.Dialog);

            this.ArrowButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Arrow_Desc", ContainerType.Dialog);
            this.BigArrowButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_BigArrow_Desc", ContainerType.Dialog);
            this.FingerButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Hand_Desc", ContainerType.Dialog);
            this.CatButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Cat_Desc", ContainerType.Dialog);
            this.LaserSpotButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Laser_Desc", ContainerType.Dialog);
            this.InkPenButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Pen_Desc", ContainerType.Dialog);
            this.InkSignPenButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_FeltTip_Desc", ContainerType.Dialog);
            this.InkMarkerPenButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Highlighter_Desc", ContainerType.Dialog);
            this.InkEraseButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Eraser_Desc", ContainerType.Dialog);
            this.InkEraseAllButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_EraseAll_Desc", ContainerType.Dialog);
            // The colour tooltips follow the palette order of the static constructor.
            this.InkColor1Button.ToolTip = HslApp.StringManager.GetString("IDS_Record_White_Desc", ContainerType.Dialog);
            this.InkColor2Button.ToolTip = HslApp.StringManager.GetString("IDS_Record_Red_Desc", ContainerType.Dialog);
            this.InkColor3Button.ToolTip = HslApp.StringManager.GetString("IDS_Record_Yellow_Desc", ContainerType.Dialog);
            this.InkColor4Button.ToolTip = HslApp.StringManager.GetString("IDS_Record_Green_Desc", ContainerType.Dialog);
            this.InkColor5Button.ToolTip = HslApp.StringManager.GetString("IDS_Record_Blue_Desc", ContainerType.Dialog);
            this.InkColor6Button.ToolTip = HslApp.StringManager.GetString("IDS_Record_Violet_Desc", ContainerType.Dialog);
            this.InkColor7Button.ToolTip = HslApp.StringManager.GetString("IDS_Record_Black_Desc", ContainerType.Dialog);
            this.InkColor8Button.ToolTip = HslApp.StringManager.GetString("IDS_Record_Orange_Desc", ContainerType.Dialog);
            this.InkColor9Button.ToolTip = HslApp.StringManager.GetString("IDS_Record_YellowishGreen_Desc", ContainerType.Dialog);
            this.InkColor10Button.ToolTip = HslApp.StringManager.GetString("IDS_Record_Cyan_Desc", ContainerType.Dialog);
            this.InkColor11Button.ToolTip = HslApp.StringManager.GetString("IDS_Record_BlackUltraMarine_Desc", ContainerType.Dialog);
            this.YesStampButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Cicle_Desc", ContainerType.Dialog);
            this.NoStampButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_Cross_Desc", ContainerType.Dialog);
            this.UpStampButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_UpwardArrow_Desc", ContainerType.Dialog);
            this.DownStampButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_DownwardArrow_Desc", ContainerType.Dialog);
            this.GoodStampButton.ToolTip = HslApp.StringManager.GetString("IDS_Record_WellDone_Desc", ContainerType.Dialog);
        }

        /// <summary>
        /// Disables recording on a null page; otherwise it enables the button and checks it to
        /// match the cached recording flag.
        /// </summary>
        private void OnUpdateRecord()
        {
            if (this.IsNullPage())
            {
                this.RecordButton.IsEnabled = false;
                return;
            }

            this.RecordButton.IsEnabled = true;
            this.RecordButton.IsChecked = this.cacheIsRecording;
        }

        private void OnUpdatePause()
        {
            bool isEnable = true;

            // Pause is enabled only on a real page, when no movie is being created and a recording
            // is running; when enabled it is checked only in the paused state.
            if (this.IsNullPage())
            {
                isEnable = false;
            }
            else if (this.cacheIsCreateMovie || false == this.cacheIsRecording)
            {
                isEnable = false;
            }

            if (isEnable)
            {
                this.PauseButton.IsEnabled = true;
                this.PauseButton.IsChecked = (this.cacheRecordState == HslDef.HslRecorderState.RecorderStatePause);
            }
            else
            {
                this.PauseButton.IsChecked = false;
                this.PauseButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Stop is disabled on a null page or in the ready state, and otherwise follows the cached
        /// recording flag.
        /// </summary>
        private void OnUpdateStop()
        {
            if (this.IsNullPage() || this.cacheRecordState == HslDef.HslRecorderState.RecorderStateReady)
            {
                this.StopButton.IsEnabled = false;
                return;
            }

            this.StopButton.IsEnabled = this.cacheIsRecording;
        }

        /// <summary>
        /// The checked state follows create-movie mode, and the button can be toggled only when no
        /// recording is running, on a real page, outside the ready state.
        /// </summary>
        private void OnUpdateCreateMovie()
        {
            if (this.updateLock)
            {
                return;
            }

            this.CreateMovie.IsChecked = this.cacheIsCreateMovie;

            if (this.IsNullPage() || this.cacheRecordState == HslDef.HslRecorderState.RecorderStateReady)
            {
                this.CreateMovie.IsEnabled = false;
                return;
            }

            this.CreateMovie.IsEnabled = !this.cacheIsRecording;
        }

        /// <summary>
        /// The camera toggle needs a connected camera, no running recording or movie creation, a
        /// real page and a state other than ready.
        /// </summary>
        private void OnUpdateCamera()
        {
            if (null == this.rehearsalManager)
            {
                return;
            }

            bool isEnable = true;
            // An unconnected camera always disables the button, whatever the recording state.
            if (this.rehearsalManager.IsConnectCamera())
            {
                if (this.cacheIsRecording || this.cacheIsCreateMovie)
                {
                    isEnable = false;
                }
            }
            else
            {
                isEnable = false;
            }

            if (this.IsNullPage() || this.cacheRecordState == HslDef.HslRecorderState.RecorderStateReady)
            {
                isEnable = false;
            }

            this.CameraButton.IsEnabled = isEnable;

            // The checked state is reloaded only while the button is enabled; a disabled button
            // keeps its last checked value.
            if (isEnable)
            {
                this.CameraButton.IsChecked = (this.rehearsalManager.GetNarrationType() == NarrationTypeCamera);
            }

            // In create-movie mode the toggle is always cleared, even though it is already
            // disabled.
            if (true == this.cacheIsCreateMovie)
            {
                this.CameraButton.IsChecked = false;
            }
        }

        /// <summary>
        /// Uses the same enable rules as the camera button, but tests the microphone connection.
        /// </summary>
        private void OnUpdateMic()
        {
            if (null == this.rehearsalManager)
            {
                return;
            }

            bool isEnable = true;
            if (this.rehearsalManager.IsConnectMic())
            {
                if (this.cacheIsRecording || this.cacheIsCreateMovie)
                {
                    isEnable = false;
                }
            }
            else
            {
                isEnable = false;
            }

            if (this.IsNullPage() || this.cacheRecordState == HslDef.HslRecorderState.RecorderStateReady)
            {
                isEnable = false;
            }

            this.MicButton.IsEnabled = isEnable;

            if (isEnable)
            {
                // Checked whenever the narration type differs from NarrationTypeMic; with the type
                // equal to NarrationTypeCamera, for example, the button is checked.
                this.MicButton.IsChecked = (this.rehearsalManager.GetNarrationType() != NarrationTypeMic);
            }

            if (true == this.cacheIsCreateMovie)
            {
                this.MicButton.IsChecked = false;
            }
        }

        /// <summary>
        /// Preview is allowed only outside create-movie mode, with a connected camera chosen as
        /// narration type, on a real page and outside the ready state.
        /// </summary>
        private void OnUpdatePreviewCamera()
        {
            if (null == this.ownerFrame)
            {
                return;
            }

            if (null == this.rehearsalManager)
            {
                return;
            }

            bool isEnable = true;

            if (this.cacheIsCreateMovie)
            {
                isEnable = false;
            }
            else if (false == this.rehearsalManager.IsConnectCamera()
                || this.rehearsalManager.GetNarrationType() != NarrationTypeCamera)
            {
                isEnable = false;
            }

            if (this.IsNullPage() || this.cacheRecordState == HslDef.HslRecorderState.RecorderStateReady)
            {
                isEnable = false;
            }

            this.PreviewCameraButton.IsEnabled = isEnable;
            // The checked state is always taken from the manager, even when the button is
            // disabled.
            this.PreviewCameraButton.IsChecked = this.rehearsalManager.IsPreviewCamera();
        }

        /// <summary>
        /// Enables the cursor buttons, clears every cursor check, then checks the one that matches
        /// the editor mode and cursor type. ArrowButton is never disabled here.
        /// </summary>
        private void OnUpdateMouseCursor()
        {
            bool isEnable = !this.IsNullPage();
            this.BigArrowButton.IsEnabled = isEnable;
            this.FingerButton.IsEnabled = isEnable;
            this.CatButton.IsEnabled = isEnable;
            this.LaserSpotButton.IsEnabled = isEnable;

            // All five are cleared first, so at most one ends up checked.
            this.ArrowButton.IsChecked = false;
            this.BigArrowButton.IsChecked = false;
            this.FingerButton.IsChecked = false;
            this.CatButton.IsChecked = false;
            this.LaserSpotButton.IsChecked = false;

            HslDef.HslShowCursorType cursorType = this.ownerFrame.GetShowCursorType();

            // In arrow editor mode, an Arrow cursor type checks the big-arrow button and any other
            // type checks the plain arrow button.
            if (this.cacheStateEditorMode == HslDef.HslShowStateEditorMode.eShowStateEditorModeArrow)
            {
                if (cursorType == HslDef.HslShowCursorType.Arrow)
                {
                    this.BigArrowButton.IsChecked = true;
                    return;
                }

                this.ArrowButton.IsChecked = true;
                return;
            }
            else if (this.cacheStateEditorMode == HslDef.HslShowStateEditorMode.eShowStateEditorModeDefault)
            {
                // In default editor mode only the finger, cat and laser types check a button;
                // other types and other editor modes leave all of them unchecked.
                switch (cursorType)
                {
                    case HslDef.HslShowCursorType.Finger:
                        this.FingerButton.IsChecked = true;
                        break;
                    case HslDef.HslShowCursorType.Cat:
                        this.CatButton.IsChecked = true;
                        break;
                    case HslDef.HslShowCursorType.LaserSpot:
                        this.LaserSpotButton.IsChecked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Enables the ink buttons by page, sets the two erase buttons from the marker, checks the
        /// button for the current pen type, and for ink pens checks the colour button that matches
        /// the pen colour.
        /// </summary>
        private void OnUpdateInk()
        {
            bool isEnable = !this.IsNullPage();

            this.InkPenButton.IsEnabled = isEnable;
            this.InkSignPenButton.IsEnabled = isEnable;
            this.InkMarkerPenButton.IsEnabled = isEnable;
            this.InkEraseButton.IsEnabled = isEnable;
            this.InkEraseAllButton.IsEnabled = isEnable;
            this.InkColor1Button.IsEnabled = isEnable;
            this.InkColor2Button.IsEnabled = isEnable;
            this.InkColor3Button.IsEnabled = isEnable;
            this.InkColor4Button.IsEnabled = isEnable;
            this.InkColor5Button.IsEnabled = isEnable;
            this.InkColor6Button.IsEnabled = isEnable;
            this.InkColor7Button.IsEnabled = isEnable;
            this.InkColor8Button.IsEnabled = isEnable;
            this.InkColor9Button.IsEnabled = isEnable;
            this.InkColor10Button.IsEnabled = isEnable;
            this.InkColor11Button.IsEnabled = isEnable;

            // Without a marker the erase buttons keep the page-based state; with one, the marker's
            // erasable-ink check decides, even on a null page.
            HslShowMarker marker = this.ownerFrame.GetShowMarker();
            if (null != marker)
            {
                if (marker.IsExistEnableEraseInk())
                {
                    // 지우기 전체 지우기는 다시 소거가 가능해야 한다.
                    this.InkEraseButton.IsEnabled = true;
                    this.InkEraseAllButton.IsEnabled = true;
                }
                else
                {
                    this.InkEraseButton.IsEnabled = false;
                    this.InkEraseAllButton.IsEnabled = false;
                }
            }

            // Initialize
            this.InkPenButton.IsChecked = false;
            // Every ink check is cleared before the pen type is read, so switching pens leaves no
            // stale check.
            this.InkSignPenButton.IsChecked = false;
            this.InkMarkerPenButton.IsChecked = false;
            this.InkEraseButton.IsChecked = false;
            this.InkEraseAllButton.IsChecked = false;
            this.InkColor1Button.IsChecked = false;
            this.InkColor2Button.IsChecked = false;
            this.InkColor3Button.IsChecked = false;
            this.InkColor4Button.IsChecked = false;
            this.InkColor5Button.IsChecked = false;
            this.InkColor6Button.IsChecked = false;
            this.InkColor7Button.IsChecked = false;
            this.InkColor8Button.IsChecked = false;
            this.InkColor9Button.IsChecked = false;
            this.InkColor10Button.IsChecked = false;
            this.InkColor11Button.IsChecked = false;

            // Set only for pen types that draw ink; only these go on to check a colour button.
            bool isInk = false;

            switch (this.ownerFrame.GetShowPenType())
            {
                case HslDef.HslSlideShowPenType.eShowPenPen:
                    this.InkPenButton.IsChecked = true;
                    isInk = true;
                    break;
                case HslDef.HslSlideShowPenType.eShowPenSignPen:
                    this.InkSignPenButton.IsChecked = true;
                    isInk = true;
                    break;
                case HslDef.HslSlideShowPenType.eShowPenMarkerSignPen:
                    isInk = true;
                    break;
                case HslDef.HslSlideShowPenType.eShowPenMarkerPen:
                    this.InkMarkerPenButton.IsChecked = true;
                    isInk = true;
                    break;
                // The eraser pen type forces the erase button on, even when the marker reports
                // nothing to erase.
                case HslDef.HslSlideShowPenType.eShowPenEraser:
                    this.InkEraseButton.IsEnabled = true;
                    this.InkEraseButton.IsChecked = true;
                    break;
                case HslDef.HslSlideShowPenType.eShowPenErase:
                    this.InkEraseAllButton.IsChecked = true;
                    break;
            }

            // eShowPenMarkerSignPen checks no pen button but still marks the matching colour.
            if (isInk)
            {
                ColorInfo colorInfo = this.ownerFrame.GetShowPenColor();
                if (null != colorInfo)
                {
                    // Matches on red, green and blue only, ignoring alpha. A colour not in the
                    // palette gives -1, and then no colour button is checked.
                    int colorIndex = inkColorList.FindIndex(0, inkColorList.Count, (Color x) =>
                    {
                        if (x.R == colorInfo.ArgbValue.R
                        && x.G == colorInfo.ArgbValue.G
                        && x.B == colorInfo.ArgbValue.B)
                        {
                            return true;
                        }

                        return false;
                    });

                    // Index 0 to 10 maps to InkColor1Button through InkColor11Button, the same
                    // mapping InkColorButton_Click uses in the other direction.
                    switch (colorIndex)
                    {
                        case 0:
                            this.InkColor1Button.IsChecked = true;
                            break;
                        case 1:
                            this.InkColor2Button.IsChecked = true;
                            break;
                        case 2:
                            this.InkColor3Button.IsChecked = true;
                            break;
                        case 3:
                            this.InkColor4Button.IsChecked = true;
                            break;
                        case 4:
                            this.InkColor5Button.IsChecked = true;
                            break;
                        case 5:
                            this.InkColor6Button.IsChecked = true;
                            break;
                        case 6:
                            this.InkColor7Button.IsChecked = true;
                            break;
                        case 7:
                            this.InkColor8Button.IsChecked = true;
                            break;
                        case 8:
                            this.InkColor9Button.IsChecked = true;
                            break;
                        case 9:
                            this.InkColor10Button.IsChecked = true;
                            break;
                        case 10:
                            this.InkColor11Button.IsChecked = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Enables the five stamp buttons by page, clears all of them, and checks the current stamp
        /// type only in stamp editor mode.
        /// </summary>
        private void OnUpdateStamp()
        {
            bool isEnable = !this.IsNullPage();

            this.YesStampButton.IsEnabled = isEnable;
            this.NoStampButton.IsEnabled = isEnable;
            this.UpStampButton.IsEnabled = isEnable;
            this.DownStampButton.IsEnabled = isEnable;
            this.GoodStampButton.IsEnabled = isEnable;


            // Initialize
            this.YesStampButton.IsChecked = false;
            this.NoStampButton.IsChecked = false;
            this.UpStampButton.IsChecked = false;
            this.DownStampButton.IsChecked = false;
            this.GoodStampButton.IsChecked = false;

            // Outside stamp editor mode every stamp button stays unchecked, whatever stamp type
            // the frame holds.
            if (this.cacheStateEditorMode != HslDef.HslShowStateEditorMode.eShowStateEditorModeStamp)
            {
                return;
            }

            switch (this.ownerFrame.GetShowStampType())
            {
                case HslDef.HslSlideShowStampType.eShowStampYes:
                    this.YesStampButton.IsChecked = true;
                    break;
                case HslDef.HslSlideShowStampType.eShowStampNo:
                    this.NoStampButton.IsChecked = true;
                    break;
                case HslDef.HslSlideShowStampType.eShowStampUp:
                    this.UpStampButton.IsChecked = true;
                    break;
                case HslDef.HslSlideShowStampType.eShowStampDown:
                    this.DownStampButton.IsChecked = true;
                    break;
                case HslDef.HslSlideShowStampType.eShowStampGood:
                    this.GoodStampButton.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// Previous is enabled only with a manager, when the marker (if there is one) allows going
        /// to the first page index, and when no recording is running.
        /// </summary>
        private void OnUpdatePrev()
        {
            if (null == this.rehearsalManager)
            {
                this.PrevButton.IsEnabled = false;
                return;
            }

            HslShowMarker marker = this.ownerFrame.GetShowMarker();
            if (null != marker)
            {
                // A marker that returns false disables the button before the recording check.
                if (false == marker.IsGoToFirstPageIndex())
                {
                    this.PrevButton.IsEnabled = false;
                    return;
                }
            }

            // Recording 중에는 이전 페이지로 올 수 없다.
            if (this.cacheIsRecording)
            {
                this.PrevButton.IsEnabled = false;
                return;
            }

            this.PrevButton.IsEnabled = true;
        }

        /// <summary>
        /// Next is disabled without a manager or while paused; recording does not disable it, since
        /// the click handler then uses the rehearsal next-slide action.
        /// </summary>
        private void OnUpdateNext()
        {
            if (null == this.rehearsalManager)
            {
                this.NextButton.IsEnabled = false;
                return;
            }

            // Only the paused state blocks it, while ready, recording and end all leave it
            // enabled.
            if (this.cacheRecordState == HslDef.HslRecorderState.RecorderStatePause)
            {
                this.NextButton.IsEnabled = false;
                return;
            }

            this.NextButton.IsEnabled = true;
        }

        /// <summary>
        /// Setup is disabled without a manager, while recording, and in the ready state.
        /// </summary>
        private void OnUpdateSetup()
        {
            if (null == this.rehearsalManager)
            {
                this.SetupButton.IsEnabled = false;
                return;
            }

            if (this.cacheIsRecording || this.cacheRecordState == HslDef.HslRecorderState.RecorderStateReady)
            {
                this.SetupButton.IsEnabled = false;
                return;
            }
            this.SetupButton.IsEnabled = true;
        }

        /// <summary>
        /// Rebuilds the time line as three runs, "state ( page time / total time )", with the page
        /// time drawn in red.
        /// </summary>
        private void OnUpdateInfo()
        {
            if (null == this.PageInfo)
            {
                return;
            }

            string recordStateString = "IDS_Record_Waiting";

            switch (this.cacheRecordState)
            {
                case HslDef.HslRecorderState.RecorderStateRecording:
                    recordStateString = "IDS_Record_Record";
                    break;
                case HslDef.HslRecorderState.RecorderStatePause:
                    recordStateString = "IDS_Record_Pause";
                    break;
                default:
                    recordStateString = "IDS_Record_Waiting";
                    break;
            }

            // Opaque red with RGB 218, 37, 37, used only for the page time run.
            Color red = default(Color);
            red.A = 255;
            red.R = 218;
            red.G = 37;
            red.B = 37;

            // The inlines are cleared first, because each call adds three new runs.
            this.PageInfo.Inlines.Clear();
            this.PageInfo.Inlines.Add(new Run(string.Format("{0} ( ", HslApp.StringManager.GetString(recordStateString))));
            this.PageInfo.Inlines.Add(new Run(string.Format("{0}", this.ConvertTimeStr(this.cacheRecordPageTime, true))) { Foreground = new SolidColorBrush(red) });
            this.PageInfo.Inlines.Add(new Run(string.Format(" / {0} )", this.ConvertTimeStr(this.cacheRecordTotalTime, true))));
        }

        /// <summary>
        /// Writes "slide N / count" to the status line and, in create-movie mode, adds file name,
        /// length, size in MB, quality and output size.
        /// </summary>
        private void OnUpdateStatus()
        {
            int pageIndex = this.cachePageIndex;
            // Adds one only while the index is below the cached count. Example: count 9, index 3
            // shows "4 / 9", but index 9 stays at 9.
            if (pageIndex < this.cachePageCount)
            {
                pageIndex = pageIndex + 1;
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0} {1} / {2}"
                , HslApp.StringManager.GetString("IDS_SLIDE")
                , pageIndex
                , this.cachePageCount);
            // Example: 5,242,880 bytes shows as 5.00 MB, and 65,000 ms shows as 00:01:05, because
            // the hour is always printed here.
            if (this.cacheIsCreateMovie)
            {
                sb.AppendFormat(" - {0} [{1}, {2:0.00} MB], {3}, {4}"
                    , this.createMovieFileName
                    , this.ConvertTimeStr(this.createMovieTime, false)
                    , (float)this.createMovieSize / 1024 / 1024
                    , this.GetQualityStr()
                    , this.GetCreateMovieSizeStr());
            }

            this.StatusInfo.Text = sb.ToString();
        }

        /// <summary>
        /// 50 maps to medium, 30 to low, and 80 and any other value to high; the result has the
        /// localized quality label in front.
        /// </summary>
        private string GetQualityStr()
        {
            string quality = string.Empty;

            switch (this.cacheQuality)
            {
                case 50:
                    quality = HslApp.StringManager.GetString("IDS_Record_Quality_Medium");
                    break;
                case 30:
                    quality = HslApp.StringManager.GetString("IDS_Record_Quality_Low");
                    break;
                case 80:
                    quality = HslApp.StringManager.GetString("IDS_Record_Quality_High");
                    break;
                default:
                    quality = HslApp.StringManager.GetString("IDS_Record_Quality_High");
                    break;
            }

            return string.Format("{0} {1}"
                    , HslApp.StringManager.GetString("IDS_Record_Quality")
                    , quality);
        }

        private string GetCreateMovieSizeStr()
        {
            return string.Format("{0} X {1}"
                , this.createMovieViewSize.Width
                , this.createMovieViewSize.Height);
        }

        /// <summary>
        /// True only when the PrivateLabel option exists and its value equals
        /// PrivateLabelSupportMp4; CreateMovie_Click then opens the MP4 save dialog.
        /// </summary>
        private bool IsSupportMp4()
        {
            if (HslApp.Framework.IsOption("PrivateLabel")
                && PrivateLabelSupportMp4 == HslApp.Framework.GetOption("PrivateLabel"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the host size in DIPs: from the movie pixel size in create-movie mode, otherwise
        /// from the fitted viewSize. A zero side on the chosen size leaves the host unchanged.
        /// </summary>
        private void UpdateViewSize()
        {
            if (true == this.cacheIsCreateMovie)
            {
                // A missing movie size is worked out from the slide ratio first; if that also
                // fails the second check returns.
                if (0 == this.createMovieViewSize.Width || 0 == this.createMovieViewSize.Height)
                {
                    this.InitCreateMovieSize();
                }

                if (0 == this.createMovieViewSize.Width || 0 == this.createMovieViewSize.Height)
                {
                    return;
                }

                // The movie size is in pixels, so it is converted back to device-independent units
                // before it is set as the host size.
                this.PART_VIEW_HOST.Width = CoordinateUtil.PixelToDip(this.createMovieViewSize.Width, true);
                this.PART_VIEW_HOST.Height = CoordinateUtil.PixelToDip(this.createMovieViewSize.Height, false);
            }
            else
            {
                // Stays zero until the first SizeChanged with a valid slide size has run.
                if (0 == this.viewSize.Width || 0 == this.viewSize.Height)
                {
                    return;
                }

                this.PART_VIEW_HOST.Width = this.viewSize.Width;
                this.PART_VIEW_HOST.Height = this.viewSize.Height;
            }
        }

        /// <summary>
        /// Picks the largest standard height from the list whose width, at the slide aspect ratio,
        /// fits inside the grid's pixel size, and stores that as the movie size.
        /// </summary>
        private void InitCreateMovieSize()
        {
            System.Drawing.SizeF slideSize = this.ownerFrame.GetSlideSize();
            if (0 == slideSize.Width || 0 == slideSize.Height)
            {
                return;
            }

            // Height over width; zero slide sides return earlier, so the division is always
            // defined here.
            double ratio = slideSize.Height / slideSize.Width;
            if (0 == ratio)
            {
                return;
            }

            Size viewSize = this.GetViewSize();
            // Tried from the largest down, so the first fit is the biggest one. If none fits, the
            // movie size stays zero and UpdateViewSize does not resize.
            int[] heights = new int[] { 2160, 1080, 720, 480, 240 };

            // Example: ratio 0.5625 and a 1600 by 900 pixel grid skip 2160 and 1080 as too tall,
            // and 720 gives width 1280, which fits, so 1280 by 720 is stored.
            for (int i = 0; i < heights.Length; i++)
            {
                if (heights[i] > viewSize.Height)
                {
                    continue;
                }

                // Width is the height divided by the ratio, rounded to the nearest pixel.
                int width = (int)Math.Round((double)heights[i] / (double)ratio);
                if (width > viewSize.Width)
                {
                    continue;
                }

                this.createMovieViewSize.Width = width;
                this.createMovieViewSize.Height = heights[i];
                break;
            }
        }

        /// <summary>
        /// Turns milliseconds into "hh:mm:ss"; with isExceptHour set and under one hour it gives
        /// "mm:ss" instead.
        /// </summary>
        private string ConvertTimeStr(uint time, bool isExceptHour)
        {
            uint tempTime = time / 1000;

            uint hour = tempTime / 60 / 60;
            // Example: 3,725,000 ms is 3725 s, which gives hour 1, minute 125 / 60 = 2 and second
            // 5, so the text is "01:02:05".
            uint minute = tempTime % 3600 / 60;
            uint second = tempTime % 60;

            // Example: 125,000 ms with isExceptHour gives "02:05", while the same value without
            // the flag gives "00:02:05".
            if (isExceptHour && 0 == hour)
            {
                return string.Format("{0:00}:{1:00}", minute, second);
            }
            
            return string.Format("{0:00}:{1:00}:{2:00}", hour, minute, second);
        }

        /// <summary>
        /// Sends the preview flag as 1 or 0 under the general rehearsal key and disposes the
        /// parameter set once the frame has run the action.
        /// </summary>
        private void SetShowPreviewCamera(bool isShowPreview)
        {
            TalretecParameterSet parameterSet = new TalretecParameterSet((uint)HslDef.HslShowKind.eShowKindRehearsal);
            parameterSet.SetUInt((uint)HslDef.HslRehearsalParameterType.eRehearsalGeneral, RehearsalGeneralValue, isShowPreview ? (uint)1 : (uint)0);
            this.ownerFrame.ExecuteSetAction(ActionRehearsalPreviewCamera, parameterSet);
            parameterSet.Dispose();
            parameterSet = null;
        }

        /// <summary>
        /// Asks the marker whether the current page is a null page; with no marker it answers
        /// false, so the buttons are treated as on a real page.
        /// </summary>
        private bool IsNullPage()
        {
            HslShowMarker marker = this.ownerFrame.GetShowMarker();
            if (null == marker)
            {
                // This default keeps the buttons enabled when no marker exists yet.
                return false;
            }
            
            return marker.IsNullPage();
        }

        #endregion

        #region Event

        /// <summary>
        /// Fits the slide aspect ratio inside the new grid size, stores the result in viewSize as
        /// DIPs, and applies it to the host outside create-movie mode.
        /// </summary>
        private void PART_VIEW_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            System.Drawing.SizeF slideSize = this.ownerFrame.GetSlideSize();
            if (0 == slideSize.Width || 0 == slideSize.Height)
            {
                return;
            }

            double ratio = slideSize.Height / slideSize.Width;
            if (0 == ratio)
            {
                return;
            }

            // The height the full width would need at the slide ratio decides whether width or
            // height limits the fit.
            double h = e.NewSize.Width * ratio;

            this.viewSize.Width = e.NewSize.Width;
            // Example: ratio 0.75 with an 800 by 700 grid gives 800 by 600, while an 800 by 500
            // grid is height-bound and gives about 666.7 by 500.
            if (e.NewSize.Height >= h)
            {
                this.viewSize.Height = h;
            }
            else
            {
                this.viewSize.Height = e.NewSize.Height;
                this.viewSize.Width = e.NewSize.Height / ratio;
            }

            this.UpdateViewSize();
        }

        /// <summary>
        /// Defers the preview-camera refresh to background priority on the frame window's
        /// dispatcher, so it runs after the visibility change has been handled.
        /// </summary>
        private void PART_VIEW_GRID_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (null == this.ownerFrame)
            {
                return;
            }

            // Uses the frame window's dispatcher, so a frame without a window is not reached,
            // because of the null check above.
            this.ownerFrame.FrameWindow.Dispatcher.BeginInvoke(new Action(delegate
            {
                this.OnUpdatePreviewCamera();
            }), DispatcherPriority.Background);
        }

        /// <summary>
        /// Runs the record action only when the frame reports it as enabled, then resets the toggle
        /// from the cached recording flag.
        /// </summary>
        private void RecordButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.ownerFrame.IsEnabledAction((uint)HslDef.HslRehearsalAction.ActionRehearsalRecord))
            {
                this.ownerFrame.ExecuteAction((uint)HslDef.HslRehearsalAction.ActionRehearsalRecord);
            }
            
            // Runs even when the action was not executed, so a click that could not start
            // recording does not leave the toggle checked.
            this.OnUpdateRecord();
        }

        /// <summary>
        /// Toggles between pause and resume from the manager's current record state, not from the
        /// button's checked state.
        /// </summary>
        private void PauseButton_Click(object sender, RoutedEventArgs e)
        {
            if (null == this.rehearsalManager)
            {
                return;
            }

            // When the manager reports state 2 the resume action runs; any other state runs the
            // pause action.
            if (2 == this.rehearsalManager.GetRecordState())
            {
                this.ownerFrame.ExecuteAction((uint)HslDef.HslRehearsalAction.ActionRehearsalResume);
            }
            else
            {
                this.ownerFrame.ExecuteAction((uint)HslDef.HslRehearsalAction.ActionRehearsalPause);
            }            
        }

        /// <summary>
        /// Runs the stop action with no check; OnUpdateStop keeps the button disabled when stopping
        /// does not apply.
        /// </summary>
        private void StopButton_Click(object sender, RoutedEventArgs e)
        {            
            this.ownerFrame.ExecuteAction((uint)HslDef.HslRehearsalAction.ActionRehearsalStop);
        }
        
        /// <summary>
        /// Sends the camera toggle's new checked state as 1 or 0 and disposes the parameter set
        /// after the action.
        /// </summary>
        private void CameraButton_Click(object sender, RoutedEventArgs e)
        {
            TalretecParameterSet parameterSet = new TalretecParameterSet((uint)HslDef.HslShowKind.eShowKindRehearsal);
            parameterSet.SetUInt((uint)HslDef.HslRehearsalParameterType.eRehearsalGeneral, RehearsalGeneralValue, (bool)this.CameraButton.IsChecked ? (uint)1 : (uint)0);

            this.ownerFrame.ExecuteSetAction(ActionRehearsalCamera, parameterSet);
            parameterSet.Dispose();
            parameterSet = null;
        }

        /// <summary>
        /// Same as the camera handler, but uses the microphone action identifier.
        /// </summary>
        private void MicButton_Click(object sender, RoutedEventArgs e)
        {
            TalretecParameterSet parameterSet = new TalretecParameterSet((uint)HslDef.HslShowKind.eShowKindRehearsal);
            parameterSet.SetUInt((uint)HslDef.HslRehearsalParameterType.eRehearsalGeneral, RehearsalGeneralValue, (bool)this.MicButton.IsChecked ? (uint)1 : (uint)0);

            this.ownerFrame.ExecuteSetAction(ActionRehearsalMic, parameterSet);
            parameterSet.Dispose();
            parameterSet = null;
        }

        /// <summary>
        /// The cast uses the checked value after the click has toggled it.
        /// </summary>
        private void PreviewCameraButton_Click(object sender, RoutedEventArgs e)
        {
            this.SetShowPreviewCamera((bool)this.PreviewCameraButton.IsChecked);
        }


        /// <summary>
        /// Runs the previous-slide action only when no recording is running.
        /// </summary>
        private void PrevButton_Click(object sender, RoutedEventArgs e)
        {
            if (null == this.rehearsalManager)
            {
                return;
            }
            
            if (false == this.cacheIsRecording)
            {
                this.ownerFrame.ExecuteAction((uint)HslDef.HslCommonAction.ActionShowPrevSlide);
            }
        }

        /// <summary>
        /// Chooses the rehearsal next-slide action while recording, so the page change is part of
        /// the recording, and the normal next-slide action otherwise.
        /// </summary>
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            if (null == this.rehearsalManager)
            {
                return;
            }

            // Uses the cached flag from the last Update, not a fresh query to the manager.
            if (this.cacheIsRecording)
            {
                this.ownerFrame.ExecuteAction((uint)HslDef.HslCommonAction.ActionShowRehearsalNextSlide);
            }
            else
            {
                this.ownerFrame.ExecuteAction((uint)HslDef.HslCommonAction.ActionShowNextSlide);
            }
        }

        /// <summary>
        /// Each cursor and pen button runs one frame action; the checked states are set again on
        /// the next Update.
        /// </summary>
        private void ArrowButton_Click(object sender, RoutedEventArgs e)
        {
            this.ownerFrame.ExecuteAction((uint)HslDef.HslCommonAction.ActionShowArrow);
        }

        private void BigArrowButton_Click(object sender, RoutedEventArgs e)
        {
            this.ownerFrame.ExecuteAction((uint)HslDef.HslCommonAction.ActionShowBigArrow);
        }

        private void FingerButton_Click(object sender, RoutedEventArgs e)
        {
            this.ownerFrame.ExecuteAction((uint)HslDef.HslCommonAction.ActionShowFinger);
        }

        private void CatButton_Click(object sender, RoutedEventArgs e)
        {
            this.ownerFrame.ExecuteAction((uint)HslDef.HslCommonAction.ActionShowCat);
        }

        private void LaserSpotButton_Click(object sender, RoutedEventArgs e)
        {
            this.ownerFrame.ExecuteAction((uint)HslDef.HslCommonAction.ActionShowLaserSpot);
        }

        private void InkPenButton_Click(object sender, RoutedEventArgs e)
        {
            this.ownerFrame.ExecuteAction((uint)HslDef.HslCommonAction.ActionShowInkPen);
        }

        private void InkSignPenButton_Click(object sender, RoutedEventArgs e)
        {
            this.ownerFrame.ExecuteAction((uint)HslDef.HslCommonAction.ActionShowInkSignPen);
        }

        private void InkMarkerPenButton_Click(object sender, RoutedEventArgs e)
        {
            this.ownerFrame.ExecuteAction((uint)HslDef.HslCommonAction.ActionShowInkMarkerPen);
        }

        /// <summary>
        /// Unlike the pen buttons, both erase handlers refresh the ink group at once, so the erase
        /// buttons' enabled state reflects what ink is left.
        /// </summary>
        private void InkEraseButton_Click(object sender, RoutedEventArgs e)
        {
            this.ownerFrame.ExecuteAction((uint)HslDef.HslCommonAction.ActionShowInkErase);
            this.OnUpdateInk();
        }

        private void InkEraseAllButton_Click(object sender, RoutedEventArgs e)
        {
            this.ownerFrame.ExecuteAction((uint)HslDef.HslCommonAction.ActionShowInkEraseAll);
            this.OnUpdateInk();
        }

        /// <summary>
        /// Sets the pen colour from the palette entry of the clicked button and switches to the
        /// plain pen first when the current tool does not draw ink.
        /// </summary>
        private void InkColorButton_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton colorButton = sender as ToggleButton;
            if (null == colorButton)
            {
                return;
            }

            int colorIndex = 0;

            // The button Name picks the palette index, the reverse of the mapping in OnUpdateInk;
            // a button that is not named here is ignored.
            switch (colorButton.Name)
            {
                case "InkColor1Button":
                    colorIndex = 0;
                    break;
                case "InkColor2Button":
                    colorIndex = 1;
                    break;
                case "InkColor3Button":
                    colorIndex = 2;
                    break;
                case "InkColor4Button":
                    colorIndex = 3;
                    break;
                case "InkColor5Button":
                    colorIndex = 4;
                    break;
                case "InkColor6Button":
                    colorIndex = 5;
                    break;
                case "InkColor7Button":
                    colorIndex = 6;
                    break;
                case "InkColor8Button":
                    colorIndex = 7;
                    break;
                case "InkColor9Button":
                    colorIndex = 8;
                    break;
                case "InkColor10Button":
                    colorIndex = 9;
                    break;
                case "InkColor11Button":
                    colorIndex = 10;
                    break;
                default:
                    return;
            }

            // Guards against a palette shorter than the eleven buttons.
            if (inkColorList.Count <= colorIndex)
            {
                return;
            }

            // Only pen, sign pen, marker sign pen and marker pen keep a colour; for any other tool
            // the plain pen is chosen first, so the colour has a pen to apply to.
            HslDef.HslSlideShowPenType penType = this.ownerFrame.GetShowPenType();
            if (penType != HslDef.HslSlideShowPenType.eShowPenPen
             && penType != HslDef.HslSlideShowPenType.eShowPenSignPen
             && penType != HslDef.HslSlideShowPenType.eShowPenMarkerSignPen
             && penType != HslDef.HslSlideShowPenType.eShowPenMarkerPen)
            {
                this.ownerFrame.ExecuteAction((uint)HslDef.HslCommonAction.ActionShowInkPen);
            }

            // The colour is passed as a parameter set, which is disposed after the frame has run
            // the action.
            TalretecParameterSet ps = ParameterSetUtil.ToColorParameterSet(new ColorInfo(inkColorList[colorIndex]));
            this.ownerFrame.ExecuteSetAction((uint)HslDef.HslCommonAction.ActionShowSetInkColor, ps);
            ps.Dispose();
            ps = null;
        }

        /// <summary>
        /// Maps the clicked stamp button by Name to an actor name and runs that actor; unknown
        /// names are ignored.
        /// </summary>
        private void StampButton_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton stampButton = sender as ToggleButton;
            if (null == stampButton)
            {
                return;
            }

            string actorName = string.Empty;

            switch (stampButton.Name)
            {
                case "YesStampButton":
                    actorName = "ShowStampYes";
                    break;
                case "NoStampButton":
                    actorName = "ShowStampNo";
                    break;
                case "UpStampButton":
                    actorName = "ShowStampUp";
                    break;
                case "DownStampButton":
                    actorName = "ShowStampDown";
                    break;
                case "GoodStampButton":
                    actorName = "ShowStampGood";
                    break;
                default:
                    return;
            }

            // Runs the actor with a null argument; the checked state comes from the next
            // OnUpdateStamp.
            HslApp.ControlEngine.ActorManager.Run(actorName, null);            
        }

        /// <summary>
        /// Opens the record setup dialog through its named actor.
        /// </summary>
        private void SetupButton_Click(object sender, RoutedEventArgs e)
        {
            HslApp.ControlEngine.ActorManager.Run("SetupRecordShowDlg", null);
        }

        /// <summary>
        /// Turns create-movie mode on or off. Turning it on may ask for confirmation and a target
        /// file, and the result goes to the manager as a flag and a path.
        /// </summary>
        private void CreateMovie_Click(object sender, RoutedEventArgs e)
        {
            if (null == this.rehearsalManager)
            {
                return;
            }

            // Deferred to background priority so the toggle's new checked state is in place and
            // the click finishes before the modal dialogs open.
            this.ownerFrame.FrameWindow.Dispatcher.BeginInvoke(new Action(delegate
            {
                // Blocks Update while dialogs are open; it is cleared at the end of this delegate.
                this.updateLock = true;

                // When unchecked, none of the branch below runs, so the path stays empty and the
                // manager gets false with an empty path.
                bool isChecked = (bool)this.CreateMovie.IsChecked;
                string filePath = string.Empty;
                
                if (isChecked)
                {
                    // With the narration type equal to NarrationTypeMic no question is asked; any
                    // other type shows a yes or no warning first.
                    bool micOffConfirm = true;
                    if (null != this.rehearsalManager
                        && this.rehearsalManager.GetNarrationType() == NarrationTypeMic)
                    {
                        micOffConfirm = false;
                    }

                    bool bok = true;
                    if (micOffConfirm)
                    {
                        string questionText = HslApp.ControlEngine.StringManager.GetString("IDS_Record_CreateMovie_Question");
                        if (MessageBox.Show(HslApp.ControlEngine, questionText, HslApp.ControlEngine.StringManager.GetString("IDS_RecordSlideShow"), MessageBox.ButtonStyle.YesNo, MessageBox.IconStyle.Warning) != MessageBox.Result.Yes)
                        {                            
                            bok = false;
                        }
                    }

                    if (bok)
                    {
                        // Picks the MP4 dialog only under the matching private label option.
                        HslFileDialogManager.Type dialogType = this.IsSupportMp4()
                            ? HslFileDialogManager.Type.AddSaveMovieMp4
                            : HslFileDialogManager.Type.AddSaveMovie;

                        // The proposed file name is the document's file name, or its title when
                        // the document has no path yet.
                        string path = this.ownerFrame.GetDocumentPath();
                        string fname;
                        if (string.IsNullOrEmpty(path))
                        {
                            fname = this.ownerFrame.GetDocumentTitle();
                        }
                        else
                        {
                            fname = Path.GetFileName(path);
                        }

                        HslFileDialogManager.HslFileDialogInfo fileInfo = null;
                        // Cancelling the dialog or getting no file info both turn the mode off, so
                        // create-movie is only on with a real path.
                        if (HslFileDialogManager.Instance.OnPopupDialog(dialogType, fname, out fileInfo, true, false, this.ownerWindowHandle, null, null, null))
                        {
                            if (null == fileInfo)
                            {
                                isChecked = false;
                            }
                            else
                            {
                                filePath = fileInfo.FileName;
                                isChecked = true;
                            }
                        }
                        else
                        {
                            isChecked = false;
                        }
                    }
                    else
                    {
                        isChecked = false;
                    }
                }

                // Only the name part is kept for the status line; an empty path clears it.
                if (false == string.IsNullOrEmpty(filePath))
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    this.createMovieFileName = fileInfo.Name;
                }
                else
                {
                    this.createMovieFileName = string.Empty;
                }

                this.createMovieFilePath = filePath;
                // The manager gets the final flag and path; the next Update reads the flag back
                // and resizes the host.
                this.rehearsalManager.SetCreateMovieProperty(isChecked, filePath);

                // Cleared only after the manager has been told, so the next Update sees the new
                // create-movie state.
                this.updateLock = false;
            }), DispatcherPriority.Background);
        }

        #endregion
        
        /// <summary>
        /// Ends the running show through the named quit actor.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            HslApp.ControlEngine.ActorManager.Run("QuitRunShow", null);
        }
    }
}
