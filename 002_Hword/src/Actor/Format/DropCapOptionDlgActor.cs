/*
 * Translates drop-cap settings between dialog and engine with a hand-written converter. The engine
 * keeps one position code under 512, while the dialog uses three flags in items 0 to 2. ToDlgSet
 * defaults every absent engine item, and ToEngineSet folds the flags back into a single code.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hword.Dlg;

namespace Hword.Actor.Format
{
    /// <summary>
    /// 首字下沉参数
    /// </summary>    
    internal class DropCapOptionDlgActor : HwordDlgActor
    {
        #region IWordDlgContainer members

        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new DropCapOptionDlgParameterSetConvert(0, SetId);
        }

        #endregion

        /// <summary>
        /// 对话框参数集与引擎参数集的转换
        /// </summary>
        private class DropCapOptionDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;
            public DropCapOptionDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet result = new TalretecParameterSet(dlgSetId);
                int MouldDropType = -1;
                // A missing item 512 leaves the code at -1, which clears all three flags; codes 0,
                // 1 and 2 each set exactly one flag.
                if(engineSet.ItemExist(512))
                    MouldDropType = engineSet.GetInt(512);

                // 位置类型
                result.SetInt(0, 2, (MouldDropType != 0)? 0 : 1);
                result.SetInt(1, 2, (MouldDropType == 1) ? 1 : 0);
                result.SetInt(2, 2,  (MouldDropType == 2)? 1 : 0);

                // 下沉行数
                int downCapByLines = 0;
                if (engineSet.ItemExist(513))
                    downCapByLines = engineSet.GetInt(513);
                // A line count of 0, or a missing item 513, shows as 3 lines.
                result.SetInt(3, 3, (downCapByLines == 0) ? 3 : downCapByLines);

                // 距正文距离
                float distText = 0;
                if (engineSet.ItemExist(514))
                    distText = engineSet.GetFloat(514);
                // The distance is 0 when item 514 is absent.
                result.SetFloat(4, (float)10, (float)distText);

                return result;
            }
        
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                // Flag 0 wins over flag 1, and when neither is set the code is 2 whatever flag 2
                // holds. So an engine code of -1 round-trips as 2.
                TalretecParameterSet result = new TalretecParameterSet(engineSetId);

                // 是否下沉
                if (dlgSet.GetInt(0) == 1)
                    result.SetInt(512, 3, 0);
                else if (dlgSet.GetInt(1) == 1)
                    result.SetInt(512, 3, 1);
                else
                    result.SetInt(512, 3, 2);

                // Line count and distance pass through with no range check.
                result.SetInt(513, 3, dlgSet.GetInt(3));
                result.SetFloat(514, 10, dlgSet.GetFloat(4));
                return result;
            }
        }
    }
}
