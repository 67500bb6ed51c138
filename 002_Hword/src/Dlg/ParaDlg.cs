/*
 * Runs the paragraph-format dialog on top of a base parameter dialog that is given
 * hword_paragraph_general_dlg.xml. Each control is found by a name equal to an ItemId member and
 * tied to the integer entry of the inherited Set keyed by that member's value. Initialization
 * fills the controls from Set and binds most of them through Binder. Controls whose changes need
 * converting, such as line spacing, first-line indent, spacing before and after, and indent units,
 * get handlers that write into Set themselves and then call OnDrawPreview. OnDrawPreview passes
 * Set through the ToEngineSet event to the three preview controls, so ToEngineSet needs a
 * subscriber before OnInitDialog runs.
 */
using System;
using System.Windows;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using static Talretec.Controls.Data;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Office.Dlg;


namespace Hword.Dlg
{
    /// <summary>
    /// Set is the one store of dialog values. Bound controls update it through Binder, the other
    /// controls through the handlers below, and the previews see it only after it passes through
    /// ToEngineSet.
    /// </summary>
    internal class ParaDlg :
        Talretec.Office.Dlg.ParameterSetDlg
    {
        /// <summary>
        /// Preview controls found during InitComponent_Paragraph. They stay null until then, so
        /// OnDrawPreview returns at once if a handler fires before any preview is found.
        /// </summary>
        private ParaDlgPreview
            mParaPreview1 = null,
            mParaPreview2 = null,
            mParaPreview3 = null;

        /// <summary>
        /// Set by the first Dispose call, so any later call returns before the event cleanup or the
        /// base Dispose runs again.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Each member's name is also the control name passed to Find, and its value is the key of
        /// the matching integer entry in Set; for example IDC_SPIN_ParaBefore (14) names the
        /// before-spacing spin and keys its value. Some members, such as the ID_Indent_*_Char unit
        /// flags and ID_TAB_DISABLE, key entries that have no control of their own.
        /// </summary>
        public enum ItemId
		{
			None = -1,
            IDC_BUTTON_AlignmentLeft = 0,
            IDC_BUTTON_AlignmentCenter = 1,
            IDC_BUTTON_AlignmentRight = 2,
            IDC_BUTTON_AlignmentJustify = 3,
            IDC_BUTTON_AlignmentDistribute = 4,
            IDC_BUTTON_AlignmentThaiDistribute = 5,
            IDC_COMBO_OutlineLevel = 6,
			IDC_RADIO_ParaLeftToRight = 7,
            IDC_RADIO_ParaRightToLeft = 8,

			// 들여쓰기 & 간격 탭
			IDC_SPIN_IndentationLeft = 9,
            IDC_SPIN_IndentationRight = 10,
            IDC_COMBO_FirstLine = 11,
            IDC_SPIN_FirstLineBy = 12,

            IDC_CHECK_MirrorIndent = 13,
            IDC_SPIN_ParaBefore = 14,
            IDC_SPIN_ParaAfter = 15,
            IDC_COMBO_LineSpacing = 16,
            IDC_SPIN_LineSpacing = 17,
            IDC_CHECK_ContextualSpacingUnChecked = 18,
            IDC_CHECK_SnapToGrid = 19,
            ID_Indent_Left = 20,
            ID_Indent_Right = 21,
            ID_Indent_FirstLine = 22,
            /// <summary>
            /// Unit flags for the three indent spins. The value 1 means the spin works in
            /// characters and any other value means the default unit. The indent listeners rewrite
            /// these flags each time they run.
            /// </summary>
            ID_Indent_Left_Char = 23,
            ID_Indent_Right_Char = 24,
            ID_Indent_FirstLine_Char = 25,
			// 줄나눔 & 쪽나눔
			IDC_CHECK_ParaWindowControl = 26,
			IDC_CHECK_ParaKeepNext = 27,

			IDC_CHECK_ParaKeepLines = 28,
			IDC_CHECK_ParaBreakBefore = 29,

            IDC_CHECK_SupressLineNumbers = 30,
            IDC_CHECK_SupressAutoHyphens = 31,

			// 한글입력 체계
			IDC_CHECK_Kinsoku = 32,

			IDC_CHECK_WordAllow = 33,
			IDC_CHECK_OverflowPunct = 34,
			IDC_CHECK_AutoSpaceDeChecked = 35,
			IDC_CHECK_AutoSpaceDnChecked = 36,

			// 글지나자리
			IDC_COMBO_TextAlign = 37,

			IDC_BUTTON_Options = 38,

            /// <summary>
            /// Keys for the three preview controls. They are used only as names for Find; no Set
            /// entry with these keys is read or written here.
            /// </summary>
            IDC_Preview_IndentsAndSpacing1 = 39,
            IDC_Preview_IndentsAndSpacing2 = 40,
            IDC_Preview_IndentsAndSpacing3 = 41,

            IDC_Tab = 42,
            /// <summary>
            /// Not a control. When Set holds 1 under this key, InitComponent disables the Tab
            /// button.
            /// </summary>
            ID_TAB_DISABLE = 43,
		};

        public enum SetId : int
        {
            Main = 0,
        };

        /// <summary>
        /// Values equal the line-spacing combo's item indexes, because every comparison is made
        /// against SelectedIndex. The index -1, meaning no selection, has no member and falls to
        /// the default branches.
        /// </summary>
        public enum alineType
        {
            LINESPACING_ATLEAST = 0,
            LINESPACING_EXACT = 1,
            LINESPACING_MULTIPLE = 2,
            LINESPACING_1 = 3,
            LINESPACING_15 = 4,
            LINESPACING_2 = 5,
        };

		#region Ctor/Dtor
        /// <summary>
        /// Only passes the layout file name to the base dialog. All control lookup and binding
        /// waits until OnInitDialog.
        /// </summary>
        public ParaDlg(Talretec.Controls.Engine engine)
            : base(engine, "hword_paragraph_general_dlg.xml")
        {
        }
        #endregion

        #region Dispose
        /// <summary>
        /// 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제하려면 true이고 관리되지 않는 리소스만 삭제하려면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            // A repeated Dispose returns here, so ToEngineSet is passed to the cleanup helper at
            // most once.
            if (disposed)
                return;

            // Event cleanup runs only on the disposing path, and it runs before base.Dispose.
            if (disposing)
            {
                UnregisterEvent();
            }

            base.Dispose(disposing);

            // Marked only after base.Dispose returns, so if that call throws, a later Dispose runs
            // the whole sequence again.
            disposed = true;
        }

        private void UnregisterEvent()
        {
            // Passes the current ToEngineSet delegate to HwordExtensionMethods.Dispose. The
            // delegate is null if no handler was ever attached.
            HwordExtensionMethods.Dispose(ToEngineSet);
        }
        #endregion

        /// <summary>
        /// Converts the dialog's Set into the set a preview draws from, and each call's result goes
        /// to one preview. It is invoked directly with no null check, so a subscriber must be
        /// attached before OnInitDialog.
        /// </summary>
        public event Func<TalretecParameterSetModule.TalretecParameterSet, TalretecParameterSetModule.TalretecParameterSet> ToEngineSet;


        protected override void OnInitDialog()
        {
            // Base initialization runs first, so every Find and Set read in InitComponent happens
            // after it.
            base.OnInitDialog();
            
            this.InitComponent();
        }
        
        
        /*
         * 대화 상자에 대한 각각의 컨트롤을 초기화 시켜준다.
         * 초기화되는 과정은 Paragraph는 단락(들여쓰기 및 간격), 줄바꿈 및 쪽나누기, 한글입력체계 등으로 분류 된다.
		 * 단락 / 들여쓰기 및 간격
         * Member
         * - IDC_BUTTON_AlignmentLeft : 왼쪽 맞춤
         * - IDC_BUTTON_AlignmentCenter : 가운데 맞춤
         * - IDC_BUTTON_AlignmentRight : 오른쪽 맞춤
         * - IDC_BUTTON_AlignmentJustify : 양쪽 맞춤
         * - IDC_BUTTON_AlignmentDistribute : 배분 맞춤
         * - IDC_BUTTON_AlignmentThaiDistribute : 태국어 배분
         * - IDC_COMBO_OutlineLevel : 문단 수준
         * - IDC_RADIO_ParaLeftToRight : 좌에서 우로
         * - IDC_RADIO_ParaRightToLeft : 우에서 좌로
         * - IDC_SPIN_IndentationLeft : 들여쓰기 -> 왼쪽 설정 Spin Text Box
         * - IDC_SPIN_IndentationRight : 들여쓰기 -> 오른쪽 설정 Spin Text Box
         * - IDC_COMBO_FirstLine : 들여쓰기 -> 첫줄 설정 Combo Box
         * - IDC_SPIN_FirstLineBy : 들여쓰기 -> 첫줄 값 Spin Text Box
         * - IDC_CHECK_MirrorIndent : Paragraph Mirror 설정
         * - IDC_SPIN_ParaBefore : 간격 -> 이전 Spin Text Box
         * - IDC_SPIN_ParaAfter : 간격 -> 이후 Spin Text Box
         * - IDC_COMBO_LineSpacing : 간격 -> 줄 간격 콤보 박스
         * - IDC_SPIN_LineSpacing : 간격 -> 줄 간격 값 sping Text BOx
         * - IDC_CHECK_ContextualSpacingUnChecked : Contextual Spacing For Unused Style
         * - IDC_CHECK_SnapToGrid : Grid For GridLine
         * - ID_Indent_Left_Char : 들여쓰기->왼쪽 sping Text Box 의 단위 값 Char 설정
         * - ID_Indent_Right_Char : 들여쓰기->오른쪽 sping Text Box 의 단위 값 Char 설정
         * - ID_Indent_FirstLine_Char : 들여쓰기->첫줄 sping Text Box 의 단위 값 Char 설정
         * 줄바꿈 및 쪽나누기
         * - IDC_CHECK_ParaWindowControl : Window/Orphan control
         * - IDC_CHECK_ParaKeepNext : 단락을 다음과 함께
         * - IDC_CHECK_ParaKeepLines : 단락을 한줄에 유지
         * - IDC_CHECK_ParaBreakBefore : 단락 앞에서 항상 줄 바꿈
         * - IDC_CHECK_SupressLineNumbers : 줄 번호 표시 안함
         * - IDC_CHECK_SupressAutoHyphens : 단어 자동 나누기 안함
         * 한글입력 체계
         * - IDC_CHECK_Kinsoku : 한글 입력 체계(문단부호 한줄 최대 넘침)
         * - IDC_CHECK_WordAllow : 한글에서 단어 단위로 나누기
         * - IDC_CHECK_OverflowPunct : 영자에서 줄 끝 범위를 넘길 수 있음
         * - IDC_CHECK_AutoSpaceDeChecked : 한글과 영문 간격을 자동으로 조절
         * - IDC_CHECK_AutoSpaceDnChecked : 한글과 숫자 간격을 자동으로 조절
         * 글자 지나자리
         * - IDC_COMBO_TextAlign : 영자 내어쓰기 콤보 박스
         * - IDC_BUTTON_Options : 한글입력체계 버튼
         */
        private void InitComponent()
        {
            
            // The order matters for the last step. The preview fields are filled inside
            // InitComponent_Paragraph, and the OnDrawPreview call at the end of this method
            // depends on them.
            this.InitComponent_Paragraph();

            this.InitComponent_ParagraphDevide();

            this.InitComponent_ParagraphForbidden();

            Button tabButton = this.Find("IDC_Tab", true) as Button;
            if (tabButton != null)
            {
                // ItemExist is checked first, so a Set without the flag leaves the Tab button
                // enabled; only the value 1 disables it.
                if (this.Set.ItemExist((int)ItemId.ID_TAB_DISABLE) && this.Set.GetInt((int)ItemId.ID_TAB_DISABLE) == 1)
                {
                    tabButton.IsEnabled = false;
                }
                // Attached even when the button is disabled. Clicking it closes this dialog and
                // runs the tab command.
                tabButton.Commanding += this.tabButton_Commanding; 
            }

            // First preview draw, from the values just loaded. Every later draw comes from a
            // control handler.
            OnDrawPreview ();
        }
        
        private void InitComponent_Paragraph()
        {
            // Only the left alignment button is found and bound here, with BindSelect tying it to
            // Set key 0. Its handler redraws the previews after an alignment change. The other
            // alignment buttons are not looked up in this method.
            Button btnAlignRight = this.Find("IDC_BUTTON_AlignmentLeft", true) as Button;
            if (btnAlignRight != null)
            {
                btnAlignRight.Commanding += this.AlignGroupButton_Commanding;

                Binder.BindSelect(btnAlignRight, Set, (int)ItemId.IDC_BUTTON_AlignmentLeft, 4);
            }

            Button btnAlignThaiDistribute = this.Find("IDC_BUTTON_AlignmentThaiDistribute", true) as Button;
            if (btnAlignThaiDistribute != null)
			{
                bool isUseThaiDistirute = false;
                // The flag starts false, so the Thai distribute button stays collapsed unless the
                // engine property call sets the flag to true.
                HwordApp.Instance.EngineSiteProxy.GetProperty(107u, ref isUseThaiDistirute);

                if (isUseThaiDistirute == true)
                    btnAlignThaiDistribute.Visibility = AttrType.Visibility.Visible;
                else
                    btnAlignThaiDistribute.Visibility = AttrType.Visibility.Collapsed;
			}
            
            Combo comboOutlineLevel = this.Find("IDC_COMBO_OutlineLevel", true) as Combo;
            if (comboOutlineLevel != null)
            {
                int outlineIndex = -1;
                int outlineLevel = (int)ItemId.IDC_COMBO_OutlineLevel;
                // The combo is preselected from Set only when the key exists and holds something
                // other than -1. Otherwise it keeps its layout default, and then BindSelect ties
                // it to Set.
                if (Set.ItemExist(outlineLevel))
                {
                    outlineIndex = Set.GetInt(outlineLevel);
                    if (outlineIndex != -1)
                    {
                        comboOutlineLevel.SelectedIndex = outlineIndex;
                    }
                }
                Binder.BindSelect(comboOutlineLevel, Set, outlineLevel, 5);
            }

            Radio radioLTR = this.Find("IDC_RADIO_ParaLeftToRight", true) as Radio;
            if (radioLTR != null)
            {
                // The left-to-right choice is stored by BindSelect, so this handler only redraws
                // the previews.
                radioLTR.Commanding += this.ltrDirectRadio_Commanding;

                Binder.BindSelect(radioLTR, this.Set, (int)ItemId.IDC_RADIO_ParaLeftToRight, 5);
            }
            
            Spin spinIndentLeft = this.Find("IDC_SPIN_IndentationLeft", true) as Spin;
            if (spinIndentLeft != null)
            {
                // The unit flag picks unit and range. The value 1 gives character units with a
                // range of ±63360, which is twice the ±31680 (11 inch) used for the default unit.
                int step = this.Set.GetInt((int)ItemId.ID_Indent_Left_Char);
                if(step == 1)
                {
                    spinIndentLeft.Unit = UnitType.Character;
                    spinIndentLeft.Min = -63360;
                    spinIndentLeft.Max = 63360;
                }
                else
                {
                    spinIndentLeft.Min = -31680; // 11inch
                    spinIndentLeft.Max = 31680; // 11inch
                }
                
                // Listening to both Commanding and TextChanged makes Set and the previews follow
                // typed text as well as spin clicks. The listener also rewrites the unit flag and
                // the range.
                spinIndentLeft.Commanding += this.indentLeftSpin_EventListener;
                spinIndentLeft.TextChanged += this.indentLeftSpin_EventListener;
                spinIndentLeft.SetDontCareValue(-1);

                int nID = (int)ItemId.IDC_SPIN_IndentationLeft;
                Binder.BindNumberEdit(spinIndentLeft,
                    this.Set, nID, 2);
            }

            Spin spinIndentRight = this.Find("IDC_SPIN_IndentationRight", true) as Spin;
            if (spinIndentRight != null)
            {
                // Same unit and range rule as the left indent, driven by ID_Indent_Right_Char.
                int step = this.Set.GetInt((int)ItemId.ID_Indent_Right_Char);
                if (step == 1)
                {
                    spinIndentRight.Unit = UnitType.Character;
                    spinIndentRight.Min = -63360;
                    spinIndentRight.Max = 63360;
                }
                else
                {
                    spinIndentRight.Min = -31680; // 11inch
                    spinIndentRight.Max = 31680; // 11inch
                }

                spinIndentRight.Commanding += this.indentRightSpin_EventListener;
                spinIndentRight.TextChanged += this.indentRightSpin_EventListener;
                spinIndentRight.SetDontCareValue(-1);

                int nID = (int)ItemId.IDC_SPIN_IndentationRight;
                Binder.BindNumberEdit(spinIndentRight,
                    Set, nID, 2);
            }
            
            Combo comboFirstline = this.Find("IDC_COMBO_FirstLine", true) as Combo;
            if (comboFirstline != null)
            {
                // Preselected with the same rule as the outline combo: an existing key whose value
                // is not -1.
                int firstLineIndex = (int)ItemId.IDC_COMBO_FirstLine;
                if (this.Set.ItemExist(firstLineIndex))
                {
                    int selectedIndex = this.Set.GetInt(firstLineIndex);
                    if (selectedIndex != -1)
                    {
                        comboFirstline.SelectedIndex = selectedIndex;
                    }
                }

                Binder.BindSelect(comboFirstline, this.Set, firstLineIndex,
                    5);
                // Attached after BindSelect. The handler enables or disables the first-line amount
                // spin and writes the combo's Set entry itself.
                comboFirstline.Commanding += this.firstLineCombo_Commanding;
            }

            Spin spinFirstLine = this.Find("IDC_SPIN_FirstLineBy", true) as Spin;
            if (spinFirstLine != null)
            {
                // Only the upper bound depends on the unit. Min is fixed at 0 below, so the
                // first-line amount never goes negative here.
                int step = this.Set.GetInt((int)ItemId.ID_Indent_FirstLine_Char);
                if (step == 1)
                {
                    spinFirstLine.Unit = UnitType.Character;
                    spinFirstLine.Max = 63360;
                }
                else
                {
                    spinFirstLine.Max = 31680; // 11inch
                }
                // Index 0 and no selection (-1) both leave the amount spin disabled.
                // comboFirstline comes from the block above, so this block expects that combo to
                // have been found.
                if (comboFirstline.SelectedIndex <= 0)
                {
                    spinFirstLine.IsEnabled = false;
                }
                spinFirstLine.Min = 0;
                spinFirstLine.Commanding += this.firstLineSpin_EventListener;
                spinFirstLine.TextChanged += this.firstLineSpin_EventListener;
                spinFirstLine.SetDontCareValue(-1);

                Binder.BindNumberEdit(spinFirstLine, this.Set,
                    (int)ItemId.IDC_SPIN_FirstLineBy, 2);
            }

            Check checkMirrorIndent = this.Find("IDC_CHECK_MirrorIndent", true) as Check;
            if (checkMirrorIndent != null)
            {
				// Mirror indent is offered only outside tables and when the selected shape holds
				// no text box. Otherwise the check is disabled and gets neither binding nor
				// handler, so its Set entry is left as loaded.
				if (!HwordApp.Marker.IsCaretInTable() && 
                    !HwordApp.Marker.HasTextboxInSeletedShape())
				{
                    checkMirrorIndent.Commanding += this.mirrorIndentCheck_Commanding;

                    Binder.BindCheck(checkMirrorIndent, this.Set,
                        (int)ItemId.IDC_CHECK_MirrorIndent, true);
                    // Sets the left and right indent captions to match the check state that Binder
                    // has just loaded.
                    CheckIndentationLabel(checkMirrorIndent);
				}
				else
				{
            		checkMirrorIndent.IsEnabled =false;
				}
            }

            Spin spinBefore = this.Find("IDC_SPIN_ParaBefore", true) as Spin;
            if (spinBefore != null)
            {
                int nID = (int)ItemId.IDC_SPIN_ParaBefore;

                // In Set, -1 means Auto spacing. The spin is parked at its Min and shows the
                // localized Auto text, instead of the don't-care display that uses the same -1.
                if (Set.ItemExist(nID))
                {
                    int VaResult = Set.GetInt(nID);
                    // Auto로 설정되었을 때 DontCare로 표시가 아닌 Auto Text로 표시
                    if (VaResult == -1)
                    {
                        spinBefore.Cur = spinBefore.Min;
                        spinBefore.VisibleStateText = true;
                        spinBefore.StateText = Engine.StringManager.GetString("IDS_Auto");
                    }
                }

                spinBefore.Commanding += this.paraBeforeSpin_Commanding;
                spinBefore.SetDontCareValue(-1);

                Binder.BindNumberEdit(spinBefore, this.Set, nID,
                    2);
            }
            
            Spin spinAfter = this.Find("IDC_SPIN_ParaAfter", true) as Spin;
            if (spinAfter != null)
            {
                int nID = (int)ItemId.IDC_SPIN_ParaAfter;
                // Same Auto handling as the before-spacing spin: a stored -1 shows the Auto text
                // with the spin at its Min.
                if (Set.ItemExist(nID))
                {
                    // Auto로 설정되었을 때 DontCare로 표시가 아닌 Auto Text로 표시
                    int VaResult = Set.GetInt(nID);
                    if (VaResult == -1)
                    {
                        spinAfter.Cur = spinAfter.Min;
                        spinAfter.VisibleStateText = true;
                        spinAfter.StateText = Engine.StringManager.GetString("IDS_Auto");
                    }
                }
                spinAfter.Commanding += this.paraAfterSpin_Commanding;
                spinAfter.SetDontCareValue(-1);

                Binder.BindNumberEdit(spinAfter, this.Set, nID,
                    2);
            }


            Combo comboLineSpace = this.Find("IDC_COMBO_LineSpacing", true) as Combo;
            if (comboLineSpace != null)
            {
                int typeLine = -1;
                int typeLineID = (int)ItemId.IDC_COMBO_LineSpacing;
                // Unlike the other combos, this one is never passed to Binder;
                // lineSpacingCombo_Commanding is the only code that writes its Set entry. A
                // missing key forces no selection (-1), which the spin block below treats as
                // disabled.
                if (Set.ItemExist(typeLineID))
                {
                    typeLine = this.Set.GetInt(typeLineID);
                    if(typeLine != -1)
                    {
                        comboLineSpace.SelectedIndex = typeLine;
                    }
                }
                else
                {
					comboLineSpace.SelectedIndex  = -1;
                }
                comboLineSpace.Commanding += this.lineSpacingCombo_Commanding;
            }

            Spin spinLineSpace = this.Find("IDC_SPIN_LineSpacing", true) as Spin;
            if (spinLineSpace != null)
            {
                int typeValueID = (int)ItemId.IDC_SPIN_LineSpacing;
                // Reads the selection made above. This block uses comboLineSpace, so it expects
                // that combo to have been found.
                int typeLine = comboLineSpace.SelectedIndex;
                // Fixed spacings disable the spin and write the multiple times 240 into Set:
                // single gives 240, 1.5 gives 360 and double gives 480.
                if (typeLine == (int)alineType.LINESPACING_1 ||
                    typeLine == (int)alineType.LINESPACING_15 ||
                    typeLine == (int)alineType.LINESPACING_2)
                {
					spinLineSpace.Value = 0;
                    spinLineSpace.IsEnabled = false;
                    
                    double interLine = 0.0;  
					if(typeLine == (int)alineType.LINESPACING_1)
					{
						interLine = 1;
					}
					else if(typeLine == (int)alineType.LINESPACING_15)
					{	
						interLine = 1.5;
					}
					else
					{
						interLine = 2;
					}
					
                    this.Set.SetInt(typeValueID, 5, (int)(interLine * 240));	
                }
                else
                {
                    // The stored value is taken as an absolute value. In multiple mode it is a
                    // line count times 240, so a stored 360 shows as 1.5 lines. A stored 0 leaves
                    // Cur unchanged in both display branches.
                    int spacevalue = Math.Abs(this.Set.GetInt(typeValueID));
                    if (comboLineSpace.SelectedIndex == (int)alineType.LINESPACING_MULTIPLE)
                    {
                        float value = (float)spacevalue;
                        spinLineSpace.Unit = UnitType.Line;
                        if (spacevalue > 0)
                        {
                            value = (float)(value / 240.0); // 240을 나누어줘야 실제 입력값(1.0배수)이 된다.
                            spinLineSpace.Cur = (double)value;
                        }
                    }
                    else if(comboLineSpace.SelectedIndex == -1)
                    {
                        // No selection leaves the spin at 0 and disabled.
                        spinLineSpace.Value = 0;
                        spinLineSpace.IsEnabled = false;
                    }
                    else
                    {
                        // At-least and exact show the stored number unchanged, in point units.
                        spinLineSpace.Unit = UnitType.Point;
                        if (spacevalue > 0)
                        {
                            spinLineSpace.Cur = (double)spacevalue;
                        }
                    }
                }
                // The range depends on the mode: multiple allows 0.25 to 132 lines, exact 20 to
                // 31680, and at-least 0 to 31680. Fixed spacings and no selection keep the spin's
                // existing range.
                if (comboLineSpace.SelectedIndex == (int)alineType.LINESPACING_MULTIPLE)
                {
                    spinLineSpace.Min = 0.25;
                    spinLineSpace.Max = 132;
                }
                else if (comboLineSpace.SelectedIndex == (int)alineType.LINESPACING_EXACT || comboLineSpace.SelectedIndex == (int)alineType.LINESPACING_ATLEAST)
                {
                    spinLineSpace.Max = 31680;
                    if (comboLineSpace.SelectedIndex == (int)alineType.LINESPACING_EXACT)
                    {
                        spinLineSpace.Min = 20;
                    }
                    else
                    {
                        spinLineSpace.Min = 0;
                    }
                }
                // This spin is not bound either; lineSpacingSpin_Commanding is its only path into
                // Set.
                spinLineSpace.Commanding += this.lineSpacingSpin_Commanding;
                spinLineSpace.SetDontCareValue(-1);

                // 줄을 다시 선택할 경우 Spin Text Box에 마지막 Enter를 누른 값이 보여지지만, 실제 설정한 Set의 값은 보장하지 않아야하므로 Don't Care 값을 세팅.
                if (!Set.ItemExist(typeValueID) || Set.GetInt(typeValueID) == -1)
                {
                    spinLineSpace.IsDontCare = true;
                }
                else
                {
                    spinLineSpace.IsDontCare = false;
                }
            }

            Check checkContextualSpacingUnChecked = this.Find("IDC_CHECK_ContextualSpacingUnChecked", true) as Check;
            if (checkContextualSpacingUnChecked != null)
            {
                Binder.BindCheck(checkContextualSpacingUnChecked, this.Set,
                    (int)ItemId.IDC_CHECK_ContextualSpacingUnChecked, true);
            }

            Check checkSnapToGrid = this.Find("IDC_CHECK_SnapToGrid", true) as Check;
            if (checkSnapToGrid != null)
            {
                Binder.BindCheck(checkSnapToGrid, this.Set,
                    (int)ItemId.IDC_CHECK_SnapToGrid, true);
            }

            // Each preview gets its own ToEngineSet result and is kept in a field for
            // OnDrawPreview. This block makes the first ToEngineSet calls of the dialog.
            ParaDlgPreview previewIndentsAndSpacing1 = this.Find("IDC_Preview_IndentsAndSpacing1", true) as ParaDlgPreview;
            if(previewIndentsAndSpacing1 != null)
			{
				previewIndentsAndSpacing1.Set = this.ToEngineSet(this.Set);
				this.mParaPreview1 = previewIndentsAndSpacing1;
				this.mParaPreview1.InvalidateVisual();
			}

            ParaDlgPreview previewIndentsAndSpacing2 = this.Find("IDC_Preview_IndentsAndSpacing2", true) as ParaDlgPreview;
            if(previewIndentsAndSpacing2 != null)
			{
				previewIndentsAndSpacing2.Set = this.ToEngineSet(this.Set);
				this.mParaPreview2 = previewIndentsAndSpacing2;
				this.mParaPreview2.InvalidateVisual();
			}

            ParaDlgPreview previewIndentsAndSpacing3 = this.Find("IDC_Preview_IndentsAndSpacing3", true) as ParaDlgPreview;
            if(previewIndentsAndSpacing3 != null)
			{
				previewIndentsAndSpacing3.Set = this.ToEngineSet(this.Set);
				this.mParaPreview3 = previewIndentsAndSpacing3;
				this.mParaPreview3.InvalidateVisual();
			}
        }
        
        /// <summary>
        /// Binds the six line and page break checks straight to Set. They get no handlers, so
        /// changing them updates Set but does not redraw the previews.
        /// </summary>
        private void InitComponent_ParagraphDevide()
        {
            Check checkParaWindowControl = this.Find("IDC_CHECK_ParaWindowControl", true) as Check;
            if (checkParaWindowControl != null)
            {
                Binder.BindCheck(checkParaWindowControl, Set, (int)ItemId.IDC_CHECK_ParaWindowControl, true);
            }

            Check checkParaKeepNext = this.Find("IDC_CHECK_ParaKeepNext", true) as Check;
            if (checkParaKeepNext != null)
            {
                Binder.BindCheck(checkParaKeepNext, Set, (int)ItemId.IDC_CHECK_ParaKeepNext, true);
            }

            Check checkParaKeepLines = this.Find("IDC_CHECK_ParaKeepLines", true) as Check;
            if (checkParaKeepLines != null)
            {
                Binder.BindCheck(checkParaKeepLines, Set, (int)ItemId.IDC_CHECK_ParaKeepLines, true);
            }

            Check checkParaBreakBefore = this.Find("IDC_CHECK_ParaBreakBefore", true) as Check;
            if (checkParaBreakBefore != null)
            {
                Binder.BindCheck(checkParaBreakBefore, Set, (int)ItemId.IDC_CHECK_ParaBreakBefore, true);
            }

            Check checkSupressLineNumbers = this.Find("IDC_CHECK_SupressLineNumbers", true) as Check;
            if (checkSupressLineNumbers != null)
            {
                Binder.BindCheck(checkSupressLineNumbers, Set, (int)ItemId.IDC_CHECK_SupressLineNumbers, true);
            }

            Check checkSupressAutoHyphens = this.Find("IDC_CHECK_SupressAutoHyphens", true) as Check;
            if (checkSupressAutoHyphens != null)
            {
                Binder.BindCheck(checkSupressAutoHyphens, Set, (int)ItemId.IDC_CHECK_SupressAutoHyphens, true);
            }
        }

        /// <summary>
        /// Binds the line-breaking rule checks, the text alignment combo and the options button.
        /// Only the two auto-space checks get handlers, and those also redraw the previews.
        /// </summary>
        private void InitComponent_ParagraphForbidden()
        {
            Check checkKinsoku = this.Find("IDC_CHECK_Kinsoku", true) as Check;
            if (checkKinsoku != null)
            {
                Binder.BindCheck(checkKinsoku, Set, (int)ItemId.IDC_CHECK_Kinsoku, true);
            }


            Check checkWordAllow = this.Find("IDC_CHECK_WordAllow", true) as Check;
            if (checkWordAllow != null)
            {
                Binder.BindCheck(checkWordAllow, Set, (int)ItemId.IDC_CHECK_WordAllow, true);
            }

            Check checkOverflowPunct = this.Find("IDC_CHECK_OverflowPunct", true) as Check;
            if (checkOverflowPunct != null)
            {
                Binder.BindCheck(checkOverflowPunct, Set, (int)ItemId.IDC_CHECK_OverflowPunct, true);
            }

            Check checkAutoSpaceDN = this.Find("IDC_CHECK_AutoSpaceDeChecked", true) as Check;
            if (checkAutoSpaceDN != null)
            {
                // The handler is attached before binding. It writes 1 or 0 for this check itself,
                // in addition to the binding, and then redraws.
                checkAutoSpaceDN.Commanding += this.AutoSpaceDeChecked_Commanding;
                Binder.BindCheck(checkAutoSpaceDN, Set, (int)ItemId.IDC_CHECK_AutoSpaceDeChecked, true);
            }

            Check checkAutoSpaceOther = this.Find("IDC_CHECK_AutoSpaceDnChecked", true) as Check;
            if (checkAutoSpaceOther != null)
            {
                checkAutoSpaceOther.Commanding += this.AutoSpaceDnChecked_Commanding;
                Binder.BindCheck(checkAutoSpaceOther, Set, (int)ItemId.IDC_CHECK_AutoSpaceDnChecked, true);
            }

            Combo comboTextAlign = this.Find("IDC_COMBO_TextAlign", true) as Combo;
            if (comboTextAlign != null)
            {
                int result = -1;
                int id = (int)ItemId.IDC_COMBO_TextAlign;
                if (Set.ItemExist(id))
                {
                    result = Set.GetInt(id);
                    // Preselected only from an existing key whose value is not -1, then bound like
                    // the other combos.
                    if (result != -1)
                    {
                        comboTextAlign.SelectedIndex = result;
                    }
                }
                Binder.BindSelect(comboTextAlign, Set, id,
                    5);
            }

            Button buttonOptions = this.Find("IDC_BUTTON_Options", true) as Button;
            if (buttonOptions != null)
            {
                buttonOptions.Commanding += this.optionButton_Commanding;
                // Bound with false as the last argument, unlike the checks above. Clicking it also
                // runs the forbidden-character options command.
                Binder.BindCheck(buttonOptions, this.Set, (int)ItemId.IDC_BUTTON_Options, false);
            }
        }

		#region 들여쓰기 및 간격
		/// <summary>
		/// Switches the indent captions between before/after text and inner/outer captions
		/// according to the check state. A null argument, such as a sender that is not a Check,
		/// changes nothing.
		/// </summary>
		private void CheckIndentationLabel(Check mirrorIndentCheck)
		{
			if (mirrorIndentCheck == null)
				return;

            Label IndentationLeftLable = this.Find("IDC_LABEL_IndentationLeft", true) as Label;
            if (IndentationLeftLable != null)
            {
                // The test is == false, so every state other than false selects the mirrored
                // captions.
                if (mirrorIndentCheck.IsChecked == false)
                {
                    IndentationLeftLable.Caption = HwordApp.StringManager.GetString("IDS_BeforeText");
                }
                else
                {
                    IndentationLeftLable.Caption = HwordApp.StringManager.GetString("IDS_InnerShadow");
                }
            }

			// 들여쓰기 -> 오른쪽 Lable
            Label IndentationRightLable = this.Find("IDC_LABEL_IndentationRight", true) as Label;
            if (IndentationRightLable != null)
            {
                if (mirrorIndentCheck.IsChecked == false)
                {
                    IndentationRightLable.Caption = HwordApp.StringManager.GetString("IDS_AfterText");
                }
                else
                {
                    IndentationRightLable.Caption = HwordApp.StringManager.GetString("IDS_OuterShadow");
                }
            }
		}

        /// <summary>
        /// The alignment value reaches Set through BindSelect, so this handler only redraws.
        /// </summary>
        private void AlignGroupButton_Commanding(object sender, EventArgs e)
        {
            OnDrawPreview();
        }

        private void ltrDirectRadio_Commanding(object sender, EventArgs e)
        {
            OnDrawPreview();
        }

        private void AutoSpaceDeChecked_Commanding(object sender, EventArgs e)
        {
            // Finds the check by name instead of using sender. It writes 1 when checked and 0
            // otherwise, then redraws. Nothing happens if the control is not found.
            Check checkAutoSpaceDeChecked = this.Find("IDC_CHECK_AutoSpaceDeChecked", true) as Check;
            if (checkAutoSpaceDeChecked != null)
            {
                if(checkAutoSpaceDeChecked.IsChecked == true)
                {
                    this.Set.SetInt((int)ItemId.IDC_CHECK_AutoSpaceDeChecked, 5, 1);
                }
                else
                {
                    this.Set.SetInt((int)ItemId.IDC_CHECK_AutoSpaceDeChecked, 5, 0);
                }
                OnDrawPreview();
            }
        }
        private void AutoSpaceDnChecked_Commanding(object sender, EventArgs e)
        {
            // Same steps as the other auto-space handler, for the IDC_CHECK_AutoSpaceDnChecked
            // entry.
            Check checkAutoSpaceDnChecked = this.Find("IDC_CHECK_AutoSpaceDnChecked", true) as Check;
            if (checkAutoSpaceDnChecked != null)
            {
                if (checkAutoSpaceDnChecked.IsChecked == true)
                {
                    this.Set.SetInt((int)ItemId.IDC_CHECK_AutoSpaceDnChecked, 5, 1);
                }
                else
                {
                    this.Set.SetInt((int)ItemId.IDC_CHECK_AutoSpaceDnChecked, 5, 0);
                }
                OnDrawPreview();
            }
        }

        /// <summary>
        /// Enables the sender radio, disables the left-to-right radio found by name, then redraws.
        /// No Set entry is written here.
        /// </summary>
        private void rtlDirectRadio_Commanding(object sender, EventArgs e)
        {
            Radio rtlRadio = sender as Radio;
			if(rtlRadio != null)
			{
				rtlRadio.IsEnabled = true;
			}

			rtlRadio = this.Find("IDC_RADIO_ParaLeftToRight", true) as Radio;
			if(rtlRadio != null)
			{
				rtlRadio.IsEnabled = false;
			}

			this.OnDrawPreview ();
        }
        /// <summary>
        /// Index 0 turns the first-line amount off: the spin is disabled, shown as don't-care with
        /// value -1, and Set gets combo value 0. The amount entry in Set is left as it was.
        /// </summary>
        private void firstLineCombo_Commanding(object sender, EventArgs e)
        {
            Combo firstLineCombo = sender as Combo;
            Spin firstSpin = this.Find("IDC_SPIN_FirstLineBy", true) as Spin;
			if(firstLineCombo != null)
            {
                // The don't-care state is read before anything changes, so a default amount is
                // seeded only when the spin had no value of its own.
                bool dontCare = firstSpin.IsDontCare;
                if (firstSpin != null)
                {
                    firstSpin.IsEnabled = true;
                }
                int selectType = firstLineCombo.SelectedIndex;
				if(selectType == 0)
				{
                    firstSpin.IsEnabled = false;
                    firstSpin.Value = -1;
                    firstSpin.IsDontCare = true;
                    this.Set.SetInt((int)ItemId.IDC_COMBO_FirstLine, 5, 0);
				}
				else
				{	
					firstSpin.IsEnabled = true;
					if(dontCare)
					{
                        // The seeded default depends on the spin's unit: 400 in character units,
                        // 720 otherwise. It is written both to the spin and to Set.
                        if (firstSpin.Unit == UnitType.Character)
						{
                            firstSpin.Value = 400;
                            this.Set.SetInt((int)ItemId.IDC_SPIN_FirstLineBy, 5, 400);
                        }
						else
						{
                            firstSpin.Value = 720;
                            this.Set.SetInt((int)ItemId.IDC_SPIN_FirstLineBy, 5, 720);
                        }
				
                    }
					// Only indexes 1 and 2 are written back. Any other index that reaches this
					// branch, such as -1, leaves the combo's Set entry unchanged.
					if(selectType == 1)
                    {
                        this.Set.SetInt((int)ItemId.IDC_COMBO_FirstLine, 5, 1);
                    }
                    else if (selectType == 2)
                    {	
                        this.Set.SetInt((int)ItemId.IDC_COMBO_FirstLine, 5, 2);
                    }
				}
            }
			// Redraws even when the sender is not a Combo.
			OnDrawPreview();
          }
        /// <summary>
        /// Resets the spacing spin to a starting value for the chosen mode and writes both the mode
        /// index and the spacing value into Set.
        /// </summary>
        private void lineSpacingCombo_Commanding(object sender, EventArgs e)
        {
            Combo lineSpacingCombo = sender as Combo;
			Spin spacingSpin = this.Find("IDC_SPIN_LineSpacing", true) as Spin;
            if (lineSpacingCombo != null)
            {
                int selectedIndex = lineSpacingCombo.SelectedIndex;
				// At-least and exact use point units; every other index, including the fixed
				// spacings and no selection, uses line units.
				bool isLineType = (selectedIndex == (int)alineType.LINESPACING_ATLEAST || selectedIndex == (int)alineType.LINESPACING_EXACT) ? true : false; // 값 설정 단위
				spacingSpin.Unit = isLineType ? UnitType.Point : UnitType.Line;
				
				if(selectedIndex == (int)alineType.LINESPACING_MULTIPLE)
				{
					spacingSpin.Min = 0.25;
					spacingSpin.Max = 132;
					spacingSpin.Value = 1;
					spacingSpin.IsEnabled = true;
					
					this.Set.SetInt((int)ItemId.IDC_COMBO_LineSpacing, 5, selectedIndex);
					// The spin value is cast to int before the multiply, so the starting value 1
					// stores 240.
					this.Set.SetInt((int)ItemId.IDC_SPIN_LineSpacing, 5, ((int)spacingSpin.Value * 240)); // 240을 곱해줘야 Alignment 적용시 값이 일치하게 된다.
				}

				else if(selectedIndex == (int)alineType.LINESPACING_1 || selectedIndex == (int)alineType.LINESPACING_15 ||
						selectedIndex == (int)alineType.LINESPACING_2)
				{
					double interLine = 0.0;  
					spacingSpin.Value = 0;
					spacingSpin.IsEnabled = false;

					if(selectedIndex == (int)alineType.LINESPACING_1)
					{
						interLine = 1.0;
					}
					else if(selectedIndex == (int)alineType.LINESPACING_15)
					{	
						interLine = 1.5;
					}
					else
					{
						interLine = 2.0;
					}

					this.Set.SetInt((int)ItemId.IDC_COMBO_LineSpacing, 5, selectedIndex);
					// Stores 240, 360 or 480 for single, 1.5 or double.
					this.Set.SetInt((int)ItemId.IDC_SPIN_LineSpacing, 5, (int)(interLine * 240)); // 240을 곱해줘야 Alignment 적용시 값이 일치하게 된다.
				}
				
				else if(selectedIndex == (int)alineType.LINESPACING_ATLEAST || selectedIndex == (int)alineType.LINESPACING_EXACT)
				{
					spacingSpin.Max = 31680;
					if (selectedIndex == (int)alineType.LINESPACING_EXACT)
					{
						spacingSpin.Min = 20;
					}
					else
					{
						spacingSpin.Min = 0;
					}
					// Both point modes start at 240 and store it unchanged.
					spacingSpin.Value = 240;
					spacingSpin.IsEnabled = true;

					this.Set.SetInt((int)ItemId.IDC_COMBO_LineSpacing, 5, selectedIndex);
					this.Set.SetInt((int)ItemId.IDC_SPIN_LineSpacing, 5, (int)spacingSpin.Value);
				}
				
				else
				{
					// Any other index, such as -1, starts the spin at 1200 and stores that value,
					// with the index written unchanged.
					spacingSpin.Value = 1200;
					spacingSpin.IsEnabled = true;

					this.Set.SetInt((int)ItemId.IDC_COMBO_LineSpacing, 5, selectedIndex);
					this.Set.SetInt((int)ItemId.IDC_SPIN_LineSpacing, 5, (int)spacingSpin.Value);
				}
            }
			OnDrawPreview();
        }
        #endregion

		#region 한글입력 체계
        private void optionButton_Commanding(object sender, EventArgs e)
        {
            // Runs the forbidden-character configuration command with a null argument. This dialog
            // stays open.
            Engine.ActorManager.Run(HwordApp.CommandManager.GetCommand("ParagraphForbiddenConfigDlg"), null);
        }
        private void tabButton_Commanding(object sender, EventArgs e)
        {
            // This dialog is closed before the tab configuration command runs.
            this.Close();
            this.Engine.ActorManager.Run(HwordApp.CommandManager.GetCommand("TabConfigDlg"), null);  
        }
        #endregion

        /**
         들여쓰기 및 간격에서 입력되는 Min, Max 값 적용 
        */

        private void indentLeftSpin_EventListener(object sender, EventArgs e)
        {
            // Finds the spin by name and records its current unit in ID_Indent_Left_Char (1 for
            // characters, 0 otherwise), then reapplies the matching range. A unit change made in
            // the spin therefore carries into Set.
            Spin spinIndentLeft = this.Find("IDC_SPIN_IndentationLeft", true) as Spin;
            if (spinIndentLeft != null)
            {
                if (spinIndentLeft.Unit == UnitType.Character)
                {
                    this.Set.SetInt((int)ItemId.ID_Indent_Left_Char, 5, 1);
                    spinIndentLeft.Min = -63360;
                    spinIndentLeft.Max = 63360;
                }
                else
                {
                    this.Set.SetInt((int)ItemId.ID_Indent_Left_Char, 5, 0);
                    spinIndentLeft.Min = -31680;
                    spinIndentLeft.Max = 31680;
                }

                // Nonzero values are rounded by adding 0.5 and truncating. A CurValue of 12.6
                // stores 13 and 12.4 stores 12, while -12.4 becomes -11.9 and truncates toward
                // zero to -11. A Cur of 0 stores 0.
                if (spinIndentLeft.Cur != 0)
                {
                    int curVal = (int)(spinIndentLeft.CurValue + 0.5);
                    this.Set.SetInt((int)ItemId.IDC_SPIN_IndentationLeft, 5, curVal);
                }
                else
                {
                    this.Set.SetInt((int)ItemId.IDC_SPIN_IndentationLeft, 5, 0);
                }
            }
            OnDrawPreview();
        }
        private void indentRightSpin_EventListener(object sender, EventArgs e)
        {
            // Same unit, range and rounding steps as the left indent listener, writing the right
            // indent entries.
            Spin spinIndentRight = this.Find("IDC_SPIN_IndentationRight", true) as Spin;
            if (spinIndentRight != null)
            {
                if (spinIndentRight.Unit == UnitType.Character)
                {
                    this.Set.SetInt((int)ItemId.ID_Indent_Right_Char, 5, 1);
                    spinIndentRight.Min = -63360;
                    spinIndentRight.Max = 63360;
                }
                else
                {
                    this.Set.SetInt((int)ItemId.ID_Indent_Right_Char, 5, 0);
                    spinIndentRight.Min = -31680;
                    spinIndentRight.Max = 31680;
                }

                // Same add-0.5-and-truncate rounding: a CurValue of 7.5 stores 8.
                if (spinIndentRight.Cur != 0)
                {
                    int curVal = (int)(spinIndentRight.CurValue + 0.5);
                    this.Set.SetInt((int)ItemId.IDC_SPIN_IndentationRight, 5, curVal);
                }
                else
                {
                    this.Set.SetInt((int)ItemId.IDC_SPIN_IndentationRight, 5, 0);
                }
            }
            OnDrawPreview();
        }

		/// <summary>
		/// Only relabels the indent captions. The check's value reaches Set through BindCheck, and
		/// no preview redraw happens here.
		/// </summary>
		private void mirrorIndentCheck_Commanding(object sender, EventArgs e)
		{	
            Check mirrorIndentCheck = sender as Check;
			CheckIndentationLabel(mirrorIndentCheck);
		}
        private void firstLineSpin_EventListener(object sender, EventArgs e)
        {
            Spin spinFirstLine = this.Find("IDC_SPIN_FirstLineBy", true) as Spin;
            if (spinFirstLine != null)
            {
                if (spinFirstLine.Unit == UnitType.Character)
                {
                    this.Set.SetInt((int)ItemId.ID_Indent_FirstLine_Char, 5, 1);
                    spinFirstLine.Max = 63360;
                }
                else
                {
                    this.Set.SetInt((int)ItemId.ID_Indent_FirstLine_Char, 5, 0);
                    spinFirstLine.Max = 31680;
                }

                // Unlike the side indents, the first-line amount is truncated without the 0.5
                // step, so a CurValue of 12.9 stores 12.
                if (spinFirstLine.Cur != 0)
                {
                    int curVal = (int)spinFirstLine.CurValue;
                    this.Set.SetInt((int)ItemId.IDC_SPIN_FirstLineBy, 5, curVal);
                }
                else
                {
                    this.Set.SetInt((int)ItemId.IDC_SPIN_FirstLineBy, 5, 0);
                }
            }
            OnDrawPreview();
        }

        private void paraBeforeSpin_Commanding(object sender, EventArgs e)
        {
            Spin paraBeforeSpin = this.Find("IDC_SPIN_ParaBefore", true) as Spin;
            if (paraBeforeSpin != null)
            {
                int nID = (int)ItemId.IDC_SPIN_ParaBefore;
                // A don't-care spin is only reset to 0 on screen. Set is not written, so it keeps
                // its earlier entry.
                if(paraBeforeSpin.IsDontCare)
                {
                    paraBeforeSpin.Cur = 0;
                }
               else if (paraBeforeSpin.Cur >= 0)
                {
                    this.Set.SetInt(nID, 5, (int)paraBeforeSpin.Cur);
                    if (paraBeforeSpin.VisibleStateText == true)
                    {
                        paraBeforeSpin.VisibleStateText = false;
                        paraBeforeSpin.StateText = null;
                    }
                }
                else
                {
                    this.Set.SetInt(nID, 5, -1); // auto를 나타내는 값은 Dialog에서 -1로 설정된다.
                    paraBeforeSpin.VisibleStateText = true;
                    paraBeforeSpin.StateText = Engine.StringManager.GetString("IDS_Auto"); // Auto 일때 무조건 'Auto' Text가 보이게...
                }
            }
			OnDrawPreview();
        }

        private void paraAfterSpin_Commanding(object sender, EventArgs e)
        {
            Spin paraAfterSpin = this.Find("IDC_SPIN_ParaAfter", true) as Spin;
            if (paraAfterSpin != null)
            {
                int nID = (int)ItemId.IDC_SPIN_ParaAfter;
                if(paraAfterSpin.IsDontCare)
                {
                    paraAfterSpin.Cur = 0;
                }
                else if (paraAfterSpin.Cur >= 0)
                {
                    // Same rules as before-spacing, except that the Auto text is hidden but
                    // StateText is not cleared.
                    this.Set.SetInt(nID, 5, (int)paraAfterSpin.Cur);
                    if (paraAfterSpin.VisibleStateText == true)
                    {
                        paraAfterSpin.VisibleStateText = false;
                    }
                }
                else
                {
                    this.Set.SetInt(nID, 5, -1); // auto를 나타내는 값은 Dialog에서 -1로 설정된다.
                    paraAfterSpin.VisibleStateText = true;
                    paraAfterSpin.StateText = Engine.StringManager.GetString("IDS_Auto"); // Auto 일때 무조건 'Auto' Text가 보이게...
                }


            }
			OnDrawPreview();
        }

        private void lineSpacingSpin_Commanding(object sender, EventArgs e)
        {
            Spin lineSpacingSpin = this.Find("IDC_SPIN_LineSpacing", true) as Spin;
            if (lineSpacingSpin != null)
            {
                int typevalueId = (int)ItemId.IDC_SPIN_LineSpacing;
                // In multiple mode the spin shows lines, so the value is stored times 240 and
                // truncated: 1.25 stores 300 and 1.1 stores 264. Other modes store the truncated
                // Cur. Nothing is written if the combo is not found, and a Cur of 0 stores 0.
                if (lineSpacingSpin.Cur != 0)
                {
                    Combo comboLineSpacing = this.Find("IDC_COMBO_LineSpacing", true) as Combo;
                    if(comboLineSpacing != null)
                    {
						if(comboLineSpacing.SelectedIndex == (int)alineType.LINESPACING_MULTIPLE)
						{
	                        this.Set.SetInt(typevalueId, 5, (int)(lineSpacingSpin.Cur * 240));	
						}
						else
						{
							this.Set.SetInt(typevalueId, 5, (int)lineSpacingSpin.Cur);
						}
                    }
                }
                else
                {
					this.Set.SetInt(typevalueId, 5, 0);
                }
            }
			OnDrawPreview();
        }
        /// <summary>
        /// Does nothing until at least one preview has been found. After that it updates all three,
        /// so the layout is expected to supply every preview. ToEngineSet runs once per preview on
        /// the current Set, and InvalidateVisual asks each preview to redraw from its new set.
        /// </summary>
        private void OnDrawPreview ()
        {
            if ((this.mParaPreview1 == null)
                && (this.mParaPreview2 == null)
                && (this.mParaPreview3 == null))
            {
                return;
            }
            this.mParaPreview1.Set = this.ToEngineSet(this.Set);
            this.mParaPreview1.InvalidateVisual();
            
            this.mParaPreview2.Set = this.ToEngineSet(this.Set);
            this.mParaPreview2.InvalidateVisual();
            
            this.mParaPreview3.Set = this.ToEngineSet(this.Set);
            this.mParaPreview3.InvalidateVisual();
        }
    }
}
