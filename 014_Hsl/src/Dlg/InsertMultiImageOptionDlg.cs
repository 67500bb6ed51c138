/*
 * Shows the options dialog for inserting several images. A selection control picks how the images
 * are placed, and a layout combo applies to only one of those choices. OnInitDialog binds both
 * controls to the parameter set, hooks the selection's Commanding event, sets the combo's enabled
 * state once and focuses the selection. Each later selection change reruns EnableButtons, so the
 * combo's state always follows the current choice.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

using TalretecParameterSetModule;

namespace Hsl.Dlg
{
    // 여러 개의 그림 삽입
    internal class InsertMultiImageOptionDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main = 0
        }

        public enum ItemId
        {
            None = -1,
            IDC_CurrentPage=0,     //현재 페이지에 삽입
            IDC_InsertLayout,       // 레이아웃 지정과 같이 삽입

        }

        public InsertMultiImageOptionDlg(Engine engine) : base(engine, "hshow_insert_multi_image_option_dlg.xml") { }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            SetupBinder();

            InitCommanding();

            EnableButtons();

            SetFocusCtrl();
        }

        // 선택
        private void SelectType_Commanding(object sender, EventArgs e)
        {
            EnableButtons();
        }

        #region SetupBinder
        private void SetupBinder()
        {
            // 선택
            ITalretecSelectEditable selectEditable = Find("IDC_CurrentPage", true) as ITalretecSelectEditable;
            if (selectEditable != null)
            {
                Binder.BindSelect(selectEditable, Set, (int)SetId.Main, 6);
            }

            ITalretecSelectEditable selectEditable_Layout = Find("IDC_InsertLayout", true) as ITalretecSelectEditable;
            if (selectEditable_Layout != null)
            {
                // The layout combo is bound on its own so that its value is written to the set
                // even when it is disabled and the user cannot change it.
                Binder.BindSelect(selectEditable_Layout, Set, (int)ItemId.IDC_InsertLayout, 6);
            }
        }
        #endregion

        #region InitCommanding
        // 명령설정
        private void InitCommanding()
        {
            ITalretecSelectEditable selectEditable = Find("IDC_CurrentPage", true) as ITalretecSelectEditable;

            if (selectEditable != null)
            {
                // Without this handler the layout combo would keep the enabled state it got at
                // start-up, whatever the user picks afterwards.
                selectEditable.Commanding += SelectType_Commanding;
            }
        }
        #endregion

        #region 버튼 활성화
        private void EnableButtons()
        {
            ITalretecSelectEditable selectEditable = Find("IDC_CurrentPage", true) as ITalretecSelectEditable;

            // If either control is not found, the combo's enabled state is left as the dialog's
            // XML set it.
            if (selectEditable == null)
                return;

            Combo combobox = Find("IDC_InsertLayout", true) as Combo;

            if (combobox == null)
                return;

            // Only the second choice (index 1) turns the combo on; index 0, or any other index,
            // disables it.
            if (selectEditable.SelectedIndex == 1)
            {
                combobox.IsEnabled = true;
            }
            else
            {
                combobox.IsEnabled = false;
            }
        }
        #endregion

        #region 포커스 설정
        private void SetFocusCtrl()
        {
            // The control that is read elsewhere as a select-editable is cast to Radio here; if it
            // is not a Radio, no focus is set.
            Radio selectEditable = Find("IDC_CurrentPage", true) as Radio;

            if(selectEditable != null)
            {
                selectEditable.Focus();
            }
        }
        #endregion
    }
}
