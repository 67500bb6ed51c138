/*
 * Asks for a font-list category name in either add or edit mode. The caller sets IsAddMode, the
 * two category lists, NewCategory and MsgBoxCaption before ShowDialog. InitControl reads them when
 * the dialog initializes. OnOK accepts the typed name only when neither list already contains it,
 * and leaves it in NewCategory for the caller.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hword.Dlg
{
    internal sealed class FontListAddEditDlg : Dialog
    {
        public bool IsAddMode { get; set; }
        public IList<string> DefaultCategoryList { get; set; }
        public IList<string> CurCategoryList { get; set; }
        public string NewCategory { get; set; }
        public string MsgBoxCaption { get; set; }

        Edit fontListNameWidget;
        DialogButton addEditWidget;

        // constructor
        public FontListAddEditDlg(Engine engine) : base(engine, "common_fontlist_add_edit_dlg.xml")
        {
            // Defaults give add mode, empty lists and an empty name, so OnOK's null checks pass
            // even if the caller sets nothing.
            IsAddMode = true;
            DefaultCategoryList = new List<string>();
            CurCategoryList = new List<string>();
            NewCategory = "";
        }

        // <추가 대화 상자를 초기화할 때 Data Setting한다.>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitControl();
        }

        // <추가 대화 상자의 DialogOk 버튼을 눌렀을 때 정의>
        protected override void OnOK()
        {
            // Returning without base.OnOK keeps the dialog open and leaves it unconfirmed.
            if (fontListNameWidget == null)
                return;

            if (DefaultCategoryList == null || CurCategoryList == null)
                return;

            NewCategory = fontListNameWidget.Text;

            // Uses exact string matches. A clash shows an error, selects the text for retyping and
            // keeps the dialog open.
            if (DefaultCategoryList.Contains(NewCategory) || CurCategoryList.Contains(NewCategory))
            {
                Engine.Framework.ErrorMessage(Engine.StringManager.GetString("IDS_CartegoryNameDuplicatedMsg"), MsgBoxCaption);
                fontListNameWidget.SelectAll();
                return;
            }

            base.OnOK();
        }

        // <대화 상자의 UI를 초기화해줌.>
        void InitControl()
        {
            // Edit mode puts MsgBoxCaption in the title and relabels the OK button.
            if (!IsAddMode)
                Caption = MsgBoxCaption;

            fontListNameWidget = Find("IDC_FontListNameEdit", true) as Edit;
            if (fontListNameWidget != null)
            {
                fontListNameWidget.Text = NewCategory;
                fontListNameWidget.SelectAll();
                fontListNameWidget.TextChanged += FontListAddEditDlg_FontListNameWidget_TextChanged;
            }
            addEditWidget = Find("IDC_Ok", true) as DialogButton;
            // Called directly with null arguments so the OK button starts in the right enabled
            // state for the prefilled name.
            FontListAddEditDlg_FontListNameWidget_TextChanged(fontListNameWidget, null);
            if (addEditWidget != null && !IsAddMode)
            {
                addEditWidget.Caption = Engine.StringManager.GetString("IDS_Modify");
            }
        }

        // <사용자가 이름을 넣을 대화 상자 변경될 때 이벤트>
        void FontListAddEditDlg_FontListNameWidget_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (fontListNameWidget == null || addEditWidget == null)
                return;

            // Empty or whitespace-only names keep OK disabled, so OnOK never sees them.
            if (string.IsNullOrWhiteSpace(fontListNameWidget.Text))
                addEditWidget.IsEnabled = false;
            else
                addEditWidget.IsEnabled = true;
        }
    }
}
