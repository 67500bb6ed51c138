/*
 * Connects the combine-characters dialog to the engine by translating four values between engine
 * and dialog parameter sets: the combined text, an enclosing character, a character size and an
 * enclose index. OnCreateParameterSetConverter supplies the converter. OnInit subscribes the
 * dialog's ToEngineSet event to a private method that forwards to it. ToDlgSet fills the dialog
 * side from whichever engine items exist, and ToEngineSet writes all four back.
 */
using TalretecParameterSetModule;
using Talretec.Office.Dlg;
using Hword.Dlg;
using HwordDefine;
using HwordDefine.DlgDef;

namespace Hword.Actor.Format
{
    /// <summary>
    /// 合并字符Actor
    /// </summary>
    class CombineCharDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Dialog-side sets get id 0, and engine-side sets carry this actor's SetId.
            return new CombineCharDlgParameterSetConvert(0,
              SetId);
        }

        /// <summary>
        /// 对话框初始操作
        /// </summary>
        /// <param name="command">命令执行的入口参数</param>
        /// <returns>初始化成功标志</returns>
        protected override bool OnInit(HwordCommand command)
        {
            // The base result is returned as is. The CombineCharDlg cast and the event
            // subscription follow base initialization in either case.
            bool result = base.OnInit(command);
            ((CombineCharDlg)(Dlg)).ToEngineSet += ToEngineSet;
            return result;
        }

        /// <summary>
        /// 引擎参数转换
        /// </summary>
        /// <param name="set">对话框需要转换的参数</param>
        /// <returns>转换后的引擎参数</returns>
        private TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            // Without a converter, the dialog receives null instead of an engine set.
            if (ParameterSetConverter != null)
            {
                return ParameterSetConverter.ToEngineSet(dlgSet);
            }
            return null;
        }


        /// <summary>
        /// 引擎参数和对话框参数的转化
        /// </summary>
        /// <returns>引擎参数和对话框参数的转化完成返回true</returns>
        private class CombineCharDlgParameterSetConvert : IParameterSetConverter
        {
            /// <summary>
            /// Ids stamped on the sets this converter creates: dlgSetId on ToDlgSet's output and
            /// engineSetId on ToEngineSet's output.
            /// </summary>
            private int dlgSetId;
            private int engineSetId;

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="dlgSetId">对话框参数id</param>
            /// <param name="engineSetId">引擎参数id</param>
            public CombineCharDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet dlgSet =
                new TalretecParameterSetModule.TalretecParameterSet(dlgSetId);

                // Each engine item is optional. A missing string becomes an empty string and a
                // missing number becomes 0, so the dialog set always receives all four entries.
                string signle = "";
                if (engineSet.ItemExist(PsID.ID_TP2In1SingleReplace))
                {
                    signle = engineSet.GetString(PsID.ID_TP2In1SingleReplace);
                }

                dlgSet.SetString(HWordDlgCombineCharDef.c_TextEncloseChar, signle);

                string combineText = "";
                if (engineSet.ItemExist(PsID.ID_TP2In1MutipleReplace))
                {
                    combineText = engineSet.GetString(PsID.ID_TP2In1MutipleReplace);
                }

                dlgSet.SetString(HWordDlgCombineCharDef.c_TextCombineString, combineText);

                // The size defaults to 0 when the engine has no ID_Tv2OfCharSize item.
                float size = 0;
                if (engineSet.ItemExist(PsID.ID_Tv2OfCharSize))
                {
                    size = engineSet.GetFloat(PsID.ID_Tv2OfCharSize);
                }
                dlgSet.SetFloat(HWordDlgCombineCharDef.c_TextCharSize, 10, size);

                // The enclose index is read through GetUInt and written with SetUInt, keeping it
                // in the unsigned form on both sides.
                int charType = 0;
                if (engineSet.ItemExist(PsID.ID_Tv2CharType))
                {
                    charType = engineSet.GetUInt(PsID.ID_Tv2CharType); ;
                }
                dlgSet.SetUInt(HWordDlgCombineCharDef.c_TextEncloseIndex, 9, charType);

                return dlgSet;
            }

            /// <summary>
            /// 转换为引擎参数
            /// </summary>
            /// <param name="dlgSet"></param>
            /// <returns></returns>
            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                // Unlike ToDlgSet, all four dialog items are read without ItemExist checks, and
                // all four engine items are written.
                TalretecParameterSetModule.TalretecParameterSet engineSet =
                new TalretecParameterSetModule.TalretecParameterSet(engineSetId);
                engineSet.SetString(PsID.ID_TP2In1MutipleReplace,
                    dlgSet.GetString(HWordDlgCombineCharDef.c_TextCombineString));
                engineSet.SetFloat(PsID.ID_Tv2OfCharSize, 10,
                    dlgSet.GetFloat(HWordDlgCombineCharDef.c_TextCharSize));
                engineSet.SetString(PsID.ID_TP2In1SingleReplace,
                    dlgSet.GetString(HWordDlgCombineCharDef.c_TextEncloseChar));
                // The enclose index goes under the literal item 515, not under ID_Tv2CharType,
                // which is where ToDlgSet read it from.
                engineSet.SetUInt(515, 6,
                    dlgSet.GetUInt(HWordDlgCombineCharDef.c_TextEncloseIndex));
                return engineSet;
            }
        }
    }

}
