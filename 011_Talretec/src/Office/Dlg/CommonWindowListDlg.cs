using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The "windows" dialog: lists the open documents the program's GetWindowList gives, one line
    /// per entry in the same order, with the checked entry selected. The program's OnOK activates
    /// the document of the selected line (list.SelectedIndex indexes windowList.Children).
    /// </summary>
    public abstract class CommonWindowListDlg : ParameterSetDlg
    {
        /// <summary>
        /// The list widget of the dialog layout (IDC_WindowList).
        /// </summary>
        protected List list;

        /// <summary>
        /// The entries the program gave, as the list shows them.
        /// </summary>
        protected WindowList windowList;

        protected CommonWindowListDlg(Talretec.Controls.Engine engine, string uxXmlPath)
            : base(engine, uxXmlPath)
        {
        }

        /// <summary>
        /// The open documents, as WindowList entries (id: path, caption: title).
        /// </summary>
        protected abstract WindowList GetWindowList();

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            windowList = GetWindowList();
            list = Find("IDC_WindowList", true) as List;
            if (list == null || windowList == null)
            {
                return;
            }

            list.Clear();
            int selected = 0;
            for (int i = 0; i < windowList.Children.Count; ++i)
            {
                WindowListItem item = windowList.Children[i];
                list.Add(new Talretec.Controls.Data(item.Caption, null, item.Id));
                if (item.IsChecked == true)
                {
                    selected = i;
                }
            }

            list.SelectedIndex = windowList.Children.Count > 0 ? selected : -1;
        }
    }
}
