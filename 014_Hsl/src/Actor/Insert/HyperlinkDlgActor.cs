/*
 * Translates hyperlink settings between a dialog parameter set and an engine parameter set.
 * OnCreateParameterSetConverter supplies the converter, with dialog set id 0 and the actor's SetId
 * as the engine set id. ToDlgSet copies only the items that exist, reading each link kind's
 * sub-set from its own engine item. ToEngineSet reads the hyperlink type from dialog item 0 and
 * builds only the sub-set that type selects. Saving a URL or email link also adds its address to a
 * recent web or recent email list kept in HslApp.Instance.AppProperty.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Hsl.Actor.Insert
{
    /// <summary>
    /// Adds only the converter override to HslDlgActor; the rest of the dialog handling is
    /// inherited.
    /// </summary>
    class HyperlinkDlgActor : HslDlgActor
    {
        /// <summary>
        /// Stateless apart from the two set ids, so one instance can convert in either direction
        /// any number of times.
        /// </summary>
        private class HyperlinkDlgParameterSetConvert : Talretec.Office.Dlg.IParameterSetConverter
        {
            // 对话框参数 ID
            private int dlgSetId;
            // 引擎参数 ID
            private int engineSetId;

            public HyperlinkDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            #region IParameterSetConverter 成员

            /// <summary>
            /// Builds a fresh dialog set and never changes engineSet. Each engine item is copied
            /// only when ItemExist reports it, and each sub-set is read only when it exists and is
            /// non-null, so missing data leaves the matching dialog item unset rather than failing.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet dlgSet = new TalretecParameterSetModule.TalretecParameterSet(this.dlgSetId);
                // Engine item 16384 holds the hyperlink type, because ToEngineSet writes the type
                // there. Copying it into dialog item 0 lets ToEngineSet recover the type on the
                // way back.
                if (engineSet.ItemExist(16384)) dlgSet.SetUInt(0, 8, engineSet.GetUInt(16384));
                if (engineSet.ItemExist(16385)) dlgSet.SetString(3, engineSet.GetString(16385));
                if (engineSet.ItemExist(16387))
                {
                    // Item 16386 reaches dialog item 1 only when 16387 equals 1, but 16387 itself
                    // is copied to dialog item 2 whatever its value.
                    if (engineSet.GetUInt(16387) == 1) dlgSet.SetString(1, engineSet.GetString(16386));
                    dlgSet.SetUInt(2, 6, engineSet.GetUInt(16387));
                }
                if (engineSet.ItemExist(16390))
                {
                    TalretecParameterSetModule.TalretecParameterSet fileSet = engineSet.GetItemSet(16390);
                    if (fileSet != null)
                    {
                        // Both file items are copied separately, while ToEngineSetFile writes
                        // dialog item 6 into both of them.
                        if (fileSet.ItemExist(16384)) dlgSet.SetString(6, fileSet.GetString(16384));
                        if (fileSet.ItemExist(16385)) dlgSet.SetString(7, fileSet.GetString(16385));
                    }
                }
                if (engineSet.ItemExist(16391))
                {
                    TalretecParameterSetModule.TalretecParameterSet presSet = engineSet.GetItemSet(16391);
                    if (presSet != null)
                    {
                        if (presSet.ItemExist(16384)) dlgSet.SetString(8, presSet.GetString(16384));
                        if (presSet.ItemExist(16385)) dlgSet.SetUInt(9, 8, presSet.GetUInt(16385));
                        if (presSet.ItemExist(16386)) dlgSet.SetString(10, presSet.GetString(16386));
                    }
                }
                if (engineSet.ItemExist(16392))
                {
                    TalretecParameterSetModule.TalretecParameterSet slideJumpSet = engineSet.GetItemSet(16392);
                    if (slideJumpSet != null)
                    {
                        if (slideJumpSet.ItemExist(16384)) dlgSet.SetString(16, slideJumpSet.GetString(16384));
                        if (slideJumpSet.ItemExist(16385)) dlgSet.SetUInt(17, 8, slideJumpSet.GetUInt(16385));
                    }
                }
                if (engineSet.ItemExist(16393))
                {
                    TalretecParameterSetModule.TalretecParameterSet showJumpSet = engineSet.GetItemSet(16393);
                    if (showJumpSet != null && showJumpSet.ItemExist(16384)) dlgSet.SetUInt(18, 8, showJumpSet.GetUInt(16384));
                }
                if (engineSet.ItemExist(16394))
                {
                    TalretecParameterSetModule.TalretecParameterSet customShowSet = engineSet.GetItemSet(16394);
                    if (customShowSet != null)
                    {
                        if (customShowSet.ItemExist(16384)) dlgSet.SetUInt(19, 8, customShowSet.GetUInt(16384));
                        if (customShowSet.ItemExist(16385)) dlgSet.SetUInt(20, 6, customShowSet.GetUInt(16385));
                    }
                }
                if (engineSet.ItemExist(16395))
                {
                    TalretecParameterSetModule.TalretecParameterSet webSet = engineSet.GetItemSet(16395);
                    if (webSet != null)
                    {
                        // The flag is read without an ItemExist check, unlike every other item in
                        // this method.
                        dlgSet.SetUInt(24, 6, webSet.GetUInt(16384));
                        if (webSet.GetUInt(16384) == 1)
                        {
                            if (webSet.ItemExist(16385))
                            {
                                string address = webSet.GetString(16385);
                                int subjectIndex = address.IndexOf("?subject=");
                                if (subjectIndex >= 0)
                                {
                                    dlgSet.SetString(30, address.Substring(0, subjectIndex));
                                    dlgSet.SetString(28, address.Substring(subjectIndex + "?subject=".Length));
                                }
                                else
                                {
                                    // With no marker the whole address goes to item 30, and item
                                    // 28 is left unset.
                                    dlgSet.SetString(30, address);
                                }
                            }
                        }
                        else
                        {
                            // Web addresses use item 25, not item 30, so the dialog keeps email
                            // and web addresses apart.
                            if (webSet.ItemExist(16385)) dlgSet.SetString(25, webSet.GetString(16385));
                        }
                    }
                }
                return dlgSet;
            }

            /// <summary>
            /// Dialog item 0 is read unconditionally and cast to HyperlinkType, so it must be
            /// filled before conversion. The type is written to engine item 16384 before the
            /// type-specific sub-set is added.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet engineSet = new TalretecParameterSetModule.TalretecParameterSet(this.engineSetId);
                if (dlgSet.ItemExist(3)) engineSet.SetString(16385, dlgSet.GetString(3));
                if (dlgSet.ItemExist(1)) engineSet.SetString(16386, dlgSet.GetString(1));
                // The cast does not validate; a value outside the enum is stored as-is and then
                // matches no case in ToEnginSetHyperlink.
                Hsl.Define.HslDef.HyperlinkType hyperlinkType = (Hsl.Define.HslDef.HyperlinkType)dlgSet.GetUInt(0);
                engineSet.SetUInt(16384, 8, (int)hyperlinkType);
                this.ToEnginSetHyperlink(dlgSet, engineSet, hyperlinkType);
                return engineSet;
            }

            #endregion

            /// <summary>
            /// Adds at most one sub-set, chosen by the hyperlink type.
            /// </summary>
            private void ToEnginSetHyperlink(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet, Hsl.Define.HslDef.HyperlinkType hyperlinkType)
            {
                switch (hyperlinkType)
                {
                    case Hsl.Define.HslDef.HyperlinkType.HyperlinkType_Pres:
                        this.ToEngineSetPres(dlgSet, engineSet);
                        break;

                    case Hsl.Define.HslDef.HyperlinkType.HyperlinkType_File:
                        this.ToEngineSetFile(dlgSet, engineSet);
                        break;

                    case Hsl.Define.HslDef.HyperlinkType.HyperlinkType_SlideJump:
                        this.ToEngineSetSlideJump(dlgSet, engineSet);
                        break;

                    case Hsl.Define.HslDef.HyperlinkType.HyperlinkType_ShowJump:
                        this.ToEngineSetShowJump(dlgSet, engineSet);
                        break;

                    case Hsl.Define.HslDef.HyperlinkType.HyperlinkType_CustomShow:
                        this.ToEngineSetCustomShow(dlgSet, engineSet);
                        break;

                    case Hsl.Define.HslDef.HyperlinkType.HyperlinkType_UrlOrEmail:
                        this.ToEngineSetWeb(dlgSet, engineSet);
                        break;

                    // Program adds no sub-set here. Types with no case, such as NoAction or Macro,
                    // also fall through with no sub-set.
                    case Hsl.Define.HslDef.HyperlinkType.HyperlinkType_Program:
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
                // Only the path comes from the dialog (item 8).
                string presPath = dlgSet.GetString(8);
                TalretecParameterSetModule.TalretecParameterSet presSet = new TalretecParameterSetModule.TalretecParameterSet(600);
                presSet.SetString(16384, presPath);
                // Items 16385 and 16386 get fixed values every time, so whatever ToDlgSet put in
                // dialog items 9 and 10 is not written back.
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
                // The single dialog path from item 6 fills both engine items 16384 and 16385, so a
                // different value in dialog item 7 is dropped.
                string filePath = dlgSet.GetString(6);
                TalretecParameterSetModule.TalretecParameterSet fileSet = new TalretecParameterSetModule.TalretecParameterSet(533);
                fileSet.SetString(16384, filePath);
                fileSet.SetString(16385, filePath);
                // Dialog items 11 and 14 are read without an ItemExist check, although ToDlgSet
                // never fills them.
                fileSet.SetUInt(16386, 9, dlgSet.GetUInt(11));
                fileSet.SetUInt(16387, 9, dlgSet.GetUInt(14));
                engineSet.SetItemSet(16390, fileSet);
            }

            /// <summary>
            /// SlideJump参数转换
            /// </summary>
            /// <param name="dlgSet">对话框参数</param>
            /// <param name="engineSet">引擎参数</param>
            private void ToEngineSetSlideJump(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                // Only the name in dialog item 16 is written back; dialog item 17 from ToDlgSet is
                // not.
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
                // Dialog item 18 is the single value ToDlgSet read from this sub-set, so ShowJump
                // round-trips completely.
                int showJump = dlgSet.GetUInt(18);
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
                // Dialog items 19 and 20 map back to engine items 16384 and 16385, the reverse of
                // ToDlgSet.
                int customShow = dlgSet.GetUInt(19);
                TalretecParameterSetModule.TalretecParameterSet customShowSet = new TalretecParameterSetModule.TalretecParameterSet(536);
                customShowSet.SetUInt(16384, 8, customShow);
                customShowSet.SetUInt(16385, 6, dlgSet.GetUInt(20));
                engineSet.SetItemSet(16394, customShowSet);
            }

            /// <summary>
            /// URL OR Email OR NoAction参数转换
            /// </summary>
            /// <param name="dlgSet">对话框参数</param>
            /// <param name="engineSet">引擎参数</param>
            private void ToEngineSetWeb(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                // Any non-zero flag counts as email, and the engine flag is then normalised to
                // exactly 1 or 0.
                bool isEmail = dlgSet.GetUInt(24) != 0;
                string linkAddress = "";
                if (isEmail)
                {
                    string address = dlgSet.GetString(30);
                    string subject = dlgSet.GetString(28);
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.AppendFormat("{0}?subject={1}", address, subject);
                    linkAddress = stringBuilder.ToString();
                }
                else
                {
                    linkAddress = dlgSet.GetString(25);
                }
                TalretecParameterSetModule.TalretecParameterSet webSet = new TalretecParameterSetModule.TalretecParameterSet(537);
                webSet.SetString(16385, linkAddress);
                webSet.SetUInt(16384, 6, isEmail ? 1 : 0);
                engineSet.SetItemSet(16395, webSet);
                if (isEmail)
                {
                    // The cast gives null when the property is absent or holds a different type,
                    // and a new empty list is used in that case.
                    List<string> recentEmailList = HslApp.Instance.AppProperty.GetProperty(Hsl.Define.HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_EMAIL_LIST) as List<string>;
                    if (recentEmailList == null) recentEmailList = new List<string>();
                    // Adds the address only if no identical string is already present, and appends
                    // it at the end. Repeated saves of one address therefore keep a single entry.
                    if (recentEmailList.IndexOf(linkAddress) == -1) recentEmailList.Add(linkAddress);
                    // The list is stored back on every save, including when it was just created.
                    HslApp.Instance.AppProperty.SetProperty(Hsl.Define.HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_EMAIL_LIST, recentEmailList);
                }
                else
                {
                    List<string> recentWebList = HslApp.Instance.AppProperty.GetProperty(Hsl.Define.HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_WEB_LIST) as List<string>;
                    if (recentWebList == null) recentWebList = new List<string>();
                    if (recentWebList.IndexOf(linkAddress) == -1) recentWebList.Add(linkAddress);
                    HslApp.Instance.AppProperty.SetProperty(Hsl.Define.HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_WEB_LIST, recentWebList);
                }
            }
        }

        /// <summary>
        /// Dialog set id 0 is fixed here, while the engine set id comes from the actor's SetId.
        /// </summary>
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new HyperlinkDlgActor.HyperlinkDlgParameterSetConvert(0, this.SetId);
        }
    }

}
