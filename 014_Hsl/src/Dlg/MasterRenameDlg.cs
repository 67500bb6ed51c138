/*
 * Shows the rename dialog for a slide master or, when the parameter set flags it, for a layout. On
 * init it changes the wording for layouts and binds the name edit to IDC_MasterName. It keeps the
 * OK button disabled while the name is empty or whitespace, updating the button on each text
 * change. OnOK rejects a name equal to an entry in the IDC_MasterNames array by showing a warning
 * and keeping the dialog open, so only a non-empty name that is not in the array reaches
 * base.OnOK.
 */
using System;
using System.Text;

using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using System.Windows.Controls;

using TalretecParameterSetModule;

namespace Hsl.Dlg
{
    // 마스터 이름 바꾸기
    internal class MasterRenameDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main = 0,
        }

        public enum ItemId
        {
            None = -1,
            IDC_MasterName = 0,     // 마스터 이름
            IDC_MasterNames,        // 마스터 이름 배열
            IDC_IsMaster,           // isMaster (마스터인지 레이아웃인지 판별)
        }

    #region 생성자
        public MasterRenameDlg(Engine engine) : base(engine, "hshow_master_rename_dlg.xml")
        {
        }
    #endregion

    #region 대화 상자 초기화 및 조작
        // 대화 상자 초기화
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // 레이아웃 이름 변경 시
            InitCtrls();

            // 이벤트        
            Edit edit = Find("IDC_MasterName", true) as Edit;
            if (edit != null)
            {
                // The handler reruns EnabledCtrls, so the OK button's state follows every edit.
                edit.TextChanged += MasterName_TextChanged;
            }

            // 바인딩
            ITalretecTextEditable text = edit;
            if (text != null)
            {
                Binder.BindEdit(text, Set, (int)ItemId.IDC_MasterName, false);
            }

            // Sets the OK button's starting state from the text the binding placed in the edit.
            EnabledCtrls();
        }

        // '확인' 버튼 클릭시 마스터 이름을 지울 수 없도록 설정
        protected override void OnOK()
        {
            Edit edit = Find("IDC_MasterName", true) as Edit;

            if (edit == null)
                return;

            // An empty name, or a missing edit, leaves the dialog open without any message.
            if (edit.Text.Length == 0)
                return;

            TalretecParameterArray masterNameArray = Set.GetItemArray((int)ItemId.IDC_MasterNames);

            if (masterNameArray != null)
            {
                // Each entry is compared with string.CompareTo, which is culture-sensitive, and
                // the loop stops at the first match. For example, typing a name already in the
                // array shows the warning and returns before base.OnOK.
                for (int i = 0; i < masterNameArray.GetCount(); ++i)
                {
                    // 마스터 이름 변경 시, 이미 존재하는 마스터 이름과 중복이 발생한 경우
                    if (edit.Text.CompareTo(masterNameArray.GetString(i)) == 0)
                    {
                        var designTableName = edit.Text.ToString();

                        var sb = new StringBuilder();

                        var Message = Engine.StringManager.GetFormatString("IDS_ErrorChangeMasterName", default(ContainerType));

                        // If the format string is missing or empty, the warning is shown with
                        // empty text.
                        if (!string.IsNullOrEmpty(Message))
                        {
                            sb.AppendFormat(Message, designTableName);
                        }

                        Engine.Framework.WarningMessage(sb.ToString());
                        return;
                    }
                }
            }

            base.OnOK();
        }

        private void MasterName_TextChanged(object sender, TextChangedEventArgs e)
        {
            EnabledCtrls();
        }
    #endregion

        private void InitCtrls()
        {
            // If IDC_IsMaster is absent or non-zero, the master captions from the dialog's XML are
            // kept.
            if (Set.ItemExist((int)ItemId.IDC_IsMaster))
            {
                var isMaster = Set.GetUInt((int)ItemId.IDC_IsMaster);

                // 레이아웃의 경우
                if (isMaster == 0)
                {
                    Caption = Engine.StringManager.GetString("IDS_RenameLayout", false);

                    Talretec.Controls.Widgets.Label stLayoutName = Find("IDC_MasterNameLabel", true) as Talretec.Controls.Widgets.Label;

                    if (stLayoutName != null)
                    {
                        stLayoutName.Caption = Engine.StringManager.GetString("IDS_LayoutName", false);
                    }

                    Edit layoutName = Find("IDC_MasterName", true) as Edit;

                    if (layoutName != null)
                    {
                        // The access key of the name edit changes together with the layout
                        // wording.
                        layoutName.Mnemonic = "L";
                    }
                }
            }
        }

        private void EnabledCtrls()
        {
            DialogButton btnOK = Find("IDC_Ok", true) as DialogButton;
            if (btnOK == null)
            {
                return;
            }

            Edit edit = Find("IDC_MasterName", true) as Edit;
            if (edit == null)
            {
                return;
            }

            bool isEnaboled = true;
            // A name made only of spaces counts as empty here, so OK stays disabled even though
            // OnOK's length check alone would let it through.
            if (String.IsNullOrEmpty(edit.Text) || String.IsNullOrWhiteSpace(edit.Text))
            {
                isEnaboled = false;
            }
            btnOK.IsEnabled = isEnaboled;
        }
    }
}
