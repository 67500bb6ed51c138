/*
 * Shows a dialog for adding cells and keeps its selection-type item in the parameter set in step
 * with a select control. On init the control starts at index 0 and the set gets 0. Each later
 * commit writes the chosen index, reduced to 0 unless it is 1 or 2.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    /// <summary>
    /// This class provides an add cell dialog box.
    /// </summary>
    public class AddCellDlg : ParameterSetDlg
    {
#pragma warning disable 1591
        public enum SetId
        {
            Main = 0,
        }

        public enum ItemId
        {
            None = -1,
            IDC_SelectType = 0,
        }

        public AddCellDlg(Engine engine) :
            base(engine, "common_add_cell_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            ITalretecSelectEditable editable = Find("IDC_SelectType", true) as ITalretecSelectEditable;
            if (editable != null)
            {
                editable.SelectedIndex = 0;
                editable.Commanding += SelectEditable_Commanding;

                // Seeds the set at init, so the item holds a value even if the user never changes
                // the selection.
                Set.SetInt((int)ItemId.IDC_SelectType, 4, 0);
            }    
        }

        private void SelectEditable_Commanding(object sender, System.EventArgs e)
        {
            ITalretecSelectEditable selectEditable = sender as ITalretecSelectEditable;
            int selectedIndex = selectEditable.SelectedIndex;
			
			// Only indices 1 and 2 pass through; any other choice, such as 3, is stored as 0.
			if (selectedIndex == 1 || 
                selectedIndex == 2)
            {
                Set.SetInt((int)ItemId.IDC_SelectType, 4, selectedIndex);
            }
            else
            {
                Set.SetInt((int)ItemId.IDC_SelectType, 4, 0);
            }
        }

#pragma warning restore 1591
    }
}
