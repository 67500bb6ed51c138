/*
 * Sets up the grid and guideline options dialog. Each control found in the layout is bound to an
 * item of the dialog's parameter set, indexed by ItemId, and controls that others depend on are
 * cached in fields. Three master checks (guidelines, start margin, grid lines) drive
 * SetCtrlStatus, which enables or disables their dependents. The guideline and grid-line checks
 * clear each other when either is turned on. InitComponent must cache every control before its
 * closing SetCtrlStatus calls, which mirror the initial check states; after that, the Commanding
 * handlers call SetCtrlStatus each time a check is clicked.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;


namespace Hword.Dlg
{
    /// <summary>
    /// The base class loads the layout from hword_view_gridline_option_dlg.xml. A control that is
    /// not found, or is not of the expected type, becomes null and its binding is skipped.
    /// </summary>
    public class GridGuidelineDlg : ParameterSetDlg
    {
        public GridGuidelineDlg(Engine engine) : base(engine, "hword_view_gridline_option_dlg.xml")
        {
        }

        /// <summary>
        /// Member positions double as parameter set item indices: with None at -1,
        /// IDC_ShowGuideLine is 0 and ID_DefaultVerticalStart is 16. Inserting or reordering a
        /// member shifts every later index used by the binder and by Set.GetUInt.
        /// </summary>
        public enum ItemId
        {
            None = -1,

            IDC_ShowGuideLine,
            IDC_PageGuideLine,
            IDC_MargineGuideLine,
            IDC_ParaGuideLine,
            IDC_AnotherObject,
            IDC_HorizontalSpacing,
            IDC_VerticalSpacing,

            IDC_StartMargin,
            IDC_HorizontalStart,
            IDC_VerticalStart,

            IDC_ShowGridLine,
            IDC_VerticalGridSizeEnable,
            IDC_VerticalGridSize,
            IDC_HorizontalGridSize,
            IDC_MoveObject,

            /// <summary>
            /// These two items are not bound to a control here; they supply the start values when
            /// the start-margin check is on.
            /// </summary>
            ID_DefaultHorizontalStart,
            ID_DefaultVerticalStart,
        }

        public enum SetId
        {
            Main = 0
        }

        /// <summary>
        /// Selects the branch taken in SetCtrlStatus; these values are not parameter set indices.
        /// </summary>
        public enum CheckId
        {
            ID_ShowGuideLine = 0,
            ID_StartMargin,
            ID_ShowGridLine
        }

        /// <summary>
        /// Calls the base initialisation before InitComponent, because the bindings use Find and
        /// Set, which this class does not set up itself.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
        }

        /// <summary>
        /// The captured check states start as false, so when a master check is missing,
        /// SetCtrlStatus receives false and disables that group's dependents.
        /// </summary>
        private void InitComponent()
        {
            bool? showGuideLine = false;
            bool? startMargin = false;
            bool? showGridLine = false;

            //=============================================================
            //## 격자 설정 : 안내선 표시 체크
            Check showGuideLineCheck = Find("IDC_CHECK_ShowGuideLine") as Check;
            if (showGuideLineCheck != null)
            {
                // The state later passed to SetCtrlStatus is read after BindCheck has loaded it
                // from the set.
                showGuideLineCheck.Commanding += ShowGuideLineCheck_Commanding;

                Binder.BindCheck(showGuideLineCheck, Set, (int)ItemId.IDC_ShowGuideLine, false);

                showGuideLine = showGuideLineCheck.IsChecked;
            }

            //## 페이지 여백 안내선 체크
            Check pageGuideLine = Find("IDC_CHECK_PageGuideLine") as Check;
            if (pageGuideLine != null)
            {
                // Cached because SetCtrlStatus enables or disables it after this method returns.
                pageGuideLineCheck = pageGuideLine;

                Binder.BindCheck(pageGuideLineCheck, Set, (int)ItemId.IDC_PageGuideLine, false);
            }

            //## 구역 여백 안내선 체크
            Check margineGuideLine = Find("IDC_CHECK_MargineGuideLine") as Check;
            if (margineGuideLine != null)
            {
                margineGuideLineCheck = margineGuideLine;

                Binder.BindCheck(margineGuideLineCheck, Set, (int)ItemId.IDC_MargineGuideLine, false);
            }

            //## 문단 여닫기 안내선 체크
            Check paraGuideLine = Find("IDC_CHECK_ParaGuideLine") as Check;
            if (paraGuideLine != null)
            {
                paraGuideLineCheck = paraGuideLine;

                Binder.BindCheck(paraGuideLineCheck, Set, (int)ItemId.IDC_ParaGuideLine, false);
            }

            //## 다른 개체 안내선 체크
            Check anotherObjectGuideLine = Find("IDC_CHECK_AnotherObject") as Check;
            if (anotherObjectGuideLine != null)
            {
                Binder.BindCheck(anotherObjectGuideLine, Set, (int)ItemId.IDC_AnotherObject, false);
            }

            //## 수평격자 간격
            Spin horizontalSpacingSpin = Find("IDC_SPIN_HorizontalSpacing") as Spin;
            if (horizontalSpacingSpin != null)
            {
                horizontalSpacingSpin.Min = 0.1f;
                horizontalSpacingSpin.Max = 31675;
                horizontalSpacingSpin.HasUnitCh = true;
                // The width is truncated to int before multiplying, so a width of 10.7 gives 10 *
                // 5 = 50, not 53.
                horizontalSpacingSpin.Ratio = (int)HwordApp.Marker.GetDefaultCharWidth() * 5;
                int displayUnit = 0;
                // Engine property 45 is read into displayUnit. Any positive value switches this
                // spin to character units; zero or a negative value keeps the default unit.
                HwordApp.Instance.EngineSiteProxy.GetProperty(45u, ref displayUnit);
                if (displayUnit > 0)
                {
                    horizontalSpacingSpin.Unit = UnitType.Character;
                }
                Binder.BindNumberEdit(horizontalSpacingSpin, Set, (int)ItemId.IDC_HorizontalSpacing, 8);
            }

            //## 수직격자 간격
            Spin verticalSpacingSpin = Find("IDC_SPIN_VerticalSpacing") as Spin;
            if (verticalSpacingSpin != null)
            {
                verticalSpacingSpin.Min = 0.1f;
                verticalSpacingSpin.Max = 31675;
                // Mirrors the horizontal spin but uses line units, and sets no Ratio.
                verticalSpacingSpin.HasUnitLine = true;
                int displayUnit = 0;
                HwordApp.Instance.EngineSiteProxy.GetProperty(45u, ref displayUnit);
                if (displayUnit > 0)
                {
                    verticalSpacingSpin.Unit = UnitType.Line;
                }

                Binder.BindNumberEdit(verticalSpacingSpin, Set, (int)ItemId.IDC_VerticalSpacing, 8);
            }

            //## 시작여백
            Check startMarginCheck = Find("ID_CHECK_StartMargin") as Check;
            if (startMarginCheck != null)
            {
                startMarginCheck.Commanding += StartMarginCheck_Commanding;

                Binder.BindCheck(startMarginCheck, Set, (int)ItemId.IDC_StartMargin, false);

                startMargin = startMarginCheck.IsChecked;
            }

            //## 시작여백 : 수평 시작
            horizontalStartLabel = Find("IDC_LABEL_HorizontalStart") as Label;
            // The label is cached above even when this spin is missing, since SetCtrlStatus
            // toggles labels and spins separately.
            Spin horizontalStartSpin = Find("IDC_SPIN_HorizontalStart") as Spin;
            if (horizontalStartSpin != null)
            {
                this.horizontalStartSpin = horizontalStartSpin;
                horizontalStartSpin.Min = 0;
                horizontalStartSpin.Max = 31675;

                Binder.BindNumberEdit(horizontalStartSpin, Set, (int)ItemId.IDC_HorizontalStart, 8);
                // Runs after BindNumberEdit, so with start margin on, the default start from the
                // set replaces the bound value in the spin; SetCtrlStatus then disables the spin.
                if (startMarginCheck != null && startMarginCheck.IsChecked == true)
                {
                    horizontalStartSpin.Cur = Set.GetUInt((int)ItemId.ID_DefaultHorizontalStart);
                }
            }

            //## 시작여백 : 수직 시작
            verticalStartLabel = Find("IDC_LABEL_VerticalStart") as Label;
            Spin verticalStartSpin = Find("IDC_SPIN_VerticalStart") as Spin;
            if (verticalStartSpin != null)
            {
                this.verticalStartSpin = verticalStartSpin;
                verticalStartSpin.Min = 0;
                verticalStartSpin.Max = 31675;

                Binder.BindNumberEdit(verticalStartSpin, Set, (int)ItemId.IDC_VerticalStart, 8);
                if (startMarginCheck != null && startMarginCheck.IsChecked == true)
                {
                    verticalStartSpin.Cur = Set.GetUInt((int)ItemId.ID_DefaultVerticalStart);
                }
            }

            //=============================================================
            //## 격자모양 선 : 격자선 표시 체크
            Check showGridLineCheck = Find("IDC_CHECK_ShowGridLine") as Check;
            if (showGridLineCheck != null)
            {
                showGridLineCheck.Commanding += ShowGridLineCheck_Commanding;

                Binder.BindCheck(showGridLineCheck, Set, (int)ItemId.IDC_ShowGridLine, false);

                showGridLine = showGridLineCheck.IsChecked;
            }

            //## 격자모양 선 : 세로 격자선 간격 사용 여부 체크
            Check verticalGridSizeCheck = Find("IDC_CHECK_VerticalGridSize") as Check;
            if (verticalGridSizeCheck != null)
            {
                // Cached because both SetCtrlStatus and VerticalGridSizeCheck_Commanding read its
                // state.
                this.verticalGridSizeCheck = verticalGridSizeCheck;
                verticalGridSizeCheck.Commanding += VerticalGridSizeCheck_Commanding;

                Binder.BindCheck(verticalGridSizeCheck, Set, (int)ItemId.IDC_VerticalGridSizeEnable, false);
            }

            //## 격자모양 선 : 세로 격자선 간격
            Spin verticalGridSizeSpin = Find("IDC_SPIN_VerticalGridSize") as Spin;
            if (verticalGridSizeSpin != null)
            {
                this.verticalGridSizeSpin = verticalGridSizeSpin;
                // The grid-line spacing spins accept 1 to 30, unlike the 0.1 to 31675 range of the
                // spacing spins.
                verticalGridSizeSpin.Min = 1;
                verticalGridSizeSpin.Max = 30;

                Binder.BindNumberEdit(verticalGridSizeSpin, Set, (int)ItemId.IDC_HorizontalGridSize, 8);
            }

            //## 격자모양 선 : 가로 격자선 간격
            horizontalGridSizeLabel = Find("IDC_LABEL_HorizontalGridSize") as Label;
            Spin horizontalGridSizeSpin = Find("IDC_SPIN_HorizontalGridSize") as Spin;
            if (horizontalGridSizeSpin != null)
            {
                this.horizontalGridSizeSpin = horizontalGridSizeSpin;
                horizontalGridSizeSpin.Min = 1;
                horizontalGridSizeSpin.Max = 30;

                Binder.BindNumberEdit(horizontalGridSizeSpin, Set, (int)ItemId.IDC_VerticalGridSize, 8);
            }

            //##격자모양 선 : 개체와 함께 격자선도 움직이기
            Check moveObjectCheck = Find("IDC_CHECK_MoveObject") as Check;
            if (moveObjectCheck != null)
            {
                Binder.BindCheck(moveObjectCheck, Set, (int)ItemId.IDC_MoveObject, false);
            }

            // Order matters when the guideline and grid-line checks both start on. The first call
            // clears the grid-line check, but showGridLine still holds true, so the third call
            // enables the grid controls and clears the guideline check.
            SetCtrlStatus(CheckId.ID_ShowGuideLine, showGuideLine);
            SetCtrlStatus(CheckId.ID_StartMargin, startMargin);
            SetCtrlStatus(CheckId.ID_ShowGridLine, showGridLine);
        }

        /// <summary>
        /// Applies the dependency rules for one master check. Only a value of true counts as
        /// checked, so null (indeterminate) takes the same path as false. It reads the cached
        /// fields directly, so InitComponent must assign them first.
        /// </summary>
        private void SetCtrlStatus(CheckId checkId, bool? isChecked)
        {
            switch (checkId)
            {
                //## 격자 설정 : 안내선 표시 체크
                case CheckId.ID_ShowGuideLine:
                    {
                        // Turning guidelines on clears the grid-line check, keeping the two
                        // display modes exclusive; turning them off leaves the grid-line check as
                        // it is.
                        if (isChecked == true)
                        {
                            pageGuideLineCheck.IsEnabled = true;
                            margineGuideLineCheck.IsEnabled = true;
                            paraGuideLineCheck.IsEnabled = true;

                            //##격자모양 선 : 격자선 표시 체크 해재
                            Check showGridLineCheck = Find("IDC_CHECK_ShowGridLine") as Check;
                            if (showGridLineCheck != null)
                            {
                                showGridLineCheck.IsChecked = false;
                            }
                        }
                        else
                        {
                            pageGuideLineCheck.IsEnabled = false;
                            margineGuideLineCheck.IsEnabled = false;
                            paraGuideLineCheck.IsEnabled = false;
                        }

                        break;
                    }
                //## 격자 설정 : 시작 여백
                case CheckId.ID_StartMargin:
                    {
                        // With start margin on, the default start values are used, so the manual
                        // start inputs are disabled; turning it off re-enables them.
                        if (isChecked == true)
                        {
                            horizontalStartLabel.IsEnabled = false;
                            horizontalStartSpin.IsEnabled = false;

                            verticalStartLabel.IsEnabled = false;
                            verticalStartSpin.IsEnabled = false;
                        }
                        else
                        {
                            horizontalStartLabel.IsEnabled = true;
                            horizontalStartSpin.IsEnabled = true;

                            verticalStartLabel.IsEnabled = true;
                            verticalStartSpin.IsEnabled = true;
                        }
                        break;
                    }
                //## 격자모양 선 : 격자 선 표시
                case CheckId.ID_ShowGridLine:
                    {
                        if (isChecked == true)
                        {
                            verticalGridSizeCheck.IsEnabled = true;
                            // The vertical grid spin follows its own enable check, so enabling the
                            // group does not enable the spin while that check is off.
                            if (verticalGridSizeCheck.IsChecked == true)
                            {
                                verticalGridSizeSpin.IsEnabled = true;
                            }
                            else
                            {
                                verticalGridSizeSpin.IsEnabled = false;
                            }

                            horizontalGridSizeLabel.IsEnabled = true;
                            horizontalGridSizeSpin.IsEnabled = true;

                            //## 격자 설정 : 안내선 표시 체크 해재
                            Check showGuideLineCheck = Find("IDC_CHECK_ShowGuideLine") as Check;
                            if (showGuideLineCheck != null)
                            {
                                showGuideLineCheck.IsChecked = false;
                            }
                        }
                        else
                        {
                            // Turning grid lines off disables the whole group, including the
                            // vertical size check whatever its state.
                            verticalGridSizeCheck.IsEnabled = false;
                            verticalGridSizeSpin.IsEnabled = false;
                            horizontalGridSizeLabel.IsEnabled = false;
                            horizontalGridSizeSpin.IsEnabled = false;
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// The master-check handlers take the new state from the sender, so each must be attached
        /// to a Check.
        /// </summary>
        private void ShowGuideLineCheck_Commanding(object sender, System.EventArgs e)
        {
            Check check = sender as Check;
            SetCtrlStatus(CheckId.ID_ShowGuideLine, check.IsChecked);
        }

        private void StartMarginCheck_Commanding(object sender, System.EventArgs e)
        {
            Check check = sender as Check;
            SetCtrlStatus(CheckId.ID_StartMargin, check.IsChecked);
        }

        private void ShowGridLineCheck_Commanding(object sender, System.EventArgs e)
        {
            Check check = sender as Check;
            SetCtrlStatus(CheckId.ID_ShowGridLine, check.IsChecked);
        }

        /// <summary>
        /// Toggles only the vertical grid spin, based on the cached check; it does not look at the
        /// grid-line check.
        /// </summary>
        private void VerticalGridSizeCheck_Commanding(object sender, System.EventArgs e)
        {
            if (verticalGridSizeCheck.IsChecked == true)
            {
                verticalGridSizeSpin.IsEnabled = true;
            }
            else
            {
                verticalGridSizeSpin.IsEnabled = false;
            }
        }

        /// <summary>
        /// Controls cached by InitComponent for SetCtrlStatus; each stays null when the layout
        /// lacks it.
        /// </summary>
        private Check pageGuideLineCheck;
        private Check margineGuideLineCheck;
        private Check paraGuideLineCheck;

        private Check verticalGridSizeCheck;

        private Spin horizontalStartSpin;
        private Spin verticalStartSpin;

        private Spin verticalGridSizeSpin;
        private Spin horizontalGridSizeSpin;

        private Label horizontalStartLabel;
        private Label verticalStartLabel;
        private Label horizontalGridSizeLabel;

        //==============================================================
        private const int spacingMax = 31675;
    }
}
