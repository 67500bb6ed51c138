using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Inserts a Creative Commons licence mark: the article's address and title and the author's
    /// address are typed in; the two choices (commercial use, changes) give the mark's image,
    /// written to IDC_ImageUrl on OK.
    /// </summary>
    public class InsertCCLDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            IDC_ArticleUrl = 0,
            IDC_ArticleName = 1,
            IDC_ImageUrl = 2,
            IDC_AuthorUrl = 3
        }

        /// <summary>The changes the licence allows, in the order the choice lists them.</summary>
        private static readonly string[] ModifyCodes = { "", "-sa", "-nd" };

        private Combo commercialCombo;
        private Combo modifyCombo;

        public InsertCCLDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_insert_ccl_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                Set = new TalretecParameterSet();
            }

            Binder.BindEdit(Find("IDC_ArticleUrl", true) as ITalretecTextEditable, Set, (long)ItemId.IDC_ArticleUrl);
            Binder.BindEdit(Find("IDC_ArticleName", true) as ITalretecTextEditable, Set, (long)ItemId.IDC_ArticleName);
            Binder.BindEdit(Find("IDC_AuthorUrl", true) as ITalretecTextEditable, Set, (long)ItemId.IDC_AuthorUrl);

            commercialCombo = Fill("IDC_Commercial", "Yes", "No");
            modifyCombo = Fill("IDC_Modify", "Yes", "Yes, if shared alike", "No");
        }

        protected override void OnOK()
        {
            // The licence's code: "by", "-nc" without commercial use, then the changes allowed
            // ("by-nc-sa"); its mark is the Creative Commons Korea 2.0 image of that code.
            string code = "by";
            if (commercialCombo != null && commercialCombo.SelectedIndex == 1)
            {
                code += "-nc";
            }
            if (modifyCombo != null && modifyCombo.SelectedIndex > 0 && modifyCombo.SelectedIndex < ModifyCodes.Length)
            {
                code += ModifyCodes[modifyCombo.SelectedIndex];
            }
            Set.SetString((long)ItemId.IDC_ImageUrl, "http://i.creativecommons.org/l/" + code + "/2.0/kr/88x31.png");
            base.OnOK();
        }

        private Combo Fill(string id, params string[] captions)
        {
            Combo combo = Find(id, true) as Combo;
            if (combo != null)
            {
                combo.Clear();
                foreach (string caption in captions)
                {
                    combo.Add(new Talretec.Controls.Data(caption));
                }
                combo.SelectedIndex = 0;
            }
            return combo;
        }
    }
}
