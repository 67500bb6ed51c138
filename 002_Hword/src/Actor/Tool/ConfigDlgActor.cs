/*
 * Carries a group of frame-site options through a dialog and back in three steps. OnUpdateDlgSet
 * reads the frame site into private fields and writes them to the dialog set as counts and 1/0
 * flags. OnUpdateEngineSet reads the edited values from the dialog's own set into the same fields,
 * and OnExecute copies the fields to the frame site only if base.OnExecute succeeds; the fields
 * are the only state these steps share. A nested converter separately maps four engine subsets to
 * dialog items and back, copying only items that exist and translating two unit codes through
 * fixed tables.
 */
using Hword.Dlg;
using Talretec.Controls;
using TalretecParameterSetModule;
using Talretec.Office.Dlg;

namespace Hword.Actor.Tool
{
    /// <summary>
    /// 도구>자동교정, “자동 교정” 대화상자
    /// </summary>
    class ConfigDlgActor : HwordDlgActor
    {
        // 최근 사용한 파일 목록
        private int maxRecentFileCount;

        // Microsoft Office 시계열 자료에 등록된 파일을 MRU 목록에 표시
        private bool useOtherAppRecentFileList;

        // 최근 문서 목록 보기
        private bool viewRecentDocument;

        // 글꼴이름미리보기 (서식툴바-글꼴이름)
        private bool isFontNamePreview;

        // 최근 글꼴끼리 위쪽에 표시 (서식툴바-글꼴이름)
        private bool hasRecentFontName;

        // 사용중인 글꼴 최대개수 (서식툴바-글꼴이름)
        private int maxRecentFontCount;

        // 글꼴 종류별로 표시 (서식툴바-글꼴이름)
        private bool isCategoryFontNameCombo;

        // 라이선스가 없는 글꼴 열 때 사용자에게 알림 창 띄우기
        private bool isNotifyUnLicense;

        /// <summary>
        /// Builds the converter with dialog set id 0 and the actor's SetId as the engine set id.
        /// The cast throws InvalidCastException if Dlg is not a ConfigDlg, so this actor has to be
        /// paired with that dialog.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new ConfigDlgParameterSetConvert(0, SetId, (ConfigDlg)Dlg);
        }

        /// <summary>
        /// Starting values are ten recent files and ten recent fonts, with font preview,
        /// recent-fonts-first and grouped font list on and the other three flags off. OnExecute
        /// writes whatever the fields hold, so these defaults reach the frame site if neither
        /// update step has replaced them.
        /// </summary>
        public ConfigDlgActor()
        {
            maxRecentFileCount = 10;
            useOtherAppRecentFileList = false;
            viewRecentDocument = false;
            isFontNamePreview = true;
            hasRecentFontName = true;
            maxRecentFontCount = 10;
            isCategoryFontNameCombo = true;
            isNotifyUnLicense = false;
        }

        /// <summary>
        /// 대화상자 인자셋 값 설정 함수
        /// </summary>
        /// <param name="dlgSet">대화상자 인자셋</param>
        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            // The frame site is read first because the fields then feed both the dialog set below
            // and, unless OnUpdateEngineSet overwrites them, the write-back in OnExecute.
            maxRecentFileCount = HwordApp.ControlEngine.FrameSite.MaxRecentFileCount;
            useOtherAppRecentFileList = HwordApp.ControlEngine.FrameSite.UseOtherAppRecentFileList;
            // viewRecentDocument is read from IsShowRecentFileList and written back to it in
            // OnExecute, but it is not put into the dialog set here. Its dialog value comes in
            // through PS_PopupMRU_UI_ShowMRU in OnUpdateEngineSet.
            viewRecentDocument = HwordApp.ControlEngine.FrameSite.IsShowRecentFileList;
            isFontNamePreview = HwordApp.ControlEngine.FrameSite.IsFontNamePreview;
            hasRecentFontName = HwordApp.ControlEngine.FrameSite.HasRecentFontName;
            maxRecentFontCount = HwordApp.ControlEngine.FrameSite.MaxRecentFontCount;
            isCategoryFontNameCombo = HwordApp.ControlEngine.FrameSite.IsCategoryFontNameCombo;
            isNotifyUnLicense = HwordApp.ControlEngine.FrameSite.IsNotifyUnLicenseFont;

            // Booleans are stored as 1 or 0, so UseOtherAppRecentFileList true becomes 1. The
            // recent-file count is stored as the plain number, for example 10, and both items use
            // PIF_Dialog_Screen.
            dlgSet.SetInt((int)PS_PopupMRU.PS_PopupMRU_RecentFileCount,   (int)PI_Flags.PIF_Dialog_Screen, maxRecentFileCount);
            dlgSet.SetInt((int)PS_PopupMRU.PS_PopupMRU_OtherAppRecentList, (int)PI_Flags.PIF_Dialog_Screen,useOtherAppRecentFileList ? 1 : 0);

            // The font-combo options are written as unsigned items: the four flags use
            // PIF_Init_Check and the recent-font count uses PIF_Init_Number. OnUpdateEngineSet
            // turns only an exact 1 back into true for each of these flags.
            dlgSet.SetUInt((int)PS_PopupFontGeneral.PS_PopupFontGeneral_IsShowFontPreview, (int)PI_Flags.PIF_Init_Check, isFontNamePreview ? 1 : 0);
            dlgSet.SetUInt((int)PS_PopupFontGeneral.PS_PopupFontGeneral_IsShowRecentFonts, (int)PI_Flags.PIF_Init_Check, hasRecentFontName ? 1 : 0);
            dlgSet.SetUInt((int)PS_PopupFontGeneral.PS_PopupFontGeneral_RecentFontCount,   (int)PI_Flags.PIF_Init_Number, maxRecentFontCount);
            dlgSet.SetUInt((int)PS_PopupFontGeneral.PS_PopupFontGeneral_SepFontKind,       (int)PI_Flags.PIF_Init_Check, isCategoryFontNameCombo ? 1 : 0);
            dlgSet.SetUInt((int)PS_PopupFontGeneral.PS_PopupFontGeneral_ShowNotifyMsg,     (int)PI_Flags.PIF_Init_Check,isNotifyUnLicense ? 1 : 0);
        }

        /// <summary>
        /// 대화상자 인자셋 -> Engine 인자셋 설정 함수
        /// </summary>
        /// <param name="engineSet">엔진 인자셋</param>
        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            // Reads from the dialog's own Set rather than from the engineSet argument, which this
            // method does not touch. Only the cached fields change here, and OnExecute later
            // pushes them to the frame site.
            maxRecentFileCount = Dlg.Set.GetInt((int)PS_PopupMRU.PS_PopupMRU_RecentFileCount);
            // The MRU visibility flag is true for any non-zero value, while the font flags below
            // need exactly 1. A stored 2 would therefore give viewRecentDocument true but
            // isFontNamePreview false.
            viewRecentDocument = (Dlg.Set.GetInt((int)PS_PopupMRU.PS_PopupMRU_UI_ShowMRU) != 0);

            // Microsoft Office 시계열 자료에 등록된 파일을 MRU 목록에 표시
            if (Dlg.Set.GetInt((int)PS_PopupMRU.PS_PopupMRU_OtherAppRecentList) == 1)
            {
                // Only an exact 1 turns the other-application list on; 0, 2 or -1 all turn it off.
                useOtherAppRecentFileList = true;
            }
            else
            {
                useOtherAppRecentFileList = false;
            }

            // 글꼴이름미리보기
            isFontNamePreview = (Dlg.Set.GetUInt((int)PS_PopupFontGeneral.PS_PopupFontGeneral_IsShowFontPreview) == 1);

            // 최근 글꼴끼리 위쪽에 표시
            hasRecentFontName = (Dlg.Set.GetUInt((int)PS_PopupFontGeneral.PS_PopupFontGeneral_IsShowRecentFonts) == 1);

            // 사용중인 글꼴 최대개수
            maxRecentFontCount = Dlg.Set.GetUInt((int)PS_PopupFontGeneral.PS_PopupFontGeneral_RecentFontCount);

            // 글꼴 종류별로 표시
            isCategoryFontNameCombo = (Dlg.Set.GetUInt((int)PS_PopupFontGeneral.PS_PopupFontGeneral_SepFontKind) == 1);

            // 라이선스가 없는 글꼴 열 때 사용자에게 알림 창 띄우기
            isNotifyUnLicense = (Dlg.Set.GetUInt((int)PS_PopupFontGeneral.PS_PopupFontGeneral_ShowNotifyMsg) == 1);
        }

        /// <summary>
        /// Applies the cached fields only after base.OnExecute returns true. On false nothing is
        /// written and false is passed on, so the frame site keeps its earlier settings.
        /// </summary>
        protected override bool OnExecute(TalretecParameterSet set)
        {
            if (base.OnExecute(set))
            {
                // These eight properties are the same eight that OnUpdateDlgSet reads at its
                // start. Each gets the value of its field as left by the last update step.
                HwordApp.ControlEngine.FrameSite.MaxRecentFileCount = maxRecentFileCount;
                HwordApp.ControlEngine.FrameSite.UseOtherAppRecentFileList = useOtherAppRecentFileList;
                HwordApp.ControlEngine.FrameSite.IsShowRecentFileList = viewRecentDocument;
                HwordApp.ControlEngine.FrameSite.IsFontNamePreview = isFontNamePreview;
                HwordApp.ControlEngine.FrameSite.HasRecentFontName = hasRecentFontName;
                HwordApp.ControlEngine.FrameSite.MaxRecentFontCount = maxRecentFontCount;
                HwordApp.ControlEngine.FrameSite.IsCategoryFontNameCombo = isCategoryFontNameCombo;
                HwordApp.ControlEngine.FrameSite.IsNotifyUnLicenseFont = isNotifyUnLicense;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each conversion builds and returns a new parameter set keyed by dlgSetId or engineSetId.
        /// The only state it keeps is the two ids and the dialog given at construction.
        /// </summary>
        private class ConfigDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;
            private ConfigDlg dlg;

            public ConfigDlgParameterSetConvert(int dlgSetId, int engineSetId, ConfigDlg dlg)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
                this.dlg = dlg;
            }

            /// <summary>
            /// Copies engine items into a fresh dialog set one by one, each guarded by ItemExist,
            /// so a missing engine item leaves its dialog item unset rather than writing a default.
            /// Of the four subsets read (interface, standard options, 515 and auto-correct), a
            /// missing subset is skipped as a whole.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

                // Subsets are read only when the engine set has them, so a partial engine set
                // produces a partial dialog set.
                if (engineSet.ItemExist((int)PS_EngineInterface.PS_Interface))
                {
                    // In the interface subset, five values move to PS_PopupSingleAutoReplace items
                    // under new names. For example, PS_InputAndLayout feeds CorrectDocument and
                    // PS_DocumentStatus feeds CorrectField, and ToEngineSet applies the same pairs
                    // in reverse.
                    TalretecParameterSet engineInterfaceSet = engineSet.GetItemSet((int)PS_EngineInterface.PS_Interface);

                    if (engineInterfaceSet.ItemExist((int)PS_Interface.PS_InputAndLayout))
                    {
                        dlgSet.SetInt((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectDocument, (int)PI_Flags.PIF_Dialog_Screen, engineInterfaceSet.GetInt((int)PS_Interface.PS_InputAndLayout));
                    }

                    if (engineInterfaceSet.ItemExist((int)PS_Interface.PS_DocumentStatus))
                    {
                        dlgSet.SetInt((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectField, (int)PI_Flags.PIF_Dialog_Screen, engineInterfaceSet.GetInt((int)PS_Interface.PS_DocumentStatus));
                    }

                    if (engineInterfaceSet.ItemExist((int)PS_Interface.PS_EnglishUsingRule))
                    {
                        dlgSet.SetInt((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectSentence, (int)PI_Flags.PIF_Dialog_Screen, engineInterfaceSet.GetInt((int)PS_Interface.PS_EnglishUsingRule));
                    }

                    if (engineInterfaceSet.ItemExist((int)PS_Interface.PS_MSStandardOutput))
                    {
                        dlgSet.SetInt((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectOutput, (int)PI_Flags.PIF_Dialog_Screen, engineInterfaceSet.GetInt((int)PS_Interface.PS_MSStandardOutput));
                    }

                    if (engineInterfaceSet.ItemExist((int)PS_Interface.PS_AutoCorrectMScharacter))
                    {
                        dlgSet.SetInt((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectMSCharacter, (int)PI_Flags.PIF_Dialog_Screen, engineInterfaceSet.GetInt((int)PS_Interface.PS_AutoCorrectMScharacter));
                    }

                    // Each fetched subset is disposed once its items are copied, so the local
                    // handle is cleared and must not be used after this point.
                    engineInterfaceSet.Dispose();
                    engineInterfaceSet = null;
                }

                // In the standard-option subset, five check flags and raw item 11 are ints under
                // PIF_Dialog_Screen, and the two file names are strings copied without a flag
                // argument.
                if (engineSet.ItemExist((int)PS_EngineOption.PS_StandardOption))
                {
                    TalretecParameterSet engineStandardSet = engineSet.GetItemSet((int)PS_EngineOption.PS_StandardOption);

                    // patch holds the most recent file name copied from this subset, either the
                    // orthography file or the style-option file. It starts empty for each
                    // conversion and is not read after the block.
                    string patch = string.Empty;

                    if (engineStandardSet.ItemExist((int)PS_StandardOption.PS_SO_Check_Orthography))
                    {
                        dlgSet.SetInt((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_Orthography, (int)PI_Flags.PIF_Dialog_Screen, engineStandardSet.GetInt((int)PS_StandardOption.PS_SO_Check_Orthography));
                    }
                    if (engineStandardSet.ItemExist((int)PS_StandardOption.PS_SO_OrthographyPatchFile))
                    {
                        patch = engineStandardSet.GetString((int)PS_StandardOption.PS_SO_OrthographyPatchFile);
                        dlgSet.SetString((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_OrthographyPatchFile, patch);
                    }

                    if (engineStandardSet.ItemExist((int)PS_StandardOption.PS_SO_Check_Space))
                    {
                        dlgSet.SetInt((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_Space, (int)PI_Flags.PIF_Dialog_Screen, engineStandardSet.GetInt((int)PS_StandardOption.PS_SO_Check_Space));
                    }
                    if (engineStandardSet.ItemExist((int)PS_StandardOption.PS_SO_Check_Pattern))
                    {
                        dlgSet.SetInt((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_Pattern, (int)PI_Flags.PIF_Dialog_Screen, engineStandardSet.GetInt((int)PS_StandardOption.PS_SO_Check_Pattern));
                    }
                    if (engineStandardSet.ItemExist((int)PS_StandardOption.PS_SO_Check_NonEndPebcik))
                    {
                        dlgSet.SetInt((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_NotEndPebcik, (int)PI_Flags.PIF_Dialog_Screen, engineStandardSet.GetInt((int)PS_StandardOption.PS_SO_Check_NonEndPebcik));
                    }
                    if (engineStandardSet.ItemExist((int)PS_StandardOption.PS_SO_Check_SpecialChracters))
                    {
                        dlgSet.SetInt((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_SpecialChracters, (int)PI_Flags.PIF_Dialog_Screen, engineStandardSet.GetInt((int)PS_StandardOption.PS_SO_Check_SpecialChracters));
                    }
                    // Engine standard-option item 11 pairs with dialog item 12 by raw number, and
                    // ToEngineSet uses the same pair in reverse.
                    if (engineStandardSet.ItemExist(11))
                    {
                        dlgSet.SetInt(12, (int)PI_Flags.PIF_Dialog_Screen, engineStandardSet.GetInt(11));
                    }
                    if (engineStandardSet.ItemExist((int)PS_StandardOption.PS_SO_StyleOptionFile))
                    {
                        patch = engineStandardSet.GetString((int)PS_StandardOption.PS_SO_StyleOptionFile);
                        dlgSet.SetString((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_StyleOptionPatchFile, patch);
                    }

                    engineStandardSet.Dispose();
                    engineStandardSet = null;
                }

                // Subset 515 pairs raw ids: engine ints 2, 1 and 0 go to dialog ints 18, 21 and
                // 22, and engine strings 4 and 3 go to dialog strings 19 and 20. Engine 5 goes to
                // dialog 23, the only item flagged with 2 instead of PIF_Dialog_Screen.
                if (engineSet.ItemExist(515))
                {
                    TalretecParameterSet engineEtcSet = engineSet.GetItemSet(515);

                    if (engineEtcSet.ItemExist(2))
                    {
                        dlgSet.SetInt(18, (int)PI_Flags.PIF_Dialog_Screen, engineEtcSet.GetInt(2));
                    }
                    if (engineEtcSet.ItemExist(4))
                    {
                        dlgSet.SetString(19, engineEtcSet.GetString(4));
                    }
                    if (engineEtcSet.ItemExist(3))
                    {
                        dlgSet.SetString(20, engineEtcSet.GetString(3));
                    }
                    if (engineEtcSet.ItemExist(1))
                    {
                        dlgSet.SetInt(21, (int)PI_Flags.PIF_Dialog_Screen, engineEtcSet.GetInt(1));
                    }
                    if (engineEtcSet.ItemExist(0))
                    {
                        dlgSet.SetInt(22, (int)PI_Flags.PIF_Dialog_Screen, engineEtcSet.GetInt(0));
                    }
                    if (engineEtcSet.ItemExist(5))
                    {
                        dlgSet.SetInt(23, 2, engineEtcSet.GetInt(5));
                    }

                    engineEtcSet.Dispose();
                    engineEtcSet = null;
                }

                // In the auto-correct subset, the five named items copy straight across. Raw
                // engine items 4, 7, 8, 6 and 9 go to dialog items 36 to 40, and the first two of
                // these pass through the unit tables below.
                if (engineSet.ItemExist((int)PS_EngineOption.PS_AutoCorrect))
                {
                    TalretecParameterSet engineAutoCorrectSet = engineSet.GetItemSet((int)PS_EngineOption.PS_AutoCorrect);

                    if (engineAutoCorrectSet.ItemExist((int)PS_AutoCorrect.PS_AutoCorrect_GenDocSize))
                    {
                        dlgSet.SetInt((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrect, (int)PI_Flags.PIF_Dialog_Screen, engineAutoCorrectSet.GetInt((int)PS_AutoCorrect.PS_AutoCorrect_GenDocSize));
                    }
                    else
                    {
                        // When the engine has no document-size item, the dialog set is made to
                        // carry none either. This matches the RemoveItem on the engine side in
                        // ToEngineSet.
                        dlgSet.RemoveItem((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrect);
                    }

                    if (engineAutoCorrectSet.ItemExist((int)PS_AutoCorrect.PS_AutoCorrect_GenPageCount))
                    {
                        dlgSet.SetInt((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrectPageCount, (int)PI_Flags.PIF_Dialog_Screen, engineAutoCorrectSet.GetInt((int)PS_AutoCorrect.PS_AutoCorrect_GenPageCount));
                    }

                    if (engineAutoCorrectSet.ItemExist((int)PS_AutoCorrect.PS_AutoCorrect_GenCountTime))
                    {
                        dlgSet.SetInt((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrectCountTime, (int)PI_Flags.PIF_Dialog_Screen, engineAutoCorrectSet.GetInt((int)PS_AutoCorrect.PS_AutoCorrect_GenCountTime));
                    }

                    if (engineAutoCorrectSet.ItemExist((int)PS_AutoCorrect.PS_AutoCorrect_GenLimitPage))
                    {
                        dlgSet.SetInt((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrectLimitPage, (int)PI_Flags.PIF_Dialog_Screen, engineAutoCorrectSet.GetInt((int)PS_AutoCorrect.PS_AutoCorrect_GenLimitPage));
                    }

                    if (engineAutoCorrectSet.ItemExist((int)PS_AutoCorrect.PS_AutoCorrect_GenParaOption))
                    {
                        dlgSet.SetInt((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrectParagraphOption, (int)PI_Flags.PIF_Dialog_Screen, engineAutoCorrectSet.GetInt((int)PS_AutoCorrect.PS_AutoCorrect_GenParaOption));
                    }

                    if (engineAutoCorrectSet.ItemExist(4))
                    {
                        // Engine code 4 becomes control index 3, one lower. An engine code outside
                        // 1 to 6 shows as index 0, the same as engine code 1.
                        dlgSet.SetInt(36, (int)PI_Flags.PIF_Dialog_Screen, ToControlDefaultUnit(engineAutoCorrectSet.GetInt(4)));
                    }
                    if (engineAutoCorrectSet.ItemExist(7))
                    {
                        // Engine item 7 goes through ToControlUnit: engine 5 shows as index 2,
                        // engine 0 as index 5, and any unlisted code as index 0.
                        dlgSet.SetInt(37, (int)PI_Flags.PIF_Dialog_Screen, ToControlUnit(engineAutoCorrectSet.GetInt(7)));
                    }
                    if (engineAutoCorrectSet.ItemExist(8))
                    {
                        dlgSet.SetInt(38, (int)PI_Flags.PIF_Dialog_Screen, engineAutoCorrectSet.GetInt(8));
                    }
                    if (engineAutoCorrectSet.ItemExist(6))
                    {
                        dlgSet.SetInt(39, (int)PI_Flags.PIF_Dialog_Screen, engineAutoCorrectSet.GetInt(6));
                    }
                    if (engineAutoCorrectSet.ItemExist(9))
                    {
                        dlgSet.SetInt(40, (int)PI_Flags.PIF_Dialog_Screen, engineAutoCorrectSet.GetInt(9));
                    }

                    engineAutoCorrectSet.Dispose();
                    engineAutoCorrectSet = null;
                }

                // The returned set holds only items found in the engine set, so an empty engine
                // set yields an empty dialog set with id dlgSetId.
                return dlgSet;
            }

            /// <summary>
            /// Builds an engine set to which five subsets (interface, standard options, 514, 515
            /// and auto-correct) are always attached, even when the dialog set supplies none of
            /// their items and they stay empty.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                // engineSetId is the actor's SetId, passed in by OnCreateParameterSetConverter.
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                // Each subset is created with its own engine option id and registered under
                // GetSetID(), so the item key always equals the subset's id.
                TalretecParameterSet engineInterfaceSet = new TalretecParameterSet((int)PS_EngineInterface.PS_Interface);
                engineSet.SetItemSet(engineInterfaceSet.GetSetID(), engineInterfaceSet);

                TalretecParameterSet engineStandardSet;
                TalretecParameterSet engineStringSet;
                TalretecParameterSet engineEtcSet;
                TalretecParameterSet engineAutoCorrectSet;

                // Dialog auto-replace flags go back to the interface items they were read from in
                // ToDlgSet. Dialog items that are absent are simply not written.
                if (dlgSet.ItemExist((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectDocument))
                {
                    int cd1Enable = dlgSet.GetInt((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectDocument);
                    engineInterfaceSet.SetInt((int)PS_Interface.PS_InputAndLayout, (int)PI_Flags.PIF_Dialog_Screen, cd1Enable);
                }

                if (dlgSet.ItemExist((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectField))
                {
                    int cd3Enable = dlgSet.GetInt((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectField);
                    engineInterfaceSet.SetInt((int)PS_Interface.PS_DocumentStatus, (int)PI_Flags.PIF_Dialog_Screen, cd3Enable);
                }

                if (dlgSet.ItemExist((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectSentence))
                {
                    int csEnable = dlgSet.GetInt((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectSentence);
                    engineInterfaceSet.SetInt((int)PS_Interface.PS_EnglishUsingRule, (int)PI_Flags.PIF_Dialog_Screen, csEnable);
                }

                if (dlgSet.ItemExist((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectOutput))
                {
                    int coEnable = dlgSet.GetInt((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectOutput);
                    engineInterfaceSet.SetInt((int)PS_Interface.PS_MSStandardOutput, (int)PI_Flags.PIF_Dialog_Screen, coEnable);
                }

                if (dlgSet.ItemExist((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectMSCharacter))
                {
                    int cmEnable = dlgSet.GetInt((int)PS_PopupSingleAutoReplace.PS_PopupSingleAutoReplace_CorrectMSCharacter);
                    engineInterfaceSet.SetInt((int)PS_Interface.PS_AutoCorrectMScharacter, (int)PI_Flags.PIF_Dialog_Screen, cmEnable);
                }


                // Standard options take four check flags, the orthography and style-option file
                // names, and raw dialog item 12, which returns to engine item 11.
                engineStandardSet = new TalretecParameterSet((int)PS_EngineOption.PS_StandardOption);
                engineSet.SetItemSet(engineStandardSet.GetSetID(), engineStandardSet);
                {
                    // 맞춤법 검사
                    if (dlgSet.ItemExist((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_Orthography))
                    {
                        int p1Enable = dlgSet.GetInt((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_Orthography);
                        engineStandardSet.SetInt((int)PS_StandardOption.PS_SO_Check_Orthography, (int)PI_Flags.PIF_Dialog_Screen, p1Enable);
                    }

                    if (dlgSet.ItemExist((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_OrthographyPatchFile))
                    {
                        string p1Patch = dlgSet.GetString((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_OrthographyPatchFile);
                        engineStandardSet.SetString((int)PS_StandardOption.PS_SO_OrthographyPatchFile, p1Patch);
                    }

                    if (dlgSet.ItemExist((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_Space))
                    {
                        int p3Enable = dlgSet.GetInt((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_Space);
                        engineStandardSet.SetInt((int)PS_StandardOption.PS_SO_Check_Space, (int)PI_Flags.PIF_Dialog_Screen, p3Enable);
                    }

                    if (dlgSet.ItemExist((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_Pattern))
                    {
                        int p4Enable = dlgSet.GetInt((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_Pattern);
                        engineStandardSet.SetInt((int)PS_StandardOption.PS_SO_Check_Pattern, (int)PI_Flags.PIF_Dialog_Screen, p4Enable);
                    }

                    if (dlgSet.ItemExist((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_NotEndPebcik))
                    {
                        int p5Enable = dlgSet.GetInt((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_NotEndPebcik);
                        engineStandardSet.SetInt((int)PS_StandardOption.PS_SO_Check_NonEndPebcik, (int)PI_Flags.PIF_Dialog_Screen, p5Enable);
                    }

                    if (dlgSet.ItemExist((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_SpecialChracters))
                    {
                        int p6Enable = dlgSet.GetInt((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_SpecialChracters);
                        engineStandardSet.SetInt((int)PS_StandardOption.PS_SO_Check_SpecialChracters, (int)PI_Flags.PIF_Dialog_Screen, p6Enable);
                    }

                    if (dlgSet.ItemExist(12))
                    {
                        int p7Enable = dlgSet.GetInt(12);
                        engineStandardSet.SetInt(11, (int)PI_Flags.PIF_Dialog_Screen, p7Enable);
                    }

                    if (dlgSet.ItemExist((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_StyleOptionPatchFile))
                    {
                        string p6Patch = dlgSet.GetString((int)PS_PopupGrammarCheck.PS_PopupGrammarCheck_StyleOptionPatchFile);
                        engineStandardSet.SetString((int)PS_StandardOption.PS_SO_StyleOptionFile, p6Patch);
                    }
                }

                // Subset 514 is filled only from dialog strings 14 to 17, which become engine
                // strings 0 to 3. ToDlgSet has no branch that reads this subset.
                engineStringSet = new TalretecParameterSet(514);
                engineSet.SetItemSet(engineStringSet.GetSetID(), engineStringSet);
                {
                    if (dlgSet.ItemExist(14))
                    {
                        string value = dlgSet.GetString(14);
                        engineStringSet.SetString(0, value);
                    }

                    if (dlgSet.ItemExist(15))
                    {
                        string value = dlgSet.GetString(15);
                        engineStringSet.SetString(1, value);
                    }

                    if (dlgSet.ItemExist(16))
                    {
                        string value = dlgSet.GetString(16);
                        engineStringSet.SetString(2, value);
                    }

                    if (dlgSet.ItemExist(17))
                    {
                        string value = dlgSet.GetString(17);
                        engineStringSet.SetString(3, value);
                    }
                }

                // Reverse of the 515 mapping in ToDlgSet: dialog 18, 21 and 22 return to engine
                // ints 2, 1 and 0, and dialog 19 and 20 return to strings 4 and 3.
                engineEtcSet = new TalretecParameterSet(515);
                engineSet.SetItemSet(engineEtcSet.GetSetID(), engineEtcSet);
                {
                    if (dlgSet.ItemExist(18))
                    {
                        int value = dlgSet.GetInt(18);
                        engineEtcSet.SetInt(2, (int)PI_Flags.PIF_Dialog_Screen, value);
                    }

                    if (dlgSet.ItemExist(19))
                    {
                        string value = dlgSet.GetString(19);
                        engineEtcSet.SetString(4, value);
                    }

                    if (dlgSet.ItemExist(20))
                    {
                        string value = dlgSet.GetString(20);
                        engineEtcSet.SetString(3, value);
                    }

                    if (dlgSet.ItemExist(21))
                    {
                        int value = dlgSet.GetInt(21);
                        engineEtcSet.SetInt(1, (int)PI_Flags.PIF_Dialog_Screen, value);
                    }

                    if (dlgSet.ItemExist(22))
                    {
                        int value = dlgSet.GetInt(22);
                        engineEtcSet.SetInt(0, (int)PI_Flags.PIF_Dialog_Screen, value);
                    }

                    if (dlgSet.ItemExist(23))
                    {
                        int value = dlgSet.GetInt(23);
                        // Flag 2 here matches the flag ToDlgSet uses when writing dialog item 23.
                        engineEtcSet.SetInt(5, 2, value);
                    }
                }

                engineAutoCorrectSet = new TalretecParameterSet((int)PS_EngineOption.PS_AutoCorrect);
                engineSet.SetItemSet(engineAutoCorrectSet.GetSetID(), engineAutoCorrectSet);
                {

                    // A missing dialog document-size item removes the engine item, so the absence
                    // is carried over explicitly rather than left to whatever the subset held.
                    if (dlgSet.ItemExist((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrect))
                    {
                        int patch = dlgSet.GetInt((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrect);
                        engineAutoCorrectSet.SetInt((int)PS_AutoCorrect.PS_AutoCorrect_GenDocSize, (int)PI_Flags.PIF_Dialog_Screen, patch);
                    }
                    else
                    {
                        engineAutoCorrectSet.RemoveItem((int)PS_AutoCorrect.PS_AutoCorrect_GenDocSize);
                    }

                    if (dlgSet.ItemExist((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrectPageCount))
                    {
                        int patch = dlgSet.GetInt((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrectPageCount);
                        engineAutoCorrectSet.SetInt((int)PS_AutoCorrect.PS_AutoCorrect_GenPageCount, (int)PI_Flags.PIF_Dialog_Screen, patch);
                    }

                    if (dlgSet.ItemExist((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrectCountTime))
                    {
                        int patch = dlgSet.GetInt((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrectCountTime);
                        engineAutoCorrectSet.SetInt((int)PS_AutoCorrect.PS_AutoCorrect_GenCountTime, (int)PI_Flags.PIF_Dialog_Screen, patch);
                    }

                    if (dlgSet.ItemExist((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrectLimitPage))
                    {
                        int patch = dlgSet.GetInt((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrectLimitPage);
                        engineAutoCorrectSet.SetInt((int)PS_AutoCorrect.PS_AutoCorrect_GenLimitPage, (int)PI_Flags.PIF_Dialog_Screen, patch);
                    }

                    if (dlgSet.ItemExist((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrectParagraphOption))
                    {
                        int patch = dlgSet.GetInt((int)PS_PopupAutoCorrectGeneralDocSize.PS_PopupAutoCorrectGeneralDocSize_AutoCorrectParagraphOption);
                        engineAutoCorrectSet.SetInt((int)PS_AutoCorrect.PS_AutoCorrect_GenParaOption, (int)PI_Flags.PIF_Dialog_Screen, patch);
                    }

                    // Item 36 goes through ToEngineDefaultUnit and item 37 through ToEngineUnit,
                    // the inverses of the tables ToDlgSet uses; items 38 to 40 copy unchanged.
                    if (dlgSet.ItemExist(36))
                    {
                        int patch = dlgSet.GetInt(36);
                        // For example, control index 2 becomes engine code 3, and any index
                        // outside 0 to 5 becomes 0.
                        patch = ToEngineDefaultUnit(patch);
                        engineAutoCorrectSet.SetInt(4, (int)PI_Flags.PIF_Dialog_Screen, patch);
                    }

                    if (dlgSet.ItemExist(37))
                    {
                        int patch = dlgSet.GetInt(37);
                        // Control index 1 becomes engine code 6 and index 5 becomes 0; an unlisted
                        // index such as 6 also becomes 0.
                        patch = ToEngineUnit(patch);
                        engineAutoCorrectSet.SetInt(7, (int)PI_Flags.PIF_Dialog_Screen, patch);
                    }

                    if (dlgSet.ItemExist(38))
                    {
                        int patch = dlgSet.GetInt(38);
                        engineAutoCorrectSet.SetInt(8, (int)PI_Flags.PIF_Dialog_Screen, patch);
                    }

                    if (dlgSet.ItemExist(39))
                    {
                        int patch = dlgSet.GetInt(39);
                        engineAutoCorrectSet.SetInt(6, (int)PI_Flags.PIF_Dialog_Screen, patch);
                    }

                    if (dlgSet.ItemExist(40))
                    {
                        int patch = dlgSet.GetInt(40);
                        engineAutoCorrectSet.SetInt(9, (int)PI_Flags.PIF_Dialog_Screen, patch);
                    }
                }

                // The local handles of the interface, standard, 515 and auto-correct subsets are
                // disposed once all filling is finished. The outer engine set is returned to the
                // caller.
                engineInterfaceSet.Dispose();
                engineInterfaceSet = null;
                engineStandardSet.Dispose();
                engineStandardSet = null;
                engineEtcSet.Dispose();
                engineEtcSet = null;
                engineAutoCorrectSet.Dispose();
                engineAutoCorrectSet = null;


                return engineSet;
            }

            /// <summary>
            /// Shifts control indices 0 to 5 up by one to engine codes 1 to 6. Any other index,
            /// negatives included, gives 0.
            /// </summary>
            private int ToEngineDefaultUnit(int controlDefaultUnit)
            {
                switch (controlDefaultUnit)
                {
                    case 0: return 1;
                    case 1: return 2;
                    case 2: return 3;
                    case 3: return 4;
                    case 4: return 5;
                    case 5: return 6;
                    default: return 0;
                }
            }

            /// <summary>
            /// Inverse of ToEngineDefaultUnit for codes 1 to 6. Code 0 or any other value gives
            /// index 0, so an engine 0 comes back from a round trip as 1.
            /// </summary>
            private int ToControlDefaultUnit(int engineUnit)
            {
                switch (engineUnit)
                {
                    case 1: return 0;
                    case 2: return 1;
                    case 3: return 2;
                    case 4: return 3;
                    case 5: return 4;
                    case 6: return 5;
                    default: return 0;
                }
            }

            /// <summary>
            /// The table does not follow index order: control 0, 1, 2, 3, 4 and 5 give engine 3, 6,
            /// 5, 4, 7 and 0. Any other index also gives 0, the same as index 5.
            /// </summary>
            private int ToEngineUnit(int controlUnit)
            {
                switch (controlUnit)
                {
                    case 0: return 3;
                    case 1: return 6;
                    case 2: return 5;
                    case 3: return 4;
                    case 4: return 7;
                    case 5: return 0;
                    default: return 0;
                }
            }

            /// <summary>
            /// Exact inverse of ToEngineUnit on engine codes 0 and 3 to 7. Engine 1, 2 or any other
            /// code shows as index 0, which converts back to engine 3.
            /// </summary>
            private int ToControlUnit(int engineUnit)
            {
                switch (engineUnit)
                {
                    case 3: return 0;
                    case 6: return 1;
                    case 5: return 2;
                    case 4: return 3;
                    case 7: return 4;
                    case 0: return 5;
                    default: return 0;
                }
            }
        }
    }
}
