/*
 * Edits the click action of a hyperlink object stored in the dialog's parameter set. The user can
 * choose no action, a hyperlink target, running a program or running a macro, and can also set an
 * optional sound and a highlight on click. OnInitDialog fills the combos from Set and from the
 * current frame, binds the radio group and check boxes, wires the handlers and then syncs enabled
 * states through ResetControl. Each handler writes its choice straight into Set under ItemId keys:
 * IDC_None holds the checked radio index from 0 to 3, and IDC_HyperlinkType holds the action type.
 * The hyperlink combo has ten fixed entries plus one optional user slot, whose last value is
 * remembered so it can be reselected. On OK, the program target is validated and the sound combo
 * selection is turned into audio items before the base class finishes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using TalretecParameterSetModule;

using Hsl.Define;
using Hsl.Util;

namespace Hsl.Dlg
{
    // hyperlink object의 CW_SETACTION property에 대한 UI.
    internal sealed class SetActionDlg : ParameterSetDlg
    {
        #region "base method"
        // constructor
        public SetActionDlg(Talretec.Controls.Engine engine) : base(engine, "hshow_set_action_dlg.xml")
        {
            // Nothing is remembered for the hyperlink user slot, and sound starts off until
            // InitSoundControlData reads the stored audio items. The cancel-time program check
            // stays off unless InitProgramComboCtrl finds a Program action with an empty target.
            m_HyperlinkLastItemType = HslDef.HyperlinkType.HyperlinkType_NoAction;
            m_IsSound = false;
            m_IsNeedCheckType = false;
        }

        // dialog init 이벤트 handler
        protected override void OnInitDialog()
        {
            // InitControl runs first because CheckValidMacroHyperlinkType may rewrite
            // IDC_HyperlinkType and IDC_None before InitBinder pushes IDC_None into the radio
            // group. ResetControl runs last because it reads the program radio's checked state and
            // the item counts of the combos that the earlier steps filled.
            base.OnInitDialog();
            InitControl();
            InitBinder();
            InitCommanding();
            ResetControl();
        }

        // dialog OK 이벤트 handler
        protected override void OnOK()
        {
            // With false, CheckValidProgramHyperlinkType only clears a Program action whose target
            // is missing or empty. CheckValidSoundEffect then rebuilds the audio items from the
            // sound combo. Both write into Set before base.OnOK runs.
            CheckValidProgramHyperlinkType(false);
            CheckValidSoundEffect();
            base.OnOK();
        }

        // dialog cancel 이벤트 handler
        protected override void OnCancel()
        {
            // m_IsNeedCheckType is set only when the dialog opened with a Program action whose
            // stored target was empty. If the type is still Program at cancel time, it is reset to
            // no action and the dialog ends through base.OnOK instead of base.OnCancel. Otherwise
            // the cancel proceeds normally.
            if(m_IsNeedCheckType == true)
            {
                if(CheckValidProgramHyperlinkType(true) == true)
                    base.OnOK();
                else
                    base.OnCancel();
            }
            else
                base.OnCancel();
        }

        // radio "없음" event handler
        private void NoneRadio_Commanding(Object sender, EventArgs e)
        {
            // The handler acts only when the radio reports a definite checked state of true; an
            // unchecked or indeterminate state is ignored. The program and macro radio handlers
            // below use the same guard.
            if (sender is Radio)
            {
                Radio radio = sender as Radio;
                if (radio.IsChecked.HasValue)
                {
                    if (radio.IsChecked.Value == true)
                    {
                        OnSelectRadioNone();
                    }
                }
            }
        }

        // radio "하이퍼링크" event handler
        private void HyperlinkRadio_Commanding(Object sender, EventArgs e)
        {
            if (sender is Radio)
            {
                Radio radio = sender as Radio;
                if (radio.IsChecked.HasValue)
                {
                    if (radio.IsChecked.Value == true)
                    {
                        // Selecting the hyperlink radio recomputes the action from whatever entry
                        // the hyperlink combo currently shows. For the sub-dialog entries, that
                        // can open a dialog again.
                        OnSelectRadioHyperlink();
                    }
                }
            }
        }

        // hyperlink combo event handler
        private void HyperlinkCombo_Commanding(Object sender, EventArgs e)
        {
            if (sender is Combo)
            {
                Combo combo = sender as Combo;
                // OnSelectComboHyperlink runs before the stored index is updated, so a cancelled
                // sub-dialog can still revert to the old index through
                // SelectHyperlinkComboPrevious. The next line then records whatever index the
                // combo ends up on, which is the old one after a revert.
                OnSelectComboHyperlink(combo.SelectedIndex);
                m_HyperlinkComboSelectIndex = combo.SelectedIndex;
            }
        }

        // radio "프로그램실행" event handler
        private void RunProgramRadio_Commanding(Object sender, EventArgs e)
        {
            if (sender is Radio)
            {
                Radio radio = sender as Radio;
                if (radio.IsChecked.HasValue)
                {
                    if (radio.IsChecked.Value == true)
                    {
                        OnSelectRadioRunProgram(this.Set);
                    }
                }
            }
        }

        // program combo event handler
        private void RunProgramCombo_Commanding(Object sender, EventArgs e)
        {
            if (sender is Combo)
            {
                Combo combo = sender as Combo;
                // Any change of program selection rewrites the program target in Set, using the
                // caption of the newly selected entry.
                OnSelectComboProgram(combo);
            }
        }

        // 프로그램 찾기 버튼 event handler
        private void findProgramButton_Commanding(Object sender, EventArgs e)
        {
            //현재 dlg모드를 넘겨줘야함.
            OnSelectFindProgramButton(this.Set);
        }

        // macro combo event handler
        private void RunMacroSetActionCombo_Commanding(Object sender, EventArgs e)
        {
            if (sender is Combo)
            {
                Combo combo = sender as Combo;
                // Any change of macro selection rewrites the macro name in Set and forces the type
                // to Macro.
                OnSelectComboMacro(combo);
            }
        }

        // radio "매크로 실행" event handler
        private void RunMacroSetActionButton_Commanding(Object sender, EventArgs e)
        {
            if (sender is Radio)
            {
                Radio radio = sender as Radio;
                if (radio.IsChecked.HasValue)
                {
                    if (radio.IsChecked.Value == true)
                    {
                        OnSelectRadioRunMacro();
                    }
                }
            }
        }

        // sound combo event handler
        private void SoundCombo_Commanding(Object sender, EventArgs e)
        {
            // The sound combo selection is not written to Set here. CheckValidSoundEffect reads
            // and translates it only when OK is pressed, so this handler just refreshes enabled
            // states.
            ResetControl();
        }

        // sound checkbox event handler
        private void SoundCheck_Commanding(Object sender, EventArgs e)
        {
            if (sender is Check)
            {
                Check check = sender as Check;
                // Without the sound list combo, the check box change is ignored and m_IsSound
                // keeps its old value.
                Combo combo = (Combo)Find("IDC_PlaySoundList", true);
                
                if (combo == null)
                    return;

                // An indeterminate check state counts as off: the combo is disabled and m_IsSound
                // is cleared. That later makes CheckValidSoundEffect leave all audio items out of
                // Set.
                if(check.IsChecked.HasValue == true)
                {
                    if(check.IsChecked.Value == true)
                    {
                        combo.IsEnabled = true;
                        m_IsSound = true;
                    }
                    else
                    {
                        combo.IsEnabled = false;
                        m_IsSound = false;
                    }
                }
                else
                {
                    combo.IsEnabled = false;
                    m_IsSound = false;
                }
            }
        }

        // highlight checkbox event handler
        private void HighlightCheck_Commanding(Object sender, EventArgs e)
        {
            if (sender is Check)
            {
                Check check = sender as Check;
                // The highlight flag is stored as a Boolean item, 1 for checked and 0 for
                // unchecked, alongside the check binding made in InitBinder.
                Set.SetUInt((int)ItemId.IDC_HighlightOnClick, type: (int)TalretecParameterSetModule.TalretecTypeEnum.Boolean, value: (check.IsChecked.Value == true ? 1 : 0));
            }
        }

        #endregion

        #region "method"
        // setup control
        private void InitControl()
        {
            // The hyperlink combo is always filled. The program and macro combos load data only
            // when the stored type or macro list provides it, so they may stay empty.
            InitHyperlinkComboCtrl();
            InitProgramComboCtrl();
            InitMacroComboCtrl();

            // InitSoundComboCtrl must run before InitSoundControlData because it fills
            // UserSoundNames. InitSoundControlData uses that count to compute combo positions.
            InitSoundComboCtrl();
            InitSoundControlData();

            // A stored IDC_DisplayText of 1 disables the highlight check box; any other value
            // leaves it enabled.
            if (Set.GetUInt((int)ItemId.IDC_DisplayText) == 1)
            {
                Check check = Find("IDC_HighlightOnClick", true) as Check;
                if (check != null)
                    check.IsEnabled = false;
            }

            //매크로 실패시 none상태로 자동 변경
            CheckValidMacroHyperlinkType();
        }

        // control binding
        private void InitBinder()
        {
            // The radio group is bound through IDC_None as a UInt selection, so its value is the
            // checked radio's index. The OnSelectRadio methods write 0 for none, 1 for hyperlink,
            // 2 for program and 3 for macro.
            Binder.BindSelect(Find("IDC_None", true) as ITalretecSelectEditable,
                    Set, (int)ItemId.IDC_None, (int)TalretecParameterSetModule.TalretecTypeEnum.UInt);

            // InitSoundControlData, which runs earlier, may already have bound PlaySound with a
            // false default when there is no current frame. This binds it again without that
            // default.
            Binder.BindCheck(Find("IDC_PlaySound", true) as ITalretecCheckable,
                    Set, (int)ItemId.IDC_PlaySound);

            Binder.BindCheck(Find("IDC_HighlightOnClick", true) as ITalretecCheckable,
                    Set, (int)ItemId.IDC_HighlightOnClick);
        }

        // event binding
        private void InitCommanding()
        {
            // Each control is looked up by the same name as its ItemId member and is wired only if
            // present, so a layout without a control just lacks that behaviour. The direct casts
            // throw if a name resolves to a control of another type.
            Radio btnNone = (Radio)Find("IDC_None", true);
            if (btnNone != null)
                btnNone.Commanding += new EventHandler(this.NoneRadio_Commanding);

            Radio btnHyperlink = (Radio)Find("IDC_Hyperlink", true);
            if (btnHyperlink != null)
                btnHyperlink.Commanding += new EventHandler(this.HyperlinkRadio_Commanding);

            Combo comboHyperlink = (Combo)Find("IDC_HyperlinkList", true);
            if (comboHyperlink != null)
                comboHyperlink.Commanding += new EventHandler(this.HyperlinkCombo_Commanding);

            Radio btnRunProgram = (Radio)Find("IDC_RunProgram", true);
            if (btnRunProgram != null)
                btnRunProgram.Commanding += new EventHandler(this.RunProgramRadio_Commanding);

            Combo pRunProgramCombo = (Combo)Find("IDC_RunProgramList", true);
            if (pRunProgramCombo != null)
                pRunProgramCombo.Commanding += new EventHandler(this.RunProgramCombo_Commanding);

            Button btnFindProgram = (Button)Find("IDC_BrowserButton", true);
            if (btnFindProgram != null)
                btnFindProgram.Commanding += new EventHandler(this.findProgramButton_Commanding);

            Radio btnRunMacro = (Radio)Find("IDC_RunMacro", true);
            if (btnRunMacro != null)
                btnRunMacro.Commanding += new EventHandler(this.RunMacroSetActionButton_Commanding);

            Combo combRunMacro = (Combo)Find("IDC_RunMacroList", true);
            if (combRunMacro != null)
                combRunMacro.Commanding += new EventHandler(this.RunMacroSetActionCombo_Commanding);

            Combo combSound = (Combo)Find("IDC_PlaySoundList", true);
            if (combSound != null)
                combSound.Commanding += new EventHandler(this.SoundCombo_Commanding);

            Check checkSound = (Check)Find("IDC_PlaySound", true);
            if (checkSound != null)
                checkSound.Commanding += new EventHandler(this.SoundCheck_Commanding);

            Check checkHighlight = (Check)Find("IDC_HighlightOnClick", true);
            if (checkHighlight != null)
                checkHighlight.Commanding += new EventHandler(this.HighlightCheck_Commanding);
        }

        // 하이퍼링크 컴보를 초기화한다.
        private void InitHyperlinkComboCtrl()
        {
            Combo hyperlinkCombo = (Combo)Find("IDC_HyperlinkList", true);
            if (hyperlinkCombo == null)
                return;

            // The ten fixed entries occupy indexes 0 to 9, so a user target added later always
            // lands at HyperlinkComboUserDataIndex, which is 10.
            InitHyperlinkDefaultData(hyperlinkCombo);
            // Index 0 is the default; the type-specific Init methods below move the selection to
            // the entry for the stored action.
            hyperlinkCombo.SelectedIndex = 0;
            m_HyperlinkComboSelectIndex = hyperlinkCombo.SelectedIndex;
            // The stored action type picks the Init method that adds or selects the matching
            // entry. NoAction, Program, Macro and unknown values keep index 0.
            switch ((HslDef.HyperlinkType)Set.GetUInt((int)ItemId.IDC_HyperlinkType))
            {
                case HslDef.HyperlinkType.HyperlinkType_Pres:
                    InitPresControlData(hyperlinkCombo);
                    break;
                case HslDef.HyperlinkType.HyperlinkType_File:
                    InitFileControlData(hyperlinkCombo);
                    break;
                case HslDef.HyperlinkType.HyperlinkType_SlideJump:
                    InitSlideJumpControlData(hyperlinkCombo);
                    break;
                case HslDef.HyperlinkType.HyperlinkType_ShowJump:
                    InitShowJumpControlData(hyperlinkCombo);
                    break;
                case HslDef.HyperlinkType.HyperlinkType_CustomShow:
                    InitCustomShowControlData(hyperlinkCombo);
                    break;
                case HslDef.HyperlinkType.HyperlinkType_UrlOrEmail:
                    InitUrlControlData(hyperlinkCombo);
                    break;
                case HslDef.HyperlinkType.HyperlinkType_NoAction:
                    break;
                default:
                    break;
            }

            // The index is recorded again after the switch, so a sub-dialog cancelled later
            // reverts to the entry for the stored action rather than to index 0.
            m_HyperlinkComboSelectIndex = hyperlinkCombo.SelectedIndex;
        }

        // 하이퍼링크 컴보에 하이퍼링크 유형 종류를 추가한다.
        private void InitHyperlinkDefaultData(Combo hyperlinkCombo)
        {
            // The entries are added in a fixed order that other methods rely on.
            // OnSelectComboHyperlink and InitShowJumpControlData map indexes 0 to 5 to show jump
            // subtypes, 6 to a slide, 7 to a custom show, 8 to a URL and 9 to another file.
            Data nextSlideEntry = new Data(Engine.StringManager.GetString("IDS_NextSlide", Talretec.Controls.ContainerType.Dialog));
            hyperlinkCombo.Add(nextSlideEntry);

            Data prevSlideEntry = new Data(Engine.StringManager.GetString("IDS_HptType", Talretec.Controls.ContainerType.Dialog));
            hyperlinkCombo.Add(prevSlideEntry);

            Data firstSlideEntry = new Data(Engine.StringManager.GetString("IDS_FirstSlide", Talretec.Controls.ContainerType.Dialog));
            hyperlinkCombo.Add(firstSlideEntry);

            Data lastSlideEntry = new Data(Engine.StringManager.GetString("IDS_LastSlide", Talretec.Controls.ContainerType.Dialog));
            hyperlinkCombo.Add(lastSlideEntry);

            Data lastViewedEntry = new Data(Engine.StringManager.GetString("IDS_LastSlideViewed", Talretec.Controls.ContainerType.Dialog));
            hyperlinkCombo.Add(lastViewedEntry);

            Data showEndEntry = new Data(Engine.StringManager.GetString("IDS_ShowEnd", Talretec.Controls.ContainerType.Dialog));
            hyperlinkCombo.Add(showEndEntry);

            Data slideEntry = new Data(Engine.StringManager.GetString("IDS_Slide...", Talretec.Controls.ContainerType.Dialog));
            hyperlinkCombo.Add(slideEntry);

            Data customShowEntry = new Data(Engine.StringManager.GetString("IDS_ReconstructureShow", Talretec.Controls.ContainerType.Dialog));
            hyperlinkCombo.Add(customShowEntry);

            Data urlEntry = new Data(Engine.StringManager.GetString("IDS_URL...", Talretec.Controls.ContainerType.Dialog));
            hyperlinkCombo.Add(urlEntry);

            Data otherFileEntry = new Data(Engine.StringManager.GetString("IDS_AnotherFile", Talretec.Controls.ContainerType.Dialog));
            hyperlinkCombo.Add(otherFileEntry);
        }

        // 프로그램 실행에 대한 컨트롤을 초기화한다.
        private void InitProgramComboCtrl()
        {
            Combo programCombo = (Combo)Find("IDC_RunProgramList", true);
            if (programCombo == null)
                return;

            // The program list loads only for a stored Program action; for any other type the
            // combo stays empty. ResetControl then disables OK if the program radio is chosen
            // before a program is browsed.
            if (Set.GetUInt((int)ItemId.IDC_HyperlinkType) != (int)HslDef.HyperlinkType.HyperlinkType_Program)
            {
                return;
            }

            programCombo.SelectedIndex = 0;
            // Recent programs come from the application property and are added only when the combo
            // is empty, so a second call does not duplicate them.
            if(programCombo.ItemsSource.Count == 0)
            {
                List<string> prgList = HslApp.Instance.AppProperty.GetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_PROGRAM_LIST) as List<string>;
                if(prgList != null)
                {
                    foreach(string prgName in prgList)
                    {
                        programCombo.Add(new Data(prgName));
                    }
                }
            }

            if (Set.ItemExist((int)ItemId.IDC_HyperlinkType_Program_Target) == true)
            {
                string path = Set.GetString((int)ItemId.IDC_HyperlinkType_Program_Target);
                // An empty stored target marks the dialog for the Program check that OnCancel
                // performs.
                if(string.IsNullOrEmpty(path) == true)
                    m_IsNeedCheckType = true;
                
                // This is a linear search by caption; idx ends at the position of the first entry
                // equal to the stored path.
                int idx = 0;
                bool matched = false;
                foreach(Data d in programCombo.ItemsSource)
                {
                    if(d.Caption == path)
                    {
                        matched = true;
                        break;
                    }

                    idx++;
                }

                // A stored path that is not in the recent list is appended as a new entry, and the
                // selection is set to index 0.
                if(matched == true)
                    programCombo.SelectedIndex = idx;
                else
                {
                    Data item = new Data(path);
                    programCombo.Add(item);
                    programCombo.SelectedIndex = 0;
                }
            }
        }

        // 매크로 리스트에 대한 컨트롤을 초기화한다.
        private void InitMacroComboCtrl()
        {
            Combo macroCombo = (Combo)Find("IDC_RunMacroList", true);
            if (macroCombo == null)
                return;

            // Without a macro list item, or with an empty list, the combo stays empty.
            // ResetControl then disables the macro radio, and CheckValidMacroHyperlinkType resets
            // a stored macro action.
            if (!Set.ItemExist((int)ItemId.IDC_HyperlinkType_Macro_List))
                return; 

            TalretecParameterArray array = Set.GetItemArray((int)ItemId.IDC_HyperlinkType_Macro_List);
            if (array == null)
                return;
            
            int count = array.GetCount();
            if (count == 0)
                return;

            string macroName = string.Empty;
            if (Set.ItemExist((int)ItemId.IDC_HyperlinkType_Macro_Name))
            {
                macroName = Set.GetString((int)ItemId.IDC_HyperlinkType_Macro_Name);
            }

            // The loop does not stop at a match, so the last equal name wins. For example, the
            // list A, B, A with stored name A selects index 2. A name with no match, including a
            // missing name item, selects 0.
            int selectedIndex = 0;
            for (int i = 0; i < count; i++)
            {
                string sName = array.GetString(i);
                if (sName == macroName)
                {
                    selectedIndex = i;
                }

                Data data = new Data(sName);
                macroCombo.Add(data);
            }

            macroCombo.SelectedIndex = selectedIndex;
        }

        // "없음" 라디오버튼 이벤트
        private void OnSelectRadioNone()
        {
            // Writes the raw value 0 to both the type and the radio index, then refreshes so all
            // three combos are disabled.
            Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: 0);
            Set.SetUInt((int)ItemId.IDC_None, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: 0);
            ResetControl();
        }
        
        // "하이퍼링크" 라디오버튼 이벤트
        private void OnSelectRadioHyperlink()
        {
            Combo hyperlinkCombo = (Combo)Find("IDC_HyperlinkList", true);
            if (hyperlinkCombo == null)
                return;

            // Entries 0 to 3 set a ShowJump type, and entry 9 writes the remembered last type.
            // Other entries leave the type as it is, because OnSelectComboHyperlink below writes
            // it again for most entries.
            int index = hyperlinkCombo.SelectedIndex;
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    {
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_ShowJump);
                        break;
                    }
                case 9:
                    {
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)m_HyperlinkLastItemType);
                        break;
                    }
                default:
                    break;
            }

            // Radio index 1 marks the hyperlink choice. The combo handler is then replayed for the
            // current entry, which opens a sub-dialog for entries 6 to 9 and reverts the entry if
            // that dialog fails.
            Set.SetUInt((int)ItemId.IDC_None, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: 1);
            OnSelectComboHyperlink(hyperlinkCombo.SelectedIndex);
            m_HyperlinkComboSelectIndex = hyperlinkCombo.SelectedIndex;
            ResetControl();
        }

        // "프로그램 실행" 라디오버튼 이벤트
        private void OnSelectRadioRunProgram(TalretecParameterSet dlgSet)
        {
            // The type and radio index 2 are written together. The target itself is set only by
            // the program combo or the browse button, so an OK with no target is cleared to no
            // action in OnOK.
            Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_Program);
            Set.SetUInt((int)ItemId.IDC_None, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: 2);
            ResetControl();
        }

        // "프로그램 찾기" 버튼 이벤트
        private void OnSelectFindProgramButton(TalretecParameterSet dlgSet)
        {
            Combo programCombo = (Combo)Find("IDC_RunProgramList", true);
            if (programCombo == null)
                return;

            HslFileDialogManager.HslFileDialogInfo programDlgInfo = null;
            // Opens the program file dialog. On confirmation the chosen file is selected and
            // written to Set; on cancel only ResetControl runs.
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.OpenProgram, "", out programDlgInfo, true, false, GetHandle(), null) == true)
            {
                // The search looks for an existing entry whose caption equals the chosen file, so
                // browsing the same program twice reuses its entry.
                int index = 0;
                bool isExist = false;
                foreach(Data d in programCombo.ItemsSource)
                {
                    if(d.Caption == programDlgInfo.FileName)
                    {
                        isExist = true;
                        break;
                    }

                    index++;
                }

                // A new file is appended, and index points at the last entry. The whole combo
                // content is then saved as the recent program list, which InitProgramComboCtrl
                // reloads the next time a Program action opens.
                if(isExist == false)
                {
                    programCombo.Add(new Data(programDlgInfo.FileName));
                    index = programCombo.ItemsSource.Count - 1;
                    
                    List<string> prgList = new List<string>();
                    foreach(Data d in programCombo.ItemsSource)
                    {
                        prgList.Add(d.Caption);
                    }
                    
                    HslApp.Instance.AppProperty.SetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_PROGRAM_LIST, prgList);
                }
                
                programCombo.SelectedIndex = index;

                // The radio group is moved to index 2 directly, since a browsed program implies a
                // Program action even if another radio was checked.
                Talretec.Foundation.Interface.ITalretecSelectEditable noneRadio = Find("IDC_None", true) as Talretec.Foundation.Interface.ITalretecSelectEditable;
                if (noneRadio != null)
                {
                    noneRadio.SelectedIndex = 2;
                }

                // Set receives the Program type and the full chosen path. The radio index 2
                // reaches Set only through the radio binding.
                Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_Program);
                Set.SetString((int)ItemId.IDC_HyperlinkType_Program_Target, programDlgInfo.FileName);
            }

            // This runs on both paths, so OK is re-enabled once the program list is no longer
            // empty.
            ResetControl();
        }

        // "매크로 실행" 라디오버튼 이벤트
        private void OnSelectRadioRunMacro()
        {
            // ResetControl runs before the macro name is read. It keeps the macro radio disabled
            // while the list is empty, so this handler is reached with at least one entry listed.
            Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_Macro);
            Set.SetUInt((int)ItemId.IDC_None, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: 3);
            ResetControl();

            Combo pcbo = (Combo)Find("IDC_RunMacroList", true);
            if (pcbo != null)
            {
                // The currently selected macro's caption is recorded, so an OK without touching
                // the macro combo still carries a macro name.
                string macroName = pcbo.ItemsSource.GetAt(pcbo.SelectedIndex).Caption.ToString();
                Set.SetString((int)ItemId.IDC_HyperlinkType_Macro_Name, macroName);
            }
        }

        // macro combo event handler
        private void OnSelectComboMacro(Combo combo)
        {
            Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_Macro);
            string macroName = combo.ItemsSource.GetAt(combo.SelectedIndex).Caption.ToString();
            Set.SetString((int)ItemId.IDC_HyperlinkType_Macro_Name, macroName);
        }

        // hyperlink combo 이벤트
        private void OnSelectComboHyperlink(int index)
        {
            // Entries 0 to 5 map one to one to ShowJump subtypes. Entries 6 to 9 open a sub-dialog
            // and revert to the previous entry if it returns false. Entry 10 restores the
            // remembered user target. Any other index, such as -1 when nothing is selected,
            // changes nothing.
            switch (index)
            {
                case 0:
                    {
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_ShowJump);
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType_ShowJump_Type, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.ShowJumpType.ShowJumpType_NextSlide);
                        break;
                    }
                case 1:
                    {
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_ShowJump);
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType_ShowJump_Type, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.ShowJumpType.ShowJumpType_PrevSlide);
                        break;
                    }
                case 2:
                    {
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_ShowJump);
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType_ShowJump_Type, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.ShowJumpType.ShowJumpType_FirstSlide);
                        break;
                    }
                case 3:
                    {
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_ShowJump);
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType_ShowJump_Type, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.ShowJumpType.ShowJumpType_LastSlide);
                        break;
                    }
                case 4:
                    {
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_ShowJump);
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType_ShowJump_Type, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.ShowJumpType.ShowJumpType_LastSlideViewed);
                        break;
                    }
                case 5:
                    {
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_ShowJump);
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType_ShowJump_Type, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.ShowJumpType.ShowJumpType_EndShow);
                        break;
                    }
                case 6:
                    {
                        if (SetupGotoPage() == false)
                            SelectHyperlinkComboPrevious();
                        break;
                    }
                case 7:
                    {
                        if (SetupCustomShow() == false)
                            SelectHyperlinkComboPrevious();
                        break;
                    }
                case 8:
                    {
                        if (SetupURL() == false)
                            SelectHyperlinkComboPrevious();
                        break;
                    }
                case 9:
                    {
                        if (SetupOtherFile() == false)
                            SelectHyperlinkComboPrevious();
                        break;
                    }
                case 10:
                    {
                        SetupHyperlinkLastItem();
                        break;
                    }
                default:
                    return;
            }
        }

        // program combo event handler
        private void OnSelectComboProgram(Combo combo)
        {
            Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_Program);
            // The caption of the selected entry, which is the full program path, becomes the
            // program target.
            string programTarget = combo.ItemsSource.GetAt(combo.SelectedIndex).Caption.ToString();
            Set.SetString((int)ItemId.IDC_HyperlinkType_Program_Target, programTarget);
        }

        // 하이퍼링크에 대한 이전 콤보 인덱스를 선택한다.
        private void SelectHyperlinkComboPrevious()
        {
            Combo hyperlinkCombo = (Combo)Find("IDC_HyperlinkList", true);
            if (hyperlinkCombo == null)
                return;

            // m_HyperlinkComboSelectIndex still holds the index from before the current change, so
            // this puts the combo back on that entry.
            hyperlinkCombo.SelectedIndex = m_HyperlinkComboSelectIndex;
        }

        // 전체적인 컨트롤 상태를 reset한다.
        private void ResetControl()
        {
            // ResetControl needs all six controls. If any lookup fails, it returns before changing
            // anything, including the sound controls and the OK button.
            Combo combo = (Combo)Find("IDC_HyperlinkList", true);
            if (combo == null)
                return;

            Combo programCombo = (Combo)Find("IDC_RunProgramList", true);
            if (programCombo == null)
                return;

            Radio radioButton = (Radio)Find("IDC_RunProgram", true);
            if (radioButton == null)
                return;

            Radio radioMacroButton = (Radio)Find("IDC_RunMacro", true);
            if (radioMacroButton == null)
                return;

            Combo macroCombo = (Combo)Find("IDC_RunMacroList", true);
            if (macroCombo == null)
                return;

            Talretec.Controls.Widgets.DialogButton okBtn = (Talretec.Controls.Widgets.DialogButton)Find("IDC_Ok", true);
            if (okBtn == null)
                return;

            // The radio index from Set picks the one combo to enable: 0 disables all three, 1
            // enables the hyperlink combo, 2 the program combo and 3 the macro combo. Any other
            // value leaves the enabled states as they were.
            switch (GetHyperlinkType())
            {
                case 0:    //none  
                    {
                        combo.IsEnabled = false;
                        programCombo.IsEnabled = false;
                        macroCombo.IsEnabled = false;
                            
                        break;
                    }
                case 1:                     //hyperlink
                    {
                        combo.IsEnabled = true;
                        programCombo.IsEnabled = false;
                        macroCombo.IsEnabled = false;
                        
                        break;
                    }
                case 2:
                    {
                        programCombo.IsEnabled = true;
                        combo.IsEnabled = false;
                        macroCombo.IsEnabled = false;

                        break;
                    }
                case 3:
                    {
                        programCombo.IsEnabled = false;
                        combo.IsEnabled = false;
                        macroCombo.IsEnabled = true;

                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // The sound combo's enabled state and the sound check box both mirror m_IsSound, so
            // the state read by InitSoundControlData shows once init completes.
            Combo soundCombo = (Combo)Find("IDC_PlaySoundList", true);
            if (soundCombo != null)
                soundCombo.IsEnabled = m_IsSound;

            Check soundCheck = (Check)Find("IDC_PlaySound", true);
            if (soundCheck != null)
                soundCheck.IsChecked = m_IsSound;

            //실행 프로그램이 없으면 ok 막기.
            if (radioButton.IsChecked.HasValue == true && radioButton.IsChecked.Value == true && programCombo.ItemsSource.Count == 0)
            {
                okBtn.IsEnabled = false;
            }
            else
            {
                // Any other case re-enables OK, so checking another radio after an empty program
                // list lifts the block.
                okBtn.IsEnabled = true;
            }

            // 매크로가 없으면 매크로 버튼을 막는다.
            if (macroCombo.ItemsSource.Count == 0)
                radioMacroButton.IsEnabled = false;
            else
                radioMacroButton.IsEnabled = true;
        }

        // get hyperlink type
        private int GetHyperlinkType()
        {
            // Returns the radio index stored under IDC_None, or 0 (no action) when that item is
            // missing.
            if (Set.ItemExist((int)ItemId.IDC_None))
            {
                return Set.GetUInt((int)ItemId.IDC_None);
            }

            return 0;
        }

        // 프레젠테이션 컨트롤 데이터 초기화
        private void InitPresControlData(Combo hyperlinkCombo)
        {
            // Each Init*ControlData method follows one pattern. If the stored item exists, its
            // caption is added as the user entry at index 10, selected, and remembered through
            // SaveLastItem. A missing item leaves the default selection and adds nothing.
            if (Set.ItemExist((int)ItemId.IDC_HyperlinkType_Pres_Name) == true)
            {
                Data userEntry = new Data(Set.GetString((int)ItemId.IDC_HyperlinkType_Pres_Name));
                hyperlinkCombo.Add(userEntry);

                hyperlinkCombo.SelectedIndex = HyperlinkComboUserDataIndex;

                SaveLastItem(HslDef.HyperlinkType.HyperlinkType_Pres);
            }
        }

        // 파일 컨트롤 데이터 초기화
        private void InitFileControlData(Combo hyperlinkCombo)
        {
            if (Set.ItemExist((int)ItemId.IDC_HyperlinkType_File_Name) == true)
            {
                Data userEntry = new Data(Set.GetString((int)ItemId.IDC_HyperlinkType_File_Name));
                hyperlinkCombo.Add(userEntry);

                hyperlinkCombo.SelectedIndex = HyperlinkComboUserDataIndex;

                SaveLastItem(HslDef.HyperlinkType.HyperlinkType_File);
            }
        }

        // Slide jump 컨트롤 데이터 초기화
        private void InitSlideJumpControlData(Combo hyperlinkCombo)
        {
            // Slide jumps are stored as a page id, which the frame converts to a zero-based slide
            // index. A result of -1 leaves the default selection with nothing added or remembered.
            if (Set.ItemExist((int)ItemId.IDC_HyperlinkType_SlideJump_PageID) == true)
            {
                HslFrame frame = HslApp.Instance.Current;
                if (frame != null)
                {
                    int index = (int)frame.GetSlidePageIndex(Set.GetString((int)ItemId.IDC_HyperlinkType_SlideJump_PageID));
                    if (index == -1)
                        return;

                    string slideTitle = frame.GetSlidePageTitle(index, false);

                    StringBuilder sb = new StringBuilder();
                    // The caption is the one-based slide number followed by the title. For
                    // example, index 2 with the title Intro yields "3. Intro".
                    sb.AppendFormat("{0}. {1}", (index + 1), slideTitle);

                    Data userEntry = new Data(sb.ToString());
                    hyperlinkCombo.Add(userEntry);

                    hyperlinkCombo.SelectedIndex = HyperlinkComboUserDataIndex;

                    // The slide index is remembered so SetupHyperlinkLastItem can turn it back
                    // into a page id through the frame.
                    SaveLastItem(HslDef.HyperlinkType.HyperlinkType_SlideJump, index);
                }
            }
        }

        // show jump 컨트롤 데이터 초기화
        private void InitShowJumpControlData(Combo hyperlinkCombo)
        {
            // ShowJump subtypes select one of the fixed entries 0 to 5, and an unrecognised
            // subtype keeps index 0. SaveLastItem is called while the combo has only ten entries,
            // so it clears the remembered target.
            if (Set.ItemExist((int)ItemId.IDC_HyperlinkType_ShowJump_Type) == true)
            {
                switch (Set.GetUInt((int)ItemId.IDC_HyperlinkType_ShowJump_Type))
                {
                    case (int)HslDef.ShowJumpType.ShowJumpType_NextSlide:
                        hyperlinkCombo.SelectedIndex = 0;
                        break;
                    case (int)HslDef.ShowJumpType.ShowJumpType_PrevSlide:
                        hyperlinkCombo.SelectedIndex = 1;
                        break;
                    case (int)HslDef.ShowJumpType.ShowJumpType_FirstSlide:
                        hyperlinkCombo.SelectedIndex = 2;
                        break;
                    case (int)HslDef.ShowJumpType.ShowJumpType_LastSlide:
                        hyperlinkCombo.SelectedIndex = 3;
                        break;
                    case (int)HslDef.ShowJumpType.ShowJumpType_LastSlideViewed:
                        hyperlinkCombo.SelectedIndex = 4;
                        break;
                    case (int)HslDef.ShowJumpType.ShowJumpType_EndShow:
                        hyperlinkCombo.SelectedIndex = 5;
                        break;
                }

                SaveLastItem(HslDef.HyperlinkType.HyperlinkType_ShowJump);
            }
        }

        // custom show 컨트롤 데이터 초기화
        private void InitCustomShowControlData(Combo hyperlinkCombo)
        {
            // A custom show is stored by index, and the frame supplies its name for the user
            // entry. Without a current frame, nothing is added.
            if (Set.ItemExist((int)ItemId.IDC_HyperlinkType_CustomShow_Index) == true)
            {
                int nIndex = Set.GetUInt((int)ItemId.IDC_HyperlinkType_CustomShow_Index);

                HslFrame frame = HslApp.Instance.Current;
                if (frame != null)
                {
                    Data userEntry = new Data(frame.GetCustomShowsName(nIndex));
                    hyperlinkCombo.Add(userEntry);
                    hyperlinkCombo.SelectedIndex = HyperlinkComboUserDataIndex;

                    SaveLastItem(HslDef.HyperlinkType.HyperlinkType_CustomShow, nIndex);
                }
            }
        }

        // url 컨트롤 데이터 초기화
        private void InitUrlControlData(Combo hyperlinkCombo)
        {
            // URL and email targets share one item; the stored text is shown as-is in the user
            // entry.
            if (Set.ItemExist((int)ItemId.IDC_HyperlinkType_Email_Target) == true)
            {
                Data userEntry = new Data(Set.GetString((int)ItemId.IDC_HyperlinkType_Email_Target));
                hyperlinkCombo.Add(userEntry);

                hyperlinkCombo.SelectedIndex = HyperlinkComboUserDataIndex;

                SaveLastItem(HslDef.HyperlinkType.HyperlinkType_UrlOrEmail);
            }
        }

        // combo 컨트롤을 초기화한다.
        private void InitSoundComboCtrl()
        {
            Combo soundCombo = (Combo)Find("IDC_PlaySoundList", true);
            if (soundCombo == null)
                return;

            // This builds the sound combo layout that the other sound methods compute positions
            // from: 0 none, 1 stop, then user sounds, then template sounds, then "other" last. For
            // example, 2 user and 3 template sounds give 8 entries, with "other" at index 7.
            soundCombo.Add(new Data(Engine.StringManager.GetString("IDS_SoundNone", false)));
            soundCombo.Add(new Data(Engine.StringManager.GetString("IDS_SoundStop", false)));

            InitUserSound();
            InitTemplateSound();

            soundCombo.Add(new Data(Engine.StringManager.GetString("IDS_SoundOther", false)));
        }

        // user soun list 데이터를 초기화한다.
        private void InitUserSound()
        {
            Combo soundCombo = (Combo)Find("IDC_PlaySoundList", true);
            if (soundCombo == null)
                return;
                
            HslFrame frame = HslApp.Instance.Current;
            if (frame != null)
            {
                HslAppModule.HslSoundList list = frame.GetSoundList();
                // UserSoundNames is refreshed only when the frame has a sound list; otherwise the
                // earlier value is enumerated.
                if (list != null)
                    UserSoundNames = list.GetUserSoundNames();

                foreach(string soundName in UserSoundNames)
                {
                    soundCombo.Add(new Data(soundName));
                }
            }
        }

        // template sound list 데이터를 초기화한다.
        private void InitTemplateSound()
        {
            Combo soundCombo = (Combo)Find("IDC_PlaySoundList", true);
            if (soundCombo == null)
                return;
                
            HslFrame frame = HslApp.Instance.Current;
            if (frame != null)
            {
                HslAppModule.HslSoundList list = frame.GetSoundList();
                // SoundNames is refreshed the same way. CheckValidSoundEffect counts template
                // entries through the sound list rather than through this list.
                if (list != null)
                    SoundNames = list.GetSoundNames();

                foreach(string soundName in SoundNames)
                {
                    soundCombo.Add(new Data(soundName));
                }
            }
        }

        // sound 컨트롤 데이터 초기화
        private void InitSoundControlData()
        {
            Combo soundCombo = (Combo)Find("IDC_PlaySoundList", true);
            if (soundCombo == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                Set.SetUInt((int)ItemId.IDC_PlaySound, type: (int)TalretecParameterSetModule.TalretecTypeEnum.Boolean, value: 0);

                //Boolean 타입은 Set에 없을 경우 Default 값으로 빈값으로 주므로 이 처리를 해줘야 함.
                Binder.BindCheck(Find("IDC_PlaySound", true) as ITalretecCheckable, Set, (int)ItemId.IDC_PlaySound, defValue: false);
                return;
            }

            // The current frame exists here, so sound starts off and entry 0 is selected until the
            // stored audio items say otherwise.
            m_IsSound = false;

            soundCombo.SelectedIndex = 0;

            // An end-sound flag of 1 selects entry 1 (stop) and turns sound on, without looking at
            // any stored file name.
            if(Set.ItemExist((int)ItemId.IDC_HyperlinkType_AudioFile_IsEndSound) == true
                && Set.GetUInt((int)ItemId.IDC_HyperlinkType_AudioFile_IsEndSound) == 1)
            {
                soundCombo.SelectedIndex = 1;
                m_IsSound = true;
            }
            else
            {
                if(Set.ItemExist((int)ItemId.IDC_HyperlinkType_AudioFile_Name) == true)
                {
                    // A stored file name turns sound on even when the name cannot be matched; in
                    // that case the combo falls back to entry 0 with sound still on.
                    m_IsSound = true;

                    string fileName = Set.GetString((int)ItemId.IDC_HyperlinkType_AudioFile_Name);			//파일이름.
                    // Any non-zero BuiltIn value is treated as 1, which marks the name as a
                    // template sound.
                    int builtIn = (Set.GetUInt((int)ItemId.IDC_HyperlinkType_AudioFile_BuiltIn) == 0 ? 0 : 1);			//내장소리.
                    
                    int count = UserSoundNames.Count;

                    if(builtIn != 0)
                    {        //built in 사운드.
                        int index = -1;
                        HslAppModule.HslSoundList list = frame.GetSoundList();
                        if (list != null)
                        {
                            // The built-in name is looked up in the frame's sound list, which
                            // gives its position among the template sounds or -1.
                            index = list.GetItemIndexSoundList(fileName);                       //먼저 구한다
                        }

                        if(index == -1)
                            soundCombo.SelectedIndex = 0;
                        else                                                                    //2 +1 +1은 none,stop, other option
                            soundCombo.SelectedIndex = index + count + 2;
                    }
                    else
                    {                                             //사용자소리 사운드.
                        bool found = false;
                        int i = 0;
                        // A case-sensitive comparison against the user names from InitUserSound; i
                        // ends at the first match.
                        foreach(string soundName in UserSoundNames)
                        {
                            if(string.Compare(fileName, soundName) == 0)
                            {
                                found = true;
                                break;
                            }
                            i++;
                        }

                        // The first user sound, for example, lands at combo index 2.
                        if(found == true)
                            soundCombo.SelectedIndex = i + 2;                 // 2는 none, stop option
                        else
                            soundCombo.SelectedIndex = 0;
                    }
                }
                else
                {
                    soundCombo.SelectedIndex = 0;
                }
            }
        }

        // "다른 페이지로 가기" 설정
        private bool SetupGotoPage()
        {
            // Returns true only when the page dialog is confirmed. The caller reverts the combo on
            // false, including when the combo or the current frame is missing.
            Combo hyperlinkCombo = (Combo)Find("IDC_HyperlinkList", true);
            if (hyperlinkCombo == null)
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            SlideHyperlinkDlg dlg = new SlideHyperlinkDlg(Engine);
            dlg.Set = new TalretecParameterSet((int)SetId.Main);

            // The existing page id is passed in item 0 of the child set so the dialog can start
            // from it. The chosen id comes back in the same item.
            string pageId = null;
            if (Set.ItemExist((int)ItemId.IDC_HyperlinkType_SlideJump_PageID) == true)
            {
                pageId = Set.GetString((int)ItemId.IDC_HyperlinkType_SlideJump_PageID);
            }
            if (!string.IsNullOrEmpty(pageId))                                      //xml로 sent해줌
            {
                dlg.Set.SetString(0, value: pageId);
            }

            bool? ret = dlg.ShowDialog();
            if (ret.Value == true)
            {
                string id = dlg.Set.GetString(0);
                // The chosen id is converted to a zero-based slide index for the caption and for
                // SaveLastItem.
                int index = (int)frame.GetSlidePageIndex(id);

                Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_SlideJump);
                
                // The last item type is set here, and SaveLastItem below sets it again after the
                // user entry exists.
                m_HyperlinkLastItemType = HslDef.HyperlinkType.HyperlinkType_SlideJump;

                if (frame != null)
                {
                    Set.SetString((int)ItemId.IDC_HyperlinkType_SlideJump_PageID, value: id);

                    string slideTitle = frame.GetSlidePageTitle(index, false);

                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("{0}. {1}", (index + 1), slideTitle);

                    // The combo holds the ten fixed entries and at most one user entry. With
                    // exactly ten, the caption is added; otherwise the entry at index 10 is
                    // renamed, so repeated choices never grow the list past 11.
                    if (hyperlinkCombo.ItemsSource.Count == HyperlinkComboUserDataIndex)
                    {
                        Data userEntry = new Data(sb.ToString());
                        hyperlinkCombo.Add(userEntry);
                    }
                    else
                    {
                        hyperlinkCombo.ItemsSource.GetAt(HyperlinkComboUserDataIndex).Caption = sb.ToString();
                    }
                    hyperlinkCombo.SelectedIndex = HyperlinkComboUserDataIndex;

                    SaveLastItem(HslDef.HyperlinkType.HyperlinkType_SlideJump, index);
                }
            }

            // The child dialog is disposed on both the confirm and the cancel path before the
            // result is returned.
            dlg.Dispose();
            return ret.Value;
        }

        // "사용자 정의 쇼" 설정
        private bool SetupCustomShow()
        {
            Combo hyperlinkCombo = (Combo)Find("IDC_HyperlinkList", true);
            if (hyperlinkCombo == null)
            {
                return false;
            }

            CustomShowHyperlinkDlg dlg = new CustomShowHyperlinkDlg(Engine);
            dlg.Set = new TalretecParameterSet((int)SetId.Main);

            bool? ret = dlg.ShowDialog();
            if (ret.Value == true)
            {
                Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_CustomShow);

                // Child item 0 holds the chosen custom show index. When it is absent, showType
                // stays -1, so only the type changes and the combo entry is left alone.
                int showType = -1;
                if (dlg.Set.ItemExist(0) == true)
                {
                    showType = dlg.Set.GetUInt(0);
                }

                if (dlg.Set.ItemExist(1))
                {
                    // The return-page choice from child item 1 is copied as a Boolean item
                    // whenever the child dialog supplied one.
                    Set.SetUInt((int)ItemId.IDC_Check_ReturnPage, type: (int)TalretecParameterSetModule.TalretecTypeEnum.Boolean, value: dlg.Set.GetUInt(1));
                }

                if (showType != -1)
                {
                    Set.SetUInt((int)ItemId.IDC_HyperlinkType_CustomShow_Index, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: showType);

                    string showName = "";

                    HslFrame frame = HslApp.Instance.Current;
                    if (frame != null)
                    {
                        showName = frame.GetCustomShowsName(showType);
                    }

                    if (hyperlinkCombo.ItemsSource.Count == HyperlinkComboUserDataIndex)
                    {
                        Data userEntry = new Data(showName);
                        hyperlinkCombo.Add(userEntry);
                    }
                    else
                    {
                        hyperlinkCombo.ItemsSource.GetAt(HyperlinkComboUserDataIndex).Caption = showName;
                    }
                    hyperlinkCombo.SelectedIndex = HyperlinkComboUserDataIndex;

                    SaveLastItem(HslDef.HyperlinkType.HyperlinkType_CustomShow, showType);
                }
            }

            dlg.Dispose();
            return ret.Value;
        }

        // "url 또는 email" 설정
        private bool SetupURL()
        {
            Combo hyperlinkCombo = (Combo)Find("IDC_HyperlinkList", true);
            if (hyperlinkCombo == null)
            {
                return false;
            }

            // A current frame is required, because the frame decides whether the entered text is a
            // web URL or a mail address.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            URLHyperlinkDlg dlg = new URLHyperlinkDlg(Engine);
            dlg.Set = new TalretecParameterSet((int)SetId.Main);
            
            bool? ret = dlg.ShowDialog();
            if (ret.Value == true)
            {
                Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_UrlOrEmail);
                
                string linkAddress = dlg.Set.GetString(0);
                if (!frame.CheckWebURL(linkAddress) && !frame.IsMail(linkAddress))
                {
                    StringBuilder sb = new StringBuilder("http://");
                    sb.Append(linkAddress);
                    linkAddress = sb.ToString();
                }

                // The possibly prefixed text is stored and shown in the user entry, so the combo
                // displays exactly what will be saved.
                Set.SetString((int)ItemId.IDC_HyperlinkType_Email_Target, value: linkAddress);

                if (hyperlinkCombo.ItemsSource.Count == HyperlinkComboUserDataIndex)
                {
                    Data userEntry = new Data(linkAddress);
                    hyperlinkCombo.Add(userEntry);
                }
                else
                {
                    hyperlinkCombo.ItemsSource.GetAt(HyperlinkComboUserDataIndex).Caption = linkAddress;
                }
                hyperlinkCombo.SelectedIndex = HyperlinkComboUserDataIndex;

                SaveLastItem(HslDef.HyperlinkType.HyperlinkType_UrlOrEmail);
            }

            dlg.Dispose();
            return ret.Value;
        }

        // "다른 파일을 선택" 설정
        private bool SetupOtherFile()
        {
            Combo hyperlinkCombo = (Combo)Find("IDC_HyperlinkList", true);
            if (hyperlinkCombo == null)
            {
                return false;
            }

            // 파일 대화 상자를 연다.
            HslFileDialogManager.HslFileDialogInfo filedlgInfo = null;
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.OpenHyperlink, "", out filedlgInfo, true, false, GetHandle(), null) == true)
            {
                HslDef.HyperlinkType type = HslDef.HyperlinkType.HyperlinkType_File;
                string linkFilePath = filedlgInfo.FileName;                              //파일이름

                // Document formats become a Pres action with the path under Pres_Name; any other
                // file becomes a File action under File_Name. Both keep the full path from the
                // file dialog.
                if (HslPathUtil.IsDocumentFileFormat(linkFilePath))
                {
                    type  = HslDef.HyperlinkType.HyperlinkType_Pres;
                    
                    Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)type);
                    Set.SetString((int)ItemId.IDC_HyperlinkType_Pres_Name, value: linkFilePath);
                }
                else
                {
                    Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)type);
                    Set.SetString((int)ItemId.IDC_HyperlinkType_File_Name, value: linkFilePath);
                }

                if (hyperlinkCombo.ItemsSource.Count == HyperlinkComboUserDataIndex)
                {
                    Data userEntry = new Data(linkFilePath);
                    hyperlinkCombo.Add(userEntry);
                }
                else
                {
                    hyperlinkCombo.ItemsSource.GetAt(HyperlinkComboUserDataIndex).Caption = linkFilePath;
                }
                hyperlinkCombo.SelectedIndex = HyperlinkComboUserDataIndex;

                // SaveLastItem receives the final type, so reselecting entry 10 later rewrites the
                // right item.
                SaveLastItem(type);
                return true;
            }
            // A cancelled file dialog returns false, which makes the caller revert the hyperlink
            // combo to its previous entry.
            return false;
        }

        // "다른 파일 선택" 설정
        private void SelectOtherSound()
        {
            Combo soundCombo = (Combo)Find("IDC_PlaySoundList", true);
            if (soundCombo == null)
                return;
            
            HslFrame frame = HslApp.Instance.Current;
            if(frame == null)
                return;

            HslAppModule.HslSoundList list = frame.GetSoundList();
            if (list == null)
                return;

            HslFileDialogManager.HslFileDialogInfo filedlgInfo = null;
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.OpenWaveSound, "", out filedlgInfo, true, false, GetHandle(), null) == true)
            {
                string soundFilePath = filedlgInfo.FileName;   
                // A file that fails the sound type check shows a warning, resets the combo to
                // entry 0 and is not registered.
                if(!HslPathUtil.IsSoundFileType(soundFilePath))
                {
                    Engine.Framework.WarningMessageUsingKey("IDS_FileReadError");
                    soundCombo.SelectedIndex = 0;
                    return;
                }
               
                // The file is registered with the frame's sound list. The combo is then rebuilt
                // from scratch so the new sound appears in its position, and InitSoundControlData
                // reselects it from Set.
                list.InsertExternalSoundItem(soundFilePath, true);
                
                soundCombo.Clear();
                InitSoundComboCtrl();

                string file = System.IO.Path.GetFileName(soundFilePath);
                // Only the file name, not the full path, is stored; InitSoundControlData matches
                // on that name.
                Set.SetString((int)ItemId.IDC_HyperlinkType_AudioFile_Name, value: file);

                InitSoundControlData();
                return;
            }
            else
            {
                // A cancelled file dialog moves the combo back to entry 0 (none).
                soundCombo.SelectedIndex = 0;
            }
        }

        // 하이퍼링크 마지막 커스텀한 데이터를 설정한다.
        private void SetupHyperlinkLastItem()
        {
            // Reapplies the remembered user target when entry 10 is chosen again: the type is
            // restored, and the matching item is rewritten from the remembered caption or index. A
            // slide jump turns the slide index back into a page id through the frame, and only the
            // type is written when there is no frame. Other types write only the type.
            Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)m_HyperlinkLastItemType);

            switch (m_HyperlinkLastItemType)
            {
                case HslDef.HyperlinkType.HyperlinkType_File:
                    {
                        Set.SetString((int)ItemId.IDC_HyperlinkType_File_Name, value: m_HyperlinkLastItemCaption);
                        break;
                    }
                case HslDef.HyperlinkType.HyperlinkType_Pres:
                    {
                        Set.SetString((int)ItemId.IDC_HyperlinkType_Pres_Name, value: m_HyperlinkLastItemCaption);
                        break;
                    }
                case HslDef.HyperlinkType.HyperlinkType_UrlOrEmail:
                    {
                        Set.SetString((int)ItemId.IDC_HyperlinkType_Email_Target, value: m_HyperlinkLastItemCaption);
                        break;
                    }
                case HslDef.HyperlinkType.HyperlinkType_SlideJump:
                    {
                        HslFrame frame = HslApp.Instance.Current;
                        if (frame != null)
                        {
                            string id = frame.GetSlidePageGUID(m_HyperlinkLastItemIndex);
                            Set.SetString((int)ItemId.IDC_HyperlinkType_SlideJump_PageID, value: id);
                        }
                        break;
                    }
                case HslDef.HyperlinkType.HyperlinkType_CustomShow:
                    {
                        Set.SetUInt((int)ItemId.IDC_HyperlinkType_CustomShow_Index, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: m_HyperlinkLastItemIndex);
                        break;
                    }
            }
        }

        // 마지복 하이퍼링크를 저장한다.
        private void SaveLastItem(HslDef.HyperlinkType type, int itemIndex = -1)
        {
            Combo hyperlinkCombo = (Combo)Find("IDC_HyperlinkList", true);
            if (hyperlinkCombo == null)
                return;

            // A count of 11 means a user entry exists at index 10, so its type, caption and item
            // index are remembered. With only the ten fixed entries, the memory is cleared to
            // NoAction, an empty caption and -1.
            if (hyperlinkCombo.ItemsSource.Count != HyperlinkComboMaxCount)
            {
                m_HyperlinkLastItemType = HslDef.HyperlinkType.HyperlinkType_NoAction;
                m_HyperlinkLastItemCaption = "";
                m_HyperlinkLastItemIndex = -1;
            }
            else
            {
                m_HyperlinkLastItemType = type;
                m_HyperlinkLastItemCaption = hyperlinkCombo.ItemsSource.GetAt(HyperlinkComboUserDataIndex).Caption;
                m_HyperlinkLastItemIndex = itemIndex;
            }
        }

        // 프로그램 실행의 path가 유효한지 체크하고 유효하지 않으면 none으로 바꾸어준다.
        private bool CheckValidProgramHyperlinkType(bool isCancel)
        {
            // Only Program actions are checked. The method resets to NoAction with the none radio
            // and returns true when called for cancel, or on OK when the target is missing or
            // empty. In all other cases it returns false and changes nothing.
            if (Set.GetUInt((int)ItemId.IDC_HyperlinkType) == (int)HslDef.HyperlinkType.HyperlinkType_Program)
            {
                string path = null;
                if (Set.ItemExist((int)ItemId.IDC_HyperlinkType_Program_Target) == true)
                {
                    path = Set.GetString((int)ItemId.IDC_HyperlinkType_Program_Target);
                }

                if (isCancel == true || string.IsNullOrEmpty(path))
                {
                    Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_NoAction);
                    Set.SetUInt((int)ItemId.IDC_None, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkRadio.HyperlinkRadio_None);
                    return true;
                }
            }

            return false;
        }

        // 매크로가 없으면 none으로 바꾸어준다.
        private void CheckValidMacroHyperlinkType()
        {
           // Called during init after the macro combo is filled: a stored macro radio with an
           // empty macro list is turned back into no action.
           if(GetHyperlinkType() != (int)HslDef.HyperlinkRadio.HyperlinkRadio_RunMacro)
                return;

            Combo macroCombo = (Combo)Find("IDC_RunMacroList", true);
            if (macroCombo == null)
                return;

            if(macroCombo.ItemsSource.Count == 0)
            {
                Set.SetUInt((int)ItemId.IDC_HyperlinkType, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkType.HyperlinkType_NoAction);
                Set.SetUInt((int)ItemId.IDC_None, type: (int)TalretecParameterSetModule.TalretecTypeEnum.UInt, value: (int)HslDef.HyperlinkRadio.HyperlinkRadio_None);
            }
        }

        /// <summary>
        /// Rebuilds the three audio items at OK time. All three are removed first, so with sound
        /// off Set carries no audio items at all. Entry 1 stores only the end-sound flag. A user
        /// sound stores BuiltIn 0 and the entry text, and a template sound stores BuiltIn 1 with
        /// the file name from the list. The last entry opens SelectOtherSound.
        /// </summary>
        private void CheckValidSoundEffect()
        {
            Set.RemoveItem((int)ItemId.IDC_HyperlinkType_AudioFile_IsEndSound);
            Set.RemoveItem((int)ItemId.IDC_HyperlinkType_AudioFile_BuiltIn);
            Set.RemoveItem((int)ItemId.IDC_HyperlinkType_AudioFile_Name);

            if(m_IsSound == false)
                return;

            Combo soundCombo = (Combo)Find("IDC_PlaySoundList", true);
            if (soundCombo == null)
                base.OnOK();
            
            HslFrame frame = HslApp.Instance.Current;
            if(frame == null)
                return;

            int curIndex = soundCombo.SelectedIndex;

            HslAppModule.HslSoundList list = frame.GetSoundList();
            if (list == null)
                return;

            // Entry 0 (none) writes nothing, so choosing none with sound on behaves like sound
            // off.
            if(curIndex == 1)
            {
                Set.SetUInt((int)ItemId.IDC_HyperlinkType_AudioFile_IsEndSound, type: (int)TalretecParameterSetModule.TalretecTypeEnum.Boolean, value: 1);
                return;
            }
            else if(curIndex > 1)
            {
                Set.SetUInt((int)ItemId.IDC_HyperlinkType_AudioFile_IsEndSound, type: (int)TalretecParameterSetModule.TalretecTypeEnum.Boolean, value: 0);

                 // totalCount is the number of combo entries: 3 fixed entries (none, stop, other)
                 // plus the template and user sounds. With 2 user and 3 template sounds it is 8,
                 // so 2 to 3 are user sounds, 4 to 6 template sounds and 7 is "other".
                 int totalCount = 3;
                 totalCount += list.GetSoundListCount();

                int userCount = 0;
                userCount = list.GetUserSoundCount();
                totalCount += userCount;

                if(curIndex < userCount+2)
                {
                    Set.SetUInt((int)ItemId.IDC_HyperlinkType_AudioFile_BuiltIn, type: (int)TalretecParameterSetModule.TalretecTypeEnum.Boolean, value: 0);
                    Set.SetString((int)ItemId.IDC_HyperlinkType_AudioFile_Name, value: soundCombo.ItemsSource.GetAt(curIndex).ToString());
                }
                else if(curIndex < totalCount - 1)
                {
                    Set.SetUInt((int)ItemId.IDC_HyperlinkType_AudioFile_BuiltIn, type: (int)TalretecParameterSetModule.TalretecTypeEnum.Boolean, value: 1);

                    // Subtracting the user count and the two leading entries gives the template
                    // index; for example, 5 - 2 - 2 = 1.
                    string fileName = list.GetSoundFileName(curIndex - userCount - 2);
                    Set.SetString((int)ItemId.IDC_HyperlinkType_AudioFile_Name, value: fileName);

                }
                else if(curIndex == totalCount - 1)
                {        //아따량 other...
                    SelectOtherSound();
                }
            }
        }
        #endregion

        #region "attribute"

        /// <summary>
        /// The fixed entry count doubles as the index of the user slot. The maximum is that count
        /// plus one, and SaveLastItem uses it to tell whether a user entry exists.
        /// </summary>
        private static int HyperlinkComboUserDataIndex = 10;
        private static int HyperlinkComboMaxCount = 11;

        /// <summary>
        /// Action type of the remembered user target, or NoAction when nothing is remembered.
        /// </summary>
        private HslDef.HyperlinkType m_HyperlinkLastItemType
        {
            get; set;
        }

        /// <summary>
        /// Caption of the remembered user entry; for a file, presentation or URL target it is the
        /// value written back to Set.
        /// </summary>
        private string m_HyperlinkLastItemCaption
        {
            get; set;
        }

        /// <summary>
        /// Slide index or custom show index of the remembered target, or -1 for types that need no
        /// index.
        /// </summary>
        private int m_HyperlinkLastItemIndex
        {
            get; set;
        }

        /// <summary>
        /// Hyperlink combo index from before the current change, used to revert when a sub-dialog
        /// fails.
        /// </summary>
        private int m_HyperlinkComboSelectIndex
        {
            get; set;
        }

        /// <summary>
        /// Whether audio items are written on OK; it mirrors the sound check box and is read by
        /// ResetControl and CheckValidSoundEffect.
        /// </summary>
        private bool m_IsSound
        {
            get; set;
        }

        /// <summary>
        /// User sound names from the frame, whose count drives the position arithmetic in
        /// InitSoundControlData.
        /// </summary>
        private List<string> UserSoundNames
        {
            get; set;
        }

        private List<string> SoundNames
        {
            get; set;
        }

        /// <summary>
        /// Set at init when a Program action has an empty target; OnCancel then runs the Program
        /// check.
        /// </summary>
        private bool m_IsNeedCheckType
        {
            get; set;
        }

        public enum SetId
        {
            /// <summary>
            /// Set id given to the parameter sets of the child hyperlink dialogs.
            /// </summary>
            Main = 0
        }

        public enum ItemId
        {
            None = -1,

            // none
            IDC_None = 0,

            // Hyperlink
            IDC_Hyperlink = 1,
            IDC_HyperlinkList = 2,	//콤보

            // run program
            IDC_RunProgram = 3,
            IDC_RunProgramList = 4,
            IDC_BrowserButton = 5,

            IDC_RunMacro = 6,
            IDC_RunMacroList = 7,

            IDC_PlaySound = 8,
            IDC_PlaySoundList = 9,

            // hightlight on click
            IDC_HighlightOnClick = 10,

            // screen tip text
            IDC_DisplayText = 11,

            // ins 확인
            IDC_InsertOk = 12,

            // actionsetting type
            IDC_HyperlinkType = 13,
            /// <summary>
            /// Items 14 to 26 carry the payload for each action type, and each is written by the
            /// method that handles that type.
            /// </summary>
            IDC_HyperlinkType_Pres_Name = 14,
            IDC_HyperlinkType_File_Name = 15,
            IDC_HyperlinkType_SlideJump_PageID = 16,
            IDC_HyperlinkType_ShowJump_Type = 17,
            IDC_HyperlinkType_CustomShow_Index = 18,
            IDC_HyperlinkType_Email_Target = 19,
            IDC_HyperlinkType_Program_Target = 20,
            IDC_HyperlinkType_AudioFile_Name = 21,
            IDC_HyperlinkType_AudioFile_BuiltIn = 22,
            IDC_HyperlinkType_AudioFile_IsEndSound = 23,
            IDC_HyperlinkType_Macro_Name = 24,
            IDC_HyperlinkType_Macro_List = 25,
            IDC_Check_ReturnPage = 26
        }
        #endregion
    }
}
