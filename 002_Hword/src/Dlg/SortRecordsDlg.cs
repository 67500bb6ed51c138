/*
 * Lets the user pick up to three sort columns, each ascending or descending, and writes the choice
 * back into the dialog's parameter set. On init, each of the three combos gets a none entry
 * followed by the column names from the set. An ORDER BY clause in the set's query is then parsed
 * into m_column1..3 and m_asc1..3, and the matching combo entries and radios are selected. Slots
 * cascade: a slot's combo is enabled only after the slot above holds a column, and choosing none
 * pulls the lower slot up. The event handlers keep the m_ fields current, and OnOK copies them
 * into the set.
 */
using System; 

using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Controls;

namespace Hword.Dlg
{
    class SortRecordsDlg : Talretec.Office.Dlg.ParameterSetDlg
    {
        #region > [com] 초기화
        /// <summary>
        /// Item ids of the parameter set. The combo and Ascending ids are also the keys under which
        /// OnOK stores the result; the Dscending ids are not written there.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_COLUMN_NAMES = 0,
            IDC_QUERY = 1,
            IDC_COMBO_SortBy1 = 2, // 정렬기준
            IDC_RADIO_Ascending1 = 3, // 오름차순
            IDC_RADIO_Dscending1 = 4, // 내림차순
            IDC_COMBO_SortBy2 = 5, // 정렬기준
            IDC_RADIO_Ascending2 = 6, // 오름차순
            IDC_RADIO_Dscending2 = 7, // 내림차순
            IDC_COMBO_SortBy3 = 8, // 정렬기준
            IDC_RADIO_Ascending3 = 9, // 오름차순
            IDC_RADIO_Dscending3 = 10, // 내림차순
        }

        public enum SetId
        {
            Main        = 0,
        }
        #endregion

        /// <summary>
        /// Widgets looked up by InitContorl. They stay null until it runs, and because it returns
        /// at the first missing widget, any widget after that one also stays null.
        /// </summary>
        private Combo SortBy1 = null;
        private Combo SortBy2 = null;
        private Combo SortBy3 = null;
        private Talretec.Controls.Widgets.Radio Ascending1 = null;
        private Talretec.Controls.Widgets.Radio Dscending1 = null;
        private Talretec.Controls.Widgets.Radio Ascending2 = null;
        private Talretec.Controls.Widgets.Radio Dscending2 = null;
        private Talretec.Controls.Widgets.Radio Ascending3 = null;
        private Talretec.Controls.Widgets.Radio Dscending3 = null;
        /// <summary>
        /// Current choice per slot, kept in step by the handlers and read by OnOK: m_columnN is the
        /// selected column text and m_ascN is true for ascending.
        /// </summary>
        private string m_column1 = "";
        private string m_column2 = "";
        private string m_column3 = "";
        private bool m_asc1;
        private bool m_asc2;
        private bool m_asc3;

        public SortRecordsDlg(Engine engine) : base(engine, "hword_sort_records.xml")
        {
            // Every slot starts as ascending, so a slot that neither the query nor a radio changes
            // is stored as 1 by OnOK.
            m_asc1 = true;
            m_asc2 = true;
            m_asc3 = true;
        }

        bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            // Keeps teardown and base.Dispose from running a second time when Dispose is called
            // repeatedly.
            if (disposed == true)
                return;
            
            if (disposing) {
                // Dispose managed resources.
                UnregisterEvent();
            }

            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
        }
        
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Controls must be looked up and wired before the combos are filled and selected
            // below.
            InitContorl();
            int index;
            
            // Without a column-name array the combos get no entries, so there is nothing for the
            // lookups below to match.
            if (Set.ItemExist((int)ItemId.IDC_COLUMN_NAMES) == true)
            {
                TalretecParameterArray columnnames = Set.GetItemArray((int)ItemId.IDC_COLUMN_NAMES);
                string noneString = Engine.StringManager.GetString("IDS_GREETING_NONE", false);
                
                // Index 0 of each combo is the none entry, so column k of the array lands at index
                // k+1; this is why the handlers treat index 0 as clearing the slot.
                SortBy1.Add(new Data(noneString));
                SortBy2.Add(new Data(noneString));
                SortBy3.Add(new Data(noneString));

                int length = columnnames.GetCount();
                var columnname = "";
                for (int i = 0; i < length; ++i)
                {
                    columnname = columnnames.GetString(i);
                    SortBy1.Add(new Data(columnname));
                    SortBy2.Add(new Data(columnname));
                    SortBy3.Add(new Data(columnname));
                }
            }

            // m_column, m_asc 에 값을 지정
            ParseQuery();
            
            // A slot is preselected only when its parsed column is found in its combo. A hit also
            // enables the next slot's combo and this slot's radios, and sets the radio pair from
            // the parsed direction.
            index = SortBy1.FindString(m_column1);
            if (index != -1)
            {
                SortBy1.SelectedIndex = index;
                SortBy2.IsEnabled = true;
                Ascending1.IsEnabled = true;
                Dscending1.IsEnabled = true;
                Ascending1.IsChecked = m_asc1;
                Dscending1.IsChecked = !m_asc1;
            }
            
            index = SortBy2.FindString(m_column2);
            if (index != -1)
            {
                SortBy2.SelectedIndex = index;
                SortBy3.IsEnabled = true;
                Ascending2.IsEnabled = true;
                Dscending2.IsEnabled = true;
                Ascending2.IsChecked = m_asc2;
                Dscending2.IsChecked = !m_asc2;
            }
            
            index = SortBy3.FindString(m_column3);
            if (index != -1)
            {
                SortBy3.SelectedIndex = index;
                Ascending3.IsEnabled = true;
                Dscending3.IsEnabled = true;
                Ascending3.IsChecked = m_asc3;
                Dscending3.IsChecked = !m_asc3;
            }
        }

        void InitContorl()
        {
            // Setup order matters: each lookup that fails returns at once, so no widget after it
            // is found, wired or reset. Each combo starts with no selection, and slots 2 and 3 and
            // all radios start disabled until a column is chosen above them.
            SortBy1 = Find("IDC_COMBO_SortBy1", true) as Combo;
            if (SortBy1 == null)
                return;
            SortBy1.BindCommanding += new EventHandler(SortBy1_BindCommanding);
            SortBy1.SelectedIndex = -1;
            Ascending1 = Find("IDC_RADIO_Ascending1", true) as Talretec.Controls.Widgets.Radio;
            if (Ascending1 == null)
                return;
            Ascending1.BindCommanding += new EventHandler(Ascending1_BindCommanding);
            Ascending1.IsEnabled = false;
            Dscending1 = Find("IDC_RADIO_Descending1", true) as Talretec.Controls.Widgets.Radio;
            if (Dscending1 == null)
                return;
            Dscending1.IsEnabled = false;
            Dscending1.BindCommanding += new EventHandler(Dscending1_BindCommanding);

            SortBy2 = Find("IDC_COMBO_SortBy2", true) as Combo;
            if (SortBy2 == null)
                return;
            SortBy2.BindCommanding += new EventHandler(SortBy2_BindCommanding);
            SortBy2.SelectedIndex = -1;
            SortBy2.IsEnabled = false;
            Ascending2 = Find("IDC_RADIO_Ascending2", true) as Talretec.Controls.Widgets.Radio;
            if (Ascending2 == null)
                return;
            Ascending2.BindCommanding += new EventHandler(Ascending2_BindCommanding);
            Ascending2.IsEnabled = false;
            Dscending2 = Find("IDC_RADIO_Descending2", true) as Talretec.Controls.Widgets.Radio;
            if (Dscending2 == null)
                return;
            Dscending2.BindCommanding += new EventHandler(Dscending2_BindCommanding);
            Dscending2.IsEnabled = false;

            SortBy3 = Find("IDC_COMBO_SortBy3", true) as Combo;
            if (SortBy3 == null)
                return;
            SortBy3.BindCommanding += new EventHandler(SortBy3_BindCommanding);
            SortBy3.SelectedIndex = -1;
            SortBy3.IsEnabled = false;
            Ascending3 = Find("IDC_RADIO_Ascending3", true) as Talretec.Controls.Widgets.Radio;
            if (Ascending3 == null)
                return;
            Ascending3.BindCommanding += new EventHandler(Ascending3_BindCommanding);
            Ascending3.IsEnabled = false;
            Dscending3 = Find("IDC_RADIO_Descending3", true) as Talretec.Controls.Widgets.Radio;
            if (Dscending3 == null)
                return;
            Dscending3.BindCommanding += new EventHandler(Dscending3_BindCommanding);
            Dscending3.IsEnabled = false;

            // The clear-all button is optional; when it is absent, setup ends here with every sort
            // widget already wired.
            Button Clear = Find("IDC_ClearAll", true) as Button;
            if (Clear == null)
                return;
            Clear.BindCommanding += new EventHandler(ClearAll_BindCommanding);
        }

        /// <summary>
        /// Reads the ORDER BY part of the query item and fills the m_column and m_asc fields term
        /// by term, splitting on commas. Returns false when the query item is missing or a term
        /// fails FindOrder, and true otherwise, including when the query has no ORDER BY at all.
        /// Example: for the tail "`Name` ASC, `Age` DESC" the loop puts "`Name` ASC" into slot 1,
        /// and the text after the last comma, " `Age` DESC", goes to slot 2.
        /// </summary>
        bool ParseQuery()
        {
            if (Set.ItemExist((int)ItemId.IDC_QUERY) == true)
            {
                string query = Set.GetString((int)ItemId.IDC_QUERY);

                var where = query.IndexOf("ORDER BY");
                // Skips the 8 characters of "ORDER BY" plus one more character, so the tail starts
                // at the first term; this offset is used only when the keyword was found.
                var i = where + 8 + 1; // ORDER BY
                bool firstsort = false;     // m_column1, m_asc1의 설정이 완료되었는지?
                bool secondsort = false;    // m_column2, m_asc2의 설정이 완료되었는지?

                // ORDER BY기준이 없으면 종료
                if (where != -1)
                {
                    var tmp_query = query.Substring(i, query.Length - i);

                    where = 0;
                    // From here, where is the start of the search for the next comma and i is the
                    // start of the current term, both as offsets into tmp_query.
                    i = 0;

                    string sub = "";
                    string colum = "";
                    bool asc = false;
                    
                    // 2개이상
                    while ((where = tmp_query.IndexOf(",", where)) != -1)
                    {
                        // The term runs from i up to the comma; both offsets then move just past
                        // the comma, so the next search and the next term start there.
                        sub = tmp_query.Substring(i, where - i);
                        i = where = where + 1;
                        
                        if (FindOrder(sub, ref colum, ref asc))
                        {
                            // Only slots 1 and 2 are filled inside the loop, so with four or more
                            // terms each later term overwrites slot 2.
                            if (firstsort == false)
                            {
                                m_column1 = colum;
                                m_asc1 = asc;
                                firstsort = true;
                            }
                            else
                            {
                                m_column2 = colum;
                                m_asc2 = asc;
                                secondsort = true;
                            }
                        }
                        else // 값이 없으면
                        {
                            // A malformed term stops parsing, and slots already filled keep their
                            // values.
                            return false;
                        }
                    }

                    // 1개 (끝에 항목 하나가 더 있으므로)
                    sub = tmp_query.Substring(i, tmp_query.Length - i);
                    // The text after the last comma, or the whole tail when there is no comma,
                    // fills the first slot not yet set; this makes it slot 3 once both earlier
                    // slots are set.
                    if (FindOrder(sub, ref colum, ref asc) == true)
                    {
                        if (firstsort == false)
                        {
                            m_column1 = colum;
                            m_asc1 = asc;
                        }
                        else if (secondsort == false)
                        {
                            m_column2 = colum;
                            m_asc2 = asc;
                        }
                        else
                        {
                            m_column3 = colum;
                            m_asc3 = asc;
                        }
                    }
                    else // 값이 없으면
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Pulls the direction and the backquoted column name out of one term. ASC sets asc to
        /// true, otherwise DESC sets it to false, and the name is the text between the first two
        /// backquotes. The term is accepted when a keyword and a name are both found or both
        /// missing; in the second case colum and asc keep what they held before. Example: " `Age`
        /// DESC" gives colum Age and asc false, and returns true.
        /// </summary>
        bool FindOrder(string order, ref string colum, ref bool asc)
        {
            bool asc_desc = false; // ASC 또는 DESC가 있는지?
            bool backquote = false;// `가 있는지?

            if (order.IndexOf("ASC") != -1)
            {
                asc = true;
                asc_desc = true;
            }
            else if (order.IndexOf("DESC") != -1)
            {
                asc = false;
                asc_desc = true;
            }

            // Adding one makes firstpos 0 when there is no backquote, and the search from 0 then
            // gives lastpos -1, so no name is taken. With a single backquote lastpos is also -1.
            int firstpos = order.IndexOf('`') + 1;
            int lastpos = order.IndexOf('`', firstpos);
            if (firstpos != -1 && lastpos != -1 && firstpos < lastpos)
            {
                colum = order.Substring(firstpos, lastpos - firstpos);
                backquote = true;
            }

            if (asc_desc == backquote)
                return true;
            return false;
        }

        /// <summary>
        /// Handles a change in slot 1. Choosing the none entry (index 0) moves slot 2's column and
        /// radio states up into slot 1 and resets slot 2 to none. If slot 2 is empty, it instead
        /// clears slot 1, sets its radios to ascending and disables slot 2. Any other choice
        /// enables slot 1's radios and slot 2's combo. m_column1 is read from the combo's text
        /// after all these changes.
        /// </summary>
        void SortBy1_BindCommanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo == null)
                return;

            SortBy1.SelectedIndex = combo.SelectedIndex;
            
            if (SortBy1.SelectedIndex == 0)
            {
                if (SortBy2.SelectedIndex > 0) // SortBy2에 값이 있으면 1에 2값을 넣음
                {
                    SortBy1.SelectedIndex = SortBy2.SelectedIndex;
                    Ascending1.IsChecked = Ascending2.IsChecked;
                    Dscending1.IsChecked = Dscending2.IsChecked;
                    SortBy2.SelectedIndex = 0;
                }
                else
                {
                    SortBy1.SelectedIndex = -1;
                    Ascending1.IsEnabled = true;
                    Dscending1.IsEnabled = true;
                    Ascending1.IsChecked = true;
                    Dscending1.IsChecked = false;
                    SortBy2.IsEnabled = false;
                }
            }
            else
            {
                Ascending1.IsEnabled = true;
                Dscending1.IsEnabled = true;
                SortBy2.IsEnabled = true;
            }
            m_column1 = SortBy1.Text;
        }

        /// <summary>
        /// Same cascade one level down. Choosing none in slot 2 pulls slot 3 up; if slot 3 is
        /// empty, it clears slot 2, resets its radios to ascending and disables them and slot 3's
        /// combo.
        /// </summary>
        void SortBy2_BindCommanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo == null)
                return;

            SortBy2.SelectedIndex = combo.SelectedIndex;

            if (SortBy2.SelectedIndex == 0)
            {
                if (SortBy3.SelectedIndex > 0) // SortBy3에 값이 있으면 2에 3값을 넣음.
                {
                    SortBy2.SelectedIndex = SortBy3.SelectedIndex;
                    Ascending2.IsChecked = Ascending3.IsChecked;
                    Dscending2.IsChecked = Dscending3.IsChecked;
                    SortBy3.SelectedIndex = 0;
                }
                else
                {
                    SortBy2.SelectedIndex = -1;
                    Ascending2.IsChecked = true;
                    Dscending2.IsChecked = false;
                    Ascending2.IsEnabled = false;
                    Dscending2.IsEnabled = false;
                    SortBy3.IsEnabled = false;
                }
            }
            else
            {
                Ascending2.IsEnabled = true;
                Dscending2.IsEnabled = true;
                SortBy3.IsEnabled = true;
            }
            m_column2 = SortBy2.Text;
        }

        /// <summary>
        /// Slot 3 has no slot below it, so choosing none just clears it, resets its radios to
        /// ascending and disables them.
        /// </summary>
        void SortBy3_BindCommanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo == null)
                return;

            SortBy3.SelectedIndex = combo.SelectedIndex;

            if (SortBy3.SelectedIndex == 0)
            {
                SortBy3.SelectedIndex = -1;
                Ascending3.IsChecked = true;
                Dscending3.IsChecked = false;
                Ascending3.IsEnabled = false;
                Dscending3.IsEnabled = false;
            }
            else
            {
                Ascending3.IsEnabled = true;
                Dscending3.IsEnabled = true;
            }
            m_column3 = SortBy3.Text;
        }
                
        /// <summary>
        /// Each radio handler sets its slot's m_asc from its own checked state. An Ascending radio
        /// maps checked to true and unchecked to false, and a Dscending radio maps checked to false
        /// and unchecked to true.
        /// </summary>
        void Ascending1_BindCommanding(object sender, EventArgs e)
        {
            var radio = sender as Talretec.Controls.Widgets.Radio;
            if (radio.IsChecked == true)
            {
                m_asc1 = true;
            }
            else
            {
                m_asc1 = false;
            }
        }

        void Dscending1_BindCommanding(object sender, EventArgs e)
        {
            var radio = sender as Talretec.Controls.Widgets.Radio;
            if (radio.IsChecked == true)
            {
                m_asc1 = false;
            }
            else
            {
                m_asc1 = true;
            }
        }

        void Ascending2_BindCommanding(object sender, EventArgs e)
        {
            var radio = sender as Talretec.Controls.Widgets.Radio;
            if (radio.IsChecked == true)
            {
                m_asc2 = true;
            }
            else
            {
                m_asc2 = false;
            }
        }

        void Dscending2_BindCommanding(object sender, EventArgs e)
        {
            var radio = sender as Talretec.Controls.Widgets.Radio;
            if (radio.IsChecked == true)
            {
                m_asc2 = false;
            }
            else
            {
                m_asc2 = true;
            }
        }

        void Ascending3_BindCommanding(object sender, EventArgs e)
        {
            var radio = sender as Talretec.Controls.Widgets.Radio;
            if (radio.IsChecked == true)
            {
                m_asc3 = true;
            }
            else
            {
                m_asc3 = false;
            }
        }

        void Dscending3_BindCommanding(object sender, EventArgs e)
        {
            var radio = sender as Talretec.Controls.Widgets.Radio;
            if (radio.IsChecked == true)
            {
                m_asc3 = false;
            }
            else
            {
                m_asc3 = true;
            }
        }

        void ClearAll_BindCommanding(object sender, EventArgs e)
        {
            // Clearing reruns control setup, which resets selections and enabled states. It also
            // subscribes every handler again, so later events fire more than once. The stored
            // m_column and m_asc values are reset to their defaults.
            InitContorl();
            m_column1 = "";
            m_column2 = "";
            m_column3 = "";
            m_asc1 = true;
            m_asc2 = true;
            m_asc3 = true;
        }

        /// <summary>
        /// Stores the three column texts under the combo ids and each direction as an int under the
        /// Ascending ids, 1 for ascending and 0 for descending, before base.OnOK runs. Example:
        /// m_asc2 false writes 0 under IDC_RADIO_Ascending2 (6).
        /// </summary>
        protected override void OnOK()
        {
            Set.SetString((int)ItemId.IDC_COMBO_SortBy1, m_column1);
            Set.SetString((int)ItemId.IDC_COMBO_SortBy2, m_column2);
            Set.SetString((int)ItemId.IDC_COMBO_SortBy3, m_column3);
            Set.SetInt((int)ItemId.IDC_RADIO_Ascending1, (int)TalretecParameterType.HWPARAMETER_INT, (m_asc1 == true ? 1 : 0));
            Set.SetInt((int)ItemId.IDC_RADIO_Ascending2, (int)TalretecParameterType.HWPARAMETER_INT, (m_asc2 == true ? 1 : 0));
            Set.SetInt((int)ItemId.IDC_RADIO_Ascending3, (int)TalretecParameterType.HWPARAMETER_INT, (m_asc3 == true ? 1 : 0));
            base.OnOK();
        }
    }
}
