/*
 * Shows the web-save title dialog, whose only bound control is the IDC_Title edit, tied to item 0
 * of the inherited parameter set.
 */
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hsl.Dlg;

internal class SaveHtmlTitleDlg : ParameterSetDlg
{
    public SaveHtmlTitleDlg(Talretec.Controls.Engine engine)
        : base(engine, "hshow_save_web_name_setting_dlg.xml")
    {
    }

    protected override void OnInitDialog()
    {
        base.OnInitDialog();
        SetupBinder();
    }

    private void SetupBinder()
    {
        if (Find("IDC_Title") is ITalretecTextEditable commitable)
        {
            // Item 0 is ItemId.IDC_Title's value, since None takes -1.
            Binder.BindEdit(commitable, base.Set, 0);
        }
    }

    public enum SetId
    {
        Main
    }

    public enum ItemId
    {
        None = -1,
        IDC_Title
    }
}
