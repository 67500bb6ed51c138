/*
 * Binds four text items of the parameter set to edit widgets whose ids are the enum names. It also
 * maps the licence type combo to and from the condition address item. OnInitDialog turns the
 * stored address back into a combo position by formatting each type number into ConditionUrl and
 * comparing. OnOK formats the selected type into the address and stores it.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Inserts a Korea Open Government Licence mark: the organisation, the kind of material, the
    /// keywords and the work's title are typed in; the licence type (1 to 4) gives the conditions'
    /// address, written to IDC_ConditionUrl on OK.
    /// </summary>
    public class InsertKOGLDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            IDC_Organization = 0,
            IDC_MaterialType = 1,
            IDC_Keyword = 2,
            IDC_WorkName = 3,
            IDC_ConditionUrl = 4
        }

        private static readonly string[] TypeCaptions =
        {
            "Type 1: name the source",
            "Type 2: name the source, no commercial use",
            "Type 3: name the source, no changes",
            "Type 4: name the source, no commercial use, no changes"
        };

        /// <summary>The conditions of KOGL type 1 to 4 ("{0}" is the type).</summary>
        private const string ConditionUrl = "http://www.kogl.or.kr/info/licenseType{0}.do";

        private Combo typeCombo;

        public InsertKOGLDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_insert_kogl_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                Set = new TalretecParameterSet();
            }

            // The enum names double as widget ids, so each value finds its edit and binds it to
            // the set item with the same number.
            foreach (ItemId id in new[] { ItemId.IDC_Organization, ItemId.IDC_MaterialType, ItemId.IDC_Keyword, ItemId.IDC_WorkName })
            {
                Binder.BindEdit(Find(id.ToString(), true) as ITalretecTextEditable, Set, (long)id);
            }

            typeCombo = Find("IDC_Type", true) as Combo;
            if (typeCombo != null)
            {
                typeCombo.Clear();
                foreach (string caption in TypeCaptions)
                {
                    typeCombo.Add(new Talretec.Controls.Data(caption));
                }
                string url = Set.GetString((long)ItemId.IDC_ConditionUrl);
                int type = 1;
                // Only types 1 to 3 are compared, ignoring case; when none matches the loop ends
                // at 4, so type 4 is selected both when it matches and when nothing does.
                while (type < TypeCaptions.Length && !string.Equals(url, string.Format(ConditionUrl, type), System.StringComparison.OrdinalIgnoreCase))
                {
                    ++type;
                }
                typeCombo.SelectedIndex = type - 1;
            }
        }

        protected override void OnOK()
        {
            // SelectedIndex is zero-based and types start at 1, so index 2 gives type 3; no
            // selection or no combo gives type 1.
            int type = typeCombo == null || typeCombo.SelectedIndex < 0 ? 1 : typeCombo.SelectedIndex + 1;
            Set.SetString((long)ItemId.IDC_ConditionUrl, string.Format(ConditionUrl, type));
            base.OnOK();
        }
    }
}
