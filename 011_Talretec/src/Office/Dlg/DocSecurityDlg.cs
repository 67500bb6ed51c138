using Talretec.Foundation.Interface;
using Talretec.Office.Dlg.Rtf_Dlg;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Document security dialog: how links and macros of the document are treated (D.UpdateLink,
    /// the choice's index), which the actor carries to the engine's encryption type.
    /// </summary>
    public class DocSecurityDlg : ParameterSetDlg
    {
        /// <summary>
        /// The word processor's, which opens this dialog by its name, on the common layout.
        /// </summary>
        public DocSecurityDlg(Talretec.Controls.Engine engine)
            : this(engine, "common_doc_security_dlg.xml")
        {
        }

        public DocSecurityDlg(Talretec.Controls.Engine engine, string uxXmlPath)
            : base(engine, uxXmlPath)
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                Set = new TalretecParameterSet(0);
            }

            Binder.BindSelect(Find("IDC_UpdateLink", true) as ITalretecSelectEditable, Set, D.UpdateLink, (int)TalretecTypeEnum.Int);
        }
    }
}
