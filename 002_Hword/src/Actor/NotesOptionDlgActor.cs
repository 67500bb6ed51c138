/*
 * Maps seven dialog items of the footnote/endnote shape dialog to engine items in both directions.
 * Before the engine runs, it replaces engine item 522 with an apply-to value. Item 522 first holds
 * an index into the array stored at item 521, and the set at that index supplies its own item 522,
 * which is written back as an int.
 */
using Talretec.Office.Dlg;

namespace Hword.Actor
{


    using HwpDlg = global::Hword.Dlg;

    /// <summary>
    /// 각주/미주 모양 대화상자 액터
    /// </summary>
	internal class NotesOptionDlgActor : HwordDlgActor
    {
        /// <summary>
        /// DlgActor의 ParameterSetConvert를 생성하여 반환한다.
        /// </summary>
        /// <returns>DlgActor ParameterSetConvert객체</returns>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            converter.Add(0, 2, 512, 2, false, ParameterSetConverter.ConvertDir.Both);
            converter.Add(3, 1, 519, 1, false, ParameterSetConverter.ConvertDir.Both);
            converter.Add(6, 8, 522, 8, false, ParameterSetConverter.ConvertDir.Both);
            // Engine item 521 is the one read back as an array of sets when the engine set is
            // updated.
            converter.Add(7, 32769, 521, 32769, false, ParameterSetConverter.ConvertDir.Both);
            converter.Add(8, 6, 515, 6, false, ParameterSetConverter.ConvertDir.Both);
            converter.Add(9, 6, 516, 6, false, ParameterSetConverter.ConvertDir.Both);
            converter.Add(10, 6, 520, 6, false, ParameterSetConverter.ConvertDir.Both);

            return converter;
        }

        /// <summary>
        /// Dlg의 파라미터셋을 Engine에 넘기기 전에 처리해야할 일들을 한다.
        /// </summary>
        /// <param name="engineSet">컨트롤엔진 엔진셋</param>
        protected override void OnUpdateEngineSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            if (engineSet.ItemExist(522) == true)
            {
                // Item 522 holds an index into the array here, not a final value.
                int index = engineSet.GetInt(522);  // 식별자

                if (engineSet.ItemExist(521))
                {
                    TalretecParameterSetModule.TalretecParameterArray applyCD = engineSet.GetItemArray(521);
                    // For example, 522 = 2 picks the third set in the array, and that set's 522
                    // value replaces the index. Without item 521, the index stays in 522
                    // unchanged.
                    TalretecParameterSetModule.TalretecParameterSet set = applyCD.GetItemSet(index);
                    HwpDlg.NotesOptionDlg.ApplyTo applyValue = (HwpDlg.NotesOptionDlg.ApplyTo)set.GetUInt(522);
                    engineSet.SetInt(522, 4, (int)applyValue);

                    set.Dispose();
                    set = null;
                }
            }
        }
    }
}
