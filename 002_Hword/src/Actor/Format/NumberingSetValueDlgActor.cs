/*
 * Converts the start-value dialog's set to and from the engine set with a small hand-written
 * converter. Toward the dialog, item 0 is reset to 0 and engine item 513 becomes dialog item 1.
 * Toward the engine, dialog item 1 goes back to 513.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hword.Dlg;
using Hword.Util;

namespace Hword.Actor.Format
{
    /// <summary>
    /// 设置起始编号
    /// </summary>
    internal class NumberingSetValueDlgActor : HwordDlgActor
    {
        #region IWordDlgContainer members

        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {            
            return new NumberingSetValueDlgParameterSetConvert(0, SetId);
        }

        #endregion

        /// <summary>
        /// 对话框参数集与引擎参数集的转换
        /// </summary>
        private class NumberingSetValueDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;
            public NumberingSetValueDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet result = new TalretecParameterSet(dlgSetId);
                result.SetInt(0, 5, 0);
                int key = 513;
                if (engineSet.ItemExist(key))
                {
                    int value = engineSet.GetInt(key);
                    // Negative engine values show as 1, so -5 becomes 1, while 0 passes through.
                    // When item 513 is absent, dialog item 1 is not set at all.
                    if (value < 0)
                    {
                        value = 1;
                    }
                    result.SetInt(1, 5, value);
                }
                return result;
            }
        
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet result = new TalretecParameterSet(engineSetId);
                // There is no range check on the way back, so 0 or a negative value reaches the
                // engine unchanged.
                int addType = dlgSet.GetInt(1);
                result.SetInt(513, 5, addType);
                return result;
            }
        }
    }
}
