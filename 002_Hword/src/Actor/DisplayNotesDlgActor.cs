/*
 * Drives the footnote/endnote display dialog. The dialog pops up only when engine item 513 exists
 * and is nonzero; otherwise the command finishes as OK with no UI. Dialog item 0 maps both ways to
 * engine item 523 and starts at 0. Before the engine runs, the single area choice held in 523 is
 * split into two flags, 523 and 524, and exactly one of them is set to 1.
 */
using Talretec.Office.Dlg;

namespace Hword.Actor
{


    using HwpDlg = global::Hword.Dlg;

    /// <summary>
    /// 각주/미주 대화상자 보이기/감추기의 액터
    /// </summary>
	internal class DisplayNotesDlgActor : HwordDlgActor
    {
        protected override int OnPopup(ref TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            // A missing item 513 and a value of 0 both skip the dialog. In that case the engine
            // set is left as it came in.
            if (engineSet.ItemExist(513) && engineSet.GetUInt(513) != 0)
                return base.OnPopup(ref engineSet);

            return (int)HwordResult.OK;
        }

        /// <summary>
        /// DlgActor의 ParameterSetConvert를 생성하여 반환한다.
        /// </summary>
        /// <returns>DlgActor ParameterSetConvert객체</returns>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            converter.Add(0, 6, 523, 6, false, ParameterSetConverter.ConvertDir.Both);

            return converter;
        }


        /// <summary>
        /// 액터의 Dlg의 파라미터셋을 초기화한다.
        /// </summary>
        /// <param name="dlgSet">Dlg의 파라미터셋</param>
        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            dlgSet.SetUInt(0, 6, 0);
        }

        /// <summary>
        /// Dlg의 파라미터셋을 Engine에 넘기기 전에 처리해야할 일들을 한다.
        /// </summary>
        /// <param name="engineSet">컨트롤엔진 엔진셋</param>
        protected override void OnUpdateEngineSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            // Item 523 is reused: it comes in as an area choice and goes out as a flag. ENDNOTE
            // gives 523 = 0 and 524 = 1. FOOTNOTE and any unknown value give 523 = 1 and 524 = 0.
            switch ((HwpDlg.DisplayNotesDlg.Area)engineSet.GetUInt(523))
            {
                case HwpDlg.DisplayNotesDlg.Area.ENDNOTE:
                    engineSet.SetUInt(523, 6, 0);
                    engineSet.SetUInt(524, 6, 1);
                    break;
                case HwpDlg.DisplayNotesDlg.Area.FOOTNOTE:
                default:
                    engineSet.SetUInt(523, 6, 1);
                    engineSet.SetUInt(524, 6, 0);
                    break;
            }
        }
    }
}
