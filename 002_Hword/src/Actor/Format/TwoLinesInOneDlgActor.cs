/*
 * Converts the two-lines-in-one dialog's set to and from the engine and hooks the dialog's
 * ToEngineSet event to that converter. The engine keeps text, an applied flag and one code under
 * key 513. The dialog splits that code into a 0 or 1 flag in item 1 and a list index in item 2, so
 * each direction rebuilds one form from the other.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hword.Dlg;

namespace Hword.Actor.Format
{
    /// <summary>
    /// 双行合一
    /// </summary>    
    internal class TwoLinesInOneDlgActor : HwordDlgActor
    {            
        #region IWordDlgContainer members

        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new TwoLinesInOneDlgParameterSetConvert(0, SetId);
        }

        protected override bool OnInit(HwordCommand command)
        {
            bool rt = base.OnInit(command);
            ((TwoLinesInOneDlg)Dlg).ToEngineSet += new System.Func<TalretecParameterSet, TalretecParameterSet>(ToEngineSet);
            return rt;
        }

        #endregion
        /// <summary>
        /// Null is returned when no converter exists.
        /// </summary>
        private TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            if (ParameterSetConverter != null)
            {
                return ParameterSetConverter.ToEngineSet(dlgSet);
            }
            return null;
        }

        /// <summary>
        /// 对话框参数集与引擎参数集的转换
        /// </summary>
        private class TwoLinesInOneDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;
            public TwoLinesInOneDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet result = new TalretecParameterSet(dlgSetId);
                // Missing engine items default to empty text and 0.
                string twoLinesText = "";
                if (engineSet.ItemExist(514))
                    twoLinesText = engineSet.GetString(514);
                result.SetString(0, twoLinesText);

                int isApplied = 0;
                if (engineSet.ItemExist(512))
                    isApplied = engineSet.GetInt(512);
                result.SetInt(3, 5, isApplied);

                int bracketCode = 0;
                if (engineSet.ItemExist(513))
                    bracketCode = engineSet.GetInt(513);
                // This raw write to item 2 is always replaced by one of the two branches below.
                result.SetInt(2, 5, bracketCode);
                // Engine values 2 to 5 mark the option as on and become list indexes 0 to 3, e.g.
                // engine 3 gives dialog item 2 = 1; anything else, including a missing item, turns
                // it off with index 0.
                if((bracketCode >= 2) && (bracketCode <= 5))
                {
                    result.SetInt(1, 5, 1);
                    result.SetInt(2, 5, bracketCode - 2);
                }
                else
                {
                    result.SetInt(1, 5, 0);
                    result.SetInt(2, 5, 0);
                }
                return result;
            }
        
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet result = new TalretecParameterSet(engineSetId);

                string twoLinesText = dlgSet.GetString(0);
                result.SetString(514, twoLinesText);

                // When the applied flag is 0, key 513 becomes 0. When it is set, a clear item 1
                // gives 1 and a set one gives the index plus 2, so index 3 gives 5. Engine code 1
                // therefore shows as flag 0 and index 0, and returns as 1 only while applied is
                // set.
                int isApplied = dlgSet.GetInt(3);
                result.SetInt(512, 5, isApplied);
                if (isApplied != 0)
                {
                    int isCombine = dlgSet.GetInt(1);
                    if (isCombine != 0)
                    {
                        int bracketIndex = dlgSet.GetInt(2);
                        result.SetInt(513, 5, bracketIndex + 2);
                    }
                    else
                    {
                        result.SetInt(513, 5, 1);                        
                    }
                }
                else
                {
                    result.SetInt(513, 5, 0);
                }
                return result;
            }
        }
    }
}
