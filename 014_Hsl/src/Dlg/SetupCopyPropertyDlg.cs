/*
 * Binds a single font-style selector to its Set slot after base initialisation. The dialog has no
 * handlers or validation of its own.
 */
using Talretec.Base.Type;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hsl.Dlg
{
    internal class SetupCopyPropertyDlg : ParameterSetDlg
    {
        public SetupCopyPropertyDlg(Engine engine)
            : base(engine, "hshow_setup_copy_property_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // A direct cast is used, so a found control of another type throws
            // InvalidCastException.
            Binder.BindSelect((ITalretecSelectEditable)Find("IDC_FontStyle", true), Set, (int)ItemId.IDC_FontStyle, 6);
        }

        public enum ItemId
        {
            None = -1,
            IDC_FontStyle,
        }

        public enum SetId
        {
            Main,
        }
    }
}
