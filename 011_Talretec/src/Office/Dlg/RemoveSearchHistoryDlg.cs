using System.Collections.Generic;
using System.Linq;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Removes entries of the clipart search history: lists the searches (item 0, an array of sets
    /// holding the query text in item 2 and its kind in item 3), removes the selected ones or all,
    /// and on OK writes the remaining entries back to item 0. Item 5 is the "do not keep searches"
    /// option.
    /// </summary>
    public class RemoveSearchHistoryDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            /// <summary>The history (array of entry sets).</summary>
            IDC_HistoryList = 0,

            /// <summary>In an entry set: the query text.</summary>
            EntryQuery = 2,

            /// <summary>In an entry set: the kind of query.</summary>
            EntryQueryType = 3,

            /// <summary>The position of the last search in the history.</summary>
            LastPosition = 4,

            /// <summary>1: searches are not kept.</summary>
            IDC_NoHistory = 5
        }

        private readonly List<TalretecParameterSet> entries = new List<TalretecParameterSet>();
        private List list;
        private bool changed;

        public RemoveSearchHistoryDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_remove_search_history_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                Set = new TalretecParameterSet();
            }

            entries.Clear();
            TalretecParameterArray history = Set.GetItemArray((long)ItemId.IDC_HistoryList);
            if (history != null)
            {
                for (int i = 0; i < history.GetCount(); ++i)
                {
                    TalretecParameterSet entry = history.GetItemSet(i);
                    if (entry != null)
                    {
                        entries.Add(entry);
                    }
                }
            }

            list = Find("IDC_HistoryList", true) as List;
            FillList();

            Button remove = Find("IDC_Remove", true) as Button;
            if (remove != null)
            {
                remove.Commanding += (sender, e) => RemoveAt(list == null ? new int[0] : list.SelectedIndexes);
            }

            Button removeAll = Find("IDC_RemoveAll", true) as Button;
            if (removeAll != null)
            {
                removeAll.Commanding += (sender, e) => RemoveAt(Enumerable.Range(0, entries.Count));
            }

            Binder.BindCheck(Find("IDC_NoHistory", true) as ITalretecCheckable, Set, (long)ItemId.IDC_NoHistory, false);
        }

        protected override void OnOK()
        {
            if (changed)
            {
                Set.SetItemArray((long)ItemId.IDC_HistoryList, ToArray(entries));
                Set.SetInt((long)ItemId.LastPosition, (long)TalretecTypeEnum.Int64, 0);
            }

            base.OnOK();
        }

        private void RemoveAt(IEnumerable<int> positions)
        {
            HashSet<int> removed = new HashSet<int>(positions);
            List<TalretecParameterSet> kept = entries.Where((entry, i) => !removed.Contains(i)).ToList();
            if (kept.Count != entries.Count)
            {
                entries.Clear();
                entries.AddRange(kept);
                changed = true;
                FillList();
            }
        }

        private void FillList()
        {
            if (list == null)
            {
                return;
            }

            list.Clear();
            foreach (TalretecParameterSet entry in entries)
            {
                list.Add(new Talretec.Controls.Data(entry.GetString((long)ItemId.EntryQuery)));
            }
        }

        private static TalretecParameterArray ToArray(List<TalretecParameterSet> sets)
        {
            TalretecParameterArray array = new TalretecParameterArray(sets.Count);
            for (int i = 0; i < sets.Count; ++i)
            {
                array.SetItemSet(i, sets[i]);
            }
            return array;
        }
    }
}
