#region Using directives
using System;
using System.Windows;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Controls.Panels;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Talretec.Controls.Views;
#endregion


namespace Hword.Dlg
{
    /**
     * @class	ColumnConfigDlg
     * @brief	Implementation for ColumnConfigDlg.
     */
    public class ColumnConfigDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main = 0,
        }

        // IDC on XAML is mapped to this enum.
        public enum ItemId
        {
            None = -1,

            IDC_Presets = 0,
            IDC_NumberOfColumns = 1,
            IDC_LineBetween = 2,
            IDC_ColNumberOneWidth = 3,
            IDC_ColNumberOneSpacing = 4,
            IDC_ColNumberTwoWidth = 5,
            IDC_ColNumberTwoSpacing = 6,
            IDC_ColNumberThreeWidth = 7,
            IDC_ColNumberThreeSpacing = 8,
            IDC_WidthAndSpacing = 9,
            IDC_EqualColumnWidth = 10,
            IDC_PreviewWidthAndSpacing = 11,
            IDC_ApplyTo = 12,
            IDC_StartNewColumn = 13,

            ID_ApplyToList = 14,
            ID_ColumnWidth = 15,
            ID_ColumnSpacing = 16,
            ID_MaxWidth = 17,
        }

        public enum Preset
        {
            One = 522,
            Two = 523,
            Three = 524,
            Left = 525,
            Right = 526,
        }

        public enum ApplyTo
        {
            CURRENT_SECTION = 528,
            NEW_SECTION = 529,
            SELECTED_TEXT = 530,
            SELECTED_SECTION = 531,
            ALL_SECTION = 532,
        }

        bool disposed = false;
        /// <summary>
        /// Sizes are held in HWPUNIT. 708 is the spacing inserted between columns by presets and by
        /// rebuilds that use equal widths.
        /// </summary>
        const double defaultSpacing = 708;  // 12.5mm 단을 나누는 경우의 기본 Spacing = 708 HWPUNIT
        /// <summary>
        /// No column width may go below this value. It also bounds the column count through maximum
        /// width / minWidth.
        /// </summary>
        const double minWidth = 720;        // Width는 0.5cm(1cm = 1417 hwpunit)보다 작아질 수 없음

        Spin numberOfColumnsSpin = null;
        Grid columnGrid = null;

        /// <summary>
        /// Ratios of each column's neighbour width and spacing to the first column's width, so a
        /// layout can be rescaled to a new total width while keeping its proportions.
        /// </summary>
        private struct ColumnsRatio
        {
            public double width;
            public double spacing;// s(k)/w(1)
        }

        class WidthAndSpacing
        {
            public WidthAndSpacing()
            {
            }

            /// <summary>
            /// Both values are in HWPUNIT. A spacing of -1 marks AUTO, the trailing spacing of the
            /// last column.
            /// </summary>
            public double width;      // (w(k)/25.4) * 1440 HWPUNIT
            public double spacing;    // (s(k)/25.4) * 1440 HWPUNIT
        }

        List<WidthAndSpacing> widthAndSpacingValue;

        /// <summary>
        /// This is the measured width of the column-number label, reused for the number label in
        /// every grid row that CreateItem builds.
        /// </summary>
        double actualColNumberWidth = 50;

        #region Constructors and Destructor

        /**
         * @brief 생성자
         * @param engine 컨트롤 엔진 포인터
         */
        public ColumnConfigDlg(Engine engine) : base(engine, "hword_paragraph_column_dlg.xml")
        {
        }

        /**
         * @brief 해제자
         */

        protected override void Dispose(bool disposing)
        {
            if (disposed == true)
                return;

            if (disposing == true)
            {
                this.widthAndSpacingValue.Clear();
                UnregisterEvent();
            }

            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            ToEngineSet.Dispose();
        }

        #endregion

        #region Event

        public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;

        #endregion

        #region Base class overrides

        /**
         * @brief 다이얼로그 컨트롤 초기화 처리
         */
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // 파라미터셋에서 받아온 단수와 최대 Width를 이용하여 최대단을 구할 수 있는 경우
            int maxNumOfColumns = Math.Max(GetNumberOfColumns(), (int)((Math.Truncate((double)Set.GetInt((int)ItemId.ID_MaxWidth) / minWidth))));
            widthAndSpacingValue = new List<WidthAndSpacing>();
            for (int i = 0; i < maxNumOfColumns; i++)
            {
                WidthAndSpacing w = new WidthAndSpacing();
                widthAndSpacingValue.Add(w);
            }

            // The order matters. The grid must exist before the values are loaded and ranged, and
            // the range must be set before the values so each spin accepts its value.
            InitComponent();// 다이얼로그 컨트롤 초기화
            InitColumnsValue();// 단별 열(폭,간격) 초기화

            UpdateColumnsRange();// 단,폭,간격 데이터 초기화 시 각 폭의 최대,최소 범위 초기화
            UpdateColumnsValue();// 단,폭,간격 데이터 초기화 시 각 폭,간격의 값 초기화
            UpdateColumnsEnable();// 단,폭,간격 데이터 초기화 시 같은 폭으로 설정시 첫번째 열만 수정가능
            UpdatePresetsChecked();// 단,폭,간격 데이터 초기화 시 프리셋 버튼 선택여부 초기화

            DrawColumnConfigPreview();// 시작 시 단 모양 미리보기 그리기
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
        }

        protected override void OnInitFocus()
        {
            base.OnInitFocus();

            Button view = null;

            view = Find("IDC_BUTTON_One", true) as Button;

            if(view != null)
            {
                Binder.BindSelect(view, Set, (int)ItemId.IDC_Presets, 4);

                view.Commanding += Presets_Commanding;

                if (Set.ItemExist((int)ItemId.IDC_Presets))
                {
                    if (Set.GetInt((int)ItemId.IDC_Presets) == 0)
                        view.Focus();
                }
            }

            view = Find("IDC_BUTTON_Two", true) as Button;

            if (view != null)
            {
                Binder.BindSelect(view, Set, (int)ItemId.IDC_Presets, 4);

                view.Commanding += Presets_Commanding;

                if (Set.ItemExist((int)ItemId.IDC_Presets))
                {
                    if (Set.GetInt((int)ItemId.IDC_Presets) == 1)
                        view.Focus();
                }
            }

            view = Find("IDC_BUTTON_Three", true) as Button;

            if (view != null)
            {
                Binder.BindSelect(view, Set, (int)ItemId.IDC_Presets, 4);

                view.Commanding += Presets_Commanding;

                if (Set.ItemExist((int)ItemId.IDC_Presets))
                {
                    if (Set.GetInt((int)ItemId.IDC_Presets) == 2)
                        view.Focus();
                }
            }

            view = Find("IDC_BUTTON_Left", true) as Button;

            if (view != null)
            {
                Binder.BindSelect(view, Set, (int)ItemId.IDC_Presets, 4);

                view.Commanding += Presets_Commanding;

                if (Set.ItemExist((int)ItemId.IDC_Presets))
                {
                    if (Set.GetInt((int)ItemId.IDC_Presets) == 3)
                        view.Focus();
                }
            }

            view = Find("IDC_BUTTON_Right", true) as Button;

            if (view != null)
            {
                Binder.BindSelect(view, Set, (int)ItemId.IDC_Presets, 4);

                view.Commanding += Presets_Commanding;

                if (Set.ItemExist((int)ItemId.IDC_Presets))
                {
                    if (Set.GetInt((int)ItemId.IDC_Presets) == 4)
                        view.Focus();
                }
            }
        }

        /**
        * @brief 다이얼로그 컨트롤 초기화
        */
        private void InitComponent()
        {
            //col 넓이 설정
            Label numberLabel = Find("IDC_ColNumber", true) as Label;
            if (numberLabel != null)
            {
                FrameworkElement label = numberLabel.GetNativeImpl();
                label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                actualColNumberWidth = label.DesiredSize.Width;
                numberLabel.Width = actualColNumberWidth;
            }

            var columnsSpin = Find("IDC_SPIN_NumberOfColumns", true) as Spin;
            if (columnsSpin != null)
            {
                numberOfColumnsSpin = columnsSpin;

                numberOfColumnsSpin.Focus();
                numberOfColumnsSpin.Min = 1;
                // At most floor(maximum width / minWidth) columns are allowed, so every column can
                // keep at least minWidth with zero spacing.
                numberOfColumnsSpin.Max = (double)Math.Truncate((double)Set.GetInt((int)ItemId.ID_MaxWidth) / minWidth);     // 단 가능한 개수의 최대값

                Binder.BindNumberEdit(numberOfColumnsSpin, Set, (int)ItemId.IDC_NumberOfColumns, 4);

                numberOfColumnsSpin.Commanding += NumberOfColumnsSpin_Commanding;
            }

            var view = Find("IDC_CHECK_LineBetween", true) as Check;
            if (view != null)
            {
                int numberOfColumns = Set.GetInt((int)ItemId.IDC_NumberOfColumns);
                if (numberOfColumns == 1)   // 1단일 때 칸선넣기 비활성
                    view.IsEnabled = false;

                Binder.BindCheck(view, Set, (int)ItemId.IDC_LineBetween, false);

                view.Commanding += LineBetweenCheck_Commanding;
            }

            var grid = Find("IDC_ColumnGrid", true) as Grid;
            if (grid != null)
            {
                columnGrid = grid;
                ResetColumnGrid();
            }

            var equalColumnWidthCheck = Find("IDC_CHECK_EqualColumnWidth", true) as Check;
            if (equalColumnWidthCheck != null)
            {
                Binder.BindCheck(equalColumnWidthCheck, Set, (int)ItemId.IDC_EqualColumnWidth, false);
                equalColumnWidthCheck.Commanding += EqualColumnWidthCheck_Commanding;
            }

            var startNewColumnCheck = Find("IDC_CHECK_StartNewColumn", true) as Check;
            if (startNewColumnCheck != null)
            {
                Binder.BindCheck(startNewColumnCheck, Set, (int)ItemId.IDC_StartNewColumn, false);
                //첫번째 페이지가 아닌 경우에만 체크 가능
                startNewColumnCheck.IsEnabled = false;
            }

            // 단 설정 적용 범위
            var comboView = Find("IDC_COMBO_ApplyTo", true) as Combo;
            if (comboView != null)
            {
                comboView.Commanding += applyToCombo_Commanding;
            }

            InitApplyToList();
        }

        /**
         * @brief 열의 개수(단의 개수)에 맞게 widget 컨트롤 생성 및 내용 설정 초기화
         */
        private void ResetColumnGrid()
        {
            // 기존 행, widget 제거
            int oldRowCount = columnGrid.RowCount;
            // Rows are deleted from the end, so the remaining row indices stay valid while the
            // loop runs.
            for (int i = oldRowCount; 0 < i; i--)
            {
                columnGrid.DeleteRow(i - 1);
            }

            // 새로운 행, widget 세팅
            int cols = GetNumberOfColumns();

            for (int i = 0; i < cols; i++)
            {
                columnGrid.AddRow(-1, false, 0);

                List<Widget> widgets = CreateItem(i);

                for (int j = 0; j < widgets.Count; j++)
                {
                    columnGrid.Add(widgets[j], i, j, 1, 1, 0);
                }
                widgets.Clear();
            }
        }

        private void InitColumnsValue()
        {
            TalretecParameterArray columnsWidth = Set.GetItemArray((int)ItemId.ID_ColumnWidth);
            TalretecParameterArray columnsSpacing = Set.GetItemArray((int)ItemId.ID_ColumnSpacing);

            int numberOfColumns = GetNumberOfColumns();

            // Only as many entries are copied as the stored arrays hold. Entries beyond that stay
            // 0 until a rebuild fills them.
            for (int i = 0; i < columnsWidth.GetCount(); i++)
            {
                widthAndSpacingValue[i].width = columnsWidth.GetInt(i);
                widthAndSpacingValue[i].spacing = columnsSpacing.GetInt(i);
            }

            columnsWidth.Dispose(); columnsWidth = null;
            columnsSpacing.Dispose(); columnsSpacing = null;
        }

        #region Callback functions for controls

        private void Presets_Commanding(object sender, EventArgs e)
        {
            var button = sender as ITalretecSelectEditable;
            if (button == null) return;

            int numOfColumns = 1;
            int itemId = (int)Preset.One;
            // Indices 0 to 4 follow the button order One, Two, Three, Left, Right used in
            // OnInitFocus. Left and Right are both two-column layouts.
            switch (button.SelectedIndex)
            {
                case 0:
                    numOfColumns = 1;
                    itemId = (int)Preset.One;
                    break;
                case 1:
                    numOfColumns = 2;
                    itemId = (int)Preset.Two;
                    break;
                case 2:
                    numOfColumns = 3;
                    itemId = (int)Preset.Three;
                    break;
                case 3:
                    numOfColumns = 2;
                    itemId = (int)Preset.Left;
                    break;
                case 4:
                    numOfColumns = 2;
                    itemId = (int)Preset.Right;
                    break;
            }

            if (numberOfColumnsSpin != null)
            {
                numberOfColumnsSpin.Cur = numOfColumns;
                Set.SetInt((int)ItemId.IDC_NumberOfColumns, 4, numOfColumns);
            }

            var eqaulCheck = Find("IDC_CHECK_EqualColumnWidth", true) as Check;
            if (eqaulCheck != null)
            {
                // Only the One, Two and Three presets use equal widths. Left and Right need
                // unequal widths, so the check is cleared before the rebuild reads it.
                if (itemId == (int)Preset.One || itemId == (int)Preset.Two || itemId == (int)Preset.Three)
                    eqaulCheck.IsChecked = true;
                else
                    eqaulCheck.IsChecked = false;
            }

            if (numberOfColumnsSpin != null && columnGrid != null)
            {
                ResetColumnGrid();
            }

            // This must run after the column count and the equal-width check are set, because it
            // reads both.
            UpdateWidthAndSpaceValueOfPresets(itemId);// 각 프리셋 선택시 단열설정 값 변경

            UpdateColumnsRange();// 프리셋 버튼을 선택시 각 폭의 최대,최소 범위 업데이트
            UpdateColumnsValue();// 프리셋 버튼을 선택시 각 폭,간격의 값 업데이트
            UpdateColumnsEnable();// 단,폭,간격 데이터 초기화 시 같은 폭으로 설정시 첫번째 열만 수정가능

            DrawColumnConfigPreview();// 미리보기를 다시 그림

            // 칸 선 넣기
            var lineBetweenCheck = Find("IDC_CHECK_LineBetween", true) as Check;
            if (lineBetweenCheck != null)
            {
                if (numOfColumns > 1)
                    lineBetweenCheck.IsEnabled = true;
                else
                    lineBetweenCheck.IsEnabled = false;
            }
        }

        private void NumberOfColumnsSpin_Commanding(object sender, EventArgs e)
        {
            var spin = sender as Spin;
            if (spin != null)
            {
                int cols = (int)spin.Cur;

                if (columnGrid != null)
                {
                    ResetColumnGrid();
                }

                // 프리셋 1단, 2단, 3단 선택시 eqaul check 선택 --> 열의 개수 변경시 설정한 이전 데이터 기준으로 폭,간격 초기화
                if (false == UpdateWidthAndSpaceValueOfNumberOfColumns())
                    columnGrid.DeleteRow(columnGrid.RowCount -1);    //width and space value 계산 실패시 grid row는 다시 되돌림

                UpdateColumnsRange();// 단(열) 개수가 변경되면 각 폭의 최대,최소 범위도 변경
                UpdateColumnsValue();// Column 값 갱신 : 열의 개수가 변경되면 각 열폭에 지정된 폭,간격의 값도 변경
                UpdateColumnsEnable();// 단,폭,간격 데이터 초기화 시 같은 폭으로 설정시 첫번째 열만 수정가능
                UpdatePresetsChecked();// 단,폭,간격 데이터 초기화 시 프리셋 버튼 선택여부 초기화
                DrawColumnConfigPreview();// 단 모양 미리보기 다시 그림

                // 칸 선 넣기
                var comboView = Find("IDC_CHECK_LineBetween", true) as Check;
                if (comboView != null)
                {
                    if (cols > 1)
                        comboView.IsEnabled = true;
                    else
                        comboView.IsEnabled = false;
                }
            }
        }

        private void LineBetweenCheck_Commanding(object sender, EventArgs e)
        {
            DrawColumnConfigPreview();// 단 모양 미리보기 다시 그림
        }

        private void EqualColumnWidthCheck_Commanding(object sender, EventArgs e)
        {
            // 같은 폭 체크시에는 각 폭에 지정된 폭,간격의 값 변경
            UpdateWidthAndSpaceValueOfNumberOfColumns();

            UpdateColumnsRange();// 단,폭,간격 데이터 초기화 시 각 폭의 최대,최소 범위 초기화
            UpdateColumnsValue();// Column 값 갱신 : 열의 개수가 변경되면 각 열폭에 지정된 폭,간격의 값도 변경
            UpdateColumnsEnable();// 단,폭,간격 데이터 초기화 시 같은 폭으로 설정시 첫번째 열만 수정가능
            UpdatePresetsChecked();// 단,폭,간격 데이터 초기화 시 프리셋 버튼 선택여부 초기화
            DrawColumnConfigPreview();// 단 모양 미리보기 다시 그림
        }

        private void WidthSpin_Commanding(object sender, EventArgs e)
        {
            var spin = sender as Spin;
            if (spin != null)
            {
                int i = int.Parse(spin.Id);
                double oldWidthValue = spin.OldValue;
                double widthValue = spin.Cur;

                UpdateWidthAndSpaceValueWidth(i, oldWidthValue, widthValue);// 입력된 폭 값에 따른 단열설정 값의 폭과 간격 변경

                UpdateColumnsRange();// 단,폭,간격 데이터 초기화 시 각 폭의 최대,최소 범위 초기화
                UpdateColumnsValue();// 단,폭,간격 데이터 초기화 시 각 폭,간격의 값 초기화
                UpdateColumnsEnable();// 단,폭,간격 데이터 초기화 시 같은 폭으로 설정시 첫번째 열만 수정가능
                UpdatePresetsChecked();// 단,폭,간격 데이터 초기화 시 프리셋 버튼 선택여부 초기화

                DrawColumnConfigPreview();// 단 모양 미리보기 다시 그림
            }
        }

        private void SpacingSpin_Commanding(object sender, EventArgs e)
        {
            var spin = sender as Spin;
            if (spin != null)
            {
                int i = int.Parse(spin.Id);
                double oldSpaceValue = spin.OldValue;
                double spaceValue = spin.Cur;

                UpdateWidthAndSpaceValueSpacing(i, oldSpaceValue, spaceValue);// 입력된 간격 값에 따른 단열설정 값의 폭과 간격 변경

                UpdateColumnsRange();// 단,폭,간격 데이터 초기화 시 각 폭의 최대,최소 범위 초기화
                UpdateColumnsValue();// 단,폭,간격 데이터 초기화 시 각 폭,간격의 값 초기화
                UpdateColumnsEnable();// 단,폭,간격 데이터 초기화 시 같은 폭으로 설정시 첫번째 열만 수정가능
                UpdatePresetsChecked();// 단,폭,간격 데이터 초기화 시 프리셋 버튼 선택여부 초기화

                DrawColumnConfigPreview();// 단 모양 미리보기 다시 그림
            }
        }

        private void applyToCombo_Commanding(object sender, EventArgs e)
        {
            var v = sender as Combo;
            if (v != null)
            {
                string seletedApplyTo = v.GetSelectedItem().Caption;

                string strApplyThisSection = Engine.StringManager.GetString("IDS_ApplyThisSection", false);                        // This section
                string strApplyThisPointForward = Engine.StringManager.GetString("IDS_ApplyThisPointForward", false);              // This point forward
                string strApplySelectedText = Engine.StringManager.GetString("IDS_ApplySelectedText", false);                      // Selected text
                string strApplySelectedSections = Engine.StringManager.GetString("IDS_ApplySelectedSections", false);              // Selected sections
                string strApplyWholeDocument = Engine.StringManager.GetString("IDS_FINDRANGE_NONE", false);                        // Whole document
                

                // The selection is matched by its localized caption, so these strings must stay
                // identical to the ones InitApplyToList uses to fill the combo.
                if (seletedApplyTo.CompareTo(strApplyThisSection) == 0)
                {
                    Set.SetInt((int)ItemId.IDC_ApplyTo, 4, (int)ApplyTo.CURRENT_SECTION);
                }
                else if (seletedApplyTo.CompareTo(strApplyThisPointForward) == 0)
                {
                    Set.SetInt((int)ItemId.IDC_ApplyTo, 4, (int)ApplyTo.NEW_SECTION);
                }
                else if (seletedApplyTo.CompareTo(strApplySelectedText) == 0)
                {
                    Set.SetInt((int)ItemId.IDC_ApplyTo, 4, (int)ApplyTo.SELECTED_TEXT);
                }
                else if (seletedApplyTo.CompareTo(strApplySelectedSections) == 0)
                {
                    Set.SetInt((int)ItemId.IDC_ApplyTo, 4, (int)ApplyTo.SELECTED_SECTION);
                }
                else if (seletedApplyTo.CompareTo(strApplyWholeDocument) == 0)
                {
                    Set.SetInt((int)ItemId.IDC_ApplyTo, 4, (int)ApplyTo.ALL_SECTION);
                }

                // Starting a new column is only available when the setting applies from this point
                // forward.
                if ((v.GetSelectedItem().Caption).CompareTo(strApplyThisPointForward) == 0)
                {
                    var check = Find("IDC_CHECK_StartNewColumn", true) as Check;
                    if (check != null)
                    {
                        check.IsEnabled = true;
                    }
                }
                else
                {
                    var check = Find("IDC_CHECK_StartNewColumn", true) as Check;
                    if (check != null)
                    {
                        check.IsEnabled = false;
                    }
                }

                // 변경된 단 설정 적용 범위에 따라 미리보기 다시 그림
                DrawColumnConfigPreview();
            }
        }
        #endregion

        #region Update functions for controls

        /**
         * @brief 단 설정 적용 범위를 초기화 함
         */
        private void InitApplyToList()
        {
            var v = Find("IDC_COMBO_ApplyTo", true) as Combo;
            if (v != null)
            {
                var listArray = Set.GetItemArray((int)ItemId.ID_ApplyToList);
                for (int i = 0; i < listArray.GetCount(); i++)
                {
                    int id = listArray.GetInt(i);
                    string item = string.Empty;
                    switch (id)
                    {
                        case (int)ApplyTo.CURRENT_SECTION:
                            item = Engine.StringManager.GetString("IDS_ApplyThisSection", false);                 // "This section"
                            break;
                        case (int)ApplyTo.NEW_SECTION:
                            item = Engine.StringManager.GetString("IDS_ApplyThisPointForward", false);            // "This point forward"
                            break;
                        case (int)ApplyTo.SELECTED_TEXT:
                            item = Engine.StringManager.GetString("IDS_ApplySelectedText", false);                // "Selected text"
                            break;
                        case (int)ApplyTo.SELECTED_SECTION:
                            item = Engine.StringManager.GetString("IDS_ApplySelectedSections", false);            // "Selected sections"
                            break;
                        case (int)ApplyTo.ALL_SECTION:
                            item = Engine.StringManager.GetString("IDS_FINDRANGE_NONE", false);                   // "Whole document"
                            break;
                    }
                    v.Add(new Talretec.Controls.Data(item));
                }
                listArray.Dispose();
                listArray = null;
            }
        }

        /**
        * @brief 폭, 간격에 대한 Widget 생성
        * @param index 해당 행에 생성할 Row를 입력
        * @return 해당 Row에 설정된 Widget 리스트
        */
        private List<Widget> CreateItem(int index)
        {
            List<Widget> results = new List<Widget>();

            var label = Label.Create(HwordApp.ControlEngine);
            label.Caption = string.Format("{0}", index + 1);
            label.TextAlign = TextAlignment.Center;
            label.VertAlign = AttrType.VertAlign.Center;
            label.Width = this.actualColNumberWidth;

            results.Add(label);

            var widthSpin = Spin.Create(HwordApp.ControlEngine);
            widthSpin.ContainerType = ContainerType.Dialog;    // Spin의 입력 최대, 최솟값을 계산할 때 어떤 컨테이너 타입형식을 사용할 것인지 지정
            widthSpin.Unit = UnitType.Inch;             // 초깃값 설정 및 입력된 값을 가져올 때 어떤 단위 타입으로 가져올 것인지 결정
            widthSpin.Increase = 1;                            // 하나의 step 단위가 얼마인지
            // Spin values are HWPUNIT, with 1440 per inch. The spin's Id holds the row index that
            // the Commanding handlers parse back.
            widthSpin.BaseUnit = 1440;                         // 기본 단위
            widthSpin.Precision = 1;	
            widthSpin.Id = index.ToString();
            widthSpin.VertAlign = AttrType.VertAlign.Center;
            widthSpin.HasUnitCh = true;                        // 단위 문자를 표시할 지 결정(widthSpin.Ratio, spacingSpin.Ratio을 바꾸면 간격이 변경)
            widthSpin.Ratio = (int)HwordApp.Marker.GetDefaultCharWidth() * 5;// 표시 되는 텍스트의 문자간격을 조절(단위 문자가 있을 시만 해당)
            int unitType = 0;
            HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordSitePropertyID.SDP_UnitType, ref unitType);
            // A positive unit-type property switches both spins to character units.
            if (unitType > 0)// Character 단위일 때
            {
                widthSpin.Unit = Talretec.Controls.UnitType.Character;
            }
            widthSpin.Commanding += WidthSpin_Commanding;
            results.Add(widthSpin);

            var spacingSpin = Spin.Create(HwordApp.ControlEngine);
            spacingSpin.ContainerType = ContainerType.Dialog;    // Spin의 입력 최대, 최솟값을 계산할 때 어떤 컨테이너 타입형식을 사용할 것인지 지정
            spacingSpin.Unit = UnitType.Inch;             // 초깃값 설정 및 입력된 값을 가져올 때 어떤 단위 타입으로 가져올 것인지 결정
            spacingSpin.Increase = 1;                            // 하나의 step 단위가 얼마인지
            spacingSpin.BaseUnit = 1440;                         // 기본 단위
            spacingSpin.Precision = 1;	
            spacingSpin.Id = index.ToString();
            spacingSpin.VertAlign = AttrType.VertAlign.Center;
            spacingSpin.HasUnitCh = true;                        // 단위 문자를 표시할 지 결정(widthSpin.Ratio, spacingSpin.Ratio을 바꾸면 간격이 변경)
            spacingSpin.Ratio = (int)HwordApp.Marker.GetDefaultCharWidth() * 5;// 표시 되는 텍스트의 문자간격을 조절(단위 문자가 있을 시만 해당)
            HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordSitePropertyID.SDP_UnitType, ref unitType);
            if (unitType > 0)// Character 단위일 때
            {
                spacingSpin.Unit = Talretec.Controls.UnitType.Character;
            }
            spacingSpin.Commanding += SpacingSpin_Commanding;
            results.Add(spacingSpin);

            return results;
        }

        #region Update Functions

        /**
         * @brief 프리셋 선택시 단열설정 리스트 값을 해당 사양에 맞게 변경함
         */
        private void UpdateWidthAndSpaceValueOfPresets(int itemId)
        {
            int numberOfColumns = GetNumberOfColumns();

            // 변경될 Width, Space
            double spacingValue = 0;
            double widthValue = 0;

            double maxColWidth = Set.GetInt((int)ItemId.ID_MaxWidth);// 단 나누기 가능한 최대 넓이 (HWPUNIT)

            // 1단, 2, 3단, Left, Right 설정
            if (itemId == (int)Preset.One || itemId == (int)Preset.Two || itemId == (int)Preset.Three) // 같은 폭으로 설정 경우
            {
                // The widths are equal after n-1 default gaps. For example, with a maximum of
                // 42520 and 3 columns: (42520 - 2*708) / 3 = 13701.33.
                widthValue = (maxColWidth - defaultSpacing * (numberOfColumns - 1)) / numberOfColumns;
                spacingValue = defaultSpacing;

                for (int i = 0; i < numberOfColumns; i++)
                {
                    widthAndSpacingValue[i].width = widthValue;
                    widthAndSpacingValue[i].spacing = spacingValue;

                    if (i == (numberOfColumns - 1))  // 마지막 열의 간격은 AUTO(-1)
                    {
                        widthAndSpacingValue[i].spacing = -1;
                    }
                        
                }
            }
            else if (itemId == (int)Preset.Left)// Left
            {
                // 1416 is twice the default spacing of 708. The two-column layout is divided as if
                // it had three equal columns, and the wide column absorbs two of them plus one
                // gap. For example, with a maximum of 42520: narrow = 13701.33 and wide =
                // 2*13701.33 + 708 = 28110.67, which makes a total of 42520 together with one gap.
                widthValue = (maxColWidth - 1416) / 3;
                spacingValue = defaultSpacing;
            
                widthAndSpacingValue[0].width = widthValue;
                widthAndSpacingValue[0].spacing = spacingValue;
                widthAndSpacingValue[1].width = widthValue * 2 + spacingValue;
                widthAndSpacingValue[1].spacing = -1;
            }
            else if (itemId == (int)Preset.Right)// Right
            {
                widthValue = (maxColWidth - 1416) / 3;
                spacingValue = defaultSpacing;
            
                widthAndSpacingValue[0].width = widthValue * 2 + spacingValue;
                widthAndSpacingValue[0].spacing = spacingValue;
                widthAndSpacingValue[1].width = widthValue;
                widthAndSpacingValue[1].spacing = -1;
            }
        }

        /**
         * @brief 단(열) 개수 변경시 단열설정 리스트 값을 갱신함 false : 덜 줄였으면 false return
         */
        private bool UpdateWidthAndSpaceValueOfNumberOfColumns()
        {
            int numberOfColumns = GetNumberOfColumns();
            bool isEqualColumnWidth = IsEqualColumnWidth();

            double spacingValue = 0;
            double widthValue = 0;

            double maxColWidth = Set.GetInt((int)ItemId.ID_MaxWidth);
            
            // 같은 폭
            if (isEqualColumnWidth) 
            {
                var columns = columnGrid.GetRowWidget(0);
                if (columns != null)
                {
                    var numberLabel = columns[0] as Label;
                    var widthSpin = columns[1] as Spin;
                    var spacingSpin = columns[2] as Spin;
                    if (numberLabel != null && widthSpin != null && spacingSpin != null)
                    {
                        spacingValue = widthAndSpacingValue[0].spacing;
                        if (spacingValue == -1 || double.IsNaN(spacingValue))
                            spacingValue = defaultSpacing;
                        // If the stored spacing is AUTO or NaN, the default spacing is used, so
                        // the widths still sum to the maximum with n-1 gaps.
                        widthValue = (maxColWidth - spacingValue * (numberOfColumns - 1)) / numberOfColumns;

                        // minWidth에 따라 spacingValue, widthValue값 자동 조정
                        if (widthValue < minWidth)
                        {
                            widthValue = minWidth;
                            spacingValue = (maxColWidth - widthValue * numberOfColumns) / (numberOfColumns - 1);
                        }

                        for (int i = 0; i < numberOfColumns; i++)
                        {
                            widthAndSpacingValue[i].width = widthValue;
                            widthAndSpacingValue[i].spacing = spacingValue;

                            if ( i == (numberOfColumns - 1))  // 마지막 열의 간격은 AUTO(-1)
                                widthAndSpacingValue[i].spacing = -1;
                        }
                    }
                }
            }
            // 다른 폭
            else
            {
                var columnsRE = new ColumnsRatio[numberOfColumns];
                // This starts at 1.0 because the first column's own width ratio against itself is
                // 1. The sum is the total width of the layout measured in first-column widths.
                double minusCurWidth = 1.0;// 줄여야 할 폭의 합
                double minusNextWidth = 0.0;// 줄인 이후 다음 칸의 폭
                int newCurWidth = 0;

                if (numberOfColumns == 1)// 개체 갯수가 1개라면 최대 Width 설정하고 종료
                {
                    widthAndSpacingValue[0].width = maxColWidth;
                    widthAndSpacingValue[0].spacing = -1;
                    return true;
                }

                // 열의 폭, 간격 비율 구하기
                for (int i = 0; i < numberOfColumns - 1; i++)
                {
                    if(widthAndSpacingValue[i].spacing == -1)// 이미 AUTO로 설정되어있다면 이전 비율을 이용하여 유추
                    {
                        // If the very first column already has AUTO spacing, there was only one
                        // column before. The layout restarts as two equal halves split by the
                        // default spacing. For example, with a maximum width of 42520: (42520 -
                        // 708) / 2 = 20906 each.
                        if (i == 0)// 1단이면 넒이가 2: 나누기이므로
                        {
                            widthAndSpacingValue[0].width = (maxColWidth - defaultSpacing) / 2;
                            widthAndSpacingValue[0].spacing = defaultSpacing;
                            widthAndSpacingValue[1].width = (maxColWidth - defaultSpacing) / 2;
                            widthAndSpacingValue[1].spacing = -1;
                            return true;
                        }

                        // A spacing of -1 marks the old last column, so columns added past it have
                        // no ratio of their own and borrow the previous column's ratio. The loop
                        // stops here because later entries hold no earlier data.
                        for (int k = i; k < numberOfColumns - 1; k++)
                        {
                            columnsRE[k].width = columnsRE[i - 1].width;
                            columnsRE[k].spacing = columnsRE[i - 1].spacing;
                            minusCurWidth += columnsRE[k].width;
                            minusCurWidth += columnsRE[k].spacing;
                        }
                        break;
                    }

                    columnsRE[i].width = widthAndSpacingValue[i + 1].width / widthAndSpacingValue[0].width;
                    columnsRE[i].spacing = widthAndSpacingValue[i].spacing / widthAndSpacingValue[0].width;
                    minusCurWidth += columnsRE[i].width;
                    minusCurWidth += columnsRE[i].spacing;
                }

                // The last ratio is the width that the column added last would get once the ratio
                // sum is scaled to the maximum width. If that width falls below minWidth, the
                // layout cannot take one more column and the method gives up without changing the
                // stored widths.
                newCurWidth = (int)(columnsRE[numberOfColumns - 2].width * maxColWidth / minusCurWidth);
                if (numberOfColumns >= 2 && newCurWidth < minWidth)// 너무 줄어들면 단 범위의 일부가 영역에서 벗어나므로 제한시킴
                {
                    // Column 수 수정
                    if (numberOfColumnsSpin != null)
                    {
                        // The spin and the set go back to one column fewer. The caller then
                        // deletes the grid row that ResetColumnGrid added for the rejected column.
                        numberOfColumnsSpin.Cur = numberOfColumns - 1;
                        Set.SetInt((int)ItemId.IDC_NumberOfColumns, 4, numberOfColumns - 1);
                    }
                    UpdateColumnsEnable();
                    UpdatePresetsChecked();
                    return false;
                }

                // 열의 폭, 간격 설정값
                for (int i = 0; i < numberOfColumns - 1; i++)
                {
                    double widthValueTemp = 0.0;

                    if (i == 0)// 번호 1일때 즉, 다른 폭의 처음일 때
                    {
                        // Column 0 counts as ratio 1, so its new width is the maximum width
                        // divided by the ratio sum. Later columns get their ratio times that same
                        // scale.
                        widthValueTemp = Math.Round(maxColWidth / minusCurWidth); // 나누어지는 최대 Width가 1이 될 때, 중간 값은 비율값 * 설정값
                    }
                    else
                    {
                        widthValueTemp = Math.Round(columnsRE[i - 1].width * maxColWidth / minusCurWidth); // minusCurWidth만큼 나눈 마지막 단의 width 비율 * maxColWidth
                    }
                    double spacingValueTemp = Math.Round(columnsRE[i].spacing * maxColWidth / minusCurWidth);

                    //최소값 이하로 설정된 경우(대부분 사이즈가 작은 쪽의 단이 해당됨) 최소값으로 수정함
                    if (widthValueTemp < minWidth)
                    {
                        widthValueTemp = minWidth;
                    }

                    widthAndSpacingValue[i].width = widthValueTemp;
                    widthAndSpacingValue[i].spacing = spacingValueTemp;

                     minusNextWidth += widthAndSpacingValue[i].width;
                     minusNextWidth += widthAndSpacingValue[i].spacing;
                }

                // The last column takes whatever the earlier columns and spacings leave. Rounding
                // and the minWidth clamp therefore never change the total, which always equals the
                // maximum width.
                widthAndSpacingValue[numberOfColumns - 1].width = maxColWidth - minusNextWidth;
                widthAndSpacingValue[numberOfColumns - 1].spacing = -1;
            }

            return true;
        }

        /**
         * @brief 폭 값 변경시 단열설정 리스트 값을 갱신함
         */
        private void UpdateWidthAndSpaceValueWidth(int index, double oldValue, double value)
        {
            bool isEqualColumnWidth = IsEqualColumnWidth();
            int numberOfColumns = GetNumberOfColumns();

            double remainValue = 0;// oldValue(이전 설정값)에서 value(변경할 설정값) 제외하고 남은 값
            double adjustValue = 0;// 폭/간격에 보정하려는 값
            double widthValue = 0;

            double prevWidthTotalValue = 0;// 이전 폭 + 간격 총 값
            double curWidthTotalValue = Set.GetInt((int)ItemId.ID_MaxWidth);// 적용해야할 폭 + 간격 총 값
            double curSpacingTotalValue = 0;
            double prevSpacingTotalValue = 0;// 간격 총 값

            // 폭 동일 체크한 경우
            if (isEqualColumnWidth)
            {
                if (index == 0)// 같은 폭으로 값을 변경시키면 0번째만 변경이 가능하므로
                {
                    adjustValue = value;
                    // In equal-width mode the edited value becomes every column's width. The
                    // leftover width is spread evenly over the n-1 gaps. With 2 columns, a maximum
                    // of 42520 and a width of 20000: (42520 - 40000) / 1 = 2520 spacing. With only
                    // one column this divides by zero, but UpdateColumnsEnable disables the
                    // equal-width check whenever there is a single column.
                    widthValue = (curWidthTotalValue - adjustValue * numberOfColumns) / (numberOfColumns - 1);

                    for (int i = 0; i < numberOfColumns; i++)
                    {
                        widthAndSpacingValue[i].width = adjustValue;
                        widthAndSpacingValue[i].spacing = widthValue;

                        if (i == (numberOfColumns - 1)) // 마지막 열의 간격은 AUTO(-1)
                            widthAndSpacingValue[i].spacing = -1;
                    }

                    // UpdateWidthAndSpaceValueWidth 함수 종료
                    return;
                }
            }
            else// 폭 동일 체크 안 한 경우
            {
                // 이전 폭 + 간격 총 값 계산
                for (int i = 0; i < numberOfColumns; i++)
                {
                    prevWidthTotalValue += widthAndSpacingValue[i].width;

                    if (i < (numberOfColumns - 1)) // 마지막 열의 간격은 무시
                        prevWidthTotalValue += widthAndSpacingValue[i].spacing;
                }

                //남은 값 계산
                remainValue = oldValue - value - ((prevWidthTotalValue) - curWidthTotalValue);
                adjustValue = remainValue; // 남은 오차(adjustValue)
                widthAndSpacingValue[index].width = value; // 설정값으로 적용


                for (int i = index + 1; i < numberOfColumns; i++)
                {
                    // A later column already at minWidth cannot shrink any further. It is left out
                    // of the weight total so the reduction is shared only among columns that can
                    // give width.
                    if ( !(widthAndSpacingValue[i].width == minWidth  &&  remainValue < 0) )// 적용 값을 빼야하는데 width가 minWidth일 수 없으므로
                        curSpacingTotalValue += widthAndSpacingValue[i].width;
                }

                for (int i = index + 1; i < numberOfColumns; i++)
                {
                    double newWidthValue = 0; // 수정된 폭 값

                    if (!(widthAndSpacingValue[i].width == minWidth  &&  remainValue < 0)) // 적용 값을 빼야하는데 width가 minWidth일 수 없으므로
                    {
                        newWidthValue = Math.Round(remainValue * (widthAndSpacingValue[i].width / curSpacingTotalValue));    // 각 폭이 차지하는 비율에 따라 폭 보정 값 나눔

                        // If a proportional share would push a column below minWidth, the column
                        // is clamped to minWidth. Only the part it could actually give is
                        // deducted, and the rest stays in remainValue for the columns that follow.
                        if (widthAndSpacingValue[i].width + newWidthValue < minWidth) // 해당 폭의 수정될 값이 minWidth보다 작다면
                        {
                            adjustValue -= (minWidth - widthAndSpacingValue[i].width);
                            remainValue = adjustValue;
                            curSpacingTotalValue -= widthAndSpacingValue[i].width;
                            widthAndSpacingValue[i].width = minWidth;
                        }
                        else
                        {
                            adjustValue -= newWidthValue;
                            widthAndSpacingValue[i].width += newWidthValue;
                        }
                    }
                }
                
                // 잔여 보정이 필요한 경우
                if (adjustValue != 0)
                {
                    double minusSpacingWidthValue = adjustValue;// width 보정에 사용 후 남은 값

                    for (int i = 0; i < numberOfColumns - 1; i++)//마지막 열(AUTO) 간격 무시
                        prevSpacingTotalValue += widthAndSpacingValue[i].spacing;

                    for (int i = 0; i < numberOfColumns - 1; i++)// AUTO는 변경 대상 아님
                    {
                        double newSpacingValue = 0;
                        double spacingValue = widthAndSpacingValue[i].spacing;
                        if (spacingValue != 0 && spacingValue != -1)
                        {
                            newSpacingValue = Math.Round(minusSpacingWidthValue * (widthAndSpacingValue[i].spacing / prevSpacingTotalValue)); // 각 간격이 차지하는 비율에 따라 간격 보정 값 나눔

                            if (newSpacingValue + spacingValue < 0)
                            {
                                adjustValue -= spacingValue;
                                prevSpacingTotalValue -= spacingValue;
                                widthAndSpacingValue[i].spacing = 0;
                            }
                            else
                            {
                                adjustValue -= newSpacingValue;
                                widthAndSpacingValue[i].spacing += newSpacingValue;
                            }
                        }
                    }
                }

                // 잔여 보정이 필요한 경우
                if (adjustValue != 0)
                {
                    curSpacingTotalValue = 0;

                    for (int i = 0; i < index; i++)
                    {
                        if (!(widthAndSpacingValue[i].width == minWidth && remainValue < 0))     // spacing을 늘여야하는데 width가 minWidth일 수 없으므로
                            curSpacingTotalValue += widthAndSpacingValue[i].width;
                    }

                    for (int i = 0; i < index; i++)
                    {
                        double newWidthValue = 0;// 새 폭 값

                        if (!(widthAndSpacingValue[i].width == minWidth && remainValue < 0)) // spacing을 늘여야하는데 width가 minWidth일 수 없으므로
                        {
                            newWidthValue = Math.Round(adjustValue * (widthAndSpacingValue[i].width / curSpacingTotalValue));    // 각 폭이 차지하는 비율에 따라 폭 보정 값 나눔

                            if (widthAndSpacingValue[i].width + newWidthValue < minWidth) // 해당 폭의 수정될 값이 minWidth보다 작다면
                            {
                                adjustValue -= (minWidth - widthAndSpacingValue[i].width);
                                curSpacingTotalValue -= widthAndSpacingValue[i].width;
                                widthAndSpacingValue[i].width = minWidth;
                            }
                            else
                            {
                                widthAndSpacingValue[i].width += newWidthValue;
                            }
                        }
                    }
                }
            }
        }

        /**
        * @brief 간격 값 변경시 단열설정 리스트 값을 갱신함
        */
        private void UpdateWidthAndSpaceValueSpacing(int index, double oldValue, double value)
        {
            bool isEqualColumnWidth = IsEqualColumnWidth();
            int numberOfColumns = GetNumberOfColumns();

            double adjustedValue = 0;
            double prevWidthTotalValue = 0;// 이전 폭 + 간격 총 값
            double curWidthTotalValue = Set.GetInt((int)ItemId.ID_MaxWidth);// 적용해야할 폭 + 간격 총 값
            double spacingTotalValue = 0;// 간격 총 값

            // 폭 동일 체크한 경우
            if (isEqualColumnWidth)
            {
                if (index == 0)// 같은 폭으로 값을 변경시키면 0번째만 변경이 가능하므로
                {
                    double spacingValue = value;
                    // In equal-width mode a new spacing fixes every width. For example, with 3
                    // columns, a maximum of 42520 and a spacing of 708: (42520 - 1416) / 3 =
                    // 13701.33.
                    double widthValue = (curWidthTotalValue - spacingValue * (numberOfColumns - 1)) / numberOfColumns;

                    for (int i = 0; i < numberOfColumns; i++)
                    {
                        widthAndSpacingValue[i].width = widthValue;
                        widthAndSpacingValue[i].spacing = spacingValue;

                        if (i == (numberOfColumns - 1)) // 마지막 열의 간격은 AUTO(-1)
                            widthAndSpacingValue[i].spacing = -1;
                    }

                    // UpdateWidthAndSpaceValueSpacing 함수 종료
                    return;
                }
            }
            // 폭 동일 체크 안 한 경우
            else
            {
                // 이전 폭 + 간격 총 값 계산
                for (int i = 0; i < numberOfColumns; i++)
                {
                    prevWidthTotalValue += widthAndSpacingValue[i].width;

                    if (i < numberOfColumns - 1)
                        prevWidthTotalValue += widthAndSpacingValue[i].spacing;
                }

                // This is the same balance as for a width edit. The spacing change, minus any
                // existing excess over the maximum, is pushed onto the widths first, then onto the
                // other spacings.
                adjustedValue = oldValue - value - (prevWidthTotalValue - curWidthTotalValue);
                double remainValue = adjustedValue;
                widthAndSpacingValue[index].spacing = value;


                // 폭 계산
                double sumValue = 0;
                for (int i = index + 1; i < numberOfColumns; i++)
                {
                    if (!(widthAndSpacingValue[i].width == minWidth && adjustedValue < 0))     // adjustedValue < 0 하는 이유 : 폭이 최소 폭일 때, adjustValue가 양수로 발생하는 경우 보정할 필요가 없다.
                        sumValue += widthAndSpacingValue[i].width;
                }
                for (int i = index + 1; i < numberOfColumns; i++)
                {
                    double adjustValue = 0;
                    if (!(widthAndSpacingValue[i].width == minWidth && adjustedValue < 0))      // adjustedValue < 0 하는 이유 : 폭이 최소 폭일 때, adjustValue가 양수로 발생하는 경우 보정할 필요가 없다.
                    {
                        adjustValue = Math.Round(adjustedValue * (widthAndSpacingValue[i].width / sumValue));

                        if (widthAndSpacingValue[i].width + adjustValue < minWidth)
                        {
                            remainValue -= (minWidth - widthAndSpacingValue[i].width);
                            adjustedValue = remainValue;
                            sumValue -= widthAndSpacingValue[i].width;
                            widthAndSpacingValue[i].width = minWidth;
                        }
                        else if (remainValue > adjustValue)
                        {
                            widthAndSpacingValue[i].width += remainValue;
                            remainValue = 0;
                        }
                        else
                        {
                            remainValue -= adjustValue;
                            widthAndSpacingValue[i].width += adjustValue;
                        }
                    }
                }
                if (remainValue != 0)
                {
                    sumValue = 0;
                    for (int i = 0; i <= index; i++)
                    {
                        if (!(widthAndSpacingValue[i].width == minWidth && adjustedValue < 0))      // adjustedValue < 0 하는 이유 : 폭이 최소 폭일 때, adjustValue가 양수로 발생하는 경우 보정할 필요가 없다.
                            sumValue += widthAndSpacingValue[i].width;
                    }
                    for (int i = 0; i <= index; i++)
                    {
                        double adjustValue = 0;
                        if (!(widthAndSpacingValue[i].width == minWidth && adjustedValue < 0))      // adjustedValue < 0 하는 이유 : 폭이 최소 폭일 때, adjustValue가 양수로 발생하는 경우 보정할 필요가 없다.
                        {
                            adjustValue = Math.Round(adjustedValue * (widthAndSpacingValue[i].width / sumValue));

                            if (widthAndSpacingValue[i].width + adjustValue < minWidth)
                            {
                                remainValue -= (minWidth - widthAndSpacingValue[i].width);
                                adjustedValue = remainValue;
                                sumValue -= widthAndSpacingValue[i].width;
                                widthAndSpacingValue[i].width = minWidth;
                            }
                            else if (remainValue > adjustValue)
                            {
                                widthAndSpacingValue[i].width += remainValue;
                                remainValue = 0;
                            }
                            else
                            {
                                remainValue -= adjustValue;
                                widthAndSpacingValue[i].width += adjustValue;
                            }
                        }
                    }
                }

                // 간격 계산
                if (remainValue != 0)
                {
                    // 칸 사이 간격 보정
                    for (int i = 0; i < numberOfColumns - 1; i++)
                    {
                        if (i != index)
                            spacingTotalValue += widthAndSpacingValue[i].spacing;
                    }
                    for (int i = 0; i < numberOfColumns - 1; i++)
                    {
                        double adjustValue = 0;
                        double spacingValue = widthAndSpacingValue[i].spacing;
                        // The spacing the user just edited is excluded, so it keeps the typed
                        // value. The last column's AUTO spacing is never rescaled.
                        if (spacingValue != 0 && spacingValue != -1 && i != index)// AUTO는 변경 대상 아님
                        {
                            adjustValue = Math.Round(remainValue * (spacingValue / spacingTotalValue));
                            if (adjustValue + spacingValue < 0)
                            {
                                remainValue -= spacingValue;
                                spacingTotalValue -= spacingValue;
                                widthAndSpacingValue[i].spacing = 0;
                            }
                            else
                            {
                                widthAndSpacingValue[i].spacing += adjustValue;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /**
         * @brief 변경된 폭, 간격 값을 각 열의 컨트롤에 표시함
         */
        private void UpdateColumnsValue()
        {
            int numberOfColumns = GetNumberOfColumns();
            bool isEqualColumnWidth = IsEqualColumnWidth();
            
            for (int i = 0; i < numberOfColumns; i++)
            {
                var columns = columnGrid.GetRowWidget(i);
                if (columns != null)
                {
                    var numberLabel = columns[0] as Label;
                    var widthSpin = columns[1] as Spin;
                    var spacingSpin = columns[2] as Spin;
                    if (numberLabel != null && widthSpin != null && spacingSpin != null)
                    {
                        widthSpin.Cur = (float)widthAndSpacingValue[i].width;
                        spacingSpin.Cur = (float)widthAndSpacingValue[i].spacing;

                        if (i == (numberOfColumns - 1))
                        {
                            // The last spacing is AUTO, so its spin shows a don't-care state
                            // instead of the value -1.
                            spacingSpin.IsEnabled = false;
                            spacingSpin.IsDontCare = true;
                        }
                    }
                }
            }
        }

        /**
         * @brief 단,폭,간격 데이터가 변경될 수 없는 상황일 때 spin 비활성화
         */
        private void UpdateColumnsEnable()
        {
            int numberOfColumns = GetNumberOfColumns();
            bool isEqualColumnWidth = IsEqualColumnWidth();
            for (int i = 0; i < numberOfColumns; i++)
            {
                var columns = columnGrid.GetRowWidget(i);
                if (columns != null)
                {
                    var numberLabel = columns[0] as Label;
                    var width = columns[1] as Spin;
                    var spacing = columns[2] as Spin;

                    if (isEqualColumnWidth)
                    {
                        if (i == 0)
                        {
                            numberLabel.IsEnabled = true;
                            width.IsEnabled = true;
                            spacing.IsEnabled = true;
                        }
                        else
                        {
                            numberLabel.IsEnabled = false;
                            width.IsEnabled = false;
                            spacing.IsEnabled = false;
                        }
                    }
                    else// 열 간격이 다른 경우
                    {
                        numberLabel.IsEnabled = true;
                        width.IsEnabled = true;
                        spacing.IsEnabled = true;
                    }

                    if (i == (numberOfColumns - 1))  // 마지막 열의 간격은 수정 불가
                    {
                        spacing.IsEnabled = false;
                        spacing.IsDontCare = true;
                    }
                }
            }

            var equalColumnWidthCheck = Find("IDC_CHECK_EqualColumnWidth", true) as Check;
            if (equalColumnWidthCheck != null)
            {
                // With a single column there is nothing to equalize, so the equal-width check is
                // disabled.
                if (numberOfColumns == 1)
                    equalColumnWidthCheck.IsEnabled = false;
                else
                    equalColumnWidthCheck.IsEnabled = true;
            }
        }

        /**
         * @brief 단,폭,간격 데이터 초기화 시 각 폭의 최대,최소 범위 초기화
         */
        private void UpdateColumnsRange()
        {
            int numberOfColumns = GetNumberOfColumns();
            bool isEqualColumnWidth = IsEqualColumnWidth();

            double maxWidth = Set.GetInt((int)ItemId.ID_MaxWidth);
            double curWidthValue = maxWidth;// 현재 Width 값

            double curSpacingValue = 0;// 현재 spacing 값

            for (int i = 0; i < numberOfColumns; i++)
            {
                var columns = columnGrid.GetRowWidget(i);
                if (columns != null)
                {
                    var numberLabel = columns[0] as Label;
                    var width = columns[1] as Spin;
                    var spacing = columns[2] as Spin;

                    // With one column the only width allowed is the full maximum width. The method
                    // returns early, so the spacing range is never set.
                    if (numberOfColumns == 1)
                    {
                        width.Min = curWidthValue;
                        width.Max = curWidthValue;
                        return;
                    }
                    else if (isEqualColumnWidth)
                    {
                        // In equal-width mode each width can be at most maximum / n. The spacing
                        // can be at most what remains after n columns of minWidth, spread over n-1
                        // gaps.
                        curWidthValue = maxWidth / numberOfColumns; // 각 폭의 최대 = 최대 폭 / 단 개수
                        curSpacingValue = (maxWidth - (numberOfColumns * minWidth)) / (numberOfColumns - 1);
                    }
                    else
                    {
                        // In unequal mode one column may take everything except minWidth for each
                        // other column. A spacing may take everything except n times minWidth.
                        curWidthValue = maxWidth - ((numberOfColumns - 1) * minWidth);// 현재 Width값 = 최대 Width - (최소 Width * (개체 갯수 - 1))
                        curSpacingValue = maxWidth - (numberOfColumns * minWidth);// 공백 폭의 최대
                    }

                    width.Min = minWidth;
                    width.Max = curWidthValue;
                    spacing.Min = 0;
                    spacing.Max = curSpacingValue;
                }
            }
        }

        /**
         * @brief 단,폭,간격 데이터 초기화 시 프리셋 버튼 선택여부 초기화
         */
        private void UpdatePresetsChecked()
        {
            int numberOfColumns = GetNumberOfColumns();
            bool isEqualColumnWidth = IsEqualColumnWidth();

            bool oneChecked = false;
            bool leftChecked = false;
            bool rightChecked = false;

            // 1단인 경우
            if (numberOfColumns == 1)
                oneChecked = true;
            
            // 2단인 경우
            if (numberOfColumns == 2)
            {
                double spacingOneColumn = widthAndSpacingValue[0].spacing;
                double oneValue = widthAndSpacingValue[0].width;
                double secondValue = widthAndSpacingValue[1].width;
                
                // 사용자 오차5 고려
                if (spacingOneColumn - 5.0 <= defaultSpacing && defaultSpacing <= spacingOneColumn + 5.0)
                {
                    if (secondValue - 5.0 <= (oneValue * 2) + defaultSpacing && (oneValue * 2) + defaultSpacing <= secondValue + 5.0)
                    {
                        oneChecked = true;
                        leftChecked = true;
                    }
                    else if (oneValue - 5.0 <= (secondValue * 2) + defaultSpacing && (secondValue * 2) + defaultSpacing <= oneValue + 5.0)
                    {
                        oneChecked = true;
                        rightChecked = true;
                    }
                }
            }

            // 마지막 열을 제외한 모든 열의 간격이 기본 간격(근사치)이라면
            for (int i = 0; i < numberOfColumns - 1; i++)
            {
                var columns = columnGrid.GetRowWidget(i);
                if (columns != null)
                {
                    var spacing = columns[2] as Spin;
                    if (spacing != null)
                    {
                        if (isEqualColumnWidth)
                        { 
                    	    // The range 698 to 717 is the approximate default spacing. With equal
                    	    // widths, the last column checked decides whether an equal preset
                    	    // button is lit.
                    	    if(widthAndSpacingValue[i].spacing >= 698 && widthAndSpacingValue[i].spacing <= 717)
                            {
                                oneChecked = true;
                            }
                            else {
                                oneChecked = false;
                            }
                        }
                    }
                }
            }

            // 기본 Preset Buttons
            var oneColumnButton = Find("IDC_BUTTON_One", true) as Button;
            var twoColumnButton = Find("IDC_BUTTON_Two", true) as Button;
            var threeColumnButton = Find("IDC_BUTTON_Three", true) as Button;
            var leftTwoColumnButton = Find("IDC_BUTTON_Left", true) as Button;
            var rightTwoColumnButton = Find("IDC_BUTTON_Right", true) as Button;

            if (oneColumnButton == null || twoColumnButton == null || threeColumnButton == null || leftTwoColumnButton == null || rightTwoColumnButton == null)
                return;

            // 첫 Default setting 1개 선택시
            oneColumnButton.IsChecked = false;
            twoColumnButton.IsChecked = false;
            threeColumnButton.IsChecked = false;
            leftTwoColumnButton.IsChecked = false;
            rightTwoColumnButton.IsChecked = false;

            // Preset Button Check
            if (oneChecked)
            {
                switch (numberOfColumns)
                {
                    case 1:
                        oneColumnButton.IsChecked = true;
                        break;
                    case 2:
                        if (leftChecked)
                        {
                            leftTwoColumnButton.IsChecked = true;
                        }
                        else if (rightChecked)
                        {
                            rightTwoColumnButton.IsChecked = true;
                        }
                        else
                        {
                            twoColumnButton.IsChecked = true;
                        }
                        break;
                    case 3:
                        threeColumnButton.IsChecked = true;
                        break;
                }
            }
        }

        /**
         * @brief 열의 개수(단의 개수)를 정수형으로 출력함
         * @return 열의 개수(단의 개수)
         */
        private int GetNumberOfColumns()
        {
            int numberOfColumns = Set.GetInt((int)ItemId.IDC_NumberOfColumns);
            return numberOfColumns;
        }

        /**
         * @brief "폭 동일" 체크 여부
         * @return true : 같은 폭으로, false : 다른 폭으로
         */
        private bool IsEqualColumnWidth()
        {
            bool isEqualColumnWidth = false; // 초깃값 false
            var check = Find("IDC_CHECK_EqualColumnWidth", true) as Check;

            if (check != null)
            {
                bool? result = check.IsChecked;
                // A null or indeterminate check state counts as unequal widths.
                isEqualColumnWidth = (result == true && result.HasValue ? true : false);
            }
            return isEqualColumnWidth;
        }

        /**
         * @brief 단 미리보기를 그림.
         *           미리보기에 적용할 값들을 set에 설정한 후 해당 미리보기 컨트롤의 속성에 Set을 넘기고, InvalidateVisual()함수를 호출하면 해당 컨트롤의 OnRender() 함수가 실행된다.
         *           미리보기 DataModel은 Set, OnRender()함수는 Draw역할을 수행한다.
         */
        private void DrawColumnConfigPreview()
        {
            var columnWidth = Set.GetItemArray((int)ItemId.ID_ColumnWidth);
            var columnSplace = Set.GetItemArray((int)ItemId.ID_ColumnSpacing);

            int numberOfColumns = GetNumberOfColumns();

            // The set's arrays are resized to the current column count before they are written, so
            // the preview never reads stale entries left by an earlier, larger count.
            columnWidth.SetCount(numberOfColumns);
            columnSplace.SetCount(numberOfColumns);
            for (int i = 0; i < numberOfColumns; i++)
            {
                // Values are truncated to whole HWPUNIT here. AUTO spacing is stored as -1.
                columnWidth.SetInt(i, 4, (int)widthAndSpacingValue[i].width);
                columnSplace.SetInt(i, 4, (int)widthAndSpacingValue[i].spacing);
            }
            
            var columnConfigDlgPreview = Find("IDC_Preview_Columns", true) as ColumnConfigDlgPreview;
            if (columnConfigDlgPreview != null)
            {
                // 폭, 간격값 수정 후 Thick 설정에 바로 반영시키기 위해 엔진화 해준다.
                columnConfigDlgPreview.Set = ToEngineSet(Set);
                
                columnConfigDlgPreview.InvalidateVisual();
            }

            columnWidth.Dispose(); columnWidth = null;
            columnSplace.Dispose(); columnSplace = null;
        }

        #endregion


        #endregion
    }
}
