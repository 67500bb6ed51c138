/*
 * Lets the user pick one reading from the parameter set's reading array and writes the pick back
 * on OK. OnInitDialog fills the list widget from the array and preselects the first entry. OnOK
 * reads the array again, so the written string comes from the set and only the selected position
 * comes from the list.
 */
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// During a Hanja-to-Hangul conversion, asks which reading a Hanja with several readings
    /// takes: shows the character (IDC_CurHangul) and its readings (IDC_ArrayKanja), and on OK
    /// writes the chosen reading to IDC_SelectedKanja (the first one when none is chosen).
    /// </summary>
    public class ConvertKoreanSubDlg : ParameterSetDlg
    {
        /// <summary>
        /// Kept from OnInitDialog so OnOK can read the selection; it stays null when the layout has
        /// no such list.
        /// </summary>
        private List readings;

        public ConvertKoreanSubDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_convert_korean_sub_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                // Without a set, the label and the list are left as the layout defines them.
                return;
            }

            Label current = Find("IDC_CurHangul", true) as Label;
            if (current != null)
            {
                current.Caption = Set.GetString((long)ConvertKoreanDlg.ItemId.IDC_CurHangul);
            }

            readings = Find("IDC_ArrayKanja", true) as List;
            if (readings != null)
            {
                readings.Clear();
                foreach (string reading in GetReadings(Set))
                {
                    readings.Add(new Talretec.Controls.Data(reading));
                }
                if (readings.Count > 0)
                {
                    readings.SelectedIndex = 0;
                }
            }
        }

        protected override void OnOK()
        {
            if (Set != null)
            {
                string[] all = GetReadings(Set);
                int index = readings == null ? 0 : readings.SelectedIndex;
                // A missing list or an out-of-range selection, such as -1, falls back to the first
                // reading.
                if (index < 0 || index >= all.Length)
                {
                    index = 0;
                }
                // With no readings at all nothing is written, so the item keeps whatever value it
                // had.
                if (all.Length > 0)
                {
                    Set.SetString((long)ConvertKoreanDlg.ItemId.IDC_SelectedKanja, all[index]);
                }
            }

            base.OnOK();
        }

        private static string[] GetReadings(TalretecParameterSet set)
        {
            TalretecParameterArray array = set == null ? null : set.GetItemArray((long)ConvertKoreanDlg.ItemId.IDC_ArrayKanja);
            // A null set and a null array both give an empty array, which the callers treat as
            // having no readings.
            if (array == null)
            {
                return new string[0];
            }

            string[] result = new string[array.GetCount()];
            for (int i = 0; i < result.Length; ++i)
            {
                result[i] = array.GetString(i);
            }
            return result;
        }
    }
}
