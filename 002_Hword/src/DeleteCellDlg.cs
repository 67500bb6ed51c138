/*
 * Dialog for deleting table cells. Its only logic binds the radio group found through
 * IDC_DeleteCellsTop to the IDC_DeleteIndex item of the parameter set.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Foundation.Interface;

namespace Hword
{
    namespace Dlg
    {
        public class DeleteCellDlg : ParameterSetDlg
        {
            public enum SetId
            {
                Main = 0,
            }

            public enum ItemId
            {
                None = -1,
                IDC_DeleteIndex = 0
            }

            public DeleteCellDlg(Engine engine) 
                : base(engine,  "hword_delete_cell_dlg.xml")
            { 
            }

            protected override void OnInitDialog()
            {
                base.OnInitDialog();

                // InitComponent needs base.OnInitDialog first, as it uses Find and Set.
                InitComponent();
            }

            private void InitComponent()
            {
                Radio cells_Wrap = this.Find("IDC_DeleteCellsTop") as Radio;
                // If the radio is not in the layout, no binding is made and the item keeps
                // whatever the set already held.
                if (cells_Wrap != null)
                {
                    Talretec.Office.Dlg.Binder.BindSelect(cells_Wrap, Set,(uint)(ItemId.IDC_DeleteIndex), 5);
                }
            }

        }
    }
}
