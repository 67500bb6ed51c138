/*
 * Edits a table-of-contents parameter set in a dialog built from an XML layout, binding each
 * control it finds to a numbered slot of Set. After the base dialog initializes, InitComponent
 * looks up controls by their ID strings and binds them to slots 0 through 4. It also hooks two
 * check boxes so that toggling them enables or disables dependent controls. A control missing from
 * the layout is skipped.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using System;

namespace Hword.Dlg
{
    public class MakeTOCDlg : ParameterSetDlg
    {
        /// <summary>
        /// The numeric values match the slot indices that InitComponent passes to Binder for the
        /// control with the same name.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_CHECK_ShowPageNumber = 0,
            IDC_CHECK_RightAlignPageNumberPostText = 1,
            IDC_COMBO_TabLeaderCombo = 2,
            IDC_SPIN_StartAt = 3,
            IDC_CHECK_OutLineLevel = 4,
        }

        public enum SetId
        {
            Main = 0,
        }

        public MakeTOCDlg(Engine engine)
            : base(engine, "hword_table_of_content_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
        }

        private void InitComponent()
        {
            Check showPageNumberCheck = Find("IDC_CHECK_ShowPageNumber", true) as Check;
            if (showPageNumberCheck != null)
            {
                // Slots 0, 1 and 4 hold check states, slot 2 the leader selection and slot 3 the
                // start number.
                Binder.BindCheck(showPageNumberCheck, Set, 0, false);
                showPageNumberCheck.Commanding += ShowNumberCheck_Commanding;
            }

            Check rightAlignCheck = Find("IDC_CHECK_RightAlignPageNumberPostText", true) as Check;
            if (rightAlignCheck != null)
            {
                Binder.BindCheck(rightAlignCheck, Set, 1, false);
                rightAlignCheck.Commanding += RightAlignCheck_Commanding;
            }
            Combo leaderCombo = Find("IDC_COMBO_TabLeaderCombo", true) as Combo;
            if (leaderCombo != null)
            {
                Binder.BindSelect(leaderCombo, Set, 2, 4);
            }
            Spin startSpin = Find("IDC_SPIN_StartAt", true) as Spin;
            if (startSpin != null)
            {
                Binder.BindNumberEdit(startSpin, Set, 3, 4);
            }

            Check olCheck = Find("IDC_CHECK_OutLineLevel", true) as Check;
            if (olCheck != null)
            {
                Binder.BindCheck(olCheck, Set, 4, false);
            }
        }

        /// <summary>
        /// The right-align check and the leader combo are usable only while page numbers are shown.
        /// Comparing IsChecked with true treats any state other than checked as off.
        /// </summary>
        private void ShowNumberCheck_Commanding(object sender, EventArgs e)
        {
            Check check = sender as Check;
            if (check != null)
            {
                bool showPageNumber = check.IsChecked == true;
                Check rightAlignCheck = Find("IDC_CHECK_RightAlignPageNumberPostText", true) as Check;
                if (rightAlignCheck != null)
                {
                    rightAlignCheck.IsEnabled = showPageNumber;
                }
                Combo leaderCombo = Find("IDC_COMBO_TabLeaderCombo", true) as Combo;
                if (leaderCombo != null)
                {
                    leaderCombo.IsEnabled = showPageNumber;
                }
            }
        }

        /// <summary>
        /// The leader combo follows the right-align check. The check is looked up by its ID rather
        /// than taken from sender.
        /// </summary>
        private void RightAlignCheck_Commanding(object sender, EventArgs e)
        {
            Check check = Find("IDC_CHECK_RightAlignPageNumberPostText", true) as Check;
            if (check != null)
            {
                Combo LeaderCombo = Find("IDC_COMBO_TabLeaderCombo", true) as Combo;
                if (LeaderCombo != null)
                {
                    LeaderCombo.IsEnabled = (check.IsChecked == true);
                }
            }
        }
    }
}
