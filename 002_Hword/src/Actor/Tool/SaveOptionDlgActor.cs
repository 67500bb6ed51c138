/*
 * Connects the save-options dialog to the engine through a custom converter instead of the
 * table-driven one. The engine keeps these options in a nested set stored under item 513. ToDlgSet
 * unpacks whichever of that set's entries exist into flat dialog items 0–7, and ToEngineSet packs
 * any dialog items present into a fresh nested 513 set. OnInit and OnExecute wrap the base
 * versions, and OnExecute reports true whatever the base returns.
 */
using System.Text;
using System.Windows;
using Hword.Dlg;

namespace Hword.Actor.Tool
{
	/// <summary>
	/// 文档操作、系统操作Tab页的Dlg处理Actor
	/// 
	/// 所有的Dlg都会有一个Actor.
	/// 此Actor用于处理Dlg的行为
	/// 在实例化Dlg时,会自动同时初始化此Actor
	/// Dlg接收到事件时,会将事件传递给此Actor处理
	/// 因此,如果Dlg中的按钮在单击时,不是调用此类中相应的函数的话需要相关注掉.
	/// </summary>
	[HwordActorType(HwordActorType.Dlg)]
	internal class SaveOptionDlgActor : HwordDlgActor
	{

		#region HwordDlgActor成员

        protected override Talretec.Office.Dlg.IParameterSetConverter
            OnCreateParameterSetConverter()
        {
            // The explicit cast throws InvalidCastException if the dialog is some other non-null
            // type.
            return new SaveOptionParameterSetConvert(0, this.SetId, (SaveOptionDlg)this.Dlg);
        }

        protected override bool OnInit(HwordCommand command)
        {
            bool isinit = this.IsInit;
            // A failed base initialization is passed straight through as false.
            if (false == base.OnInit(command))
            {
                return false;
            }

            return true;
        }
		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
		{
            // The base result is discarded, so the command always reports success.
            base.OnExecute(set);
            return true;
		}
		#endregion

        /// <summary>
        /// 自动保存的ParameterSetConvert
        /// </summary>
        private class SaveOptionParameterSetConvert : Talretec.Office.Dlg.IParameterSetConverter
        {
            /// <summary>
            /// These hold the ids of the dialog set to create and of the engine set to return; they
            /// stay -1 until the constructor assigns them.
            /// </summary>
            private int dlgSetId = -1;
            private int engineSetId = -1;
            /// <summary>
            /// Dialog handed in by the actor; the conversion methods here read only the sets.
            /// </summary>
            private SaveOptionDlg dlg = null;

            //是否定时自动保存，是:1;  否:0
            const int DLGID_CHECK_AUTO_SAVE = 0;

            //保存文档存储路径
            const int DLGID_TEXT_AUTO_SAVE_PATH = 1;

            //多大容量保存一次
            const int DLGID_CHECK_IF_AUTO_SAVE_BY_SIZE = 2;

            //每写入多少M自动保存
            const int DLGID_EDIT_AUTO_SAVE_SIZE = 3;
            //提示升级
            const int DLGID_CHECK_FILE_UPGRADE = 4;
            //按字典优先顺序选择数据源
            const int DLGID_CHECK_CHOOSE_DICTIONARY = 5;
            //使用百度翻译的时候，超过多少字符后单击取消时选择放弃使用百度翻译
            const int DLGID_EDIT_MAX_WORD_COUNT = 6;
            //启用百度翻译后多长时间后使用百度翻译之前再次回复该语句，不再提示
            const int DLGID_EDIT_SEND_AGAIN_REPLY_CANCLE_TIME = 7;
            public SaveOptionParameterSetConvert(int dlgSetId, int engineSetId, SaveOptionDlg dlg)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
                this.dlg = dlg;

            }
            /// <summary>
            /// Builds a new dialog set. If engine item 513 is missing, the set comes back empty.
            /// Inside 513, each entry is copied only when present, so a missing engine value leaves
            /// its dialog item unset rather than zero. Engine entries 0, 12, 1, 2, 3, 4, 11 and 5
            /// become dialog items 0 to 7 in that order.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet dlgSet =
                   new TalretecParameterSetModule.TalretecParameterSet(dlgSetId);
                // Everything lives inside the nested 513 set; the outer engine set carries no
                // option values of its own.
                if (engineSet.ItemExist(513))
                {
                    TalretecParameterSetModule.TalretecParameterSet autoSaveAttribSet =
                        engineSet.GetItemSet(513);
                    if (autoSaveAttribSet.ItemExist(0))
                    {
                        dlgSet.SetInt(DLGID_CHECK_AUTO_SAVE,
                            5,
                            autoSaveAttribSet.GetInt(0));
                    }
                    // Entry 12 holds the save path as a string and becomes dialog item 1.
                    if (autoSaveAttribSet.ItemExist(12))
                    {
                        dlgSet.SetString(DLGID_TEXT_AUTO_SAVE_PATH, autoSaveAttribSet.GetString(12));
                    }
                    if (autoSaveAttribSet.ItemExist(1))
                    {
                        dlgSet.SetInt(DLGID_CHECK_IF_AUTO_SAVE_BY_SIZE,
                            5,
                            autoSaveAttribSet.GetInt(1));
                    }
                    if (autoSaveAttribSet.ItemExist(2))
                    {
                        dlgSet.SetInt(DLGID_EDIT_AUTO_SAVE_SIZE,
                            5,
                            autoSaveAttribSet.GetInt(2));
                    }

                    if (autoSaveAttribSet.ItemExist(3))
                    {
                        dlgSet.SetInt(DLGID_CHECK_FILE_UPGRADE,
                            5,
                            autoSaveAttribSet.GetInt(3));
                    }

                    if (autoSaveAttribSet.ItemExist(4))
                    {
                        dlgSet.SetInt(DLGID_CHECK_CHOOSE_DICTIONARY,
                            5,
                            autoSaveAttribSet.GetInt(4));
                    }

                    // Entry 11 feeds dialog item 6 while entry 5 feeds item 7, so engine ids and
                    // dialog ids run in different orders.
                    if (autoSaveAttribSet.ItemExist(11))
                    {
                        dlgSet.SetInt(DLGID_EDIT_MAX_WORD_COUNT,
                            5,
                            autoSaveAttribSet.GetInt(11));
                    }

                    // Entry 5 is read and stored as a string, not an int, unlike the other numeric
                    // options.
                    if (autoSaveAttribSet.ItemExist(5))
                    {
                        dlgSet.SetString(DLGID_EDIT_SEND_AGAIN_REPLY_CANCLE_TIME, autoSaveAttribSet.GetString(5));
                    }

                    // The nested set returned by GetItemSet is disposed once its values are
                    // copied.
                    autoSaveAttribSet.Dispose();
                    autoSaveAttribSet = null;
                }
                return dlgSet;
            }

            /// <summary>
            /// Creates the outer engine set and an empty nested set with id 513. The nested set is
            /// attached under its own id, then filled from whichever dialog items exist. Absent
            /// dialog items leave the matching engine entry unset, so the mapping is the exact
            /// reverse of ToDlgSet.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet retset =
                   new TalretecParameterSetModule.TalretecParameterSet(engineSetId) as TalretecParameterSetModule.TalretecParameterSet;
                TalretecParameterSetModule.TalretecParameterSet autoSaveAttribSet = new TalretecParameterSetModule.TalretecParameterSet(513);
                // The nested set is attached before any entry is written to it.
                retset.SetItemSet(autoSaveAttribSet.GetSetID(), autoSaveAttribSet);

                if (dlgSet.ItemExist(DLGID_CHECK_AUTO_SAVE))
                {
                    // Example: a dialog item 0 of 1 becomes entry 0 with value 1 and type code 5
                    // inside set 513.
                    int btemp = dlgSet.GetInt(DLGID_CHECK_AUTO_SAVE);
                    autoSaveAttribSet.SetInt(0,
                        5, btemp);
                }
                if (dlgSet.ItemExist(DLGID_TEXT_AUTO_SAVE_PATH))
                {
                    string dir = dlgSet.GetString(DLGID_TEXT_AUTO_SAVE_PATH);
                    autoSaveAttribSet.SetString(12, dir);
                }
                if (dlgSet.ItemExist(DLGID_CHECK_IF_AUTO_SAVE_BY_SIZE))
                {
                    int autoSaveBySize = dlgSet.GetInt(DLGID_CHECK_IF_AUTO_SAVE_BY_SIZE);
                    autoSaveAttribSet.SetInt(1,
                        5, autoSaveBySize);
                }
                if (dlgSet.ItemExist(DLGID_EDIT_AUTO_SAVE_SIZE))
                {
                    int itemp = dlgSet.GetInt(DLGID_EDIT_AUTO_SAVE_SIZE);
                    autoSaveAttribSet.SetInt(2,
                        5, itemp);
                }
                if (dlgSet.ItemExist(DLGID_CHECK_FILE_UPGRADE))
                {
                    int itemp = dlgSet.GetInt(DLGID_CHECK_FILE_UPGRADE);
                    autoSaveAttribSet.SetInt(3,
                        5, itemp);
                }
                if (dlgSet.ItemExist(DLGID_CHECK_CHOOSE_DICTIONARY))
                {
                    int itemp = dlgSet.GetInt(DLGID_CHECK_CHOOSE_DICTIONARY);
                    autoSaveAttribSet.SetInt(4,
                        5, itemp);
                }
                if (dlgSet.ItemExist(DLGID_EDIT_MAX_WORD_COUNT))
                {
                    int itemp = dlgSet.GetInt(DLGID_EDIT_MAX_WORD_COUNT);
                    autoSaveAttribSet.SetInt(11,
                        5, itemp);
                }
                // Dialog item 7 is moved as a string into entry 5, matching how ToDlgSet read it.
                if (dlgSet.ItemExist(DLGID_EDIT_SEND_AGAIN_REPLY_CANCLE_TIME))
                {
                    string text = dlgSet.GetString(DLGID_EDIT_SEND_AGAIN_REPLY_CANCLE_TIME);
                    autoSaveAttribSet.SetString(5, text);
                }
                // autoSaveAttribSet is disposed after it has been attached to retset and before
                // retset is returned.
                autoSaveAttribSet.Dispose();
                autoSaveAttribSet = null;

                // The caller receives the outer set built with engineSetId.
                return retset;
            }
 
        }
	}
}
