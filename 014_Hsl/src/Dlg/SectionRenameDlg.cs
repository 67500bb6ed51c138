/*
 * Shows the section rename dialog. The name edit is bound to IDC_SectionName, and the OK button is
 * disabled while the text is empty or whitespace. OnOK refuses a name already in the
 * IDC_SectionNames array with a warning and keeps the dialog open. It follows the same pattern as
 * the master rename dialog, without the layout mode.
 */
using System;
using System.Text;
using System.Windows.Controls;

using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;

using TalretecParameterSetModule;

namespace Hsl.Dlg
{
    // 구역 이름 바꾸기
    internal class SectionRenameDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main = 0
        }

        public enum ItemId
        {
            None = -1,
            IDC_SectionName = 0,     // 구역 이름
            IDC_SectionNames,        // 구역 이름 배열
        }

        public SectionRenameDlg(Engine engine) : base(engine, "hshow_slide_section_name_dlg.xml") { }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // 이벤트        
            Edit edit = Find("IDC_SectionName", true) as Edit;

            if (edit != null)
            {
                // 바인딩
                ITalretecTextEditable text = edit;

                // The handler is added after binding, and EnableButton is called once afterwards
                // to set the OK button from the bound text.
                Binder.BindEdit(text, Set, (int)ItemId.IDC_SectionName, false);

                edit.TextChanged += SectionName_TextChanged;
            }

            EnableButton();
        }

        // '확인' 버튼 클릭시 구역 이름을 지울 수 없도록 설정
        protected override void OnOK()
        {
            Edit edit = Find("IDC_SectionName", true) as Edit;

            if (edit == null)
                return;

            // An empty name, or a missing edit, keeps the dialog open without any message.
            if (edit.Text.Length == 0)
                return;

            TalretecParameterArray sectionNameArray = Set.GetItemArray((int)ItemId.IDC_SectionNames);

            if (sectionNameArray != null)
            {
                // The loop stops at the first entry equal by string.CompareTo, which is
                // culture-sensitive. The warning is formatted from IDS_ErrorChangeMasterName with
                // the typed name, an empty format string gives an empty warning, and the dialog
                // stays open.
                for (int i = 0; i < sectionNameArray.GetCount(); ++i)
                {
                    // 구역 이름 변경 시, 이미 존재하는 구역 이름과 중복이 발생했는지 확인한다.
                    if (edit.Text.CompareTo(sectionNameArray.GetString(i)) == 0)
                    {
                        var sectionName = edit.Text.ToString();

                        var sb = new StringBuilder();

                        var message = Engine.StringManager.GetFormatString("IDS_ErrorChangeMasterName", default(ContainerType));

                        if (!string.IsNullOrEmpty(message))
                        {
                            sb.AppendFormat(message, sectionName);
                        }

                        Engine.Framework.WarningMessage(sb.ToString());
                        return;
                    }
                }
            }

            base.OnOK();
        }

        private void SectionName_TextChanged(object sender, TextChangedEventArgs e)
        {
            EnableButton();
        }

        private void EnableButton()
        {
            Edit edit = Find("IDC_SectionName", true) as Edit;

            if (edit == null)
                return;

            bool isEnabled = true;

            // Whitespace-only text disables OK. If the OK button is not found, only the check runs
            // and nothing changes.
            if (string.IsNullOrEmpty(edit.Text) || string.IsNullOrWhiteSpace(edit.Text))
                isEnabled = false;

            DialogButton btnOK = Find("IDC_Ok", true) as DialogButton;

            if (btnOK != null)
                btnOK.IsEnabled = isEnabled;
        }
    }
}
