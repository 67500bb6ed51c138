/*
 * Converts the macro security value between the dialog's set and the engine's set. Dialog item 0
 * and engine item 16384 carry the same number, and it is copied in either direction only when the
 * source holds it.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Hsl.Dlg;
using TalretecParameterSetModule;

namespace Hsl.Actor.Tool
{
    class MacroSecurityDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // The dialog side uses set id 0 and the engine side uses this actor's SetId.
            return new MacroSecurityDlgParameterSetConvert(0, SetId);
        }

        class MacroSecurityDlgParameterSetConvert : IParameterSetConverter 
        {
            //매크로 보안 다이얼로그 멤버변수 ID
            int _dlgSetId;

            //엔진에서 사용되는 매크로 보안 멤버변수 ID
            int _engineSetId;

            /// <summary>
            /// Keeps both set ids so each conversion can create its target set fresh.
            /// </summary>
            public MacroSecurityDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                _dlgSetId = dlgSetId;
                _engineSetId = engineSetId;
            }

            /// <summary>
            /// If engine item 16384 is missing, an empty dialog set is returned rather than a
            /// failure.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet retVal = new TalretecParameterSet(_dlgSetId);
                
                if (retVal == null)
                    return retVal;

                //엔진셋의 id를 인자로 읽을 수 있나 확인 / 확인후 다이얼로그가 읽는 셋에 파라미터 전달
                if (engineSet.ItemExist(16384) == true)
                    retVal.SetUInt(0, 8, engineSet.GetUInt(16384));

                return retVal;
            }

            /// <summary>
            /// Mirrors ToDlgSet; for example, dialog item 0 = 2 becomes engine item 16384 = 2, and
            /// a missing item 0 yields an empty engine set.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                //엔진에 넘겨줄 최종 멤버 변수
                TalretecParameterSet retVal = new TalretecParameterSet(_engineSetId);

                if (retVal == null)
                    return retVal;

                if (dlgSet.ItemExist(0) == true)
                    retVal.SetUInt(16384, 8, dlgSet.GetUInt(0));

                return retVal;
            }
        }
    }
}
