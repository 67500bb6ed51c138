/*
 * Translates action settings between a dialog parameter set and an engine parameter set: the
 * hyperlink kind and its target, the sound items, a click option and a list of macro names.
 * ToDlgSet stores the engine hyperlink type twice, as a coarse index in dialog item 0 and
 * unchanged in item 13, then fills the target items of that kind, the audio items and the macro
 * list. ToEngineSet takes the type from item 13 only and writes the audio and click-option items
 * on every call. The dialog layout is not interchangeable with HyperlinkDlgActor's; for example,
 * the Pres path is item 8 there and item 14 here. Saving a URL or email link also updates the
 * recent lists in HslApp.Instance.AppProperty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Hsl.Define;

namespace Hsl.Actor.Insert
{
    /// <summary>
    /// Adds only the converter override to HslDlgActor.
    /// </summary>
    class SetActionDlgActor : HslDlgActor
    {
        /// <summary>
        /// Holds nothing but the two set ids, so conversions in either direction do not affect each
        /// other.
        /// </summary>
        private class SetActionDlgParameterSetConverter : Talretec.Office.Dlg.IParameterSetConverter
        {
            // 对话框参数 ID
            private int dlgSetId;
            // 引擎参数 ID
            private int engineSetId;

            public SetActionDlgParameterSetConverter(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            #region IParameterSetConverter 成员

            /// <summary>
            /// The steps run in a fixed order: type, the matching target, audio, engine items 16389
            /// and 16387, then the macro list. Each step writes different dialog items, so the
            /// order does not change the result.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet dlgSet = new TalretecParameterSetModule.TalretecParameterSet(this.dlgSetId);
                // Engine item 16384 is read without an ItemExist check, so the engine set is
                // expected to carry a type.
                HslDef.HyperlinkType hyperlinkType = (Hsl.Define.HslDef.HyperlinkType)engineSet.GetUInt(16384);
                // Item 0 gets the coarse index from GetHyperlinkTypeIndex. For example, File gives
                // 1 and Macro gives 3.
                dlgSet.SetUInt(0, 8, GetHyperlinkTypeIndex(hyperlinkType));
                // The raw type is kept in item 13 because index 1 covers six kinds and could not
                // be turned back into one type.
                dlgSet.SetUInt(13, 8, (int)hyperlinkType);
                this.ToDlgSetHyperlink(engineSet, dlgSet, hyperlinkType);
                // Audio is read whatever the hyperlink type, even NoAction.
                this.ToDlgSetAudio(engineSet, dlgSet);
                // Engine item 16389 becomes dialog item 10, which ToEngineSet writes back as the
                // click option. Item 16387 becomes dialog item 11, which ToEngineSet never reads.
                if (engineSet.ItemExist(16389)) dlgSet.SetUInt(10, 6, engineSet.GetUInt(16389));
                if (engineSet.ItemExist(16387)) dlgSet.SetUInt(11, 6, engineSet.GetUInt(16387));
                // The macro list is filled for every type, not only Macro, so the dialog can offer
                // the names whatever is selected.
                this.ToDlgSetMacroList(engineSet, dlgSet);
                return dlgSet;
            }

            /// <summary>
            /// Builds a new engine set from the dialog set and leaves the dialog set unchanged.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet engineSet = new TalretecParameterSetModule.TalretecParameterSet(this.engineSetId);
                // The type comes from item 13, not item 0, so a changed index in item 0 alone has
                // no effect here.
                HslDef.HyperlinkType hyperlinkType = (Hsl.Define.HslDef.HyperlinkType)dlgSet.GetUInt(13);
                engineSet.SetUInt(16384, 8, (int)hyperlinkType);
                this.ToEnginSetHyperlink(dlgSet, engineSet, hyperlinkType);
                this.ToEngineSetAudio(dlgSet, engineSet);
                // The click option is read and written without an ItemExist check, so engine item
                // 16389 is present in every result.
                int clickOption = dlgSet.GetUInt(10);
                engineSet.SetUInt(16389, 6, clickOption);
                return engineSet;
            }

            #endregion

            /// <summary>
            /// Groups the hyperlink types into four indexes: NoAction 0; Pres, File, SlideJump,
            /// ShowJump, CustomShow and UrlOrEmail 1; Program 2; Macro 3.
            /// </summary>
            private int GetHyperlinkTypeIndex(Hsl.Define.HslDef.HyperlinkType hyperlinkType)
            {
                switch (hyperlinkType)
                {
                    case HslDef.HyperlinkType.HyperlinkType_NoAction:
                        return 0;
                    case HslDef.HyperlinkType.HyperlinkType_Pres:
                    case HslDef.HyperlinkType.HyperlinkType_File:
                    case HslDef.HyperlinkType.HyperlinkType_SlideJump:
                    case HslDef.HyperlinkType.HyperlinkType_ShowJump:
                    case HslDef.HyperlinkType.HyperlinkType_CustomShow:
                    case HslDef.HyperlinkType.HyperlinkType_UrlOrEmail:
                        return 1;
                    case HslDef.HyperlinkType.HyperlinkType_Program:
                        return 2;
                    case HslDef.HyperlinkType.HyperlinkType_Macro:
                        return 3;
                    // Any unlisted or out-of-range value maps to 0, the same index as NoAction.
                    default:
                        return 0;
                }
            }

            /// <summary>
            /// Reads only the engine sub-set that matches the type and ignores any other sub-sets
            /// present. Each sub-set is fetched without ItemExist and skipped when null.
            /// </summary>
            private void ToDlgSetHyperlink(TalretecParameterSetModule.TalretecParameterSet engineSet, TalretecParameterSetModule.TalretecParameterSet dlgSet, Hsl.Define.HslDef.HyperlinkType hyperlinkType)
            {
                switch (hyperlinkType)
                {
                    case HslDef.HyperlinkType.HyperlinkType_Pres:
                        {
                            // Each case gets a block of its own so that each one can declare its
                            // own local set.
                            TalretecParameterSetModule.TalretecParameterSet presSet = engineSet.GetItemSet(16391);
                            if (presSet != null)
                            {
                                this.ToDlgSetPres(dlgSet, presSet);
                            }
                            break;
                        }
                    case HslDef.HyperlinkType.HyperlinkType_File:
                        {
                            TalretecParameterSetModule.TalretecParameterSet fileSet = engineSet.GetItemSet(16390);
                            if (fileSet != null)
                            {
                                this.ToDlgSetFile(dlgSet, fileSet);
                            }
                            break;
                        }
                    case HslDef.HyperlinkType.HyperlinkType_SlideJump:
                        {
                            TalretecParameterSetModule.TalretecParameterSet slideJumpSet = engineSet.GetItemSet(16392);
                            if (slideJumpSet != null)
                            {
                                this.ToDlgSetSlideJump(dlgSet, slideJumpSet);
                            }
                            break;
                        }
                    case HslDef.HyperlinkType.HyperlinkType_ShowJump:
                        {
                            TalretecParameterSetModule.TalretecParameterSet showJumpSet = engineSet.GetItemSet(16393);
                            if (showJumpSet != null)
                            {
                                this.ToDlgSetShowJump(dlgSet, showJumpSet);
                            }
                            break;
                        }
                    case HslDef.HyperlinkType.HyperlinkType_CustomShow:
                        {
                            TalretecParameterSetModule.TalretecParameterSet customShowSet = engineSet.GetItemSet(16394);
                            if (customShowSet != null)
                            {
                                this.ToDlgSetCustomShow(dlgSet, customShowSet);
                            }
                            break;
                        }
                    case HslDef.HyperlinkType.HyperlinkType_UrlOrEmail:
                        {
                            TalretecParameterSetModule.TalretecParameterSet webSet = engineSet.GetItemSet(16395);
                            if (webSet != null)
                            {
                                this.ToDlgSetWeb(dlgSet, webSet);
                            }
                            break;
                        }
                    // Program and Macro are read here, although HyperlinkDlgActor's converter
                    // reads neither of them.
                    case HslDef.HyperlinkType.HyperlinkType_Program:
                        {
                            TalretecParameterSetModule.TalretecParameterSet programSet = engineSet.GetItemSet(16396);
                            if (programSet != null)
                            {
                                this.ToDlgSetProgram(dlgSet, programSet);
                            }
                            break;
                        }
                    case HslDef.HyperlinkType.HyperlinkType_Macro:
                        {
                            TalretecParameterSetModule.TalretecParameterSet macroSet = engineSet.GetItemSet(16399);
                            if (macroSet != null)
                            {
                                this.ToDlgSetMacro(dlgSet, macroSet);
                            }
                            break;
                        }
                }
            }

            /// <summary>
            /// Copies the engine audio items into dialog items 21 to 23, leaving each one unset
            /// when its source is missing.
            /// </summary>
            private void ToDlgSetAudio(TalretecParameterSetModule.TalretecParameterSet engineSet, TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                // Engine item 16388 is handled on its own, before the sound sub-set.
                if (engineSet.ItemExist(16388))
                {
                    dlgSet.SetUInt(23, 6, engineSet.GetUInt(16388));
                }
                // Without the sound sub-set item 16398 the method stops here, after 16388 has
                // already been copied.
                if (!engineSet.ItemExist(16398))
                {
                    return;
                }
                // GetItemSet can still return null even after ItemExist succeeds, and the null
                // check covers that case.
                TalretecParameterSetModule.TalretecParameterSet soundSet = engineSet.GetItemSet(16398);
                if (soundSet != null)
                {
                    if (soundSet.ItemExist(16385))
                    {
                        dlgSet.SetString(21, soundSet.GetString(16385));
                    }
                    if (soundSet.ItemExist(16386))
                    {
                        dlgSet.SetUInt(22, 6, soundSet.GetUInt(16386));
                    }
                }
            }

            /// <summary>
            /// The Pres path goes to dialog item 14; engine items 16385 and 16386 of this sub-set
            /// are not read.
            /// </summary>
            private void ToDlgSetPres(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet presSet)
            {
                if (presSet.ItemExist(16384))
                {
                    dlgSet.SetString(14, presSet.GetString(16384));
                }
            }

            /// <summary>
            /// Only the first path item is read, even though HyperlinkDlgActor also reads 16385
            /// from the same kind of sub-set.
            /// </summary>
            private void ToDlgSetFile(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet fileSet)
            {
                if (fileSet.ItemExist(16384))
                {
                    dlgSet.SetString(15, fileSet.GetString(16384));
                }
            }

            private void ToDlgSetSlideJump(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet slideJumpSet)
            {
                if (slideJumpSet.ItemExist(16384))
                {
                    dlgSet.SetString(16, slideJumpSet.GetString(16384));
                }
            }

            private void ToDlgSetShowJump(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet showJumpSet)
            {
                if (showJumpSet.ItemExist(16384))
                {
                    dlgSet.SetUInt(17, 8, showJumpSet.GetUInt(16384));
                }
            }

            private void ToDlgSetCustomShow(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet customShowSet)
            {
                if (customShowSet.ItemExist(16384))
                {
                    dlgSet.SetUInt(18, 8, customShowSet.GetUInt(16384));
                }
                if (customShowSet.ItemExist(16385))
                {
                    dlgSet.SetUInt(26, 6, customShowSet.GetUInt(16385));
                }
            }

            /// <summary>
            /// Email and web addresses share dialog item 19 here, with no subject split;
            /// ToEngineSetWeb tells them apart again.
            /// </summary>
            private void ToDlgSetWeb(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet webSet)
            {
                if (webSet.ItemExist(16385))
                {
                    dlgSet.SetString(19, webSet.GetString(16385));
                }
            }

            private void ToDlgSetProgram(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet programSet)
            {
                if (programSet.ItemExist(16384))
                {
                    dlgSet.SetString(20, programSet.GetString(16384));
                }
            }

            /// <summary>
            /// Returns early when the macro name is missing, so dialog item 24 keeps whatever value
            /// it had.
            /// </summary>
            private void ToDlgSetMacro(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet macroSet)
            {
                if (!macroSet.ItemExist(16384))
                {
                    return;
                }
                dlgSet.SetString(24, macroSet.GetString(16384));
            }

            /// <summary>
            /// Copies the engine's macro name array (item 16400) into a new array of the same
            /// length in dialog item 25.
            /// </summary>
            private void ToDlgSetMacroList(TalretecParameterSetModule.TalretecParameterSet engineSet, TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                if (!engineSet.ItemExist(16400))
                {
                    return;
                }
                // A missing item and a null array both leave dialog item 25 unset. An empty array
                // still gives dialog item 25 an array of length 0.
                TalretecParameterSetModule.TalretecParameterArray macroArray = engineSet.GetItemArray(16400);
                if (macroArray == null)
                {
                    return;
                }
                int count = macroArray.GetCount();
                // The new array is sized to count up front and filled by index, so entry i of the
                // result matches entry i of the source.
                TalretecParameterSetModule.TalretecParameterArray dlgMacroArray = new TalretecParameterSetModule.TalretecParameterArray(count);
                for (int i = 0; i < count; i++)
                {
                    dlgMacroArray.SetString(i, macroArray.GetString(i));
                }
                // Here dialog item 25 holds the macro list, whereas in HyperlinkDlgActor it is the
                // web address.
                dlgSet.SetItemArray(25, dlgMacroArray);
            }

            /// <summary>
            /// Adds at most one sub-set, chosen by the hyperlink type. An out-of-range type matches
            /// no case and adds nothing.
            /// </summary>
            private void ToEnginSetHyperlink(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet, Hsl.Define.HslDef.HyperlinkType hyperlinkType)
            {
                switch (hyperlinkType)
                {
                    case HslDef.HyperlinkType.HyperlinkType_Pres:
                        this.ToEngineSetPres(dlgSet, engineSet);
                        break;

                    case HslDef.HyperlinkType.HyperlinkType_File:
                        this.ToEngineSetFile(dlgSet, engineSet);
                        break;

                    case HslDef.HyperlinkType.HyperlinkType_SlideJump:
                        this.ToEngineSetSlideJump(dlgSet, engineSet);
                        break;

                    case HslDef.HyperlinkType.HyperlinkType_ShowJump:
                        this.ToEngineSetShowJump(dlgSet, engineSet);
                        break;

                    case HslDef.HyperlinkType.HyperlinkType_CustomShow:
                        this.ToEngineSetCustomShow(dlgSet, engineSet);
                        break;

                    case HslDef.HyperlinkType.HyperlinkType_UrlOrEmail:
                        this.ToEngineSetWeb(dlgSet, engineSet);
                        break;

                    case HslDef.HyperlinkType.HyperlinkType_Program:
                        this.ToEngineSetProgram(dlgSet, engineSet);
                        break;

                    // NoAction is listed on purpose and adds no sub-set, so the engine set then
                    // holds just the type, audio and click option.
                    case HslDef.HyperlinkType.HyperlinkType_NoAction:
                        break;

                    case HslDef.HyperlinkType.HyperlinkType_Macro:
                        this.ToEngineSetMacro(dlgSet, engineSet);
                        break;
                }
            }

            /// <summary>
            /// Pres参数转换
            /// </summary>
            /// <param name="dlgSet">对话框参数</param>
            /// <param name="engineSet">引擎参数</param>
            private void ToEngineSetPres(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                // Reads the path from dialog item 14. Items 16385 and 16386 are set to the same
                // fixed values as in HyperlinkDlgActor.
                string presPath = dlgSet.GetString(14);
                TalretecParameterSetModule.TalretecParameterSet presSet = new TalretecParameterSetModule.TalretecParameterSet(600);
                presSet.SetString(16384, presPath);
                presSet.SetUInt(16385, 8, 0);
                presSet.SetString(16386, "");
                engineSet.SetItemSet(16391, presSet);
            }

            /// <summary>
            /// File参数转换
            /// </summary>
            /// <param name="dlgSet">对话框参数</param>
            /// <param name="engineSet">引擎参数</param>
            private void ToEngineSetFile(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                // Only item 16384 is set, so this file sub-set is smaller than the one
                // HyperlinkDlgActor builds.
                string filePath = dlgSet.GetString(15);
                TalretecParameterSetModule.TalretecParameterSet fileSet = new TalretecParameterSetModule.TalretecParameterSet(533);
                fileSet.SetString(16384, filePath);
                engineSet.SetItemSet(16390, fileSet);
            }

            /// <summary>
            /// SlideJump参数转换
            /// </summary>
            /// <param name="dlgSet">对话框参数</param>
            /// <param name="engineSet">引擎参数</param>
            private void ToEngineSetSlideJump(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                string slideName = dlgSet.GetString(16);
                TalretecParameterSetModule.TalretecParameterSet slideJumpSet = new TalretecParameterSetModule.TalretecParameterSet(534);
                slideJumpSet.SetString(16384, slideName);
                engineSet.SetItemSet(16392, slideJumpSet);
            }

            /// <summary>
            /// ShowJump参数转换
            /// </summary>
            /// <param name="dlgSet">对话框参数</param>
            /// <param name="engineSet">引擎参数</param>
            private void ToEngineSetShowJump(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                // Dialog item 17 holds this value, the reverse of ToDlgSetShowJump.
                int showJump = dlgSet.GetUInt(17);
                TalretecParameterSetModule.TalretecParameterSet showJumpSet = new TalretecParameterSetModule.TalretecParameterSet(535);
                showJumpSet.SetUInt(16384, 8, showJump);
                engineSet.SetItemSet(16393, showJumpSet);
            }

            /// <summary>
            /// CustomShow参数转换
            /// </summary>
            /// <param name="dlgSet">对话框参数</param>
            /// <param name="engineSet">引擎参数</param>
            private void ToEngineSetCustomShow(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                // Dialog items 18 and 26 map back to engine items 16384 and 16385, the reverse of
                // ToDlgSetCustomShow.
                int customShow = dlgSet.GetUInt(18);
                TalretecParameterSetModule.TalretecParameterSet customShowSet = new TalretecParameterSetModule.TalretecParameterSet(536);
                customShowSet.SetUInt(16384, 8, customShow);
                customShowSet.SetUInt(16385, 6, dlgSet.GetUInt(26));
                engineSet.SetItemSet(16394, customShowSet);
            }

            /// <summary>
            /// URL OR Email参数转换
            /// </summary>
            /// <param name="dlgSet">对话框参数</param>
            /// <param name="engineSet">引擎参数</param>
            private void ToEngineSetWeb(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                // One dialog item holds both kinds of address, so the email flag has to be derived
                // from its content.
                string address = dlgSet.GetString(19);
                TalretecParameterSetModule.TalretecParameterSet webSet = new TalretecParameterSetModule.TalretecParameterSet(537);
                webSet.SetString(16385, address);
                bool isEmail = false;
                // Whatever CheckWebURL rejects is treated as email, so any string that is not
                // accepted as a URL is saved with flag 1.
                if (!HslApp.Instance.Current.CheckWebURL(address)) isEmail = true;
                webSet.SetUInt(16384, 6, isEmail ? 1 : 0);
                engineSet.SetItemSet(16395, webSet);
                if (isEmail)
                {
                    // The recent-list update works as in HyperlinkDlgActor: a missing or wrongly
                    // typed property starts a new list, and the list is stored back after the
                    // update.
                    List<string> recentEmailList = HslApp.Instance.AppProperty.GetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_EMAIL_LIST) as List<string>;
                    if (recentEmailList == null) recentEmailList = new List<string>();
                    // An exact duplicate is not added again; a new address is appended at the end.
                    if (recentEmailList.IndexOf(address) == -1) recentEmailList.Add(address);
                    HslApp.Instance.AppProperty.SetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_EMAIL_LIST, recentEmailList);
                }
                else
                {
                    List<string> recentWebList = HslApp.Instance.AppProperty.GetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_WEB_LIST) as List<string>;
                    if (recentWebList == null) recentWebList = new List<string>();
                    if (recentWebList.IndexOf(address) == -1) recentWebList.Add(address);
                    HslApp.Instance.AppProperty.SetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_WEB_LIST, recentWebList);
                }
            }

            /// <summary>
            /// Program参数转换
            /// </summary>
            /// <param name="dlgSet">对话框参数</param>
            /// <param name="engineSet">引擎参数</param>
            private void ToEngineSetProgram(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                // Dialog item 20 becomes the program path in sub-set 538 under engine item 16396,
                // the item ToDlgSetHyperlink reads back.
                string programPath = dlgSet.GetString(20);
                TalretecParameterSetModule.TalretecParameterSet programSet = new TalretecParameterSetModule.TalretecParameterSet(538);
                programSet.SetString(16384, programPath);
                engineSet.SetItemSet(16396, programSet);
            }

            /// <summary>
            /// Macro参数转换
            /// </summary>
            /// <param name="dlgSet">对话框参数</param>
            /// <param name="engineSet">引擎参数</param>
            private void ToEngineSetMacro(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                // Dialog item 24 becomes the macro name in sub-set 606 under engine item 16399,
                // the item ToDlgSetHyperlink reads back.
                string macroName = dlgSet.GetString(24);
                TalretecParameterSetModule.TalretecParameterSet macroSet = new TalretecParameterSetModule.TalretecParameterSet(606);
                macroSet.SetString(16384, macroName);
                engineSet.SetItemSet(16399, macroSet);
            }

            /// <summary>
            /// 声音参数转换
            /// </summary>
            /// <param name="dlgSet">对话框参数</param>
            /// <param name="engineSet">引擎参数</param>
            private void ToEngineSetAudio(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                // Engine item 16388 is written on every call, either copied from dialog item 23 or
                // set with SetInt when that item is missing.
                if (dlgSet.ItemExist(23))
                {
                    engineSet.SetUInt(16388, 6, dlgSet.GetUInt(23));
                }
                else
                {
                    engineSet.SetInt(16388, 0, 0);
                }
                TalretecParameterSetModule.TalretecParameterSet soundSet = null;
                // The sound sub-set is created only when dialog item 22 or 21 exists. Either item
                // alone is enough, and the second check reuses the set if the first one made it.
                if (dlgSet.ItemExist(22))
                {
                    soundSet = new TalretecParameterSetModule.TalretecParameterSet(541);
                    soundSet.SetUInt(16386, 6, dlgSet.GetUInt(22));
                }
                if (dlgSet.ItemExist(21))
                {
                    if (soundSet == null)
                    {
                        soundSet = new TalretecParameterSetModule.TalretecParameterSet(541);
                    }
                    soundSet.SetString(16385, dlgSet.GetString(21));
                }
                // With neither item present, engine item 16398 still gets a SetInt value in place
                // of a sub-set, so the item is written on every call.
                if (soundSet != null)
                {
                    engineSet.SetItemSet(16398, soundSet);
                }
                else
                {
                    engineSet.SetInt(16398, 0, 0);
                }
            }
        }

        /// <summary>
        /// Dialog set id 0 is fixed here, while the engine set id comes from the actor's SetId, the
        /// same pattern HyperlinkDlgActor uses.
        /// </summary>
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new SetActionDlgActor.SetActionDlgParameterSetConverter(0, this.SetId);
        }
    }
}
