/*
 * A macro security dialog shows the stored level on a radio group and reports each new selection
 * through the SecurityLevel event. It converts between stored level codes and radio indexes in
 * both directions.
 */
using System;
using System.Windows.Controls;

using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    class MacroProtectionSettingDlg : ParameterSetDlg
    {
        public enum SetId : int
        {
            Main = 0,
        }

        public enum ItemId : int
        {
            None = -1,

            IDC_Macro_Protection,
            IDC_ObjectList,
            IDC_MacroRegisterDelet,
        }

        bool disposed = false;
        /// <summary>
        /// Raised with the stored level code of each new selection; UnregisterEvent releases its
        /// subscribers on disposal.
        /// </summary>
        public event Action<int> SecurityLevel;

        public MacroProtectionSettingDlg(Engine engine)
            : base(engine, "hword_macro_protection_setting_dlg.xml")
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                UnregisterEvent();
            }

            base.Dispose(disposing);

            disposed = true;
        }
        private void UnregisterEvent()
        {
            HwordExtensionMethods.Dispose(SecurityLevel);
        }


        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Radio Level = this.Find("IDC_Macro_Protection") as Radio;
            // Reads set item 0, since None is -1. Stored 0 shows radio 1 and stored 3 shows radio
            // 0; any other value is used as the index unchanged.
            int iLevel = Set.GetUInt((int)ItemId.IDC_Macro_Protection);
            switch (iLevel) {
                case 0:
                    iLevel = 1;
                    break;
                case 3:
                    iLevel = 0;
                    break;
            }
            ((ITalretecSelectable)Level).SelectedIndex = iLevel;
            Level.Commanding += OnChangeSelect;

        }

        private void OnChangeSelect(object sender, EventArgs e)
        {

            ITalretecSelectable S = (ITalretecSelectable)sender;
            int iLevel = S.SelectedIndex;

            // Inverse of the OnInitDialog mapping: radio 0 reports 3 and radio 1 reports 0, while
            // other indexes pass through unchanged.
            switch (iLevel)
            {
                case 0 :
                    iLevel = 3;
                    break;
                case 1 :
                    iLevel = 0;
                    break;
            }
            this.SecurityLevel(iLevel);
        }
    }
}
