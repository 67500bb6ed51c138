/*
 * Converts tab-stop settings between an engine parameter set and the tab dialog's set. Two
 * top-level integers and the stop count are copied. The tabs themselves travel as an array of
 * child sets, one per stop, each holding a position, an alignment kind and a leader style. The
 * only translated value is the heavy leader: the dialog holds it as LEAD_UPDOTS and the engine as
 * TABLEADER_HEAVY. This actor overrides only OnCreateParameterSetConverter.
 */
using TalretecParameterSetModule;
using Talretec.Office.Dlg;
using HwordDefine;
using HwordDefine.DlgDef;

namespace Hword.Actor.Format
{
    class TabConfigDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Dialog-side sets get id 0, and engine-side sets carry this actor's SetId.
            return new TabConfigDlgParameterSetConverter(0, SetId);
        }

        private class TabConfigDlgParameterSetConverter : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;
            public TabConfigDlgParameterSetConverter(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet dlgSet =
               new TalretecParameterSetModule.TalretecParameterSet(dlgSetId);
                // Item 518 is read with no ItemExist check and stored as dialog item 6. Item 517
                // below reaches dialog item 5 only when present.
                int change = engineSet.GetInt(518);
                dlgSet.SetInt(6, TalretecParameterSet.HWORDPARAM, change);

                int defaultTabValue;
                if (engineSet.ItemExist(517))
                {
                    defaultTabValue = engineSet.GetInt(517);
                    dlgSet.SetInt(5, TalretecParameterSet.HWORDPARAM,
                                defaultTabValue);
                }

                // The stop count is copied as is. It only decides whether the array is read at
                // all; the loop sizes itself from the array's own GetCount.
                int count = engineSet.GetInt(PsID.ID_TAB_COUNT);
                dlgSet.SetInt(HWordDlgTabDef.c_taboldTabStopsTotal, TalretecParameterSet.HWORDPARAM,
                            count);

                if (count > 0)
                {
                    TalretecParameterSetModule.TalretecParameterArray setArray =
                        engineSet.GetItemArray(PsID.ID_TABARRAY);
                    // A positive count with no engine array leaves the dialog with a count but no
                    // c_TabItem entry.
                    if (setArray != null)
                    {
                        int childCount = setArray.GetCount();
                        TalretecParameterSetModule.TalretecParameterArray dlgParaArray =
                            new TalretecParameterSetModule.TalretecParameterArray(childCount);

                        for (int i = 0; i < childCount; i++)
                        {
                            TalretecParameterSetModule.TalretecParameterSet childSet =
                                setArray.GetItemSet(i);
                            // Each child dialog set is created with e_NullSet as its id, then
                            // filled with position and alignment copied raw.
                            TalretecParameterSetModule.TalretecParameterSet childDlgSet =
                                new TalretecParameterSetModule.TalretecParameterSet(
                                HWordDlgTabDef.e_NullSet);
                            childDlgSet.SetInt(HWordDlgTabDef.c_tabItemPos,
                                        TalretecParameterSet.HWORDPARAM,
                                        childSet.GetInt(PsID.ID_TAB_POS));

                            childDlgSet.SetInt(HWordDlgTabDef.c_tabItemAlign,
                                        TalretecParameterSet.HWORDPARAM,
                                        childSet.GetInt(PsID.ID_TAB_KIND));

                            // A heavy leader becomes LEAD_UPDOTS in the dialog. Every other leader
                            // value is passed through numerically unchanged.
                            if (childSet.GetInt(PsID.ID_TAB_LEADER) ==
                                (int)HwordCoreDef.TABLEADER.TABLEADER_HEAVY)
                            {
                                childDlgSet.SetInt(HWordDlgTabDef.c_tabItemLead,
                                        TalretecParameterSet.HWORDPARAM,
                                        (int)Hword.Dlg.TabConfigDlg.leadID.LEAD_UPDOTS);
                            }
                            else
                            {
                                childDlgSet.SetInt(HWordDlgTabDef.c_tabItemLead,
                                       TalretecParameterSet.HWORDPARAM,
                                       childSet.GetInt(PsID.ID_TAB_LEADER));
                            }
                            // The child set is disposed and its local cleared right after
                            // SetItemSet at index i, once per iteration. The whole array is
                            // treated the same way after SetItemArray.
                            dlgParaArray.SetItemSet(i, childDlgSet);
                            childDlgSet.Dispose();
                            childDlgSet = null;
                        }


                        dlgSet.SetItemArray(HWordDlgTabDef.c_TabItem, dlgParaArray);
                        dlgParaArray.Dispose();
                        dlgParaArray = null;
                    }
                }
                return dlgSet;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet engineSet =
                new TalretecParameterSetModule.TalretecParameterSet(engineSetId);
                // Unlike ToDlgSet, both top-level items and the count are written without checking
                // that the dialog holds them.
                engineSet.SetInt(518, TalretecParameterSet.HWORDPARAM,
                           dlgSet.GetInt(6));
                engineSet.SetInt(517, TalretecParameterSet.HWORDPARAM,
                           dlgSet.GetInt(5));
                engineSet.SetInt(PsID.ID_TAB_COUNT, TalretecParameterSet.HWORDPARAM,
                           dlgSet.GetInt(HWordDlgTabDef.c_taboldTabStopsTotal));
                // A dialog without c_TabItem still yields an engine set whose ID_TABARRAY is an
                // empty array.
                if (dlgSet.ItemExist(HWordDlgTabDef.c_TabItem))
                {
                    TalretecParameterSetModule.TalretecParameterArray dlgSetArray =
                       dlgSet.GetItemArray(HWordDlgTabDef.c_TabItem);
                    // If c_TabItem exists but yields a null array, no ID_TABARRAY item is written
                    // at all.
                    if (dlgSetArray != null)
                    {
                        int childCount = dlgSetArray.GetCount();
                        TalretecParameterSetModule.TalretecParameterArray engineArray =
                           new TalretecParameterSetModule.TalretecParameterArray(childCount);

                        for (int i = 0; i < childCount; i++)
                        {
                            TalretecParameterSetModule.TalretecParameterSet dlgChildItem =
                                dlgSetArray.GetItemSet(i);
                            // Null children are skipped. Slot i of the engine array is left unset,
                            // and later items keep their indices.
                            if (dlgChildItem != null)
                            {
                                // Engine child sets use ID_TABARRAYITEM as their set id.
                                TalretecParameterSetModule.TalretecParameterSet engineChildItem =
                               new TalretecParameterSetModule.TalretecParameterSet(
                                    PsID.ID_TABARRAYITEM);

                                int item = dlgChildItem.GetInt(HWordDlgTabDef.c_tabItemPos);
                                engineChildItem.SetInt(PsID.ID_TAB_POS,
                                                TalretecParameterSet.HWORDPARAM, item);

                                item = dlgChildItem.GetInt(HWordDlgTabDef.c_tabItemAlign);
                                engineChildItem.SetInt(PsID.ID_TAB_KIND,
                                                TalretecParameterSet.HWORDPARAM, item);

                                item = dlgChildItem.GetInt(HWordDlgTabDef.c_tabItemLead);
                                // Reverses ToDlgSet's leader mapping: LEAD_UPDOTS becomes
                                // TABLEADER_HEAVY, and any other value is copied.
                                if (item == (int)Hword.Dlg.TabConfigDlg.leadID.LEAD_UPDOTS)
                                {
                                    engineChildItem.SetInt(PsID.ID_TAB_LEADER,
                                                TalretecParameterSet.HWORDPARAM,
                                                (int)HwordCoreDef.TABLEADER.TABLEADER_HEAVY);
                                }
                                else
                                {
                                    engineChildItem.SetInt(PsID.ID_TAB_LEADER,
                                                TalretecParameterSet.HWORDPARAM,
                                                item);
                                }
                                // As in ToDlgSet, the child set and later the array are disposed
                                // and cleared right after being stored.
                                engineArray.SetItemSet(i, engineChildItem);
                                engineChildItem.Dispose();
                                engineChildItem = null;
                            }
                        }
                        engineSet.SetItemArray(PsID.ID_TABARRAY, engineArray);
                        engineArray.Dispose();
                        engineArray = null;
                    }
                }
                else
                {
                    engineSet.SetItemArray(PsID.ID_TABARRAY,
                       new TalretecParameterSetModule.TalretecParameterArray(0));
                }
                return engineSet;
            }
        }
        /// <summary>
        /// 整列方式
        /// </summary>
        public enum alignID
        {
            /// <summary>
            /// 左对齐
            /// </summary>
            ALIGN_LEFT = 0,
            /// <summary>
            /// 居中对齐
            /// </summary>
            ALIGN_CENTER = 1,
            /// <summary>
            /// 右对齐
            /// </summary>
            ALIGN_RIGHT = 2,
            /// <summary>
            /// 小数点对齐
            /// </summary>
            ALIGN_DECIMAL = 3,
            /// <summary>
            /// 竖线对齐
            /// </summary>
            ALIGN_BAR = 4,
            /// <summary>
            /// 数量
            /// </summary>
            ALIGN_COUNT = 5
        }
        /// <summary>
        /// 引导线样式
        /// </summary>
        public enum leadID
        {
            /// <summary>
            /// 无
            /// </summary>
            LEAD_NONE = 0,
            /// <summary>
            /// 点
            /// </summary>
            LEAD_DOTS = 1,
            /// <summary>
            /// 虚线
            /// </summary>
            LEAD_HYPHENS,
            /// <summary>
            /// 下划线
            /// </summary>
            LEAD_UNDERLINE,
            /// <summary>
            /// 上点
            /// </summary>
            LEAD_UPDOTS,
            /// <summary>
            /// 数量
            /// </summary>
            LEAD_COUNT
        }
    }
}
