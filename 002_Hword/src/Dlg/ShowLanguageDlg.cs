/*
 * Parameter-set dialog laid out by hword_show_language_setup_dlg.xml. It adds nothing beyond base
 * initialization, since its component setup step is empty.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    public class ShowLanguageDlg : ParameterSetDlg
    {
        public ShowLanguageDlg(Engine engine)
            : base(engine, "hword_show_language_setup_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
        }

        private void InitComponent()
        {
        }
    }
}
