/*
 * Maps numbering styles between dialog list positions and engine style codes, and converts the
 * numbering-style dialog's set. NumberingUtils builds an ordered list of key and engine-code pairs
 * in its static constructor; its length depends on the TalroTo option. Positions in that list are
 * what the dialog stores. The actor's converter turns engine keys 512 to 515 into dialog items 0,
 * 2, 3 and 4 and back. ShowFontDialog edits the nested set in item 4 through the FontDlg command.
 */
using System.Collections.Generic;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hword.Dlg;
using Hword.Util;

namespace Hword.Actor.Format
{
    /// <summary>
    /// 编号设置
    /// </summary>
    internal sealed class NumberingUtils
    {
        /// <summary>
        /// Lookups use list position and Value; Key is never read by the methods here.
        /// </summary>
        public static List<KeyValuePair<int, int>> NumberStyleValueList { get; private set; }
        /// <summary>
        /// As a static constructor this runs once, on first use of the type, so later changes to
        /// the option do not rebuild the list.
        /// </summary>
        static NumberingUtils()
        {
            NumberStyleValueList = new List<KeyValuePair<int, int>>();
            NumberStyleValueList.Add(new KeyValuePair<int, int>(0, 60));                      
            NumberStyleValueList.Add(new KeyValuePair<int, int>(1, 0));
            NumberStyleValueList.Add(new KeyValuePair<int, int>(2, 14));
            NumberStyleValueList.Add(new KeyValuePair<int, int>(3, 1));
            NumberStyleValueList.Add(new KeyValuePair<int, int>(4, 2));
            NumberStyleValueList.Add(new KeyValuePair<int, int>(5, 3));
            NumberStyleValueList.Add(new KeyValuePair<int, int>(6, 4));
            NumberStyleValueList.Add(new KeyValuePair<int, int>(7, 5));
            NumberStyleValueList.Add(new KeyValuePair<int, int>(8, 6));
            NumberStyleValueList.Add(new KeyValuePair<int, int>(9, 7));
            NumberStyleValueList.Add(new KeyValuePair<int, int>(10, 10));
            NumberStyleValueList.Add(new KeyValuePair<int, int>(11, 18));
            // Entries 12 to 15 are left out under the TalroTo option, so entry 16 then sits at
            // position 12 and the positions no longer match the keys.
            if (!((Talretec.Controls.Framework)HwordApp.Framework).IsOption("TalroTo"))
            {
                NumberStyleValueList.Add(new KeyValuePair<int, int>(12, 24));
                NumberStyleValueList.Add(new KeyValuePair<int, int>(13, 25));
                NumberStyleValueList.Add(new KeyValuePair<int, int>(14, 42));
                NumberStyleValueList.Add(new KeyValuePair<int, int>(15, 43));
            }
            NumberStyleValueList.Add(new KeyValuePair<int, int>(16, 9));
        }
        public static int GetNumberStyleIndex(int value)
        {
            // A linear search returns the first position whose engine code equals value, so code
            // 14 gives 2; an unknown code gives -1.
            int NumberStyleCount = NumberStyleValueList.Count;
            for(int i = 0; i < NumberStyleCount; ++i)
            {
                if (NumberStyleValueList[i].Value == value)
                    return i;
            }
            return -1;
        }
        public static int GetNumberStyleValue(int index)
        {
            int NumberStyleCount = NumberStyleValueList.Count;
            // Out-of-range positions give -1. For example, position 13 gives 25 with all 17
            // entries, but -1 under TalroTo, where only 13 remain.
            if((index >= 0) && (index < NumberStyleCount))
            {
                return NumberStyleValueList[index].Value;
            }
            return -1;
        }
    }

    /// <summary>
    /// 文本层级列表编号
    /// </summary>
    internal class NumberingStyleDlgActor : HwordDlgActor
    {
        #region IWordDlgContainer members

        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new ParaNumberDlgParameterSetConvert(0, SetId);
        }
        protected override bool OnInit(HwordCommand command)
        {
            // The base result is returned whatever the two hookups do.
            bool rt = base.OnInit(command);
            ((ParaNumberStyleDlg)Dlg).ToEngineSet += new System.Func<TalretecParameterSet, TalretecParameterSet>(ToEngineSet);
            ((ParaNumberStyleDlg)Dlg).ShowFontDialog += new ParaNumberStyleDlg.ShowFontDialogDelegator(ShowFontDialog);
            return rt;
        }

        #endregion
        private TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            if (ParameterSetConverter != null)
            {
                return ParameterSetConverter.ToEngineSet(dlgSet);
            }
            return null;
        }

        private bool ShowFontDialog(ref TalretecParameterSet dlgSet)
        {
            HwordCommand hwordCommand = (HwordCommand)HwordApp.CommandManager.GetCommand("FontDlg");
            TalretecParameterSet fontDlgInputSet;
            // This follows the same flow as the bullet dialog. The set under item 4, or a new set
            // with id 1, goes to FontDlg; only a non-null result is stored back under item 4 and
            // returns true.
            if (dlgSet.ItemExist(4))
            {
                fontDlgInputSet = dlgSet.GetItemSet(4);
            }
            else
            {
                fontDlgInputSet = new TalretecParameterSet(1);//创建一个默认的参数集
            }

            TalretecParameterSet fontDlgOutputSet = HwordParameterSetUtil.ShowDialog(hwordCommand, fontDlgInputSet);
            if (fontDlgOutputSet != null)
            {
                dlgSet.SetItemSet(4, fontDlgOutputSet);
                fontDlgOutputSet.Dispose();
                fontDlgOutputSet = null;
                return true;
            }
            return false;
        }

        private class ParaNumberDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;
            public ParaNumberDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet result = new TalretecParameterSet(dlgSetId);

                // Every engine item is optional here; a missing one leaves its dialog item unset
                // rather than defaulted.
                int key = 512;
                if (engineSet.ItemExist(key))
                {
                    int value = engineSet.GetInt(key);
                    int intOption = NumberingUtils.GetNumberStyleIndex(value);
                    // An engine style missing from the list, for example one dropped under
                    // TalroTo, is shown as the first entry.
                    if (intOption == -1)
                        intOption = 0;
                    result.SetInt(0, 5, intOption);
                }

                key = 513;
                if (engineSet.ItemExist(key))
                {
                    string strSuffix = engineSet.GetString(key);
                    result.SetString(2, strSuffix);
                }

                key = 514;
                if (engineSet.ItemExist(key))
                {
                    int intValue = engineSet.GetInt(key);
                    // Negative engine values are clamped to 0, so -2 shows as 0.
                    result.SetInt(3, 5, (intValue >= 0) ? intValue : 0);
                }

                key = 515;
                if (engineSet.ItemExist(key))
                {
                    // The nested set under engine key 515 becomes dialog item 4, the set that
                    // ShowFontDialog later edits.
                    result.SetItemSet(4, engineSet.GetItemSet(key));
                }

                return result;
            }

            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet result = new TalretecParameterSet(engineSetId);
                // The dialog position is turned back into an engine code. A position outside the
                // list yields -1, which is written to key 512 as is.
                int intValue = dlgSet.GetInt(0);
                int value = NumberingUtils.GetNumberStyleValue(intValue);
                result.SetInt(512, 5, value);
                string text = dlgSet.GetString(2);
                result.SetString(513, text);
                int intValueAlign = dlgSet.GetInt(3);
                result.SetInt(514, 5, intValueAlign);
                // Item 4 is read with no ItemExist check. The fetched set is disposed after it has
                // been stored under key 515.
                TalretecParameterSet parameterSet = dlgSet.GetItemSet(4);
                result.SetItemSet(515, parameterSet);
                parameterSet.Dispose();
                parameterSet = null;
                return result;
            }
        }
    }
}
