/*
 * Wires the gradient-editing tabs of an object property panel. Each tab's controls are located by
 * ID and grouped into a GradientControlSet, whose handlers keep the stop slider, the stop combo,
 * the position and transparency editors and the color controls pointing at the same gradient stop.
 * On initialization the sets are created, filled by InitControls from their tab items, and only
 * then given their handlers, because attaching a handler reads a looked-up control. Edits to
 * color, transparency or the number of stops change the slider's stop data and then pass the
 * slider to HwordApp.ActorManager.Run. Update reaches the base only while the panel is visible.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Panels;
using TalretecOfficeModule;

namespace Hword.Dlg
{
    partial class ObjectPropertyWS : WorkspaceItem
    {
        public partial class GradientControlSet
        {
            /// <summary>
            /// Filled by InitControls from controls found by ID. Any entry left null by a failed
            /// lookup or a control of the wrong type makes the matching handler subscription in
            /// OnInitialized throw NullReferenceException.
            /// </summary>
            public GradationSlider gradationSlider;
            public Combo gradientStopsCombo;
            public Spin gradientPositionSpin;
            public ColorButton gradientColorButton;
            public ColorPicker gradientColorPicker;
            public Slider gradientTransparancySlider;
            public Spin gradientTransparancySpin;
            public Button gradientAddStop;
            public Button gradientDeleteStop;

            /// <summary>
            /// Copies one stop into the editors. Offset is held as a fraction and shown as a
            /// percentage, so an offset of 0.25 puts 25 in the position spin. The color goes to
            /// both the button and the picker. The transparency spin copies the slider's value
            /// after it is assigned, not Alpha itself, so both controls show the same number.
            /// stopIndex must lie inside the stop array or the indexing throws
            /// IndexOutOfRangeException.
            /// </summary>
            private void UpdateControls(int stopIndex)
            {
                GradientStopData[] stops = gradationSlider.GetGradientStops();
                GradientStopData gsd = stops[stopIndex];

                gradientPositionSpin.Value = gsd.Offset * 100.0;
                gradientColorButton.ColorInfo = gsd.ColorInfo;
                gradientColorPicker.CurrentColor = gsd.ColorInfo;
                gradientTransparancySlider.Value = gsd.Alpha;
                gradientTransparancySpin.Value = gradientTransparancySlider.Value;
            }

            /// <summary>
            /// Selecting a stop on the slider moves the combo to the same index. This matters
            /// because the color and transparency handlers pick their stop from the combo's
            /// SelectedIndex. It then loads the editors from that stop.
            /// </summary>
            public void gradationSlider_SelectionChanged(object sender, System.Windows.RoutedEventArgs e)
            {
                gradientStopsCombo.SelectedIndex = gradationSlider.GetSelectedGradientStopIndex();
                UpdateControls(gradationSlider.GetSelectedGradientStopIndex());
            }

            /// <summary>
            /// Works in the opposite direction to the slider handler: a choice in the combo selects
            /// the same stop on the slider and loads its values.
            /// </summary>
            public void gradientStopsCombo_Commanding(object sender, EventArgs e)
            {
                gradationSlider.SetSelectedGradientStopIndex(gradientStopsCombo.SelectedIndex);
                UpdateControls(gradientStopsCombo.SelectedIndex);
            }

            /// <summary>
            /// Writes the picker's color into the stop selected in the combo. The stop is read into
            /// a local, changed and stored back into the array at the same index, so the edit goes
            /// through the array that GetGradientStops returned. The slider is then passed to
            /// ActorManager.Run. A combo index outside the array, such as -1 for no selection,
            /// makes the indexing throw.
            /// </summary>
            public void gradientColorPicker_CurrentColorChanged(object sender, EventArgs e)
            {
                Talretec.Controls.Widgets.ColorInfo colorInfo = gradientColorPicker.CurrentColor;
                int gradStopIndex = gradientStopsCombo.SelectedIndex;
                GradientStopData[] stops = gradationSlider.GetGradientStops();
                GradientStopData gsd = stops[gradStopIndex];
                gsd.ColorInfo = colorInfo;
                stops[gradStopIndex] = gsd;

                HwordApp.ActorManager.Run(gradationSlider, null);
            }

            /// <summary>
            /// Uses the same read, change and store pattern as the color handler, applied to Alpha.
            /// The slider's double value is narrowed to float, so a value such as 0.3 is stored as
            /// the nearest float.
            /// </summary>
            public void gradientTransparancySlider_Commanding(object sender, EventArgs e)
            {
                double transparantValue = gradientTransparancySlider.Value;
                int gradStopIndex = gradientStopsCombo.SelectedIndex;
                GradientStopData[] gsdArray = gradationSlider.GetGradientStops();
                GradientStopData gsd = gsdArray[gradStopIndex];
                gsd.Alpha = (float)transparantValue;
                gsdArray[gradStopIndex] = gsd;

                HwordApp.ActorManager.Run(gradationSlider, null);
            }

            /// <summary>
            /// The type check limits the action to events raised by a Button. Any other sender
            /// leaves the stops untouched and skips ActorManager.Run.
            /// </summary>
            public void gradientAddStopButton_Commanding(object sender, EventArgs e)
            {
                if (sender is Button)
                {
                    gradationSlider.AddGradientStop();

                    HwordApp.ActorManager.Run(gradationSlider, null);
                }
            }

            /// <summary>
            /// Uses the same Button-only guard as the add handler, but calls RemoveGradientStop
            /// before passing the slider to ActorManager.Run.
            /// </summary>
            public void gradientDeleteStopButton_Commanding(object sender, EventArgs e)
            {
                if (sender is Button)
                {
                    gradationSlider.RemoveGradientStop();

                    HwordApp.ActorManager.Run(gradationSlider, null);
                }
            }
        }

        /// <summary>
        /// Binds the panel to the application's control engine. All control lookups and handler
        /// wiring wait for the Initialized event.
        /// </summary>
        public ObjectPropertyWS()
            : base(HwordApp.ControlEngine)
        {
            Initialized += OnInitialized;
        }
        
        /// <summary>
        /// Holds one control set per gradient tab. They are created in OnInitialized, so they stay
        /// null until that event has run.
        /// </summary>
        GradientControlSet m_FillGradientControlSet;
        GradientControlSet m_OutlineGradientControlSet;
        GradientControlSet m_TextGradientControlSet;
        GradientControlSet m_TextOutlineGradientControlSet;

        /// <summary>
        /// Looks up the nine gradient controls inside the given tab by ID and stores them in the
        /// set whose tab ID matches tabItem.Id. Each lookup uses an as cast, so a missing control
        /// or one of another type becomes null. The ID checks are independent ifs, so a tab whose
        /// ID matches none of them has its controls looked up and then discarded. tabItem must be
        /// non-null, since Find is called on it before any check.
        /// </summary>
        private void InitControls(TabItem tabItem)
        {
            GradationSlider gradationSlider = tabItem.Find("IDC_GradationSlider", true) as GradationSlider;
            Combo gradientStopsCombo = tabItem.Find("IDC_GradationStopsCombo", true) as Combo;
            Spin gradientPositionSpin = tabItem.Find("IDC_GradationPosition", true) as Spin;
            ColorButton gradientColorButton = tabItem.Find("IDC_GradationStopColor", true) as ColorButton;
            ColorPicker gradientColorPicker = tabItem.Find("IDC_GradationStopColorPicker", true) as ColorPicker;
            Slider gradientTransparancySlider = tabItem.Find("IDC_GradientStopTransparencySlider", true) as Slider;
            Spin gradientTransparancySpin = tabItem.Find("IDC_GradientStopTransparencySpin", true) as Spin;
            Button gradientAddStop = tabItem.Find("IDC_GradationAddStop", true) as Button;
            Button gradientDeleteStop = tabItem.Find("IDC_GradationDeleteStop", true) as Button;

            if (tabItem.Id == "IDC_FillGradationTabItem")
            {
                m_FillGradientControlSet.gradationSlider = gradationSlider;
                m_FillGradientControlSet.gradientStopsCombo = gradientStopsCombo;
                m_FillGradientControlSet.gradientPositionSpin = gradientPositionSpin;
                m_FillGradientControlSet.gradientColorButton = gradientColorButton;
                m_FillGradientControlSet.gradientColorPicker = gradientColorPicker;
                m_FillGradientControlSet.gradientTransparancySlider = gradientTransparancySlider;
                m_FillGradientControlSet.gradientTransparancySpin = gradientTransparancySpin;
                m_FillGradientControlSet.gradientAddStop = gradientAddStop;
                m_FillGradientControlSet.gradientDeleteStop = gradientDeleteStop;
            }
            if (tabItem.Id == "IDC_OutlineGradationTabItem")
            {
                m_OutlineGradientControlSet.gradationSlider = gradationSlider;
                m_OutlineGradientControlSet.gradientStopsCombo = gradientStopsCombo;
                m_OutlineGradientControlSet.gradientPositionSpin = gradientPositionSpin;
                m_OutlineGradientControlSet.gradientColorButton = gradientColorButton;
                m_OutlineGradientControlSet.gradientColorPicker = gradientColorPicker;
                m_OutlineGradientControlSet.gradientTransparancySlider = gradientTransparancySlider;
                m_OutlineGradientControlSet.gradientTransparancySpin = gradientTransparancySpin;
                m_OutlineGradientControlSet.gradientAddStop = gradientAddStop;
                m_OutlineGradientControlSet.gradientDeleteStop = gradientDeleteStop;
            }
            if (tabItem.Id == "IDC_TextGradationTabItem")
            {
                m_TextGradientControlSet.gradationSlider = gradationSlider;
                m_TextGradientControlSet.gradientStopsCombo = gradientStopsCombo;
                m_TextGradientControlSet.gradientPositionSpin = gradientPositionSpin;
                m_TextGradientControlSet.gradientColorButton = gradientColorButton;
                m_TextGradientControlSet.gradientColorPicker = gradientColorPicker;
                m_TextGradientControlSet.gradientTransparancySlider = gradientTransparancySlider;
                m_TextGradientControlSet.gradientTransparancySpin = gradientTransparancySpin;
                m_TextGradientControlSet.gradientAddStop = gradientAddStop;
                m_TextGradientControlSet.gradientDeleteStop = gradientDeleteStop;

            }
            if (tabItem.Id == "IDC_TextOutlineGradationTabItem")
            {
                m_TextOutlineGradientControlSet.gradationSlider = gradationSlider;
                m_TextOutlineGradientControlSet.gradientStopsCombo = gradientStopsCombo;
                m_TextOutlineGradientControlSet.gradientPositionSpin = gradientPositionSpin;
                m_TextOutlineGradientControlSet.gradientColorButton = gradientColorButton;
                m_TextOutlineGradientControlSet.gradientColorPicker = gradientColorPicker;
                m_TextOutlineGradientControlSet.gradientTransparancySlider = gradientTransparancySlider;
                m_TextOutlineGradientControlSet.gradientTransparancySpin = gradientTransparancySpin;
                m_TextOutlineGradientControlSet.gradientAddStop = gradientAddStop;
                m_TextOutlineGradientControlSet.gradientDeleteStop = gradientDeleteStop;

            }
        }

        /// <summary>
        /// The order of steps matters. The sets must exist before InitControls writes into them,
        /// and InitControls must run for a tab before that tab's handlers are attached, because
        /// each subscription reads a control from the set. Each set's events go only to that same
        /// set's handlers, so the tabs keep separate state.
        /// </summary>
        private void OnInitialized(object sender, EventArgs e)
        {
            m_FillGradientControlSet = new GradientControlSet();
            m_OutlineGradientControlSet = new GradientControlSet();
            m_TextGradientControlSet = new GradientControlSet();
            m_TextOutlineGradientControlSet = new GradientControlSet();

            // The as cast yields null if the tab is missing or is not a TabItem, and InitControls
            // then calls Find on that null.
            TabItem fillGradationTabItem = Find("IDC_FillGradationTabItem", true) as TabItem;
            InitControls(fillGradationTabItem);

            TabItem outlineGradationTabItem = Find("IDC_OutlineGradationTabItem", true) as TabItem;
            InitControls(outlineGradationTabItem);

            TabItem textGradationTabItem = Find("IDC_TextGradationTabItem", true) as TabItem;
            InitControls(textGradationTabItem);
            
            // Gradient control representing fill color.
            m_FillGradientControlSet.gradationSlider.SelectionChanged += m_FillGradientControlSet.gradationSlider_SelectionChanged;
            m_FillGradientControlSet.gradientStopsCombo.Commanding += m_FillGradientControlSet.gradientStopsCombo_Commanding;
            m_FillGradientControlSet.gradientPositionSpin.Commanding += m_FillGradientControlSet.gradientPositionSpin_Commanding;
            m_FillGradientControlSet.gradientColorPicker.CurrentColorChanged += m_FillGradientControlSet.gradientColorPicker_CurrentColorChanged;
            m_FillGradientControlSet.gradientTransparancySlider.Commanding += m_FillGradientControlSet.gradientTransparancySlider_Commanding;
            m_FillGradientControlSet.gradientTransparancySpin.Commanding += m_FillGradientControlSet.gradientTransparancySpin_Commanding;
            m_FillGradientControlSet.gradientAddStop.Commanding += m_FillGradientControlSet.gradientAddStopButton_Commanding;
            m_FillGradientControlSet.gradientDeleteStop.Commanding += m_FillGradientControlSet.gradientDeleteStopButton_Commanding;

            // Gradient control representing outline color.
            m_OutlineGradientControlSet.gradationSlider.SelectionChanged += m_OutlineGradientControlSet.gradationSlider_SelectionChanged;
            m_OutlineGradientControlSet.gradientStopsCombo.Commanding += m_OutlineGradientControlSet.gradientStopsCombo_Commanding;
            m_OutlineGradientControlSet.gradientPositionSpin.Commanding += m_OutlineGradientControlSet.gradientPositionSpin_Commanding;
            m_OutlineGradientControlSet.gradientColorPicker.CurrentColorChanged += m_OutlineGradientControlSet.gradientColorPicker_CurrentColorChanged;
            m_OutlineGradientControlSet.gradientTransparancySlider.Commanding += m_OutlineGradientControlSet.gradientTransparancySlider_Commanding;
            m_OutlineGradientControlSet.gradientTransparancySpin.Commanding += m_OutlineGradientControlSet.gradientTransparancySpin_Commanding;
            m_OutlineGradientControlSet.gradientAddStop.Commanding += m_OutlineGradientControlSet.gradientAddStopButton_Commanding;
            m_OutlineGradientControlSet.gradientDeleteStop.Commanding += m_OutlineGradientControlSet.gradientDeleteStopButton_Commanding;

            // Gradient control representing text color.
            m_TextGradientControlSet.gradationSlider.SelectionChanged += m_TextGradientControlSet.gradationSlider_SelectionChanged;
            m_TextGradientControlSet.gradientStopsCombo.Commanding += m_TextGradientControlSet.gradientStopsCombo_Commanding;
            m_TextGradientControlSet.gradientPositionSpin.Commanding += m_TextGradientControlSet.gradientPositionSpin_Commanding;
            m_TextGradientControlSet.gradientColorPicker.CurrentColorChanged += m_TextGradientControlSet.gradientColorPicker_CurrentColorChanged;
            m_TextGradientControlSet.gradientTransparancySlider.Commanding += m_TextGradientControlSet.gradientTransparancySlider_Commanding;
            m_TextGradientControlSet.gradientTransparancySpin.Commanding += m_TextGradientControlSet.gradientTransparancySpin_Commanding;
            m_TextGradientControlSet.gradientAddStop.Commanding += m_TextGradientControlSet.gradientAddStopButton_Commanding;
            m_TextGradientControlSet.gradientDeleteStop.Commanding += m_TextGradientControlSet.gradientDeleteStopButton_Commanding;
        }

        /// <summary>
        /// Skips the base refresh whenever visibility is anything other than Visible, so a hidden
        /// panel does no update work for the given flag.
        /// </summary>
        public override void Update(int flag)
        {
            if (Visibility != AttrType.Visibility.Visible)
            {
                return;
            }

            base.Update(flag);
        }
    }
}
