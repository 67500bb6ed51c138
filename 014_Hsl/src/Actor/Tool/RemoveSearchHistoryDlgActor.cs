/*
 * Dialog actor for clearing search history; its converter moves a list of query entries between
 * the engine set and the dialog set. ToDlgSet reads the engine array at key 40961 and copies each
 * element's query string and type into dialog element sets with id 1. Under the TalroTo option it
 * leaves out the entry at index 5. ToEngineSet builds new engine elements from the dialog array at
 * key 0 and stores them at engine key 40960, while dialog keys 4 and 5 go to engine keys 40965 and
 * 40966.
 */
using Hsl.Dlg;
using Talretec.Office.Dlg;

namespace Hsl.Actor.Tool
{
    class RemoveSearchHistoryDlgActor : HslDlgActor
    {
        public RemoveSearchHistoryDlgActor()
        {
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // The dialog set id is fixed at 0, and the engine set id is this actor's SetId.
            return new RemoveSearchHistoryDlgParameterSetConvert(0, SetId);
        }

        class RemoveSearchHistoryDlgParameterSetConvert : Talretec.Office.Dlg.IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;

            public RemoveSearchHistoryDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet dlgSet = new TalretecParameterSetModule.TalretecParameterSet(dlgSetId);//创建新的dlgset

                // Without this array the dialog set stays empty, including key 5, because the
                // SetInt at the end sits inside the same block.
                TalretecParameterSetModule.TalretecParameterArray engineParamSetArray = engineSet.GetItemArray(40961);
                if (engineParamSetArray != null)
                {
                    int engineParamSetArrayLength = engineParamSetArray.GetCount();
                    TalretecParameterSetModule.TalretecParameterArray dlgParamSetArray = new TalretecParameterSetModule.TalretecParameterArray(engineParamSetArrayLength);
                    // Under TalroTo the array is one slot shorter when engine entry 5 exists,
                    // because that entry is skipped below.
                    if (((Talretec.Controls.Framework)(HslApp.Framework)).IsOption("TalroTo") && engineParamSetArrayLength > 5)
                    {
                        dlgParamSetArray = new TalretecParameterSetModule.TalretecParameterArray(engineParamSetArrayLength - 1);
                    }
                    TalretecParameterSetModule.TalretecParameterSet engineParamSet = null;//这里创建engine ParameterSet 比如engineParamSet

                    int dlgArrayCount = 0;
                    // Example under TalroTo with 8 engine entries: the dialog array has 7 slots,
                    // and entries 0–4, 6 and 7 land in slots 0–6 through dlgArrayCount, which
                    // counts only copied entries. With 5 or fewer entries, i never reaches 5, so
                    // nothing is dropped.
                    for (int i = 0; i < engineParamSetArrayLength; ++i)
                    {
                        // IsOption is queried again on every iteration. It has to give the same
                        // answer as the check that sized the array, or the slot count and the
                        // copied entries disagree.
                        if (!((Talretec.Controls.Framework)(HslApp.Framework)).IsOption("TalroTo") || i != 5)
                        {
                            TalretecParameterSetModule.TalretecParameterSet dlgParamSet = new TalretecParameterSetModule.TalretecParameterSet(1);

                            engineParamSet = engineParamSetArray.GetItemSet(i);//engine parameter取出来了。
                            // The query string and type are each copied only when present, so an
                            // element can reach the dialog with neither set.
                            if (engineParamSet.ItemExist(40963))
                            {
                                string strQuery = engineParamSet.GetString(40963);
                                dlgParamSet.SetString(2, strQuery);
                            }
                            if (engineParamSet.ItemExist(40964))
                            {
                                int queryType = engineParamSet.GetInt(40964);
                                dlgParamSet.SetInt(3, 5, queryType);
                            }
                            dlgParamSetArray.SetItemSet(dlgArrayCount, dlgParamSet);
                            dlgArrayCount++;
                        }

                    }

                    dlgSet.SetItemArray(0, dlgParamSetArray);
                    dlgSet.SetInt(5, 5, engineSet.GetInt(40966));
                }
                return dlgSet;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                // No entry is skipped on the way back. Under TalroTo the engine gets one fewer
                // entry than it supplied when it supplied more than five.
                TalretecParameterSetModule.TalretecParameterSet engineSet = new TalretecParameterSetModule.TalretecParameterSet(engineSetId);//创建engine的成员变量SetID

                // Without a dialog array, engine key 40960 is not written, but keys 40965 and
                // 40966 are always written.
                TalretecParameterSetModule.TalretecParameterArray dlgParamSet = dlgSet.GetItemArray(0);
                if (dlgParamSet != null)
                {
                    TalretecParameterSetModule.TalretecParameterArray engineParamSetArray = new TalretecParameterSetModule.TalretecParameterArray(dlgParamSet.GetCount());
                    TalretecParameterSetModule.TalretecParameterSet engineParamSet = null;
                    for (int i = 0; i < dlgParamSet.GetCount(); ++i)
                    {
                        // Each element is a new set with id 40962; a string or type missing from
                        // the dialog element stays missing here.
                        TalretecParameterSetModule.TalretecParameterSet sParamSet = new TalretecParameterSetModule.TalretecParameterSet(40962);
                        engineParamSet = dlgParamSet.GetItemSet(i);//获取dlg的参数
                        if (engineParamSet.ItemExist(2))
                        {
                            string strQuery = engineParamSet.GetString(2);//图形库检索文字
                            sParamSet.SetString(40963, strQuery);
                        }
                        if (engineParamSet.ItemExist(3))
                        {
                            int queryType = engineParamSet.GetInt(3);//图形库检索类型
                            sParamSet.SetInt(40964, 5, queryType);
                        }

                        engineParamSetArray.SetItemSet(i, sParamSet);
                    }
                    engineSet.SetItemArray(40960, engineParamSetArray);
                }
                engineSet.SetInt(40965, 5, dlgSet.GetInt(4));//最后检索位置
                engineSet.SetInt(40966, 5, dlgSet.GetInt(5));//每次不入力的状态
                return engineSet;
            }
        }
    }
}
