using System;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The product information dialog: the actor writes the product's name, version, code, patch
    /// level and install folders into the set, and each is shown in the label named after its id
    /// ("IDC_PRODUCT_LONG_NAME", ...).
    /// </summary>
    public class AboutDlg : ParameterSetDlg
    {
        public enum ParamId
        {
            PRODUCT_LONG_NAME = 0,
            VERSION_TEXT,
            PRODUCT_CODE,
            PRODUCT_PATCH,
            PRODUCT_FOLDER_HCELL,
            PRODUCT_FOLDER_HP,
            PRODUCT_FOLDER_HSHOW,
            PRODUCT_FOLDER_HWORD,
            PRODUCT_FOLDER_COMM
        }

        public AboutDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_about_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                return;
            }

            foreach (ParamId id in Enum.GetValues(typeof(ParamId)))
            {
                Label label = Find("IDC_" + id, true) as Label;
                if (label != null && Set.ItemExist((int)id))
                {
                    label.Caption = Set.GetString((int)id);
                }
            }
        }
    }
}
