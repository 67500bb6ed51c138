/*
 * Drives a property panel that shows one of three groups of views (ink, shape or background)
 * according to the current frame's selection, and sets a matching caption. Update passes the
 * selection count and ink state to UpdateItem, which switches the views' visibility. The first
 * time a tab is reached, UpdateItem looks up that tab's widgets by Id, stores them in small nested
 * control sets, and subscribes the sets' handlers to them. Most handlers write the edit into the
 * widget state and then pass the owning widget to LanneliaApp.ActorManager.Run to apply it.
 * Per-tab flags, cleared when the panel is initialized, keep each tab from being wired more than
 * once.
 */
using System;
using System.Windows;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HsIDF = Talretec.Foundation.Interface;
using LanneliaApp = Hsl.HslApp;
using LanneliaCommand = Hsl.HslCommand;

namespace Lannelia.Dlg
{
    /// <summary>
    /// The nested control sets are created in OnInitialized rather than in the constructor, so the
    /// fields that hold them are null until the Initialized event fires.
    /// </summary>
    public class ObjectPropertyWS : WorkspaceItem
    {
        #region Class Define

        /// <summary>
        /// Keeps the watermark check in step with the brightness and contrast sliders. The check is
        /// on exactly when that pair of slider values matches the preset tested below.
        /// </summary>
        class WaterMarkControlSet
        {
            public Slider brightnessSlider;
            public Spin   brightnessSpin;
            public Slider contrastSlider;
            public Spin   contrastSpin;
            public Check  watermarkEffect;

            public void waterMarkControlSet_Commanding(object sender, EventArgs e)
            {
                // A sender that doesn't implement ITalretecNumberEditable leaves the check as it
                // is.
                if (sender is Talretec.Foundation.Interface.ITalretecNumberEditable)
                {
                    // Only the slider values are compared, not the spins. Example: brightness 70
                    // with contrast -50 sets the check; brightness 70 with contrast -49 clears it.
                    if (brightnessSlider.Value == 70 && contrastSlider.Value == -50)
                    {
                        watermarkEffect.IsChecked = true;
                        return;
                    }
                    watermarkEffect.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Base for sets whose edits are applied by running the set's enclosing Linear panel.
        /// SetTileCommand takes two of these and runs one of their parents.
        /// </summary>
        class ControlBaseSet
        {
            public Talretec.Controls.Panels.Linear parent;
        }

        /// <summary>
        /// The four stretch offset spins of an image tab. InitImageTab fills these fields and
        /// subscribes offsetSpin_Commanding to each spin.
        /// </summary>
        class OffsetRectControlSet : ControlBaseSet
        {
            public Spin left;
            public Spin right;
            public Spin top;
            public Spin bottom;

            /// <summary>
            /// The run is given the parent panel, not the spin that changed, so one handler serves
            /// all four spins.
            /// </summary>
            public void offsetSpin_Commanding(object sender, EventArgs e)
            {
                LanneliaApp.ActorManager.Run(parent, null);
            }
        }

        /// <summary>
        /// Tiling controls of an image tab. The nine alignment buttons act as one exclusive group,
        /// and every change runs the parent panel.
        /// </summary>
        class TileControlSet : ControlBaseSet
        {
            public Button alignLeftTop;
            public Button alignTop;
            public Button alignRightTop;
            public Button alignLeft;
            public Button alignCenter;
            public Button alignRight;
            public Button alignLeftBottom;
            public Button alignBottom;
            public Button alignRightBottom;

            public Spin   offsetX;
            public Spin   offsetY;
            public Spin   scaleX;
            public Spin   scaleY;
            public Combo  tileSymmetry;

            public void tileAlignButton_Commanding(object sender, EventArgs e)
            {

                // All nine buttons are cleared before the sender is checked, so exactly one
                // alignment stays checked, like a radio group. InitImageTab subscribes this
                // handler only to the nine alignment buttons, so the sender is one of them.
                alignLeftTop.IsChecked     = false;
                alignTop.IsChecked         = false;
                alignRightTop.IsChecked    = false;
                alignLeft.IsChecked        = false;
                alignCenter.IsChecked      = false;
                alignRight.IsChecked       = false;
                alignLeftBottom.IsChecked  = false;
                alignBottom.IsChecked      = false;
                alignRightBottom.IsChecked = false;

                (sender as Button).IsChecked = true;
                // Focus returns to the editor view only when the run reports success (true).
                if (LanneliaApp.ActorManager.Run(parent, null))
                    LanneliaApp.Instance.Current.SetFocusEditorView();
            }

            public void tileSpin_Commanding(object sender, EventArgs e)
            {
                // When the sender is a spin, IsFocusToMain is cleared on the parent's command
                // before the run, matching the gradient spins' handling.
                if (sender is Spin && parent != null && parent.CommandRef != null)
                    (parent.CommandRef as LanneliaCommand).IsFocusToMain = false;
                LanneliaApp.ActorManager.Run(parent, null);
            }

            /// <summary>
            /// The symmetry combo, like the alignment buttons, returns focus to the editor only
            /// after a successful run.
            /// </summary>
            public void tileSymmetryCombo_Commanding(object sender, EventArgs e)
            {
                if (LanneliaApp.ActorManager.Run(parent, null))
                    LanneliaApp.Instance.Current.SetFocusEditorView();
            }
        }

        /// <summary>
        /// Ties one gradient tab's widgets together. The slider and the stops combo share one
        /// selected stop index, and the editors show that stop. Edits write back into the array
        /// from GetGradientStops, then the slider is run through ActorManager. There are seven
        /// instances, one per gradient tab.
        /// </summary>
        class GradientControlSet
        {
            public GradationSlider gradationSlider;
            public Combo           gradientStopsCombo;
            public Spin            gradientPositionSpin;
            public ColorButton     gradientColorButton;
            public ColorPicker     gradientColorPicker;
            public Slider          gradientTransparancySlider;
            public Spin            gradientTransparancySpin;
            public Button          gradientAddStop;
            public Button          gradientDeleteStop;

            /// <summary>
            /// Copies the chosen stop into the editors: its position as a percentage, its color
            /// into both the button and the picker, and its alpha into the slider.
            /// </summary>
            private void UpdateControls(int stopIndex)
            {
                // With no stop selected (an empty stop list) the editors keep what they show.
                GradientStopData[] gradientStops = gradationSlider.GetGradientStops();
                if (!IsStop(gradientStops, stopIndex))
                    return;
                GradientStopData gradientStopData = gradientStops[stopIndex];
                // Stop offsets are fractions and the spin shows percent. For example, an offset of
                // 0.25 shows as 25.
                gradientPositionSpin.Value        = gradientStopData.Offset * 100;
                gradientColorButton.ColorInfo     = gradientStopData.ColorInfo;
                gradientColorPicker.CurrentColor  = gradientStopData.ColorInfo;
                gradientTransparancySlider.Value  = gradientStopData.Alpha;
                // The spin copies the slider's value rather than reading Alpha again, so it shows
                // what the slider holds.
                gradientTransparancySpin.Value    = gradientTransparancySlider.Value;
            }

            /// <summary>
            /// Whether index picks one of the stops: the stops combo, which the gradient panel's
            /// updater fills with the brush's stops, selects none (-1) while it is empty.
            /// </summary>
            private static bool IsStop(GradientStopData[] stops, int index)
            {
                return stops != null && index >= 0 && index < stops.Length;
            }

            /// <summary>
            /// Mirrors the slider's selected stop into the combo before refreshing the editors.
            /// This keeps the combo index that the edit handlers read current.
            /// </summary>
            public void gradationSlider_SelectionChanged(object sender, RoutedEventArgs e)
            {
                gradientStopsCombo.SelectedIndex = gradationSlider.GetSelectedGradientStopIndex();
                UpdateControls(gradationSlider.GetSelectedGradientStopIndex());
            }

            /// <summary>
            /// Works in the opposite direction to gradationSlider_SelectionChanged: the combo's
            /// choice goes into the slider, focus moves to the editor view, and then the editors
            /// show the chosen stop.
            /// </summary>
            public void gradientStopsCombo_Commanding(object sender, EventArgs e)
            {
                gradationSlider.SetSelectedGradientStopIndex(gradientStopsCombo.SelectedIndex);
                LanneliaApp.Instance.Current.SetFocusEditorView();
                UpdateControls(gradientStopsCombo.SelectedIndex);
            }

            public void gradientPositionSpin_Commanding(object sender, EventArgs e)
            {
                // The spin value is a percentage and is divided by 100 below, so 40 stores an
                // offset of 0.4.
                double offset = gradientPositionSpin.Value;                

                // The stop edited is the one the combo selects, which the two selection handlers
                // keep in step with the slider.
                int selectedIndex = gradientStopsCombo.SelectedIndex;
                GradientStopData[] gradientStops = gradationSlider.GetGradientStops();
                if (!IsStop(gradientStops, selectedIndex))
                    return;
                GradientStopData gradientStopData = gradientStops[selectedIndex];
                gradientStopData.Offset = offset / 100;
                // Writing the modified stop back matters when GradientStopData is a value type. In
                // that case the local is a copy, and without this line the array would keep the
                // old stop.
                gradientStops[selectedIndex] = gradientStopData;

                // This keeps focus in the spin while typing. The slider's command reference is
                // assumed to be a LanneliaCommand.
                if (sender is Spin && gradationSlider.CommandRef != null)
                    (gradationSlider.CommandRef as LanneliaCommand).IsFocusToMain = false;
                // The slider is run whichever control raised the edit; the focus flag set above is
                // on the slider's CommandRef.
                LanneliaApp.ActorManager.Run(gradationSlider, null);

            }


            /// <summary>
            /// Color edits use the same read-modify-write as the position spin, but no focus flag
            /// is touched here.
            /// </summary>
            public void gradientColorPicker_CurrentColorChanged(object sender, EventArgs e)
            {
                ColorInfo currentColor            = gradientColorPicker.CurrentColor;
                int selectedIndex                 = gradientStopsCombo.SelectedIndex;
                GradientStopData[] gradientStops  = gradationSlider.GetGradientStops();
                if (!IsStop(gradientStops, selectedIndex))
                    return;
                GradientStopData gradientStopData = gradientStops[selectedIndex];

                gradientStopData.ColorInfo        = currentColor;
                gradientStops[selectedIndex]      = gradientStopData;

                LanneliaApp.ActorManager.Run(gradationSlider, null);
            }

            /// <summary>
            /// The slider and the spin each write their own value into the same stop's Alpha; only
            /// the spin handler clears IsFocusToMain.
            /// </summary>
            public void gradientTransparancySlider_Commanding(object sender, EventArgs e)
            {
                double transparency               = gradientTransparancySlider.Value;
                int selectedIndex                 = gradientStopsCombo.SelectedIndex;
                GradientStopData[] gradientStops  = gradationSlider.GetGradientStops();
                if (!IsStop(gradientStops, selectedIndex))
                    return;
                GradientStopData gradientStopData = gradientStops[selectedIndex];
                // Alpha is a float, so the slider's double is narrowed.
                gradientStopData.Alpha            = (float)transparency;
                gradientStops[selectedIndex]      = gradientStopData;

                LanneliaApp.ActorManager.Run(gradationSlider, null);
            }

            public void gradientTransparancySpin_Commanding(object sender, EventArgs e)
            {
                double transparency               = gradientTransparancySpin.Value;
                int selectedIndex                 = gradientStopsCombo.SelectedIndex;
                GradientStopData[] gradientStops  = gradationSlider.GetGradientStops();
                if (!IsStop(gradientStops, selectedIndex))
                    return;
                GradientStopData gradientStopData = gradientStops[selectedIndex];
                gradientStopData.Alpha            = (float)transparency;
                gradientStops[selectedIndex]      = gradientStopData;

                // Same focus rule as the position spin: a Spin sender keeps focus from moving to
                // the main view.
                if (sender is Spin && gradationSlider.CommandRef != null)
                    (gradationSlider.CommandRef as LanneliaCommand).IsFocusToMain = false;
                LanneliaApp.ActorManager.Run(gradationSlider, null);
            }

            /// <summary>
            /// Acts only for a Button sender. The slider changes its own stop list, and the run
            /// then applies it; which stop is added is up to the slider.
            /// </summary>
            public void gradientAddStopButton_Commanding(object sender, EventArgs e)
            {
                if (sender is Button)
                {
                    gradationSlider.AddGradientStop();
                    LanneliaApp.ActorManager.Run(gradationSlider, null);
                }
            }

            /// <summary>
            /// Mirrors the add handler, calling RemoveGradientStop instead.
            /// </summary>
            public void gradientDeleteStopButton_Commanding(object sender, EventArgs e)
            {
                if (sender is Button)
                {
                    gradationSlider.RemoveGradientStop();
                    LanneliaApp.ActorManager.Run(gradationSlider, null);
                }
            }
        }

        #endregion

        /// <summary>
        /// One set per gradient tab. Each is bound to its tab's widgets by InitControls and
        /// subscribed by InitGradientCtrlEvent when its owning tab is first initialized.
        /// </summary>
        private GradientControlSet m_FillGradientControlSet;
        private GradientControlSet m_OutlineGradientControlSet;
        private GradientControlSet m_TextGradientControlSet;
        private GradientControlSet m_TextOutlineGradientControlSet;
        private GradientControlSet m_BackgroundGradientControlSet;
        private GradientControlSet m_MarkerFillGradientControlSet;
        private GradientControlSet m_MarkerOutlineGradientControlSet;

        /// <summary>
        /// Image fill widgets come in pairs per context (shape fill, marker, text, background): an
        /// offset set for stretch mode and a tile set. The matching tile check chooses between them
        /// through SetTileCommand.
        /// </summary>
        private OffsetRectControlSet m_ImageOffsetRectControlSet;
        private TileControlSet       m_ImageTileControlSet;

        private OffsetRectControlSet m_MarkerImageOffsetRectControlSet;
        private TileControlSet       m_MarkerImageTileControlSet;
        /// <summary>
        /// Each image tab's tile style check has the same Id, IDC_ImageBrushTileStyle, but each is
        /// stored separately and gets its own handler, so it runs its own pair of sets.
        /// </summary>
        private Check                m_MarkerTileCheck;

        private Check                m_TileCheck;

        private OffsetRectControlSet m_TextImageOffsetRectControlSet;
        private TileControlSet       m_TextImageTileControlSet;
        private Check                m_TextTileCheck;

        private OffsetRectControlSet m_BackgroundOffsetRectControlSet;
        private TileControlSet       m_BackgroundTileControlSet;
        private Check                m_BackgroundTileCheck;

        /// <summary>
        /// Brightness, contrast and watermark widgets of the picture tab, bound when the
        /// IDC_Picture tab is first initialized.
        /// </summary>
        private WaterMarkControlSet  m_WaterMarkControlSet;

        /// <summary>
        /// One flag per lazily wired tab. Once a flag is set, the matching Init code returns early,
        /// so the tab's handlers are subscribed once and repeated updates add no duplicate
        /// subscriptions.
        /// </summary>
        private bool IsInitBackgroundTab        { get; set; }
        private bool IsInitDrawProperty         { get; set; }
        private bool IsInitTextProperty         { get; set; }
        private bool IsInitPictureProperty      { get; set; }
        private bool IsInitChartSeriesProperty  { get; set; }
        private bool IsInitDiagramTextProperty  { get; set; }

        /// <summary>
        /// Passes the application's control engine to the base. The flags are cleared here and
        /// again in OnInitialized.
        /// </summary>
        public ObjectPropertyWS() : base(LanneliaApp.ControlEngine)
        {
            Initialized += OnInitialized;

            IsInitBackgroundTab       = false;
            IsInitDrawProperty        = false;
            IsInitTextProperty        = false;
            IsInitPictureProperty     = false;
            IsInitChartSeriesProperty = false;
            IsInitDiagramTextProperty = false;
        }

        /// <summary>
        /// Recreates every control set and clears every flag, so if Initialized fires again, each
        /// tab is found and wired afresh on its next visit.
        /// </summary>
        private void OnInitialized(object sender, EventArgs e)
        {
            IsInitBackgroundTab       = false;
            IsInitDrawProperty        = false;
            IsInitTextProperty        = false;
            IsInitPictureProperty     = false;
            IsInitChartSeriesProperty = false;
            IsInitDiagramTextProperty = false;

            m_FillGradientControlSet            = new GradientControlSet();
            m_OutlineGradientControlSet         = new GradientControlSet();
            m_TextGradientControlSet            = new GradientControlSet();
            m_TextOutlineGradientControlSet     = new GradientControlSet();
            m_BackgroundGradientControlSet      = new GradientControlSet();
            m_MarkerFillGradientControlSet      = new GradientControlSet();
            m_MarkerOutlineGradientControlSet   = new GradientControlSet();

            m_ImageOffsetRectControlSet         = new OffsetRectControlSet();
            m_ImageTileControlSet               = new TileControlSet();

            m_TextImageOffsetRectControlSet     = new OffsetRectControlSet();
            m_TextImageTileControlSet           = new TileControlSet();

            m_BackgroundOffsetRectControlSet    = new OffsetRectControlSet();
            m_BackgroundTileControlSet          = new TileControlSet();

            m_MarkerImageOffsetRectControlSet   = new OffsetRectControlSet();
            m_MarkerImageTileControlSet         = new TileControlSet();

            m_WaterMarkControlSet               = new WaterMarkControlSet();
        }

        /// <summary>
        /// Only the shape fill check returns focus to the editor view after a successful run; the
        /// text, background and marker checks ignore the result.
        /// </summary>
        void m_TileCheck_Commanding(object sender, EventArgs e)
        {
            if (SetTileCommand(m_TileCheck.IsChecked, m_ImageTileControlSet, m_ImageOffsetRectControlSet))
                LanneliaApp.Instance.Current.SetFocusEditorView();
        }

        void m_TextTileCheck_Commanding(object sender, EventArgs e)
        {
            SetTileCommand(m_TextTileCheck.IsChecked, m_TextImageTileControlSet, m_TextImageOffsetRectControlSet);
        }

        void m_BackgroundTileCheck_Commanding(object sender, EventArgs e)
        {
            SetTileCommand(m_BackgroundTileCheck.IsChecked, m_BackgroundTileControlSet, m_BackgroundOffsetRectControlSet);
        }

        void m_MarkerTileCheck_Commanding(object sender, EventArgs e)
        {
            SetTileCommand(m_MarkerTileCheck.IsChecked, m_MarkerImageTileControlSet, m_MarkerImageOffsetRectControlSet);
        }

        /// <summary>
        /// Skips all work while the panel is hidden, when there is no current frame or frame
        /// window, or while the frame window holds an update lock. The base update runs only after
        /// UpdateItem.
        /// </summary>
        public override void Update(int flag)
        {
            if (Visibility != HsIDF.AttrType.Visibility.Visible)
                return;

            var curFrame = LanneliaApp.Instance.Current;
            if (curFrame == null)
                return;

            if (curFrame.FrameWindow == null)
                return;

            if (curFrame.FrameWindow.IsUpdateLock)
                return;

            // The selection count and ink state decide which group of views UpdateItem shows.
            int selectShapeCount = curFrame.GetSelectShapeCount();
            bool isInk           = curFrame.IsInk();
            UpdateItem(selectShapeCount, isInk);

            base.Update(flag);
        }

        /// <summary>
        /// Falls back to the background caption when there is no frame or the frame has no UI
        /// helper, so a caption is set even when the selection can't be read.
        /// </summary>
        public override void UpdateCaption()
        {
            var curFrame = LanneliaApp.Instance.Current;
            if (curFrame == null)
            {
                Caption = LanneliaApp.ControlEngine.StringManager.GetString("IDS_BackgroundDlg", false);
                return;
            }               

            if (curFrame.GetUIHelper() == null)
            {
                Caption = LanneliaApp.ControlEngine.StringManager.GetString("IDS_BackgroundDlg", false);
                return;
            }

            // With a frame and a helper, the caption follows the same order as UpdateItem: ink
            // first, then selection, then background.
            int selectShapeCount = curFrame.GetSelectShapeCount();
            bool isInk           = curFrame.IsInk();

            UpdateCaption(selectShapeCount, isInk);
        }

        /// <summary>
        /// Shows one property group and collapses the others. Ink takes priority over a shape
        /// selection, and with neither the two background views show. Example: isInk false with
        /// selectShapeCount 2 shows IDC_ShapeProperty; a count of 0 shows the background views
        /// instead.
        /// </summary>
        public void UpdateItem(int selectShapeCount, bool isInk)
        {
            // This checks VisibilityStatus, while Update checks Visibility.
            if (VisibilityStatus != HsIDF.AttrType.Visibility.Visible)
                return;

            // Any of these views may be absent; every use below is null-checked, so a missing view
            // doesn't stop the others from switching.
            HsIDF.ITalretecView shapeProp   = Find("IDC_ShapeProperty", false);
            HsIDF.ITalretecView bkProp      = Find("IDC_BackgroundProperty", false);
            HsIDF.ITalretecView bkPropLinear= Find("IDC_BackgroundPropertyLinear", false);
            HsIDF.ITalretecView inkProp     = Find("IDC_InkProperty", false);
            // The caption is set before the Workspace checks, so it changes even when the method
            // returns early below.
            UpdateCaption(selectShapeCount, isInk);

            if (isInk)
            {
                if (Workspace == null)
                    return;

                // A view's Update(-1) runs only when it turns from hidden to visible; a view that
                // is already visible is not refreshed here.
                if (inkProp != null &&  inkProp.Visibility != HsIDF.AttrType.Visibility.Visible)
                {
                    inkProp.Visibility = HsIDF.AttrType.Visibility.Visible;
                    inkProp.Update(-1);
                }
                if (shapeProp != null)
                    shapeProp.Visibility = HsIDF.AttrType.Visibility.Collapsed;

                if (bkProp != null)
                    bkProp.Visibility = HsIDF.AttrType.Visibility.Collapsed;

                if (bkPropLinear != null)
                    bkPropLinear.Visibility = HsIDF.AttrType.Visibility.Collapsed;
            }
            else
            {
                if (selectShapeCount > 0)
                {
                    if (Workspace == null)
                        return;

                    // Only the currently selected shape tab is initialized; other tabs are wired
                    // when they are selected and this runs again. If shapeProp is not a Tab, no
                    // tab is initialized.
                    var tabCtl = shapeProp as Talretec.Controls.Widgets.Tab;
                    if (tabCtl != null)
                        InitShapeTabItem(tabCtl.SelectedTabItem);

                    if (shapeProp != null && shapeProp.Visibility != HsIDF.AttrType.Visibility.Visible)
                    {
                        shapeProp.Visibility = HsIDF.AttrType.Visibility.Visible;
                        shapeProp.Update(-1);
                    }
                    if (bkProp != null)
                        bkProp.Visibility = HsIDF.AttrType.Visibility.Collapsed;

                    if (bkPropLinear != null)
                        bkPropLinear.Visibility = HsIDF.AttrType.Visibility.Collapsed;

                    if (inkProp != null)
                        inkProp.Visibility = HsIDF.AttrType.Visibility.Collapsed;
                }
                else
                {
                    if (Workspace == null)
                        return;

                    // Background tabs are wired on the first update with no selection and no ink.
                    InitBackgroundTabItem();

                    if (shapeProp != null)
                        shapeProp.Visibility = HsIDF.AttrType.Visibility.Collapsed;

                    if (bkProp != null && bkProp.Visibility != HsIDF.AttrType.Visibility.Visible)
                    {
                        bkProp.Visibility = HsIDF.AttrType.Visibility.Visible;
                        bkProp.Update(-1);
                    }
                    // The two background views are shown and refreshed independently of each
                    // other.
                    if (bkPropLinear != null && bkPropLinear.Visibility != HsIDF.AttrType.Visibility.Visible)
                    {
                        bkPropLinear.Visibility = HsIDF.AttrType.Visibility.Visible;
                        bkPropLinear.Update(-1);
                    }
                    if (inkProp != null)
                        inkProp.Visibility = HsIDF.AttrType.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Binds a gradient set's fields to the widgets found under tabItem by Id. A widget that is
        /// missing or of another type leaves its field null. Events are attached separately, by
        /// InitGradientCtrlEvent.
        /// </summary>
        private void InitControls(TabItem tabItem, GradientControlSet controlSet)
        {
            if (controlSet == null)
                return;

            GradationSlider gradationSlider                 = tabItem.Find("IDC_GradationSlider", true) as GradationSlider;
            Combo           gradientStopsCombo              = tabItem.Find("IDC_GradationStopsCombo", true) as Combo;
            Spin            gradientPositionSpin            = tabItem.Find("IDC_GradationPosition", true) as Spin;
            ColorButton     gradientColorButton             = tabItem.Find("IDC_GradationStopColor", true) as ColorButton;
            ColorPicker     gradientColorPicker             = tabItem.Find("IDC_GradationStopColorPicker", true) as ColorPicker;
            Slider          gradientTransparancySlider      = tabItem.Find("IDC_GradientStopTransparencySlider", true) as Slider;
            Spin            gradientTransparancySpin        = tabItem.Find("IDC_GradientStopTransparencySpin", true) as Spin;
            Button          gradientAddStop                 = tabItem.Find("IDC_GradationAddStop", true) as Button;
            Button          gradientDeleteStop              = tabItem.Find("IDC_GradationDeleteStop", true) as Button;

            controlSet.gradationSlider                      = gradationSlider;
            controlSet.gradientStopsCombo                   = gradientStopsCombo;
            controlSet.gradientPositionSpin                 = gradientPositionSpin;
            controlSet.gradientColorButton                  = gradientColorButton;
            controlSet.gradientColorPicker                  = gradientColorPicker;
            controlSet.gradientTransparancySlider           = gradientTransparancySlider;
            controlSet.gradientTransparancySpin             = gradientTransparancySpin;
            controlSet.gradientAddStop                      = gradientAddStop;
            controlSet.gradientDeleteStop                   = gradientDeleteStop;
        }

        /// <summary>
        /// Wires the background gradient tab and the background fill image tab once. The image tab
        /// and its tile check are optional, but the gradient set is subscribed whether or not the
        /// image tab exists.
        /// </summary>
        private void InitBackgroundTabItem()
        {
            if (IsInitBackgroundTab)
                return;

            TabItem bgGrdTabItem  = this.Find("IDC_BackgroundGradationTabItem", true) as TabItem;
            InitControls(bgGrdTabItem, m_BackgroundGradientControlSet);

            TabItem bgFillImgTabItem = this.Find("IDC_BackgroundFillImageTabItem", true) as TabItem;
            if (bgFillImgTabItem != null)
            {
                InitImageTab(bgFillImgTabItem, m_BackgroundOffsetRectControlSet, m_BackgroundTileControlSet);
                m_BackgroundTileCheck = (bgFillImgTabItem.Find("IDC_ImageBrushTileStyle", true) as Check);
                if (m_BackgroundTileCheck != null)
                    m_BackgroundTileCheck.Commanding += new EventHandler(m_BackgroundTileCheck_Commanding);
            }


            InitGradientCtrlEvent(m_BackgroundGradientControlSet);

            // The flag is set last, so if a step above throws, the next update tries the whole tab
            // again.
            IsInitBackgroundTab = true;
        }

        /// <summary>
        /// Wires the given shape tab according to its Id, once for each kind of tab. An unknown Id
        /// does nothing and changes no flag.
        /// </summary>
        private void InitShapeTabItem(TabItem tabItem)
        {
            if (tabItem == null)
                return;

            string tabItemId      = tabItem.Id;
            TabItem fillGrdTabItem;
            TabItem otlGrdTabItem;
            TabItem fillImgTabItem;
            switch (tabItemId)
            {
                // Drawing tab: fill and outline gradients, plus the fill image tab and its tile
                // check.
                case "IDC_DrawingProperty":
                    if (IsInitDrawProperty)
                        return;

                    fillGrdTabItem  = tabItem.Find("IDC_FillGradationTabItem", true) as TabItem;
                    InitControls(fillGrdTabItem, m_FillGradientControlSet);

                    otlGrdTabItem   = tabItem.Find("IDC_OutlineGradationTabItem", true) as TabItem;
                    InitControls(otlGrdTabItem, m_OutlineGradientControlSet);

                    fillImgTabItem  = tabItem.Find("IDC_FillImageTabItem", true) as TabItem;
                    if (fillImgTabItem != null)
                    {
                        InitImageTab(fillImgTabItem, m_ImageOffsetRectControlSet, m_ImageTileControlSet);
                        m_TileCheck = (fillImgTabItem.Find("IDC_ImageBrushTileStyle", true) as Check);
                        if (m_TileCheck != null)
                            m_TileCheck.Commanding += new EventHandler(m_TileCheck_Commanding);
                    }
                    InitGradientCtrlEvent(m_FillGradientControlSet);
                    InitGradientCtrlEvent(m_OutlineGradientControlSet);

                    IsInitDrawProperty = true;
                    break;

                case "IDC_TextProperty":
                    if (IsInitTextProperty)
                        return;

                    // The text gradient tabs are searched from this panel, while the text fill
                    // image tab is searched inside tabItem.
                    TabItem grdTabItem     = this.Find("IDC_TextGradationTabItem", true) as TabItem;
                    InitControls(grdTabItem, m_TextGradientControlSet);

                    TabItem otlGrdTabItem2 = this.Find("IDC_TextOutlineGradationTabItem", true) as TabItem;
                    InitControls(otlGrdTabItem2, m_TextOutlineGradientControlSet);

                    TabItem fillImgTabItem2 = tabItem.Find("IDC_TextFillImageTabItem", true) as TabItem;
                    if (fillImgTabItem2 != null)
                    {
                        InitImageTab(fillImgTabItem2, m_TextImageOffsetRectControlSet, m_TextImageTileControlSet);
                        m_TextTileCheck = (fillImgTabItem2.Find("IDC_ImageBrushTileStyle", true) as Check);
                        if (m_TextTileCheck != null)
                            m_TextTileCheck.Commanding += new EventHandler(m_TextTileCheck_Commanding);
                    }

                    InitGradientCtrlEvent(m_TextGradientControlSet);
                    InitGradientCtrlEvent(m_TextOutlineGradientControlSet);

                    IsInitTextProperty = true;
                    break;

                case "IDC_Picture":
                    if (IsInitPictureProperty)
                        return;

                    // Unlike the other cases, the picture handler panel and its five widgets are
                    // used without null checks, so all of them must exist in the layout.
                    var picProp = this.Find("IDC_PictureHandler", true) as Talretec.Controls.Panels.Panel;
                    m_WaterMarkControlSet.brightnessSlider = picProp.Find("IDC_BrightnessSlider", true) as Slider;
                    m_WaterMarkControlSet.brightnessSpin = picProp.Find("IDC_BrightnessSpin", true) as Spin;
                    m_WaterMarkControlSet.contrastSlider= picProp.Find("IDC_ContrastSlider", true) as Slider;
                    m_WaterMarkControlSet.contrastSpin = picProp.Find("IDC_ContrastSpin", true) as Spin;
                    m_WaterMarkControlSet.watermarkEffect = picProp.Find("IDC_WaterMark", true) as Check;

                    // All five widgets, the check included, share one handler, which recomputes
                    // the check from the two slider values.
                    m_WaterMarkControlSet.brightnessSlider.Commanding += new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);
                    m_WaterMarkControlSet.brightnessSpin.Commanding += new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);
                    m_WaterMarkControlSet.contrastSlider.Commanding += new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);
                    m_WaterMarkControlSet.contrastSpin.Commanding += new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);
                    m_WaterMarkControlSet.watermarkEffect.Commanding += new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);

                    IsInitPictureProperty = true;
                    break;

                // Chart series tab: marker fill and outline gradients plus the marker image tab,
                // following the same pattern as the drawing tab.
                case "IDC_SeriesOption":
                    if (IsInitChartSeriesProperty)
                        return;

                    var markerFillGrdTabItem = tabItem.Find("IDC_MarkerFillGradationTabItem", true) as TabItem;
                    InitControls(markerFillGrdTabItem, m_MarkerFillGradientControlSet);
                    var markerOutlineGrdTabItem = tabItem.Find("IDC_MarkerOutlineGradationTabItem", true) as TabItem;
                    InitControls(markerOutlineGrdTabItem, m_MarkerOutlineGradientControlSet);
                    var markerFillImgTabItem = tabItem.Find("IDC_MarkerFillImageTabItem", true) as TabItem;
                    if (markerFillImgTabItem != null)
                    {
                        InitImageTab(markerFillImgTabItem, m_MarkerImageOffsetRectControlSet, m_MarkerImageTileControlSet);
                        m_MarkerTileCheck = (markerFillImgTabItem.Find("IDC_ImageBrushTileStyle", true) as Check);
                        if (m_MarkerTileCheck != null)
                            m_MarkerTileCheck.Commanding += new EventHandler(m_MarkerTileCheck_Commanding);
                    }
                    InitGradientCtrlEvent(m_MarkerFillGradientControlSet);
                    InitGradientCtrlEvent(m_MarkerOutlineGradientControlSet);

                    IsInitChartSeriesProperty = true;
                    break;

                // The diagram text tab needs no wiring; only its flag is set.
                case "IDC_DiagramText":
                    if (IsInitDiagramTextProperty)
                        return;

                    IsInitDiagramTextProperty = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Finds the stretch and tile panels inside an image tab and, for each panel found, binds
        /// and subscribes its widgets. A missing panel leaves its set's widgets unset. A panel that
        /// is present needs all of its widgets, since they are subscribed without null checks.
        /// </summary>
        private void InitImageTab(TabItem imageTabItem, OffsetRectControlSet offsetRectControlSet, TileControlSet tileControlSet)
        {
            if (imageTabItem == null)
                return;

            // The stretch panel becomes the set's parent, the widget that offsetSpin_Commanding
            // and SetTileCommand run.
            offsetRectControlSet.parent = imageTabItem.Find("IDC_StretchWidgetSet", true) as Talretec.Controls.Panels.Linear;
            if (offsetRectControlSet.parent != null)
            {
                offsetRectControlSet.left   = offsetRectControlSet.parent.Find("IDC_StretchLeft", true) as Talretec.Controls.Widgets.Spin;
                offsetRectControlSet.right  = offsetRectControlSet.parent.Find("IDC_StretchRight", true) as Talretec.Controls.Widgets.Spin;
                offsetRectControlSet.top    = offsetRectControlSet.parent.Find("IDC_StretchTop", true) as Talretec.Controls.Widgets.Spin;
                offsetRectControlSet.bottom = offsetRectControlSet.parent.Find("IDC_StretchBottom", true) as Talretec.Controls.Widgets.Spin;

                offsetRectControlSet.left.Commanding += new EventHandler(offsetRectControlSet.offsetSpin_Commanding);
                offsetRectControlSet.right.Commanding += new EventHandler(offsetRectControlSet.offsetSpin_Commanding);
                offsetRectControlSet.top.Commanding += new EventHandler(offsetRectControlSet.offsetSpin_Commanding);
                offsetRectControlSet.bottom.Commanding += new EventHandler(offsetRectControlSet.offsetSpin_Commanding);
            }

            tileControlSet.parent = imageTabItem.Find("IDC_TileWidgetSet", true) as Talretec.Controls.Panels.Linear;
            if (tileControlSet.parent != null)
            {
                tileControlSet.alignLeftTop     = tileControlSet.parent.Find("IDC_TileLeftTop", true) as Talretec.Controls.Widgets.Button;
                tileControlSet.alignTop         = tileControlSet.parent.Find("IDC_TileTop", true) as Talretec.Controls.Widgets.Button;
                tileControlSet.alignRightTop    = tileControlSet.parent.Find("IDC_TileRightTop", true) as Talretec.Controls.Widgets.Button;
                tileControlSet.alignLeft        = tileControlSet.parent.Find("IDC_TileLeft", true) as Talretec.Controls.Widgets.Button;
                tileControlSet.alignCenter      = tileControlSet.parent.Find("IDC_TileCenter", true) as Talretec.Controls.Widgets.Button;
                tileControlSet.alignRight       = tileControlSet.parent.Find("IDC_TileRight", true) as Talretec.Controls.Widgets.Button;
                tileControlSet.alignLeftBottom  = tileControlSet.parent.Find("IDC_TileLeftBottom", true) as Talretec.Controls.Widgets.Button;
                tileControlSet.alignBottom      = tileControlSet.parent.Find("IDC_TileBottom", true) as Talretec.Controls.Widgets.Button;
                tileControlSet.alignRightBottom = tileControlSet.parent.Find("IDC_TileRightBottom", true) as Talretec.Controls.Widgets.Button;

                tileControlSet.offsetX          = tileControlSet.parent.Find("IDC_TileOffsetX", true) as Talretec.Controls.Widgets.Spin;
                tileControlSet.offsetY          = tileControlSet.parent.Find("IDC_TileOffsetY", true) as Talretec.Controls.Widgets.Spin;
                tileControlSet.scaleX           = tileControlSet.parent.Find("IDC_TileScaleX", true) as Talretec.Controls.Widgets.Spin;
                tileControlSet.scaleY           = tileControlSet.parent.Find("IDC_TileScaleY", true) as Talretec.Controls.Widgets.Spin;
                tileControlSet.tileSymmetry     = tileControlSet.parent.Find("IDC_TileSymmetry", true) as Talretec.Controls.Widgets.Combo;

                // Every alignment button shares tileAlignButton_Commanding, which keeps exactly
                // one button checked.
                tileControlSet.alignLeftTop.Commanding     += new EventHandler(tileControlSet.tileAlignButton_Commanding);
                tileControlSet.alignTop.Commanding         += new EventHandler(tileControlSet.tileAlignButton_Commanding);
                tileControlSet.alignRightTop.Commanding    += new EventHandler(tileControlSet.tileAlignButton_Commanding);
                tileControlSet.alignLeft.Commanding        += new EventHandler(tileControlSet.tileAlignButton_Commanding);
                tileControlSet.alignCenter.Commanding      += new EventHandler(tileControlSet.tileAlignButton_Commanding);
                tileControlSet.alignRight.Commanding       += new EventHandler(tileControlSet.tileAlignButton_Commanding);
                tileControlSet.alignLeftBottom.Commanding  += new EventHandler(tileControlSet.tileAlignButton_Commanding);
                tileControlSet.alignBottom.Commanding      += new EventHandler(tileControlSet.tileAlignButton_Commanding);
                tileControlSet.alignRightBottom.Commanding += new EventHandler(tileControlSet.tileAlignButton_Commanding);

                // The offset and scale spins share tileSpin_Commanding; the symmetry combo has its
                // own handler, which refocuses the editor.
                tileControlSet.offsetX.Commanding          += new EventHandler(tileControlSet.tileSpin_Commanding);
                tileControlSet.offsetY.Commanding          += new EventHandler(tileControlSet.tileSpin_Commanding);
                tileControlSet.scaleX.Commanding           += new EventHandler(tileControlSet.tileSpin_Commanding);
                tileControlSet.scaleY.Commanding           += new EventHandler(tileControlSet.tileSpin_Commanding);
                tileControlSet.tileSymmetry.Commanding     += new EventHandler(tileControlSet.tileSymmetryCombo_Commanding);
            }
        }

        /// <summary>
        /// Subscribes one set's handlers. InitControls must have run first for the same set, since
        /// every widget is dereferenced here. The color button gets no handler and only displays
        /// the stop color that UpdateControls writes.
        /// </summary>
        private void InitGradientCtrlEvent(GradientControlSet controlSet)
        {
            controlSet.gradationSlider.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(controlSet.gradationSlider_SelectionChanged);
            controlSet.gradientStopsCombo.Commanding += new EventHandler(controlSet.gradientStopsCombo_Commanding);
            controlSet.gradientPositionSpin.Commanding += new EventHandler(controlSet.gradientPositionSpin_Commanding);
            controlSet.gradientColorPicker.CurrentColorChanged += new EventHandler(controlSet.gradientColorPicker_CurrentColorChanged);
            controlSet.gradientTransparancySlider.Commanding += new EventHandler(controlSet.gradientTransparancySlider_Commanding);
            controlSet.gradientTransparancySpin.Commanding += new EventHandler(controlSet.gradientTransparancySpin_Commanding);
            controlSet.gradientAddStop.Commanding += new EventHandler(controlSet.gradientAddStopButton_Commanding);
            controlSet.gradientDeleteStop.Commanding += new EventHandler(controlSet.gradientDeleteStopButton_Commanding);
        }

        /// <summary>
        /// Chooses the caption string for a state. Example: IsInk false with a count of 0 gives
        /// IDS_BackgroundDlg, and IsInk true gives IDS_InkProperty whatever the count.
        /// </summary>
        private void UpdateCaption(int selectShapeCount, bool IsInk)
        {
            if (IsInk)
                Caption = LanneliaApp.ControlEngine.StringManager.GetString("IDS_InkProperty", false);
            else
            {
                if (selectShapeCount > 0)
                    Caption = LanneliaApp.ControlEngine.StringManager.GetString("IDS_ObjectPropertyDlg", false);
                else
                    Caption = LanneliaApp.ControlEngine.StringManager.GetString("IDS_BackgroundDlg", false);                
            }
        }

        /// <summary>
        /// Runs one of two panels for a tile style check: the tile panel when isChecked is true,
        /// otherwise the stretch offset panel, which also covers null. Returns false without
        /// running when either set is null; otherwise it returns the result of ActorManager.Run.
        /// </summary>
        private bool SetTileCommand(bool? isChecked, ControlBaseSet tileControlSet, ControlBaseSet offsetControlSet)
        {
            if (tileControlSet == null || offsetControlSet == null)
                return false;

            Widget abstractControlSet = null;
            if (isChecked == true)
                abstractControlSet = tileControlSet.parent;
            else
                abstractControlSet = offsetControlSet.parent;
            // A parent is null when InitImageTab didn't find its panel, and it is passed to Run as
            // it is.
            return LanneliaApp.ActorManager.Run(abstractControlSet, null);
        }
    }
}
