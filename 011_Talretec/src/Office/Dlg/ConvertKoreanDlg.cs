using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Options of the Hanja-to-Hangul conversion of the selection: whether Hanja become their
    /// Hangul reading, whether the initial-sound rule of older readings is applied, whether
    /// foreign (non-Korean) Hanja are converted, and how the result is combined with the original
    /// (Hangul only, Hangul(Hanja), Hanja(Hangul)). Each option is a check or combo named after
    /// its item and bound to it.
    /// </summary>
    public class ConvertKoreanDlg : ParameterSetDlg
    {
        /// <summary>
        /// Items of the conversion's set, shared with <see cref="ConvertKoreanSubDlg"/>.
        /// </summary>
        public enum ItemId
        {
            /// <summary>1: convert Hanja to their Hangul reading.</summary>
            IDC_EnableRtub = 0,

            /// <summary>1: read Hanja by their former (initial-sound) reading.</summary>
            IDC_IsFormerjanji = 1,

            /// <summary>1: also convert Hanja outside the Korean set.</summary>
            IDC_IsForeign = 2,

            /// <summary>How the reading is combined with the Hanja (<see cref="KanjiCombi"/>).</summary>
            IDC_KanjiCombi = 3,

            /// <summary>The candidate readings of the current Hanja (array of texts).</summary>
            IDC_ArrayKanja = 4,

            /// <summary>The character being converted (text).</summary>
            IDC_CurHangul = 5,

            /// <summary>The reading chosen (text), written on OK.</summary>
            IDC_SelectedKanja = 6
        }

        /// <summary>Values of <see cref="ItemId.IDC_KanjiCombi"/>.</summary>
        public enum KanjiCombi
        {
            /// <summary>The reading replaces the Hanja.</summary>
            None = 0,

            /// <summary>Reading, then the Hanja in parentheses.</summary>
            HangulHanja = 1,

            /// <summary>Hanja, then the reading in parentheses.</summary>
            HanjaHangul = 2
        }

        private static readonly string[] KanjiCombiCaptions = { "한글", "한글(漢字)", "漢字(한글)" };

        public ConvertKoreanDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_convert_korean_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                return;
            }

            Binder.BindCheck(Find(ItemId.IDC_EnableRtub.ToString(), true) as ITalretecCheckable, Set, (long)ItemId.IDC_EnableRtub, true);
            Binder.BindCheck(Find(ItemId.IDC_IsFormerjanji.ToString(), true) as ITalretecCheckable, Set, (long)ItemId.IDC_IsFormerjanji, false);
            Binder.BindCheck(Find(ItemId.IDC_IsForeign.ToString(), true) as ITalretecCheckable, Set, (long)ItemId.IDC_IsForeign, false);

            Combo combi = Find(ItemId.IDC_KanjiCombi.ToString(), true) as Combo;
            if (combi != null)
            {
                combi.Clear();
                foreach (string caption in KanjiCombiCaptions)
                {
                    combi.Add(new Talretec.Controls.Data(caption));
                }
                if (!Set.ItemExist((long)ItemId.IDC_KanjiCombi))
                {
                    Set.SetInt((long)ItemId.IDC_KanjiCombi, (int)KanjiCombi.None);
                }
                Binder.BindSelect(combi, Set, (long)ItemId.IDC_KanjiCombi, (long)TalretecParameterSetModule.TalretecTypeEnum.Int);
            }
        }
    }
}
