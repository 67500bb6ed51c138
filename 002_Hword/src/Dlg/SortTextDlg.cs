/*
 * Sort dialog over a parameter set. ItemId values key each widget's stored value, and the _Content
 * items hold string arrays that fill the sort-key combos. Initialization fills and binds the
 * widgets, attaches handlers, then sets enable states from the selection type reported by the
 * active frame's marker. Changing the first or second sort key only recomputes enable states. When
 * the header-row radio raises Commanding, the set instead round-trips through ToEngineSet, the
 * marker's GetSortInfo and ToDlgSet; Set is then replaced, every widget is refilled, key
 * selections are reset and enable states are recomputed.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using System;

namespace Hword.Dlg
{
    public class SortTextDlg : ParameterSetDlg
    {
        public enum SetId : int
        {
            Main = 0,
        }

        /// <summary>
        /// Keys 0 to 16 hold widget values, and keys 17 to 22 hold combo item lists, one per SortBy
        /// and SortNext combo. DefaultEnable reads 23, 24 and 26 to decide enable states, and none
        /// of 23 to 26 is bound to a widget here.
        /// </summary>
        public enum ItemId : int
        {
            None					= -1,
            IDC_COMBO_SortBy1		= 0,
            IDC_COMBO_SortType1		= 1,
            IDC_COMBO_SortNext1		= 2,
            IDC_RADIO_Ascending1	= 3,

            IDC_COMBO_SortBy2		= 4,
            IDC_COMBO_SortType2		= 5,
            IDC_COMBO_SortNext2		= 6,
            IDC_RADIO_Ascending2	= 7,

            IDC_COMBO_SortBy3		= 8,
            IDC_COMBO_SortType3		= 9,
            IDC_COMBO_SortNext3		= 10,
            IDC_RADIO_Ascending3	= 11,

            IDC_RADIO_HeaderRow		= 12,
            IDC_RADIO_Tab			= 13,
            IDC_EDIT_Others			= 14,
            IDC_CHECK_SortColumnOnly = 15,
            IDC_CHECK_CaseSensitive = 16,

            IDC_COMBO_SortBy1_Content		= 17,
            IDC_COMBO_SortNext1_Content		= 18,

            IDC_COMBO_SortBy2_Content		= 19,
            IDC_COMBO_SortNext2_Content		= 20,

            IDC_COMBO_SortBy3_Content		= 21,
            IDC_COMBO_SortNext3_Content		= 22,

            IDC_RADIO_FixedHeaderRow		= 23,
            IDC_CHECK_FixedSortColumnOnly	= 24,
            IDC_COMBO_SortText_Language		= 25,
            IDC_Paragraph_Count				= 26,
        }

        public const int SEPARATOR_TAB = 0;
        public const int SEPARATOR_COMMA = 1;
        public const int SEPARATOR_ETC = 2;

        private bool disposed;

        /// <summary>
        /// These are converters supplied by the owner: one turns the dialog set into engine form
        /// and the other turns it back. DefaultAction invokes both without a null check, so each
        /// must have a subscriber before the header-row radio fires.
        /// </summary>
        public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;
        public event Func<TalretecParameterSet, TalretecParameterSet> ToDlgSet;

        public SortTextDlg(Engine engine)
            : base(engine, "hword_sort_text_dlg.xml")  
        {
        }

        /// <summary>
        /// Repeat calls return at the flag. Handlers are released only on the disposing path,
        /// before the base class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();
            }
            base.Dispose(disposing);

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            ToEngineSet.Dispose();
            ToDlgSet.Dispose();
        }

        /// <summary>
        /// Returns the caption at index, or null when the named combo is missing or empty; the
        /// index is handed to GetItemAt unchanged.
        /// </summary>
        public string GetComboItem(string componentName, int index)
        {
            Combo combo = Find(componentName, true) as Combo;
            if (combo != null)
            {
                if (combo.Count != 0)
                {
                    return combo.GetItemAt(index).Caption;
                }
            }
            return null;
        }

        /// <summary>
        /// Order matters here: widgets are filled and bound before DefaultEnable reads their
        /// selected indexes.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
            InitComponentEvent();

            DefaultEnable();
        }

        /// <summary>
        /// Each SortBy and SortNext combo is cleared before refilling, which keeps entries from
        /// doubling when DefaultAction calls this again. A missing _Content item leaves the combo
        /// empty. SortType combos and Ascending radios keep their own items and are only bound.
        /// </summary>
        private void InitComponent()
        {
            Combo combo = Find("IDC_COMBO_SortBy1", true) as Combo;
            if (combo != null)
            {
                combo.Clear();

                // For example, a three-string SortBy1_Content array gives the combo three entries
                // in array order before the selection is bound to IDC_COMBO_SortBy1.
                if (this.Set.ItemExist((int)ItemId.IDC_COMBO_SortBy1_Content))
                {
                    TalretecParameterArray par = this.Set.GetItemArray((int)ItemId.IDC_COMBO_SortBy1_Content);
                    for (int i = 0; i < par.GetCount(); i++)
                    {
                        combo.Add(new Talretec.Controls.Data(par.GetString(i)));
                    }
                }
                Binder.BindSelect(combo, this.Set, (int)ItemId.IDC_COMBO_SortBy1, 5);
            }

            combo = Find("IDC_COMBO_SortType1", true) as Combo;
            if (combo != null)
            {
                Binder.BindSelect(combo, this.Set, (int)ItemId.IDC_COMBO_SortType1, 5);
            }

            combo = Find("IDC_COMBO_SortNext1", true) as Combo;
            if (combo != null)
            {
                combo.Clear();

                if (this.Set.ItemExist((int)ItemId.IDC_COMBO_SortNext1_Content))
                {
                    TalretecParameterArray par = this.Set.GetItemArray((int)ItemId.IDC_COMBO_SortNext1_Content);
                    for (int i = 0; i < par.GetCount(); i++)
                    {
                        combo.Add(new Talretec.Controls.Data(par.GetString(i)));
                    }
                }
                Binder.BindSelect(combo, this.Set, (int)ItemId.IDC_COMBO_SortNext1, 5);
            }

            Radio radio = Find("IDC_RADIO_Ascending1", true) as Radio;
            if (radio != null)
            {
                Binder.BindSelect(radio, this.Set, (int)ItemId.IDC_RADIO_Ascending1, 5);
            }

            combo = Find("IDC_COMBO_SortBy2", true) as Combo;
            if (combo != null)
            {
                combo.Clear();

                if (this.Set.ItemExist((int)ItemId.IDC_COMBO_SortBy2_Content))
                {
                    TalretecParameterArray par = this.Set.GetItemArray((int)ItemId.IDC_COMBO_SortBy2_Content);
                    for (int i = 0; i < par.GetCount(); i++)
                    {
                        combo.Add(new Talretec.Controls.Data(par.GetString(i)));
                    }
                }
                Binder.BindSelect(combo, this.Set, (int)ItemId.IDC_COMBO_SortBy2, 5);
            }

            combo = Find("IDC_COMBO_SortType2", true) as Combo;
            if (combo != null)
            {
                Binder.BindSelect(combo, this.Set, (int)ItemId.IDC_COMBO_SortType2, 5);
            }

            combo = Find("IDC_COMBO_SortNext2", true) as Combo;
            if (combo != null)
            {
                combo.Clear();

                if (this.Set.ItemExist((int)ItemId.IDC_COMBO_SortNext2_Content))
                {
                    TalretecParameterArray par = this.Set.GetItemArray((int)ItemId.IDC_COMBO_SortNext2_Content);
                    for (int i = 0; i < par.GetCount(); i++)
                    {
                        combo.Add(new Talretec.Controls.Data(par.GetString(i)));
                    }
                }
                Binder.BindSelect(combo, this.Set, (int)ItemId.IDC_COMBO_SortNext2, 5);
            }

            radio = Find("IDC_RADIO_Ascending2", true) as Radio;
            if (radio != null)
            {
                Binder.BindSelect(radio, this.Set, (int)ItemId.IDC_RADIO_Ascending2, 5);
            }

            combo = Find("IDC_COMBO_SortBy3", true) as Combo;
            if (combo != null)
            {
                combo.Clear();

                if (this.Set.ItemExist((int)ItemId.IDC_COMBO_SortBy3_Content))
                {
                    TalretecParameterArray par = this.Set.GetItemArray((int)ItemId.IDC_COMBO_SortBy3_Content);
                    for (int i = 0; i < par.GetCount(); i++)
                    {
                        combo.Add(new Talretec.Controls.Data(par.GetString(i)));
                    }
                }
                Binder.BindSelect(combo, this.Set, (int)ItemId.IDC_COMBO_SortBy3, 5);
            }

            combo = Find("IDC_COMBO_SortType3", true) as Combo;
            if (combo != null)
            {
                Binder.BindSelect(combo, this.Set, (int)ItemId.IDC_COMBO_SortType3, 5);
            }

            combo = Find("IDC_COMBO_SortNext3", true) as Combo;
            if (combo != null)
            {
                combo.Clear();

                if (this.Set.ItemExist((int)ItemId.IDC_COMBO_SortNext3_Content))
                {
                    TalretecParameterArray par = this.Set.GetItemArray((int)ItemId.IDC_COMBO_SortNext3_Content);
                    for (int i = 0; i < par.GetCount(); i++)
                    {
                        combo.Add(new Talretec.Controls.Data(par.GetString(i)));
                    }
                }
                Binder.BindSelect(combo, this.Set, (int)ItemId.IDC_COMBO_SortNext3, 5);
            }

            radio = Find("IDC_RADIO_Ascending3", true) as Radio;
            if (radio != null)
            {
                Binder.BindSelect(radio, this.Set, (int)ItemId.IDC_RADIO_Ascending3, 5);
            }

            // The remaining widgets are not tied to a level: the header-row and tab radios, the
            // others edit and the two checks are bound directly.
            radio = Find("IDC_RADIO_HeaderRow", true) as Radio;
            if (radio != null)
            {
                Binder.BindSelect(radio, this.Set, (int)ItemId.IDC_RADIO_HeaderRow, 5);
            }

            radio = Find("IDC_RADIO_Tab", true) as Radio;
            if (radio != null)
            {
                Binder.BindSelect(radio, this.Set, (int)ItemId.IDC_RADIO_Tab, 5);
            }

            Edit edit = Find("IDC_EDIT_Others", true) as Edit;
            if (edit != null)
            {
                Binder.BindEdit(edit, this.Set, (int)ItemId.IDC_EDIT_Others, false);
            }

            Check check = Find("IDC_CHECK_SortColumnOnly", true) as Check;
            if (check != null)
            {
                Binder.BindCheck(check, this.Set, (int)ItemId.IDC_CHECK_SortColumnOnly, false);
            }

            check = Find("IDC_CHECK_CaseSensitive", true) as Check;
            if (check != null)
            {
                Binder.BindCheck(check, this.Set, (int)ItemId.IDC_CHECK_CaseSensitive, false);
            }
        }

        /// <summary>
        /// Only these three widgets react. DefaultEnable reads just SortBy1 and SortBy2, so changes
        /// to other widgets do not alter enable states until one of these fires.
        /// </summary>
        private void InitComponentEvent()
        {
            Combo combo = Find("IDC_COMBO_SortBy1", true) as Combo;
            if (combo != null)
            {
                combo.Commanding += SortBy1Combo_Commanding;
            }

            combo = Find("IDC_COMBO_SortBy2", true) as Combo;
            if (combo != null)
            {
                combo.Commanding += SortBy2Combo_Commanding;
            }

            Radio radio = Find("IDC_RADIO_HeaderRow", true) as Radio;
            if (radio != null)
            {
                radio.Commanding += HeaderRowRadio_Commanding;
            }
        }

        /// <summary>
        /// Re-queries sort info from the engine using the current dialog values. A null from
        /// GetSortInfo returns early and leaves Set and every widget untouched.
        /// </summary>
        private void DefaultAction()
        {
            TalretecParameterSet set = this.ToEngineSet(this.Set);
            set = HwordApp.Marker.GetSortInfo(set);

            if (set == null)
            {
                return;
            }

            // Set is replaced before InitComponent so that the refill reads the new _Content
            // arrays.
            this.Set = this.ToDlgSet(set);

            InitComponent();

            // Each key and next-key combo moves to its first entry, or to -1 when the refill left
            // it empty; for example, 4 entries give 0 and none gives -1.
            Combo combo = Find("IDC_COMBO_SortBy1", true) as Combo;
            if (combo != null)
            {
                combo.SelectedIndex = combo.Count == 0 ? -1 : 0;
            }

            combo = Find("IDC_COMBO_SortBy2", true) as Combo;
            if (combo != null)
            {
                combo.SelectedIndex = combo.Count == 0 ? -1 : 0;
            }

            combo = Find("IDC_COMBO_SortBy3", true) as Combo;
            if (combo != null)
            {
                combo.SelectedIndex = combo.Count == 0 ? -1 : 0;
            }

            combo = Find("IDC_COMBO_SortNext1", true) as Combo;
            if (combo != null)
            {
                combo.SelectedIndex = combo.Count == 0 ? -1 : 0;
            }

            combo = Find("IDC_COMBO_SortNext2", true) as Combo;
            if (combo != null)
            {
                combo.SelectedIndex = combo.Count == 0 ? -1 : 0;
            }

            combo = Find("IDC_COMBO_SortNext3", true) as Combo;
            if (combo != null)
            {
                combo.SelectedIndex = combo.Count == 0 ? -1 : 0;
            }

            // Enable states are recomputed last because they depend on the indexes just set.
            DefaultEnable();
        }

        /// <summary>
        /// Recomputes which widgets are enabled. Widgets for levels 2 and 3 start enabled, and
        /// SortNext combos are enabled only when their content exists. Levels are then disabled
        /// from the SortBy selections, and the header and column-only options follow the selection
        /// type. The level-1 type and order widgets are never touched here.
        /// </summary>
        private void DefaultEnable()
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordAppModule.HwordMarkerProxy markerProxy = activeFrame.Marker;
            // The selection type is read once here and reused for the column check below; the
            // table check reads it again.
            HwordAppModule.SelectionType selectType = markerProxy.GetSelectionType();

            EnableComponent("IDC_COMBO_SortBy1", true);
            EnableComponent("IDC_COMBO_SortBy2", true);
            EnableComponent("IDC_COMBO_SortBy3", true);

            // A SortNext combo is enabled only when its _Content item exists, whatever that array
            // holds.
            EnableComponent("IDC_COMBO_SortNext1", this.Set.ItemExist((int)ItemId.IDC_COMBO_SortNext1_Content));
            EnableComponent("IDC_COMBO_SortNext2", this.Set.ItemExist((int)ItemId.IDC_COMBO_SortNext2_Content));
            EnableComponent("IDC_COMBO_SortNext3", this.Set.ItemExist((int)ItemId.IDC_COMBO_SortNext3_Content));

            EnableComponent("IDC_COMBO_SortType2", true);
            EnableComponent("IDC_COMBO_SortType3", true);

            // The Descending names have no ItemId and are looked up by widget name only.
            // EnableComponent skips any name it does not find.
            EnableComponent("IDC_RADIO_Ascending2", true);
            EnableComponent("IDC_RADIO_Descending2", true);

            EnableComponent("IDC_RADIO_Ascending3", true);
            EnableComponent("IDC_RADIO_Descending3", true);

            // In a table selection, index 0 of SortBy1 disables levels 2 and 3; otherwise, index 0
            // of SortBy2 disables level 3 alone. For example, SortBy1 at 2 and SortBy2 at 0 leaves
            // levels 1 and 2 enabled. SortBy1 at 0 outside a table falls through to the SortBy2
            // check.
            ITalretecSelectEditable combo = Find("IDC_COMBO_SortBy1", true) as ITalretecSelectEditable;
            if (combo != null && combo.SelectedIndex == 0 && markerProxy.GetSelectionType() == HwordAppModule.SelectionType.Table)
            {
                EnableComponent("IDC_COMBO_SortBy2", false);
                EnableComponent("IDC_COMBO_SortNext2", false);
                EnableComponent("IDC_COMBO_SortType2", false);
                EnableComponent("IDC_RADIO_Ascending2", false);
                EnableComponent("IDC_RADIO_Descending2", false);

                EnableComponent("IDC_COMBO_SortBy3", false);
                EnableComponent("IDC_COMBO_SortNext3", false);
                EnableComponent("IDC_COMBO_SortType3", false);
                EnableComponent("IDC_RADIO_Ascending3", false);
                EnableComponent("IDC_RADIO_Descending3", false);
            }
            else
            {
                combo = Find("IDC_COMBO_SortBy2", true) as ITalretecSelectEditable;
                if (combo != null)
                {
                    if (combo.SelectedIndex == 0)
                    {
                        EnableComponent("IDC_COMBO_SortBy3", false);
                        EnableComponent("IDC_COMBO_SortNext3", false);
                        EnableComponent("IDC_COMBO_SortType3", false);
                        EnableComponent("IDC_RADIO_Ascending3", false);
                        EnableComponent("IDC_RADIO_Descending3", false);
                    }
                }
            }

            // For column selections the Fixed items lock options: a nonzero FixedHeaderRow
            // disables both header radios, and a nonzero FixedSortColumnOnly disables the
            // column-only check.
            if (selectType == HwordAppModule.SelectionType.MultiColumn || selectType == HwordAppModule.SelectionType.SingleColumn)
            {
                EnableComponent("IDC_RADIO_HeaderRow", this.Set.GetInt((int)ItemId.IDC_RADIO_FixedHeaderRow) == 0);
                EnableComponent("IDC_RADIO_NoHeaderRow", this.Set.GetInt((int)ItemId.IDC_RADIO_FixedHeaderRow) == 0);
                EnableComponent("IDC_CHECK_SortColumnOnly", this.Set.GetInt((int)ItemId.IDC_CHECK_FixedSortColumnOnly) == 0);
            }
            else
            {
                // Other selections enable the header radios only when there are more than two
                // paragraphs, so 3 enables them and 2 disables them. Column-only sorting is always
                // off here.
                EnableComponent("IDC_RADIO_HeaderRow", this.Set.GetInt((int)ItemId.IDC_Paragraph_Count) > 2 ? true : false);
                EnableComponent("IDC_RADIO_NoHeaderRow", this.Set.GetInt((int)ItemId.IDC_Paragraph_Count) > 2 ? true : false);
                EnableComponent("IDC_CHECK_SortColumnOnly", false);
            }
        }

        /// <summary>
        /// Missing widgets are ignored, so names absent from the layout cause no error.
        /// </summary>
        private void EnableComponent(string componentName, bool isEnable)
        {
            ITalretecView checkedWidget = Find(componentName, true);
            if (checkedWidget != null)
            {
                checkedWidget.IsEnabled = isEnable;
            }
        }

        /// <summary>
        /// Both key combos only recompute enable states; the set is not re-queried.
        /// </summary>
        private void SortBy1Combo_Commanding(object sender, EventArgs e)
        {
            DefaultEnable();
        }

        private void SortBy2Combo_Commanding(object sender, EventArgs e)
        {
            DefaultEnable();
        }

        /// <summary>
        /// Unlike the key combos, this triggers a full engine round trip and refill.
        /// </summary>
        private void HeaderRowRadio_Commanding(object sender, EventArgs e)
        {
            DefaultAction();
        }
    }
}
