/*
 * Korean text conversion, case and width conversion and shift-delete are run against the active
 * frame. ConvertHanjaDlgActor and HanjaNamesDicDlgActor open a Hangul conversion session on the
 * frame's marker, act on the returned status, show one dialog per text the marker yields, apply
 * each choice and end the session; when the caret sits on Hanja they end it and run
 * "ConvertKoreanDlg" instead. ConvertKoreanDlgActor runs the opposite Hanja session, reporting
 * choices one by one and converting them in a single call at the end. The two HwordDlgActor
 * subclasses only supply converters between dialog and engine parameter sets.
 */
using System;
using System.Linq;
using System.Text;

using TalretecParameterSetModule;
using HwordAppModule;
using Talretec.Controls;
using Talretec.Office.Dlg;

namespace Hword.Actor.Edit
{
    /// <summary>
    /// Convert Korean 대화상자 단축키
    /// </summary>
    class ConvertKoreanDlgActor : IActor, IDisposable
    {
        public ConvertKoreanDlgActor()
        {

        }

        /// <summary>
        /// Runs only after the DRM check passes. With AddedDatas empty it first shows the options
        /// dialog; with anything in AddedDatas, as when ConvertHanjaDlgActor forwards a caret on
        /// Hanja, it skips the dialog and sets isOperatorConvert with default options. It returns
        /// true only when the marker accepted StartHanjaConvertion, and false on a cancelled
        /// options dialog, a null dialog or a refused start.
        /// </summary>
        public bool Run(RunEventArgs args)
        {
            if (!HwordApp.ControlEngine.FrameSite.CheckDRMExecute(args.Command, null))
            {
                return false;
            }

            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy markerProxy = hwordFrame.Marker;
            DlgFactory dlgFactory = new DlgFactory(HwordApp.ControlEngine);

            // Defaults used when the options dialog is skipped: Korean on, no kanji combination,
            // former reading off.
            int kanjiCombi = 0;
            bool isKorean = true;
            bool isFormarjanji = false;
            bool isOperatorConvert = false;
            if (args.AddedDatas.Count == 0)
            {
                ParameterSetDlg pDlg = dlgFactory.Create("ConvertKoreanDlg");
                if (pDlg == null)
                {
                    return false;
                }
                // The options dialog opens with EnableRtub, IsFormerjanji and IsForeign true and
                // KanjiCombi set to none.
                TalretecParameterSet pSet = new TalretecParameterSet(13);
                pSet.SetInt(Convert.ToInt32(ConvertKoreanItem.IConvertKoreanSetEnableRtub), (int)TalretecParamType.HPT_UI1, (int)TalretecBoolType.HBT_TRUE);
                pSet.SetInt(Convert.ToInt32(ConvertKoreanItem.IConvertKoreanSetIsFormerjanji), (int)TalretecParamType.HPT_UI1, (int)TalretecBoolType.HBT_TRUE);
                pSet.SetInt(Convert.ToInt32(ConvertKoreanItem.IConvertKoreanSetIsForeign), (int)TalretecParamType.HPT_UI1, (int)TalretecBoolType.HBT_TRUE);
                pSet.SetInt(Convert.ToInt32(ConvertKoreanItem.IConvertKoreanSetKanjiCombi), (int)TalretecParamType.HPT_UI1, (int)KanjiCombiType.KANJI_COMBI_NONE);
                pDlg.Set = pSet;
                bool? resultDlg = pDlg.ShowDialog();
                // Only an explicit false cancels; a null result goes on and reads the options
                // back.
                if (resultDlg == false)
                {
                    pDlg.Dispose();
                    pDlg = null;
                    return false;
                }

                // Flags count as true only when equal to 1; IsForeign is not read back.
                isKorean = pDlg.Set.GetInt(Convert.ToInt32(ConvertKoreanItem.IConvertKoreanSetEnableRtub)) == 1;
                kanjiCombi = pDlg.Set.GetInt(Convert.ToInt32(ConvertKoreanItem.IConvertKoreanSetKanjiCombi));
                isFormarjanji = pDlg.Set.GetInt(Convert.ToInt32(ConvertKoreanItem.IConvertKoreanSetIsFormerjanji)) == 1;
                pDlg.Dispose();
                pDlg = null;
            }
            else
            {
                isOperatorConvert = true;
            }

            if (markerProxy.StartHanjaConvertion(isKorean, kanjiCombi, isFormarjanji, isOperatorConvert))
            {
                int code = 0;

                // FindHanjaForMultipleHangul writes the next code through the ref argument and
                // returns false when none remain; the code is cast to one UTF-16 char.
                while (markerProxy.FindHanjaForMultipleHangul(ref code))
                {
                    string hangul = ((char)code).ToString();
                    string[] hanjaList = TalretecOfficeModule.HanjaUtilProxy.ConvertHanjaToHangul(hangul);

                    // The array starts empty and SetString fills indices 0 to n-1 in list order,
                    // so three entries land at 0, 1 and 2.
                    TalretecParameterArray kanja = new TalretecParameterArray(0);
                    for (int i = 0; i < hanjaList.Length; ++i)
                    {
                        kanja.SetString(i, hanjaList[i]);
                    }

                    // A null dialog ends the loop, so the session is still closed below.
                    ParameterSetDlg pDlg = dlgFactory.Create("ConvertKoreanSubDlg");
                    if (pDlg == null)
                    {
                        break;
                    }
                    pDlg.Set = new TalretecParameterSet(13);

                    pDlg.Set.SetItemArray(Convert.ToInt32(ConvertKoreanItem.IConvertKoreanSetArrayKanja), kanja);
                    pDlg.Set.SetString(Convert.ToInt32(ConvertKoreanItem.IConvertKoreanSetStringIDlgCurHangul), hangul);

                    var result = pDlg.ShowDialog();
                    // Only a true result reports a choice; after a cancel the code gets no
                    // InformHangulForHanja call and the loop moves on to the next one.
                    if (result == true)
                    {
                        string talretecStr = pDlg.Set.GetString(Convert.ToInt32(ConvertKoreanItem.IConvertKoreanSetSelectedKanja));
                        // Only the first UTF-16 unit of the selected string is reported, as a
                        // ushort.
                        char hanja = talretecStr.ElementAt(0);
                        markerProxy.InformHangulForHanja((ushort)hanja);
                    }

                    pDlg.Dispose();
                    pDlg = null;
                }

                // Choices reported during the loop are applied together here, then the session is
                // closed.
                markerProxy.ConvertHanjaToHangul();
                markerProxy.EndHanjaConvertion();

                return true;
            }

            return false;

        }

        /// <summary>
        /// The class holds no fields, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {

        }

    }


    class ConvertHanjaDlgActor : IActor, IDisposable
    {
        public ConvertHanjaDlgActor()
        {

        }

        /// <summary>
        /// Runs only after the DRM check passes. In the loop, each text the marker yields goes to
        /// the Hanja dialog, or to the special character dialog for a jamo, and the choice is
        /// applied. A cancel, a null dialog or the single conversion of CARET mode ends the loop.
        /// </summary>
        public bool Run(RunEventArgs args)
        {
            if (!HwordApp.ControlEngine.FrameSite.CheckDRMExecute(args.Command, null))
            {
                return false;
            }

            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy markerProxy = hwordFrame.Marker;

            // In a LightSize build without TalroTo, a missing Hanja dictionary triggers a
            // download instead of conversion, before any conversion session is started.
            if (!HwordApp.ControlEngine.Framework.IsOption("TalroTo") &&
                HwordApp.ControlEngine.Framework.IsOption("LightSize") &&
                Talretec.Util.InternalAddin.GetTalretecHjDicCount() == 0
                )
            {
                Talretec.Util.InternalAddin.TalretecDownloadInternalAddin("IDS_HanjaDictionary");
                return false;
            }

            // FAIL and NO_CHARACTERS end the session and return false, the latter after a message.
            // For CARET_HANJA this session is ended and "ConvertKoreanDlg" runs instead, its
            // result returned. Any other status, such as CARET, goes on to the loop.
            HwordDefine.HangulHanjaConvertStatus mode = (HwordDefine.HangulHanjaConvertStatus)markerProxy.StartHangulConvertion();
            if (mode == HwordDefine.HangulHanjaConvertStatus.HANGUL_HANJA_FAIL)
            {
                markerProxy.EndHangulConvertion();
                return false;
            }
            else if (mode == HwordDefine.HangulHanjaConvertStatus.HANGUL_HANJA_NO_CHARACTERS)
            {
                // 검색할 문자가 없다 이런수도있군
                HwordApp.Framework.ErrorMessageUsingKey("IDS_NoCharToReplaceHanja", "IDS_APP_TITLE");
                markerProxy.EndHangulConvertion();
                return false;
            }
            else if (mode == HwordDefine.HangulHanjaConvertStatus.HANGUL_HANJA_CARET_HANJA)
            {
                markerProxy.EndHangulConvertion();

                RunEventArgs runEventArgs = new RunEventArgs(HwordApp.ControlEngine, HwordApp.CommandManager.GetCommand("ConvertKoreanDlg"), CommandType.Done_Click);
                // The added item makes AddedDatas non-empty, so ConvertKoreanDlgActor skips its
                // options dialog and converts in operator mode.
                runEventArgs.AddedDatas.Add(true);
                return HwordApp.ActorManager.Run(runEventArgs);
            }

            DlgFactory dlgFactory = new DlgFactory(HwordApp.ControlEngine);
            string firstHangul = null;
            // currentHangulCount counts every fetched text and decides the not-found handling
            // after the loop; isMultiSingle turns on when a multi-syllable text is to be converted
            // one syllable at a time.
            int currentHangulCount = 0;
            bool isMultiSingle = false;

            // GetCurrentHangul(false) yields the next text, or null when none remain; the
            // dictionary actor passes true instead.
            while ((firstHangul = markerProxy.GetCurrentHangul(false)) != null)
            {
                currentHangulCount++;
                // A one-syllable text clears multi-single mode, while in that mode a longer text
                // is cut to its first syllable, so "대한" becomes "대".
                if (firstHangul.Length == 1)
                    isMultiSingle = false;
                else if (isMultiSingle == true)
                    firstHangul = firstHangul.Substring(0, 1);
                ParameterSetDlg pDlg = null;
                // Jamo have no Hanja, so they go to the special character dialog. A null dialog
                // ends the loop in either branch.
                bool isCurrentHangulJamo = markerProxy.IsCurrentHangulJamo();
                if (!isCurrentHangulJamo)
                {
                    pDlg = dlgFactory.Create("ConvertHanjaExDlg");
                    if (pDlg == null)
                    {
                        break;
                    }
                    TalretecParameterSet pSet = new TalretecParameterSet(16397);
                    pSet.SetString(Convert.ToInt32(ConvertHanja.ConvertHanja_SetString_CurrentHangul), firstHangul);

                    // Only in CARET mode does the dialog receive EnableReturn and
                    // HanjaReadingCheck, both 1; in other modes both items are absent.
                    if (mode == HwordDefine.HangulHanjaConvertStatus.HANGUL_HANJA_CARET)
                    {
                        pSet.SetInt(Convert.ToInt32(ConvertHanja.ConvertHanja_EnableReturn), (int)TalretecParamType.HPT_I1, Convert.ToInt32(true));
                        pSet.SetInt(Convert.ToInt32(ConvertHanja.ConvertHanja_HanjaReadingCheck), (int)TalretecParamType.HPT_I1, Convert.ToInt32(true));
                    }

                    pDlg.Set = pSet;
                }
                else
                {
                    pDlg = dlgFactory.Create("ConvertSpecialCharacterDlg");
                    if (pDlg == null)
                    {
                        break;
                    }
                    // The special character dialog receives the text in item 0, and its choice is
                    // read back from item 0.
                    TalretecParameterSet pSSet = new TalretecParameterSet(0);
                    pSSet.SetString(0, firstHangul);
                    pDlg.Set = pSSet;

                }
                if (pDlg != null)
                {
                    var result = pDlg.ShowDialog();

                    if (result == true)
                    {
                        string replacingHanja = null;
                        int replacingHanjaCount;

                        if (isCurrentHangulJamo)
                        {
                            // When the marker reports IsInDefaultSemanticInfo, the loop stops
                            // before anything is replaced.
                            if (markerProxy.IsInDefaultSemanticInfo())
                            {
                                break;
                            }
                            replacingHanja = pDlg.Set.GetString(0);
                            // A jamo replacement is applied at index 0; in CARET mode one
                            // replacement ends the loop.
                            replacingHanjaCount = 0;
                            markerProxy.ConvertCurrentHangulTo(replacingHanjaCount, replacingHanja);
                            if (mode == HwordDefine.HangulHanjaConvertStatus.HANGUL_HANJA_CARET)
                                break;
                        }
                        else
                        {
                            // AllPassMulti picks the next step. NEXTJA_REPEAT skips the current
                            // text. CHANGEALL on a text longer than one syllable, while
                            // multi-single mode is off, turns that mode on in the marker and here
                            // and restarts the loop, so later dialogs show one syllable at a time.
                            // Any other value converts the selection.
                            int nJaRepeat = pDlg.Set.GetInt(Convert.ToInt32(ConvertHanja.ConvertHanja_AllPassMulti));
                            if (nJaRepeat == (int)RepeatType.NEXTJA_REPEAT)
                                markerProxy.SkipCurrentHangul(isMultiSingle);
                            else if (!isMultiSingle && nJaRepeat == (int)RepeatType.CHANGEALL && firstHangul.Length > 1)
                            {//여러글자인데 하나씩 바꾸는 변환을 시작하려면
                                //지금은 한번만 물어보기로 했다.
                                isMultiSingle = true;
                                markerProxy.SetSingleHanjaMode(true);
                                continue;
                            }
                            else
                            {
                                if (markerProxy.IsInDefaultSemanticInfo())
                                {
                                    break;
                                }
                                // When the dialog supplied CurrentHangulIndex, that index goes
                                // with SelectedHanja; otherwise the special character selection is
                                // applied at index 0.
                                if (pDlg.Set.ItemExist(Convert.ToInt32(ConvertHanja.ConvertHanja_CurrentHangulIndex)))
                                {
                                    replacingHanjaCount = pDlg.Set.GetInt(Convert.ToInt32(ConvertHanja.ConvertHanja_CurrentHangulIndex));

                                    replacingHanja = pDlg.Set.GetString(Convert.ToInt32(ConvertHanja.ConvertHanja_SelectedHanja));

                                    markerProxy.ConvertCurrentHangulTo(replacingHanjaCount, replacingHanja);
                                }
                                else
                                {
                                    replacingHanja = pDlg.Set.GetString(Convert.ToInt32(ConvertHanja.ConvertSpecialCharacter_SelectedHanja));
                                    markerProxy.ConvertCurrentHangulTo(0, replacingHanja);
                                }

                                // In CARET mode one conversion ends the loop, except in
                                // multi-single mode, where the remaining syllables are still
                                // offered.
                                if (mode == HwordDefine.HangulHanjaConvertStatus.HANGUL_HANJA_CARET && (!isMultiSingle))
                                {
                                    break;
                                }
                            }
                        }

                        // After a true result that did not stop the loop, the dialog is released
                        // and the next text fetched.
                        if (pDlg != null)
                        {
                            pDlg.Dispose();
                            pDlg = null;
                            continue;
                        }
                    }

                }

                // Reached only when the dialog did not return true: the dialog is released and the
                // loop ends, so a cancel stops the remaining conversion.
                if (pDlg != null)
                {
                    pDlg.Dispose();
                    pDlg = null;
                }

                break;
            }

            // Nothing was found to offer. LightSize builds without TalroTo check again whether
            // the dictionary is missing, and download it or report, before returning false.
            if (currentHangulCount == 0)
            {
                if (!HwordApp.ControlEngine.Framework.IsOption("TalroTo") &&
                    HwordApp.ControlEngine.Framework.IsOption("LightSize"))
                {
                    if (Talretec.Util.InternalAddin.GetTalretecHjDicCount() == 0)
                    {
                        Talretec.Util.InternalAddin.TalretecDownloadInternalAddin("IDS_HanjaDictionary");
                    }
                    else
                    {
                        HwordApp.Framework.ErrorMessageUsingKey("IDS_HANJA_FIND_ERR", "IDS_APP_TITLE");
                    }
                    markerProxy.EndHangulConvertion();
                    return false;
                }

                // Outside that build type the not-found message is shown, and the method still
                // ends the session and returns true.
                HwordApp.Framework.ErrorMessageUsingKey("IDS_HANJA_FIND_ERR", "IDS_APP_TITLE");
            }

            // Breaks and the normal loop exit all end here, closing the session and returning
            // focus to the main view.
            markerProxy.EndHangulConvertion();
            HwordFrameManager.Instance.ActiveFrame.SetFocusMainView();

            return true;
        }

        public void Dispose()
        {

        }
    }

    // 한자옥편
    class HanjaNamesDicDlgActor : IActor, IDisposable
    {
        public HanjaNamesDicDlgActor()
        {

        }

        /// <summary>
        /// Follows the same session flow as ConvertHanjaDlgActor, but fetches with
        /// GetCurrentHangul(true) and shows "HanjaNamesDicDlg". A jamo gets no dialog, so pDlg
        /// stays null and the loop ends there. Unlike ConvertHanjaDlgActor, focus is not moved back
        /// to the main view at the end.
        /// </summary>
        public bool Run(RunEventArgs args)
        {
            if (!HwordApp.ControlEngine.FrameSite.CheckDRMExecute(args.Command, null))
            {
                return false;
            }

            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy markerProxy = hwordFrame.Marker;

            if (!HwordApp.ControlEngine.Framework.IsOption("TalroTo") &&
                HwordApp.ControlEngine.Framework.IsOption("LightSize") &&
                Talretec.Util.InternalAddin.GetTalretecHjDicCount() == 0
                )
            {
                Talretec.Util.InternalAddin.TalretecDownloadInternalAddin("IDS_HanjaDictionary");
                return false;
            }

            HwordDefine.HangulHanjaConvertStatus mode = (HwordDefine.HangulHanjaConvertStatus)markerProxy.StartHangulConvertion();
            if (mode == HwordDefine.HangulHanjaConvertStatus.HANGUL_HANJA_FAIL)
            {
                markerProxy.EndHangulConvertion();
                return false;
            }
            else if (mode == HwordDefine.HangulHanjaConvertStatus.HANGUL_HANJA_NO_CHARACTERS)
            {
                // 검색할 문자가 없다 이런수도있군
                HwordApp.Framework.ErrorMessageUsingKey("IDS_NoCharToReplaceHanja", "IDS_APP_TITLE");
                markerProxy.EndHangulConvertion();
                return false;
            }
            else if (mode == HwordDefine.HangulHanjaConvertStatus.HANGUL_HANJA_CARET_HANJA)
            {
                markerProxy.EndHangulConvertion();

                RunEventArgs runEventArgs = new RunEventArgs(HwordApp.ControlEngine, HwordApp.CommandManager.GetCommand("ConvertKoreanDlg"), CommandType.Done_Click);
                runEventArgs.AddedDatas.Add(true);
                return HwordApp.ActorManager.Run(runEventArgs);
            }

            DlgFactory dlgFactory = new DlgFactory(HwordApp.ControlEngine);
            string firstHangul = null;
            int currentHangulCount = 0;

            bool isMultiSingle = false;

            while ((firstHangul = markerProxy.GetCurrentHangul(true)) != null)
            {
                currentHangulCount++;
                if (firstHangul.Length == 1)
                    isMultiSingle = false;
                else if (isMultiSingle == true)
                    firstHangul = firstHangul.Substring(0, 1);
                ParameterSetDlg pDlg = null;
                bool isCurrentHangulJamo = markerProxy.IsCurrentHangulJamo();

                if (!isCurrentHangulJamo)
                {
                    pDlg = dlgFactory.Create("HanjaNamesDicDlg");
                    if (pDlg == null)
                    {
                        break;
                    }
                    TalretecParameterSet pSet = new TalretecParameterSet(16397);
                    pSet.SetString((int)HanjaDicParameterSetItem.SetString_CurrentHangul, firstHangul);

                    // Inverted from ConvertHanjaDlgActor: EnableReturn is 0 in CARET mode and 1 in
                    // every other mode.
                    bool bEnableReturn = mode == HwordDefine.HangulHanjaConvertStatus.HANGUL_HANJA_CARET ? false : true;

                    pSet.SetInt((int)HanjaDicParameterSetItem.EnableReturn, (int)TalretecParamType.HPT_I1, Convert.ToInt32(bEnableReturn));

                    pDlg.Set = pSet;
                }

                if (pDlg != null)
                {
                    bool? result = pDlg.ShowDialog();

                    if (result == true)
                    {
                        string replacingHanja = null;

                        // A SelectedHanja item means a choice, applied at index 0; without it the
                        // current text is skipped, passing the multi-single flag.
                        if (pDlg.Set.ItemExist((int)HanjaDicParameterSetItem.SelectedHanja))
                        {
                            replacingHanja = pDlg.Set.GetString((int)HanjaDicParameterSetItem.SelectedHanja);

                            int hanjaIndex = 0;
                            markerProxy.ConvertCurrentHangulTo(hanjaIndex, replacingHanja);
                        }
                        else
                        {
                            markerProxy.SkipCurrentHangul(isMultiSingle);
                        }

                        // In CARET mode one dialog ends the loop; otherwise the next text is
                        // fetched.
                        if (mode == HwordDefine.HangulHanjaConvertStatus.HANGUL_HANJA_CARET)
                            break;
                        continue;
                    }
                }

                // Reached for a jamo or a dialog result other than true; both end the loop.
                if (pDlg != null)
                {
                    pDlg.Dispose();
                    pDlg = null;
                }

                break;
            }

            // With nothing fetched, the same dictionary download or message handling as
            // ConvertHanjaDlgActor applies.
            if (currentHangulCount == 0)
            {

                if (!HwordApp.ControlEngine.Framework.IsOption("TalroTo") &&
                HwordApp.ControlEngine.Framework.IsOption("LightSize"))
                {
                    if (Talretec.Util.InternalAddin.GetTalretecHjDicCount() == 0)
                    {
                        Talretec.Util.InternalAddin.TalretecDownloadInternalAddin("IDS_HanjaDictionary");
                    }
                    else
                    {
                        HwordApp.Framework.ErrorMessageUsingKey("IDS_HANJA_FIND_ERR", "IDS_APP_TITLE");
                    }
                    markerProxy.EndHangulConvertion();
                    return false;
                }

                HwordApp.Framework.ErrorMessageUsingKey("IDS_HANJA_FIND_ERR", "IDS_APP_TITLE");
            }

            markerProxy.EndHangulConvertion();

            return true;
        }

        public void Dispose()
        {

        }
    }

    class ConvertCaseDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // The converter gets the idle dialog set id, the actor's SetId as the engine set id,
            // and the actor itself.
            return new ConvertCaseDlgParameterSetConvert(Convert.ToInt32(ConvertOption.ConvertOptionIdle),
                SetId,
                this
                );
        }
        /// <summary>
        /// Translates the case type between ConvertCaseProperty values and dialog positions 0 to 5,
        /// in the order upper, lower, sentence, word, toggle, random; the two switches must stay
        /// inverse of each other.
        /// </summary>
        class ConvertCaseDlgParameterSetConvert : IParameterSetConverter
        {
            int dlgSetId;
            int engineSetId;
            ConvertCaseDlgActor actor;

            public ConvertCaseDlgParameterSetConvert(int dlgSetId, int engineSetId, ConvertCaseDlgActor actor)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
                this.actor = actor;
            }

            /// <summary>
            /// Copies the case type into a new dialog set when the engine set has it, so Word
            /// becomes 3. A value outside the six cases is copied unchanged, and an engine set
            /// without the item gives an empty dialog set.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

                if (engineSet.ItemExist((int)WdpConvertCaseParameterSetItem.WdpConvertCaseParameterSet_Item_Type))
                {
                    int convertType = (int)engineSet.GetUInt((int)WdpConvertCaseParameterSetItem.WdpConvertCaseParameterSet_Item_Type);

                    switch (convertType)
                    {
                        case (int)ConvertCaseProperty.Upper:
                            convertType = 0; // Upper
                            break;
                        case (int)ConvertCaseProperty.Lower:
                            convertType = 1; // Lower
                            break;
                        case (int)ConvertCaseProperty.Sentence:
                            convertType = 2; // Sentence
                            break;
                        case (int)ConvertCaseProperty.Word:
                            convertType = 3; // Word
                            break;
                        case (int)ConvertCaseProperty.toggle:
                            convertType = 4; // toggle
                            break;
                        case (int)ConvertCaseProperty.Random: 
                            convertType = 5; // Random
                            break;
                    }

                    dlgSet.SetInt((int)WdpConvertCaseDlgParameterSetItem.WdpConvertCaseDlgParameterSet_Item_Type, (int)TalretecParamType.HPT_I4, convertType);
                }

                return dlgSet;
            }

            /// <summary>
            /// Maps a dialog position back to its enum value, so 2 becomes Sentence, and writes it
            /// as HPT_I4 into a new set with the engine set id. Unmatched positions pass through
            /// unchanged, and a missing item gives an empty engine set.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                if (dlgSet.ItemExist((int)WdpConvertCaseDlgParameterSetItem.WdpConvertCaseDlgParameterSet_Item_Type))
                {
                    int convertType = (int)dlgSet.GetUInt((int)WdpConvertCaseDlgParameterSetItem.WdpConvertCaseDlgParameterSet_Item_Type);

                    switch (convertType)
                    {
                        case 0: // Upper
                            convertType = Convert.ToInt32(ConvertCaseProperty.Upper);
                            break;
                        case 1: // Lower
                            convertType = Convert.ToInt32(ConvertCaseProperty.Lower);
                            break;
                        case 2: // Sentence
                            convertType = Convert.ToInt32(ConvertCaseProperty.Sentence);
                            break;
                        case 3: // Word
                            convertType = Convert.ToInt32(ConvertCaseProperty.Word);
                            break;
                        case 4: // toggle
                            convertType = Convert.ToInt32(ConvertCaseProperty.toggle);
                            break;
                        case 5: // Random
                            convertType = Convert.ToInt32(ConvertCaseProperty.Random);
                            break;
                    }

                    engineSet.SetInt((int)WdpConvertCaseParameterSetItem.WdpConvertCaseParameterSet_Item_Type, (int)TalretecParamType.HPT_I4, convertType);
                }

                return engineSet;
            }
        }
    }
    class ConvertFullHalfWidthDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Pairs six HPT_UI1 flags one to one between the dialog and engine sets: alphabet,
            // number, sign, punctuation, Hangul and katakana, each with the false flag and
            // ConvSync.
            ParameterSetConverter converter = new ParameterSetConverter(Convert.ToInt32(ConvertOption.ConvertOptionIdle), SetId);

            converter.Add((int)WdpConvertHalfFullCharDlgParameterSetItem.WdpConvertHalfFullCharDlgParameterSet_Item_IncludeAlphabet,
                (int)TalretecParamType.HPT_UI1,
                (int)Talretec.Foundation.Framework.WdpConvertHalfFullCharParameterSetItem.WdpConvertHalfFullCharParameterSet_Item_IncludeAlphabet,
                (int)TalretecParamType.HPT_UI1,
                false,
                ParameterSetConverter.ConvertDir.ConvSync
                );
            converter.Add((int)WdpConvertHalfFullCharDlgParameterSetItem.WdpConvertHalfFullCharDlgParameterSet_Item_IncludeNumber,
                (int)TalretecParamType.HPT_UI1,
                (int)Talretec.Foundation.Framework.WdpConvertHalfFullCharParameterSetItem.WdpConvertHalfFullCharParameterSet_Item_IncludeNumber,
                (int)TalretecParamType.HPT_UI1,
                false,
                ParameterSetConverter.ConvertDir.ConvSync
                );
            converter.Add((int)WdpConvertHalfFullCharDlgParameterSetItem.WdpConvertHalfFullCharDlgParameterSet_Item_IncludeSign,
                (int)TalretecParamType.HPT_UI1,
                (int)Talretec.Foundation.Framework.WdpConvertHalfFullCharParameterSetItem.WdpConvertHalfFullCharParameterSet_Item_IncludeSign,
                (int)TalretecParamType.HPT_UI1,
                false,
                ParameterSetConverter.ConvertDir.ConvSync
                );
            converter.Add((int)WdpConvertHalfFullCharDlgParameterSetItem.WdpConvertHalfFullCharDlgParameterSet_Item_IncludePunc,
                (int)TalretecParamType.HPT_UI1,
                (int)Talretec.Foundation.Framework.WdpConvertHalfFullCharParameterSetItem.WdpConvertHalfFullCharParameterSet_Item_IncludePunc,
                (int)TalretecParamType.HPT_UI1,
                false,
                ParameterSetConverter.ConvertDir.ConvSync
                );
            converter.Add((int)WdpConvertHalfFullCharDlgParameterSetItem.WdpConvertHalfFullCharDlgParameterSet_Item_IncludeHangul,
                (int)TalretecParamType.HPT_UI1,
                (int)Talretec.Foundation.Framework.WdpConvertHalfFullCharParameterSetItem.WdpConvertHalfFullCharParameterSet_Item_IncludeHangul,
                (int)TalretecParamType.HPT_UI1,
                false,
                ParameterSetConverter.ConvertDir.ConvSync
                );
            converter.Add((int)WdpConvertHalfFullCharDlgParameterSetItem.WdpConvertHalfFullCharDlgParameterSet_Item_IncludeKatakana,
                (int)TalretecParamType.HPT_UI1,
                (int)Talretec.Foundation.Framework.WdpConvertHalfFullCharParameterSetItem.WdpConvertHalfFullCharParameterSet_Item_IncludeKatakana,
                (int)TalretecParamType.HPT_UI1,
                false,
                ParameterSetConverter.ConvertDir.ConvSync
                );
            return converter;
        }
    }

    class ShiftDeleteBackActor : HwordActor
    {
        /// <summary>
        /// Passes the key to the base actor only when the selection is inside a shape or a table
        /// cell; any other selection type, no active frame or a null marker does nothing. The
        /// method returns false whether or not base.Run ran.
        /// </summary>
        public override bool Run(RunEventArgs args)
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
            {
                return false;
            }

            HwordMarkerProxy markerProxy = hwordFrame.Marker;
            if (markerProxy != null)
            {
                SelectionType type = markerProxy.GetSelectionType();
                if (type == SelectionType.WSC_SELECTED_IN_SHAPE || type == SelectionType.WSC_SELECTED_IN_CELL)
                {
                    base.Run(args);
                }
            }

            return false;
        }
    }
}
