/*
 * Runs the table properties dialog, which has table, row, column, cell and replace-text tabs. On
 * open, each tab reads current values from the inherited parameter set Set, binds its controls
 * through Binder and attaches Commanding handlers. Most handlers only enable or disable the
 * controls that depend on a check or button, and some also write the user's choice back into Set.
 * The row and column arrows build a separate parameter set and run it on the active frame. The
 * table position button lends Set to a child dialog and takes it back. Controls are never cached:
 * every method finds them again by id.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using HwordApp;

namespace Hword.Dlg
{
    /// <summary>
    /// Relies on the base dialog's Set, Binder, Find and Engine members and keeps no fields of its
    /// own. Controls are always fetched fresh by id, so a handler sees whatever state the user has
    /// left them in.
    /// </summary>
    public class TableObjectPropertyDlg : ParameterSetDlg
    {
        #region ID

        public enum SetId
        {
            Main,
        }

        /// <summary>
        /// Most lookups pass a member's name through ToString() as the control id, so each name
        /// must match an id in the xml exactly. Renaming a member makes Find return null, and that
        /// control's setup is then skipped. The left, center and right alignment buttons, the wrap
        /// buttons, the direction radios and the vertical-alignment buttons are found by literal
        /// ids that are not members of this enum.
        /// </summary>
        public enum ItemId
        {
            /// <summary>
            /// Pinning None to -1 makes the real identifiers count up from 0, so ID_END equals the
            /// number of identifiers between them.
            /// </summary>
            None = -1,
            IDC_CHECK_Width,                               //指定表格的宽度
            IDC_SPIN_Width,                                //指定表格宽度的数值
            IDC_BUTTON_Align,                              //对齐方式
            IDC_SPIN_IndentFromLeft,                       //从左缩进
            IDC_BUTTON_arrange,                            //文字环绕
            IDC_BUTTON_TablePosition,                      //表格位置
            IDC_SPIN_Top,                                  //左右上下边距
            IDC_SPIN_Left,                                 //左右上下边距
            IDC_SPIN_Bottom,                               //左右上下边距
            IDC_SPIN_Right,                                //左右上下边距
            IDC_CHECK_AllowSpacingBetweenCells,            //允许单元格间有间隙       
            IDC_SPIN_AllowSpacingBetweenCells,             //单元格间间隙的数值
            IDC_RADIO_BIDI,                                //从右向左
            IDC_BUTTON_BordersAndShading,                  //底纹按钮
            IDC_CHECK_RowHeight,                           //指定行高
            IDC_SPIN_RowHeight,                            //指定行高数值
            IDC_COMBO_HeightRule,                          //设置值
            IDC_CHECK_SplitRow,                            //允许跨页断行
            IDC_CHECK_RepeatHeader,                        //在各页顶部以标题行形式重复出现 
            IDC_Enable_RepeatHeader,                       //当前选中行是否可以被设置为标题行
            IDC_BUTTON_PreviousRow,                        //上一行
            IDC_BUTTON_NextRow,                            //下一行
            IDC_CHECK_ColumnWidth,                         //指定列宽
            IDC_SPIN_ColumnWidth,                          //指定列宽数值
            IDC_BUTTON_PreviousColumn,                     //上一列
            IDC_BUTTON_NextColumn,                         //下一列        
            IDC_CHECK_CellWidth,                           //指定单元格宽度
            IDC_SPIN_CellWidth,                            //指定单元格数值
            IDC_BUTTON_VAlign,                             //垂直对齐方式
            IDC_CHECK_WrapText,                            //文字换行
            IDC_CHECK_FitText,                             //适应文字
            IDC_CHECK_SameAsTheWholeTable,                 //与整个表格相同
            IDC_SPIN_CellMarginTop,                        //单元格左右上下边距
            IDC_SPIN_CellMarginLeft,                       //单元格左右上下边距
            IDC_SPIN_CellMarginBottom,                     //单元格左右上下边距
            IDC_SPIN_CellMarginRight,                      //单元格左右上下边距
            IDC_EDIT_ReplaceTextTitle,                     //替换文字中的标题
            IDC_EDIT_ReplaceTextDetail,                    //替换文字中的详细信息
            ID_END
        }

        #endregion


        #region 构造函数

        /// <summary>
        /// Hands the engine and the xml file name to the base dialog; all setup happens later in
        /// OnInitDialog.
        /// </summary>
        public TableObjectPropertyDlg(Engine engine)
            : base(engine, "hword_table_properties_dlg.xml")
        {

        }

        #endregion


        #region 初始化

        /// <summary>
        /// Entry point for populating the controls once the dialog is being shown.
        /// </summary>
        protected override void OnInitDialog()
        {
            // The base initialization runs first, so every Find and Set read in InitComponent
            // comes after the base class has done its own setup.
            base.OnInitDialog();

            // After this call every tab's controls reflect Set and have their handlers attached.
            InitComponent();
        }

        /// <summary>
        /// Each Init method touches only its own tab's controls, and each reads straight from Set,
        /// so their relative order does not affect the result.
        /// </summary>
        private void InitComponent()
        {
            InitTableTab();

            InitRowtab();

            InitColumnTab();

            InitCellTab();

            InitReplaceTextTab();
        }

        /// <summary>
        /// 根据参数集初始化控件
        /// </summary>
        private void InitTableTab()
        {
            #region 指定宽度

            // Every lookup in this class casts with as, so a missing control or one of a different
            // type yields null, and the guarded block for it is skipped.
            Check checkWidth = Find(ItemId.IDC_CHECK_Width.ToString(), true) as Check;
            if (checkWidth != null)
            {
                // HorizontalMeasure is the on/off flag for a fixed table width. The handler then
                // keeps the width spin's enabled state in step with the check.
                Binder.BindCheck(checkWidth, Set, (int)TableObjectAttr.HorizontalMeasure, false);

                //添加指定宽度复选框的消息响应
                checkWidth.Commanding += new EventHandler(TableWidthCheck_Commanding);
            }

            //指定宽度数值
            Spin spinWidth = Find(ItemId.IDC_SPIN_Width.ToString(), true) as Spin;
            // The spin's value comes from HorizontalMeasureVal, while its enabled state comes from
            // the separate HorizontalMeasure flag read just after.
            if (spinWidth != null)
            {
                Binder.BindNumberEdit(spinWidth, Set, (int)TableObjectAttr.HorizontalMeasureVal, 10.0f);
                int horFlag = Set.GetInt((int)TableObjectAttr.HorizontalMeasure);
                // Only a flag of exactly 0 greys out the width spin. Any other value, including
                // -1, leaves it enabled.
                if (horFlag == 0)
                {
                    spinWidth.IsEnabled = false;
                }
            }

            #endregion

            #region 对齐方式

            // The three alignment buttons behave as one group, all routed to
            // AlignButton_BindCommanding.
            Button buttonLeft = Find("IDC_BUTTON_Left", true) as Button;
            Button buttonCenter = Find("IDC_BUTTON_Center", true) as Button;
            Button buttonRight = Find("IDC_BUTTON_Right", true) as Button;
            if (buttonLeft != null)
            {
                // These buttons use BindCommanding, not Commanding, and that event is the one the
                // alignment handler is attached to.
                buttonLeft.BindCommanding += new EventHandler(AlignButton_BindCommanding);
            }
            if (buttonCenter != null)
            {
                buttonCenter.BindCommanding += new EventHandler(AlignButton_BindCommanding);
            }
            if (buttonLeft != null)
            {
                buttonRight.BindCommanding += new EventHandler(AlignButton_BindCommanding);
            }

            //获取页面对齐方式
            Binder.BindSelect(buttonLeft, Set, (int)TableObjectAttr.HorizontalAlignment, 5);

            #endregion

            #region 从左缩进

            // The binding only fills the indent value. Whether the spin is enabled is decided
            // later by ChangeAlignState, from the alignment, direction and wrap choices.
            Spin spinIndentFromLeft = Find(ItemId.IDC_SPIN_IndentFromLeft.ToString(), true) as Spin;
            if (spinIndentFromLeft != null)
            {
                Binder.BindNumberEdit(spinIndentFromLeft, Set, (int)TableObjectAttr.IndentFromLeft, 5);
            }

            #endregion

            #region 文字环绕

            Button buttonNone = Find("IDC_BUTTON_None", true) as Button;
            Button buttonAround = Find("IDC_BUTTON_Around", true) as Button;
            Button buttonTablePosition = Find(ItemId.IDC_BUTTON_TablePosition.ToString(), true) as Button;

            // Wrap setup needs all three buttons. If any is missing, none of the wrap handlers are
            // attached and the alignment icons keep their default images.
            if (buttonNone != null && buttonAround != null && buttonTablePosition != null)
            {
                buttonNone.Commanding += new EventHandler(arrangeButton_Commanding);
                buttonAround.Commanding += new EventHandler(arrangeButton_Commanding);

                int frameType = Set.GetInt((int)TableObjectAttr.ExistFrame);
                // An ExistFrame of 0 means no wrapping: None is checked and the position button is
                // disabled. Any non-zero value checks Around, enables the position button and
                // swaps in the same alignment icons that arrangeButton_Commanding uses for Around.
                if (frameType == 0)
                {
                    buttonNone.IsChecked = true;
                    buttonTablePosition.IsEnabled = false;
                }
                else
                {
                    buttonAround.IsChecked = true;
                    buttonTablePosition.IsEnabled = true;

                    // This branch sets images on the left, center and right buttons without its
                    // own null checks, so it depends on those three alignment buttons having been
                    // found above.
                    buttonLeft.Image = Engine.ImageManager.GetImage("lg_none_square_table_left.png");
                    buttonCenter.Image = Engine.ImageManager.GetImage("lg_none_square_table_center.png");
                    buttonRight.Image = Engine.ImageManager.GetImage("lg_none_square_table_right.png");
                }

                // The position button is wired even while disabled, so it works as soon as Around
                // is chosen.
                buttonTablePosition.Commanding += new EventHandler(tablePositionButton_Commanding);
            }

            #endregion

            #region 左右上下边距、允许单元格间有间隙、单元格间间隙

            Spin spinLeft = Find(ItemId.IDC_SPIN_Left.ToString(), true) as Spin;
            Spin spinTop = Find(ItemId.IDC_SPIN_Top.ToString(), true) as Spin;
            Spin spinRight = Find(ItemId.IDC_SPIN_Right.ToString(), true) as Spin;
            Spin spinBottom = Find(ItemId.IDC_SPIN_Bottom.ToString(), true) as Spin;

            // The four table-level margin spins are bound only together. If one is missing, none
            // of them is bound.
            if (spinLeft != null && spinTop != null && spinRight != null && spinBottom != null)
            {
                //左右上下边距
                Binder.BindNumberEdit(spinLeft, Set, (int)TableObjectAttr.LeftCellMargin, 10.0f);
                Binder.BindNumberEdit(spinTop, Set, (int)TableObjectAttr.TopCellMargin, 10.0f);
                Binder.BindNumberEdit(spinRight, Set, (int)TableObjectAttr.RightCellMargin, 10.0f);
                Binder.BindNumberEdit(spinBottom, Set, (int)TableObjectAttr.BottomCellMargin, 10.0f);
            }

            Check checkCellSpacing = Find(ItemId.IDC_CHECK_AllowSpacingBetweenCells.ToString(), true) as Check;
            Spin spinCellSpacing = Find(ItemId.IDC_SPIN_AllowSpacingBetweenCells.ToString(), true) as Spin;
            if (checkCellSpacing != null && spinCellSpacing != null)
            {
                // CellSpacingSupport is the on/off flag, and CellSpacingSizeVal, bound on the next
                // line, holds the gap itself.
                Binder.BindCheck(checkCellSpacing, Set, (int)TableObjectAttr.CellSpacingSupport, false);
                Binder.BindNumberEdit(spinCellSpacing, Set, (int)TableObjectAttr.CellSpacingSizeVal, 5.0f);

                //更新单元格间隙复选框状态
                int cellSpacing = Set.GetInt((int)TableObjectAttr.CellSpacingSupport);
                // A flag of exactly 0 starts the gap spin disabled. The shared handler re-derives
                // this on every later click.
                if (cellSpacing == 0)
                {
                    spinCellSpacing.IsEnabled = false;
                }

                //添加单元格复选框与数值的消息响应
                checkCellSpacing.Commanding += new EventHandler(TableCellSpacing_Commanding);
                // The check and the spin share one handler, which looks only at the check. Firing
                // it from the spin simply reasserts the spin's current enabled state.
                spinCellSpacing.Commanding += new EventHandler(TableCellSpacing_Commanding);
            }

            #endregion

            #region 从右向左
            // TextFormat is bound through the left-to-right radio only. The right-to-left radio
            // just gets the shared handler.
            Radio radioL2R = Find("IDC_RADIO_LeftToRight", true) as Radio;
            Radio radioR2L = Find("IDC_RADIO_RightToLeft", true) as Radio;
            if (radioL2R != null & radioR2L != null)
            {
                //显示从右向左属性
                Binder.BindSelect(radioL2R, Set, (int)TableObjectAttr.TextFormat, 5);

                radioL2R.Commanding += new EventHandler(TableBidi_Commanding);
                radioR2L.Commanding += new EventHandler(TableBidi_Commanding);
            }

            // This runs at the end of the table tab so that the alignment, wrap and direction
            // controls already show Set's values. Passing -1 tells ChangeAlignState to read the
            // alignment from whichever button is checked.
            ChangeAlignState(-1);

            #endregion

            Button borderAndShading = Find(ItemId.IDC_BUTTON_BordersAndShading.ToString(), true) as Button;
            if (borderAndShading != null)
            {
                // Opens a separate borders dialog through a command; it does not change this
                // dialog's Set.
                borderAndShading.Commanding += new EventHandler(bordersAndShading_Commanding);
            }
        }

        /// <summary>
        /// 根据参数集初始化行标签
        /// </summary>
        private void InitRowtab()
        {
            #region 指定行高

            Check checkRowHeight = Find(ItemId.IDC_CHECK_RowHeight.ToString(), true) as Check;
            Spin spinRowHeight = Find(ItemId.IDC_SPIN_RowHeight.ToString(), true) as Spin;
            Combo comboHeightRule = Find(ItemId.IDC_COMBO_HeightRule.ToString(), true) as Combo;
            // The height check, spin and rule combo work together and are set up only when all
            // three exist.
            if (checkRowHeight != null && spinRowHeight != null && comboHeightRule != null)
            {
                //更新指定行高数值状态
                int heightValue = Set.GetInt((int)TableObjectAttr.RowHeight);
                // RowHeight acts as the height flag. Any value of 0 or below, including the -1
                // that is later shown as an indeterminate check, disables both the height spin and
                // the rule combo.
                if (heightValue <= 0)
                {
                    spinRowHeight.IsEnabled = false;
                    comboHeightRule.IsEnabled = false;
                }

                // The check is bound after the enable test. The explicit null assignment below
                // then overrides whatever the binder put into the check when the flag is -1.
                Binder.BindCheck(checkRowHeight, Set, (int)TableObjectAttr.RowHeight, false);

                Binder.BindNumberEdit(spinRowHeight, Set, (int)TableObjectAttr.RowHeightVal, 10.0f);
                Binder.BindSelect(comboHeightRule, Set, (int)TableObjectAttr.RowHeightType, 5);
                checkRowHeight.Commanding += new EventHandler(RowHeightCheck_Commanding);
                // A flag of -1 leaves the check neither ticked nor unticked;
                // RowHeightCheck_Commanding treats that null state as off.
                if (Set.GetInt((int)TableObjectAttr.RowHeight) == -1)
                {
                    checkRowHeight.IsChecked = null;
                }
            }
            #endregion

            #region 允许跨页断行
            Check checkSplitRow = Find(ItemId.IDC_CHECK_SplitRow.ToString(), true) as Check;
            Check checkRepeatHeader = Find(ItemId.IDC_CHECK_RepeatHeader.ToString(), true) as Check;
            // Row splitting and repeat header are set up only as a pair.
            if (checkSplitRow != null && checkRepeatHeader != null)
            {
                Binder.BindCheck(checkSplitRow, Set, (int)TableObjectAttr.AllowRowSplitOnBreak, false);
                Binder.BindCheck(checkRepeatHeader, Set, (int)TableObjectAttr.HeaderRow, false);

                if (Set.GetInt((int)TableObjectAttr.AllowRowSplitOnBreak) == -1)
                {
                    checkSplitRow.IsChecked = null;
                }
                // The repeat-header check stays usable only when HeaderRowEnabled is exactly 1.
                // Any other value greys it out, even when HeaderRow itself is set.
                if (Set.GetInt((int)TableObjectAttr.HeaderRowEnabled) != 1)
                {
                    checkRepeatHeader.IsEnabled = false;
                }
                // As with the other flags, -1 in HeaderRow is shown as an indeterminate check
                // rather than as ticked or unticked.
                if (Set.GetInt((int)TableObjectAttr.HeaderRow) == -1)
                {
                    checkRepeatHeader.IsChecked = null;
                }
            }
            #endregion

            #region 上一行下一行
            Button buttonPrevious = Find(ItemId.IDC_BUTTON_PreviousRow.ToString(), true) as Button;
            Button buttonNext = Find(ItemId.IDC_BUTTON_NextRow.ToString(), true) as Button;
            if (buttonPrevious != null && buttonNext != null)
            {
                // Both buttons share one handler, which tells them apart by Id.
                buttonPrevious.Commanding += new EventHandler(RowSelectButton_Commanding);
                buttonNext.Commanding += new EventHandler(RowSelectButton_Commanding);
            }
            #endregion
        }

        /// <summary>
        /// 根据参数集初始化列标签
        /// </summary>
        private void InitColumnTab()
        {
            #region 指定列宽

            Check checkColWidth = Find(ItemId.IDC_CHECK_ColumnWidth.ToString(), true) as Check;
            Spin spinColWidth = Find(ItemId.IDC_SPIN_ColumnWidth.ToString(), true) as Spin;
            if (checkColWidth != null && spinColWidth != null)
            {
                //更新指定列宽数值状态
                int colWidthValue = Set.GetInt((int)TableObjectAttr.ColWidth);
                // Same rule as the row height: a ColWidth flag of 0 or below, including -1, starts
                // the width spin disabled.
                if (colWidthValue <= 0)
                {
                    spinColWidth.IsEnabled = false;
                }

                Binder.BindCheck(checkColWidth, Set, (int)TableObjectAttr.ColWidth, false);
                Binder.BindNumberEdit(spinColWidth, Set, (int)TableObjectAttr.ColWidthVal, 10.0f);
                checkColWidth.Commanding += new EventHandler(ColWidthCheck_Commanding);
                // -1 shows the check as indeterminate, and ColWidthCheck_Commanding treats that
                // state as off.
                if (Set.GetInt((int)TableObjectAttr.ColWidth) == -1)
                {
                    checkColWidth.IsChecked = null;
                }
            }
            #endregion

            #region 上一列下一列

            Button buttonPreviousColumn = Find(ItemId.IDC_BUTTON_PreviousColumn.ToString(), true) as Button;
            Button buttonNextColumn = Find(ItemId.IDC_BUTTON_NextColumn.ToString(), true) as Button;
            if (buttonPreviousColumn != null && buttonNextColumn != null)
            {
                buttonPreviousColumn.Commanding += new EventHandler(ColumnSelectButon_Commanding);
                buttonNextColumn.Commanding += new EventHandler(ColumnSelectButon_Commanding);
            }
            #endregion
        }

        /// <summary>
        /// 根据参数集初始化单元格标签
        /// </summary>
        private void InitCellTab()
        {
            #region 指定单元格宽度

            Check checkCellWidth = Find(ItemId.IDC_CHECK_CellWidth.ToString(), true) as Check;
            Spin spinCellWidth = Find(ItemId.IDC_SPIN_CellWidth.ToString(), true) as Spin;
            if (checkCellWidth != null && spinCellWidth != null)
            {
                //更新指定单元格宽度数值状态
                int cellWidthValue = Set.GetInt((int)TableObjectAttr.CellWidth);
                // A CellWidth flag of 0 or below starts the cell width spin disabled, and -1 also
                // makes the check indeterminate below.
                if (cellWidthValue <= 0)
                {
                    spinCellWidth.IsEnabled = false;
                }

                Binder.BindCheck(checkCellWidth, Set, (int)TableObjectAttr.CellWidth, false);
                Binder.BindNumberEdit(spinCellWidth, Set, (int)TableObjectAttr.ColWidthVal, 10.0f);
                checkCellWidth.Commanding += new EventHandler(CellWidthCheck_Commanding);
                if (Set.GetInt((int)TableObjectAttr.CellWidth) == -1)
                {
                    checkCellWidth.IsChecked = null;
                }
            }
            #endregion

            #region 垂直对齐方式

            Button buttonAlignTop = Find("IDC_BUTTON_AlignTop", true) as Button;
            Button buttonAlignCenter = Find("IDC_BUTTON_AlignCenter", true) as Button;
            Button buttonAlignBottom = Find("IDC_BUTTON_AlignBottom", true) as Button;
            // The vertical-alignment buttons are wired and preset only when all three exist.
            if (buttonAlignTop != null && buttonAlignCenter != null && buttonAlignBottom != null)
            {
                buttonAlignTop.Commanding += new EventHandler(VAlignButon_Commanding);
                buttonAlignCenter.Commanding += new EventHandler(VAlignButon_Commanding);
                buttonAlignBottom.Commanding += new EventHandler(VAlignButon_Commanding);

                //获取页面对齐方式
                int align = Set.GetInt((int)TableObjectAttr.VerticalAlignment);
                // 0, 1 and 2 check top, center and bottom respectively. Any other value, -1 for
                // example, leaves all three unchecked.
                switch (align)
                {
                    case 0:
                        buttonAlignTop.IsChecked = true;
                        break;
                    case 1:
                        buttonAlignCenter.IsChecked = true;
                        break;
                    case 2:
                        buttonAlignBottom.IsChecked = true;
                        break;
                }
            }
            #endregion

            #region 文字换行/适应文字
            Check checkWrapText = Find(ItemId.IDC_CHECK_WrapText.ToString(), true) as Check;
            Check checkFitText = Find(ItemId.IDC_CHECK_FitText.ToString(), true) as Check;
            if (checkWrapText != null && checkFitText != null)
            {
                Binder.BindCheck(checkWrapText, Set, (int)TableObjectAttr.WrapText, false);
                Binder.BindCheck(checkFitText, Set, (int)TableObjectAttr.FitText, false);

                // For both checks, -1 in the set shows the check as indeterminate.
                if (Set.GetInt((int)TableObjectAttr.WrapText) == -1)
                {
                    checkWrapText.IsChecked = null;
                }

                if (Set.GetInt((int)TableObjectAttr.FitText) == -1)
                {
                    checkFitText.IsChecked = null;
                }
            }
            #endregion

            #region 与整个表格相同，左右上下边距
            Check checkSameAsTheWholeTable = Find(ItemId.IDC_CHECK_SameAsTheWholeTable.ToString(), true) as Check;
            Spin spinCellMarginTop = Find(ItemId.IDC_SPIN_CellMarginTop.ToString(), true) as Spin;
            Spin spinCellMarginLeft = Find(ItemId.IDC_SPIN_CellMarginLeft.ToString(), true) as Spin;
            Spin spinCellMarginBottom = Find(ItemId.IDC_SPIN_CellMarginBottom.ToString(), true) as Spin;
            Spin spinCellMarginRight = Find(ItemId.IDC_SPIN_CellMarginRight.ToString(), true) as Spin;

            // margin stays 0 when the same-as-table check is missing, so the four margin spins
            // below then start enabled.
            int margin = 0;
            if (checkSameAsTheWholeTable != null)
            {
                margin = Set.GetInt((int)TableObjectAttr.UseParentTableMargins);
                // Only exactly 1 ticks the check. 0, -1 or any other value leaves it unticked.
                if (margin == 1)
                {
                    checkSameAsTheWholeTable.IsChecked = true;
                }
                else
                {
                    checkSameAsTheWholeTable.IsChecked = false;
                }

                checkSameAsTheWholeTable.Commanding += new EventHandler(CellMarginEnableCheck_Commanding);
            }

            if (spinCellMarginTop != null && spinCellMarginLeft != null && spinCellMarginBottom != null && spinCellMarginRight != null)
            {
                // When the cell uses the table's margins, its own four margin spins start
                // disabled. They are still bound, so they keep their values.
                if (margin == 1)
                {
                    spinCellMarginTop.IsEnabled = false;
                    spinCellMarginLeft.IsEnabled = false;
                    spinCellMarginBottom.IsEnabled = false;
                    spinCellMarginRight.IsEnabled = false;
                }

                // These four spins are keyed in Set by the integer values of their ItemId members,
                // not by a TableObjectAttr, and the checks below read the same keys.
                Binder.BindNumberEdit(spinCellMarginTop, Set, (int)ItemId.IDC_SPIN_CellMarginTop, 10.0f);
                Binder.BindNumberEdit(spinCellMarginLeft, Set, (int)ItemId.IDC_SPIN_CellMarginLeft, 10.0f);
                Binder.BindNumberEdit(spinCellMarginBottom, Set, (int)ItemId.IDC_SPIN_CellMarginBottom, 10.0f);
                Binder.BindNumberEdit(spinCellMarginRight, Set, (int)ItemId.IDC_SPIN_CellMarginRight, 10.0f);

                // A negative stored margin puts that spin into don't-care state. For example, if
                // top is -1 and the others are 5, only the top spin shows no number.
                if (Set.GetFloat((int)ItemId.IDC_SPIN_CellMarginTop) < 0)
                {
                    spinCellMarginTop.IsDontCare = true;
                }
                if (Set.GetFloat((int)ItemId.IDC_SPIN_CellMarginLeft) < 0)
                {
                    spinCellMarginLeft.IsDontCare = true;
                }
                if (Set.GetFloat((int)ItemId.IDC_SPIN_CellMarginBottom) < 0)
                {
                    spinCellMarginBottom.IsDontCare = true;
                }
                if (Set.GetFloat((int)ItemId.IDC_SPIN_CellMarginRight) < 0)
                {
                    spinCellMarginRight.IsDontCare = true;
                }
            }
            #endregion

        }

        /// <summary>
        /// 替换文字中的标题等
        /// </summary> 
        private void InitReplaceTextTab()
        {
            Edit replaceTextTitle = Find(ItemId.IDC_EDIT_ReplaceTextTitle.ToString(), true) as Edit;
            Edit replaceTextDetail = Find(ItemId.IDC_EDIT_ReplaceTextDetail.ToString(), true) as Edit;
            if (replaceTextTitle != null && replaceTextDetail != null)
            {
                // The title edit is bound to TableObjectAttr.Title and the detail edit to
                // TableObjectAttr.Caption.
                Binder.BindEdit(replaceTextTitle, Set, (int)TableObjectAttr.Title, false);
                Binder.BindEdit(replaceTextDetail, Set, (int)TableObjectAttr.Caption, false);
            }
        }

        #endregion


        #region 事件处理

        #region 表格tab指定宽度复选框消息响应

        /// <summary>
        /// Keeps the table width spin's enabled state in step with the width check.
        /// </summary>
        private void TableWidthCheck_Commanding(object sender, EventArgs e)
        {
            Check checkTableWidth = sender as Check;
            if (checkTableWidth != null)
            {
                // The spin is looked up again on each click and used without a null check, so it
                // must exist whenever the width check does.
                Spin spinWidth = Find(ItemId.IDC_SPIN_Width.ToString(), true) as Spin;
                // Only a definite true enables the spin. Unchecked and indeterminate (null) both
                // disable it.
                if (checkTableWidth.IsChecked == true)
                {
                    spinWidth.IsEnabled = true;
                }
                else
                {
                    spinWidth.IsEnabled = false;
                }
            }
        }

        #endregion


        #region 表格tab对齐方式按钮消息响应

        /// <summary>
        /// Writes the chosen table alignment into Set, mirrors it into TracePos while wrapping is
        /// on, then refreshes the indent spin.
        /// </summary>
        private void AlignButton_BindCommanding(object sender, EventArgs e)
        {
            Button buttonTableAlign = sender as Button;
            // Returns when the sender is not a Button or reports IsChecked false. A null IsChecked
            // still falls through to the switch.
            if (buttonTableAlign == null || buttonTableAlign.IsChecked == false)
            {
                return;
            }

            // If the Id matches none of the three cases, align stays 0 and HorizontalAlignment is
            // left unwritten.
            int align = 0;

            switch (buttonTableAlign.Id)
            {
                case "IDC_BUTTON_Left":
                    Set.SetInt((int)TableObjectAttr.HorizontalAlignment, (int)AttrStatus.Valid, (int)AttrValue.CELLALIGN_LEFT);
                    align = (int)AttrValue.CELLALIGN_LEFT;
                    break;

                case "IDC_BUTTON_Center":
                    Set.SetInt((int)TableObjectAttr.HorizontalAlignment, (int)AttrStatus.Valid, (int)AttrValue.CELLALIGN_CENTER);
                    align = (int)AttrValue.CELLALIGN_CENTER;
                    break;

                case "IDC_BUTTON_Right":
                    Set.SetInt((int)TableObjectAttr.HorizontalAlignment, (int)AttrStatus.Valid, (int)AttrValue.CELLALIGN_RIGHT);
                    align = (int)AttrValue.CELLALIGN_RIGHT;
                    break;
            }

            // With a frame present (ExistFrame non-zero), the alignment is also copied into
            // TracePos. That is the value tablePositionButton_Commanding compares before and after
            // its child dialog, so the two stay in step.
            if (Set.GetInt((int)TableObjectAttr.ExistFrame) != 0)
            {
                Set.SetInt((int)TableObjectAttr.TracePos, (int)AttrStatus.Valid, align);
            }

            ChangeAlignState(-1);
        }

        /// <summary>
        /// Decides whether the indent-from-left spin is enabled. Indent is allowed only when the
        /// table is not wrapped and sits at the edge where its text starts. Passing -1 derives the
        /// alignment from the checked button, and every caller in this class passes -1.
        /// </summary>
        private void ChangeAlignState(int align)
        {
            Button buttonLeft = Find("IDC_BUTTON_Left", true) as Button;
            Button buttonCenter = Find("IDC_BUTTON_Center", true) as Button;
            Button buttonRight = Find("IDC_BUTTON_Right", true) as Button;
            Spin spinIndentFromLeft = Find(ItemId.IDC_SPIN_IndentFromLeft.ToString(), true) as Spin;
            Radio radioL2R = Find("IDC_RADIO_LeftToRight", true) as Radio;
            Radio radioR2L = Find("IDC_RADIO_RightToLeft", true) as Radio;
            Button buttonAround = Find("IDC_BUTTON_Around", true) as Button;
            // textFormat stays 0 when neither direction radio is checked.
            int textFormat = 0;

            // If any of the seven controls is missing, the method returns without changing the
            // indent spin's enabled state.
            if (buttonLeft != null && spinIndentFromLeft != null && buttonCenter != null
                && buttonRight != null && radioL2R != null && radioR2L != null && buttonAround != null)
            {
                // align keeps -1 if no alignment button is checked, which then matches neither
                // enabling case below.
                if (align == -1)
                {
                    if (buttonLeft.IsChecked == true)
                    {
                        align = (int)AttrValue.CELLALIGN_LEFT;
                    }
                    else if (buttonCenter.IsChecked == true)
                    {
                        align = (int)AttrValue.CELLALIGN_CENTER;
                    }
                    else if (buttonRight.IsChecked == true)
                    {
                        align = (int)AttrValue.CELLALIGN_RIGHT;
                    }
                }

                // The left-to-right radio maps to TF_RIGHT_FLOW and the right-to-left radio maps
                // to TF_LEFT_FLOW, and the checks below rely on this pairing.
                if (radioL2R.IsChecked == true)
                {
                    textFormat = (int)AttrValue.TF_RIGHT_FLOW;
                }
                else if (radioR2L.IsChecked == true)
                {
                    textFormat = (int)AttrValue.TF_LEFT_FLOW;
                }

                // Example: left-to-right checked, Left checked and None chosen gives TF_RIGHT_FLOW
                // with CELLALIGN_LEFT and Around unchecked, so indent is enabled. Choosing Around
                // or Center instead disables it.
                if (textFormat == (int)AttrValue.TF_RIGHT_FLOW && align == (int)AttrValue.CELLALIGN_LEFT && buttonAround.IsChecked == false)
                {
                    spinIndentFromLeft.IsEnabled = true;
                }
                else if (textFormat == (int)AttrValue.TF_LEFT_FLOW && align == (int)AttrValue.CELLALIGN_RIGHT && buttonAround.IsChecked == false)
                {
                    spinIndentFromLeft.IsEnabled = true;
                }
                else
                {
                    spinIndentFromLeft.IsEnabled = false;
                }

            }
        }

        #endregion


        #region 表格tab中文字环绕按钮消息响应

        /// <summary>
        /// Switches between no wrapping and wrapping around. It swaps the alignment icons, toggles
        /// the position button and records ExistFrame.
        /// </summary>
        private void arrangeButton_Commanding(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }

            Button buttonArrangeNone = Find("IDC_BUTTON_None", true) as Button;
            Button buttonArrangeAround = Find("IDC_BUTTON_Around", true) as Button;
            Button buttonArrangeTablePosition = Find(ItemId.IDC_BUTTON_TablePosition.ToString(), true) as Button;
            if (buttonArrangeNone != null && buttonArrangeAround != null && buttonArrangeTablePosition != null)
            {
                // Each case acts only when its button was not already checked. Clicking the
                // already selected option changes nothing except the ChangeAlignState refresh at
                // the end.
                switch (button.Id)
                {
                    // Returning to no wrapping restores the plain alignment icons, and the
                    // position button is disabled because position applies only while wrapped.
                    case "IDC_BUTTON_None":
                        if (buttonArrangeNone.IsChecked == false)
                        {
                            Button buttonLeft = Find("IDC_BUTTON_Left", true) as Button;
                            if (buttonLeft != null)
                            {
                                buttonLeft.Image = Engine.ImageManager.GetImage("lg_square_table_left.png");
                            }

                            Button buttonCenter = Find("IDC_BUTTON_Center", true) as Button;
                            if (buttonCenter != null)
                            {
                                buttonCenter.Image = Engine.ImageManager.GetImage("lg_square_table_center.png");
                            }

                            Button buttonRight = Find("IDC_BUTTON_Right", true) as Button;
                            if (buttonRight != null)
                            {
                                buttonRight.Image = Engine.ImageManager.GetImage("lg_square_table_right.png");
                            }

                            buttonArrangeNone.IsChecked = true;
                            buttonArrangeAround.IsChecked = false;
                            buttonArrangeTablePosition.IsEnabled = false;
                            // ExistFrame gets TW_NONE here and TW_AROUND in the other case.
                            // InitTableTab treats a stored 0 as None and any other value as
                            // Around.
                            Set.SetInt((int)TableObjectAttr.ExistFrame, (int)AttrStatus.Valid, (int)AttrValue.TW_NONE);
                        }
                        break;

                    // Choosing Around applies the same icon set that InitTableTab uses when Set
                    // already has a frame.
                    case "IDC_BUTTON_Around":
                        if (buttonArrangeAround.IsChecked == false)
                        {
                            Button buttonLeft = Find("IDC_BUTTON_Left", true) as Button;
                            if (buttonLeft != null)
                            {
                                buttonLeft.Image = Engine.ImageManager.GetImage("lg_none_square_table_left.png");
                            }

                            Button buttonCenter = Find("IDC_BUTTON_Center", true) as Button;
                            if (buttonCenter != null)
                            {
                                buttonCenter.Image = Engine.ImageManager.GetImage("lg_none_square_table_center.png");
                            }

                            Button buttonRight = Find("IDC_BUTTON_Right", true) as Button;
                            if (buttonRight != null)
                            {
                                buttonRight.Image = Engine.ImageManager.GetImage("lg_none_square_table_right.png");
                            }

                            buttonArrangeNone.IsChecked = false;
                            buttonArrangeAround.IsChecked = true;
                            buttonArrangeTablePosition.IsEnabled = true;
                            Set.SetInt((int)TableObjectAttr.ExistFrame, (int)AttrStatus.Valid, (int)AttrValue.TW_AROUND);
                        }
                        break;
                }

                // Re-evaluated after either case, because the indent spin is enabled only while
                // Around is unchecked.
                ChangeAlignState(-1);
            }

        }

        #endregion


        #region 表格tab表格位置按钮消息响应

        /// <summary>
        /// Lends this dialog's Set to the position dialog, takes the possibly replaced set back,
        /// and syncs the alignment buttons if the position's alignment changed.
        /// </summary>
        private void tablePositionButton_Commanding(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                TablePositionDlg dlg = new TablePositionDlg(Engine);
                // TracePos is captured before the child dialog runs, so the change can be detected
                // afterwards.
                int oldAlign = Set.GetInt((int)TableObjectAttr.TracePos);
                dlg.Set = Set;
                dlg.ShowDialog();
                // Whatever set the child holds after closing becomes this dialog's Set, so later
                // reads in this dialog, including the comparison below, see the child's edits.
                Set = dlg.Set;
                // The child's reference is cleared before Dispose, so the set now owned here is no
                // longer reachable through the disposed child.
                dlg.Set = null;

                int newAlign = Set.GetInt((int)TableObjectAttr.TracePos);
                // The buttons are updated only when TracePos actually changed and is 2 or less.
                // Larger values leave the alignment buttons as they were.
                if (oldAlign != newAlign && newAlign <= 2)
                {
                    Button buttonLeft = Find("IDC_BUTTON_Left", true) as Button;
                    Button buttonCenter = Find("IDC_BUTTON_Center", true) as Button;
                    Button buttonRight = Find("IDC_BUTTON_Right", true) as Button;
                    // Each branch checks its own button for null, so a missing button just means
                    // that alignment is not shown.
                    if (buttonLeft != null && newAlign == (int)AttrValue.CELLALIGN_LEFT)
                    {
                        buttonLeft.IsChecked = true;
                    }
                    else if (buttonCenter != null && newAlign == (int)AttrValue.CELLALIGN_CENTER)
                    {
                        buttonCenter.IsChecked = true;
                    }
                    else if (buttonRight != null && newAlign == (int)AttrValue.CELLALIGN_RIGHT)
                    {
                        buttonRight.IsChecked = true;
                    }
                }

                // The child dialog is disposed on every path through this block, after its set has
                // been taken back.
                dlg.Dispose();
            }

        }

        #endregion


        #region 表格tab底纹按钮消息响应

        private void bordersAndShading_Commanding(object sender, EventArgs e)
        {
            // The borders command is looked up by name and run through the engine's actor manager
            // with no parameters.
            Command pCommand = HwordApp.CommandManager.GetCommand("BorderDlg");
            Engine.ActorManager.Run(pCommand, null);
        }
        #endregion


        #region 表格tab允许单元格间有间隙复选框消息响应

        /// <summary>
        /// Keeps the cell gap spin enabled exactly when the allow-gap check is definitely ticked.
        /// </summary>
        private void TableCellSpacing_Commanding(object sender, System.EventArgs e)
        {
            Check checkCellSpacing = Find(ItemId.IDC_CHECK_AllowSpacingBetweenCells.ToString(), true) as Check;
            Spin spinCellSpacing = Find(ItemId.IDC_SPIN_AllowSpacingBetweenCells.ToString(), true) as Spin;
            if (checkCellSpacing != null && spinCellSpacing != null)
            {
                if (checkCellSpacing.IsChecked == true)
                {
                    spinCellSpacing.IsEnabled = true;
                }
                else
                {
                    spinCellSpacing.IsEnabled = false;
                }
            }
        }

        #endregion


        #region 表格tab从右向左单选框消息响应

        /// <summary>
        /// Keeps the table alignment consistent with the chosen text direction, then refreshes the
        /// indent spin.
        /// </summary>
        private void TableBidi_Commanding(object sender, System.EventArgs e)
        {
            Radio radio = sender as Radio;
            Button buttonLeft = Find("IDC_BUTTON_Left", true) as Button;
            Button buttonCenter = Find("IDC_BUTTON_Center", true) as Button;
            Button buttonRight = Find("IDC_BUTTON_Right", true) as Button;

            // Needs the sender radio and the left and right buttons. The center button plays no
            // part in the swap.
            if (radio == null || buttonLeft == null || buttonRight == null)
            {
                return;
            }

            // Switching to left-to-right turns a right alignment into left, and switching to
            // right-to-left turns left into right; center is kept. Example: Right checked, user
            // picks left-to-right, so Left becomes checked and Right is cleared. Only the button
            // states change here; this handler does not write HorizontalAlignment.
            if (radio.Id == "IDC_RADIO_LeftToRight")
            {
                if (buttonRight.IsChecked == true)
                {
                    buttonLeft.IsChecked = true;
                    buttonRight.IsChecked = false;
                }
            }
            else if (radio.Id == "IDC_RADIO_RightToLeft")
            {
                if (buttonLeft.IsChecked == true)
                {
                    buttonRight.IsChecked = true;
                    buttonLeft.IsChecked = false;
                }
            }

            ChangeAlignState(-1);

        }

        #endregion


        #region 行tab指定行高的消息响应

        /// <summary>
        /// Enables both the row height spin and the height rule combo together only while the
        /// height check is definitely ticked.
        /// </summary>
        private void RowHeightCheck_Commanding(object sender, System.EventArgs e)
        {
            Check checkSetLineHeight = sender as Check;
            Spin spinRowHeight = Find(ItemId.IDC_SPIN_RowHeight.ToString(), true) as Spin;
            Combo comboHeightRule = Find(ItemId.IDC_COMBO_HeightRule.ToString(), true) as Combo;
            if (checkSetLineHeight != null && spinRowHeight != null && comboHeightRule != null)
            {
                if (checkSetLineHeight.IsChecked == true)
                {
                    spinRowHeight.IsEnabled = true;
                    comboHeightRule.IsEnabled = true;
                }
                else
                {
                    spinRowHeight.IsEnabled = false;
                    comboHeightRule.IsEnabled = false;
                }
            }
        }

        #endregion


        #region 行tab上一行下一行按钮消息响应

        /// <summary>
        /// Moves the row selection in the document rather than in this dialog, through the active
        /// frame's table property action.
        /// </summary>
        private void RowSelectButton_Commanding(object sender, System.EventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                // With no active frame there is nothing to move, so the handler does nothing.
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                if (frame == null)
                {
                    return;
                }

                // A fresh set is built for each click, carrying only the TCCF_SELECTROW field, and
                // is then run with S_TABLEPROPERTY.
                TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet((uint)HcfCore.TCCM_PARAGRAPHPROP);
                if (button.Id == "IDC_BUTTON_PreviousRow")
                {
                    set.SetUInt((int)HcfCore.TCCF_SELECTROW, (int)AttrStatus.Valid, (uint)AttrValue.PREVIOUS);
                    frame.ExecuteSetAction((int)HWD_CMD.S_TABLEPROPERTY, set);
                }
                else if (button.Id == "IDC_BUTTON_NextRow")
                {
                    set.SetUInt((int)HcfCore.TCCF_SELECTROW, (int)AttrStatus.Valid, (uint)AttrValue.NEXT);
                    frame.ExecuteSetAction((int)HWD_CMD.S_TABLEPROPERTY, set);
                }
                // The set is disposed even when the Id matched neither row button and nothing was
                // executed.
                set.Dispose();
                set = null;
            }
        }

        #endregion


        #region 列tab指定列宽消息响应

        /// <summary>
        /// Same pattern as the row height handler, for the single column width spin.
        /// </summary>
        private void ColWidthCheck_Commanding(object sender, System.EventArgs e)
        {
            Check checkSetLineHeight = sender as Check;
            Spin spinColWidth = Find(ItemId.IDC_SPIN_ColumnWidth.ToString(), true) as Spin;
            if (checkSetLineHeight != null && spinColWidth != null)
            {
                if (checkSetLineHeight.IsChecked == true)
                {
                    spinColWidth.IsEnabled = true;
                }
                else
                {
                    spinColWidth.IsEnabled = false;
                }
            }
        }

        #endregion


        #region 列tab上一列下一列按钮消息响应

        /// <summary>
        /// Column navigation follows the row handler's path through the active frame and
        /// S_TABLEPROPERTY.
        /// </summary>
        private void ColumnSelectButon_Commanding(object sender, System.EventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                if (frame == null)
                {
                    return;
                }

                TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet((uint)HcfCore.TCCM_PARAGRAPHPROP);
                if (button.Id == "IDC_BUTTON_PreviousColumn")
                {
                    // The column buttons send LEFT or RIGHT through the same TCCF_SELECTROW field
                    // that the row buttons use for PREVIOUS or NEXT.
                    set.SetUInt((int)HcfCore.TCCF_SELECTROW, (int)AttrStatus.Valid, (uint)AttrValue.LEFT);
                    frame.ExecuteSetAction((int)HWD_CMD.S_TABLEPROPERTY, set);
                }
                else if (button.Id == "IDC_BUTTON_NextColumn")
                {
                    set.SetUInt((int)HcfCore.TCCF_SELECTROW, (int)AttrStatus.Valid, (uint)AttrValue.RIGHT);
                    frame.ExecuteSetAction((int)HWD_CMD.S_TABLEPROPERTY, set);
                }
                set.Dispose();
                set = null;
            }
        }

        #endregion


        #region 单元格tab垂直对齐方式按钮消息响应

        /// <summary>
        /// Acts as an exclusive choice among top, center and bottom, and writes the choice to
        /// VerticalAlignment.
        /// </summary>
        private void VAlignButon_Commanding(object sender, EventArgs e)
        {
            Button buttonAlignTop = Find("IDC_BUTTON_AlignTop", true) as Button;
            Button buttonAlignCenter = Find("IDC_BUTTON_AlignCenter", true) as Button;
            Button buttonAlignBottom = Find("IDC_BUTTON_AlignBottom", true) as Button;
            Button button = sender as Button;

            // The sender and all three buttons are used without null checks, so this handler
            // relies on all of them existing, which InitCellTab ensures before attaching it.
            switch (button.Id)
            {
                case "IDC_BUTTON_AlignTop":
                    // Each case acts only when its button was not already checked. It then sets
                    // that button alone as checked and stores the matching VERTALIGN value.
                    if (buttonAlignTop.IsChecked == false)
                    {
                        buttonAlignTop.IsChecked = true;
                        buttonAlignCenter.IsChecked = false;
                        buttonAlignBottom.IsChecked = false;
                        Set.SetInt((int)TableObjectAttr.VerticalAlignment, (int)AttrStatus.Valid, (int)AttrValue.VERTALIGN_UP);
                    }
                    break;
                case "IDC_BUTTON_AlignCenter":
                    if (buttonAlignCenter.IsChecked == false)
                    {
                        buttonAlignTop.IsChecked = false;
                        buttonAlignCenter.IsChecked = true;
                        buttonAlignBottom.IsChecked = false;
                        Set.SetInt((int)TableObjectAttr.VerticalAlignment, (int)AttrStatus.Valid, (int)AttrValue.VERTALIGN_CENTER);
                    }
                    break;

                case "IDC_BUTTON_AlignBottom":
                    if (buttonAlignBottom.IsChecked == false)
                    {
                        buttonAlignTop.IsChecked = false;
                        buttonAlignCenter.IsChecked = false;
                        buttonAlignBottom.IsChecked = true;
                        Set.SetInt((int)TableObjectAttr.VerticalAlignment, (int)AttrStatus.Valid, (int)AttrValue.VERTALIGN_DOWN);
                    }
                    break;
            }
        }
        #endregion


        #region 单元格tab指定单元格宽度消息响应

        /// <summary>
        /// Same enable rule as the column width handler, applied to the cell width spin.
        /// </summary>
        private void CellWidthCheck_Commanding(object sender, System.EventArgs e)
        {
            Check checkSetLineHeight = sender as Check;
            Spin spincellWidth = Find(ItemId.IDC_SPIN_CellWidth.ToString(), true) as Spin;
            if (checkSetLineHeight != null && spincellWidth != null)
            {
                if (checkSetLineHeight.IsChecked == true)
                {
                    spincellWidth.IsEnabled = true;
                }
                else
                {
                    spincellWidth.IsEnabled = false;
                }
            }
        }

        #endregion


        #region 单元格tab与整个表格相同复选框消息响应

        /// <summary>
        /// Toggles the cell's own margin spins against the same-as-table option and records the
        /// choice.
        /// </summary>
        private void CellMarginEnableCheck_Commanding(object sender, System.EventArgs e)
        {
            Check checkSameAsTheWholeTable = sender as Check;
            Spin spinCellMarginTop = Find(ItemId.IDC_SPIN_CellMarginTop.ToString(), true) as Spin;
            Spin spinCellMarginLeft = Find(ItemId.IDC_SPIN_CellMarginLeft.ToString(), true) as Spin;
            Spin spinCellMarginBottom = Find(ItemId.IDC_SPIN_CellMarginBottom.ToString(), true) as Spin;
            Spin spinCellMarginRight = Find(ItemId.IDC_SPIN_CellMarginRight.ToString(), true) as Spin;

            if (checkSameAsTheWholeTable != null && spinCellMarginTop != null && spinCellMarginLeft != null
                && spinCellMarginBottom != null && spinCellMarginRight != null)
            {
                // Ticked disables all four cell margin spins and stores 1; unticked or
                // indeterminate enables them and stores 0. This matches InitCellTab, which ticks
                // the check only for a stored 1.
                if (checkSameAsTheWholeTable.IsChecked == true)
                {
                    spinCellMarginTop.IsEnabled = false;
                    spinCellMarginLeft.IsEnabled = false;
                    spinCellMarginBottom.IsEnabled = false;
                    spinCellMarginRight.IsEnabled = false;
                    Set.SetInt((int)TableObjectAttr.UseParentTableMargins, (int)AttrStatus.Valid, 1);
                }
                else
                {
                    spinCellMarginTop.IsEnabled = true;
                    spinCellMarginLeft.IsEnabled = true;
                    spinCellMarginBottom.IsEnabled = true;
                    spinCellMarginRight.IsEnabled = true;
                    Set.SetInt((int)TableObjectAttr.UseParentTableMargins, (int)AttrStatus.Valid, 0);
                }
            }
        }
        #endregion

        #endregion

    }

}
