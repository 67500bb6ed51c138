/*
 * Converts the fit-text dialog's values to and from the engine set. Toward the dialog it copies
 * width, spacing and a marker and adds a fixed upper bound. Toward the engine only the width goes
 * back.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hword.Dlg;

namespace Hword.Actor.Format
{
    /// <summary>
    /// 调整字间距
    /// </summary>
    internal class FitTextDlgActor : HwordDlgActor
    {
        #region IWordDlgContainer members

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new FitTextDlgParameterSetConvert(0, SetId);
        }

        #endregion

        /// <summary>
        /// 对话框参数集与引擎参数集的转换
        /// </summary>
        private class FitTextDlgParameterSetConvert : IParameterSetConverter
        {
            /// <summary>
            /// Sent to the dialog as item 3 by ToDlgSet; ToEngineSet does not read it back.
            /// </summary>
            private const float TWIP_MAX_VALUE = 31635f;

            private int dlgSetId;
            private int engineSetId;
            public FitTextDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                // Width and spacing are read as integers from engine items 512 and 513 and stored
                // as floats in dialog items 0 and 2.
                TalretecParameterSet result = new TalretecParameterSet(dlgSetId);

                // 字宽
                float valueWidth = engineSet.GetInt(512);
                result.SetFloat(0, (float)10, valueWidth);

                // 间距
                float valueSpace = engineSet.GetInt(513);
                result.SetFloat(2, (float)10, valueSpace);

                // 取最大值
                result.SetFloat(3, (float)10, (float)TWIP_MAX_VALUE);

                // 选中标记
                int valueMark = (int)engineSet.GetUInt(514);
                // The marker from engine item 514 is read unsigned and lands in dialog item 1.
                result.SetInt(1, 6, (int)valueMark);                      
                return result;
            }

            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet result = new TalretecParameterSet(engineSetId);

                // 字宽
                int valueWidth = (int)dlgSet.GetFloat(0);
                // The float width is truncated toward zero, so 12.7 becomes 12. Spacing and the
                // marker are not written to the engine set.
                result.SetInt(512, 5, valueWidth);

                return result;
            }
        }
    }    
}
