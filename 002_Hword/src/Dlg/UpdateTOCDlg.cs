/*
 * Runs the table-of-contents update dialog, where the user chooses between updating page numbers
 * only and rebuilding the whole table. The two radios are bound to items 0 and 1 of the parameter
 * set. Each radio's click handler clears the other radio and sets a flag, and the caller reads
 * that flag through IsPageNumberOnly after the dialog.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    public class UpdateTOCDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main = 0,
        }

        public enum ItemId
        {
            IDC_RADIO_UpdatePageNumberSonly = 0,
            IDC_RADIO_UpdateEntireTable = 1,
        }

        /// <summary>
        /// True when page-numbers-only is chosen. It is set at initialisation and on each radio
        /// click.
        /// </summary>
        private bool isPageNumerOnly;


        public bool IsPageNumberOnly { get { return isPageNumerOnly; } }


        public UpdateTOCDlg(Engine engine)
            : base(engine, "hword_update_toc_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
        }

        void InitComponent()
        {
            Radio radioTotal = Find("IDC_RADIO_UpdateEntireTable", true) as Radio;
            if (radioTotal != null)
            {
                Binder.BindSelect((ITalretecSelectEditable)Find("IDC_RADIO_UpdateEntireTable", true), Set, 1, 9);
                radioTotal.Commanding += RadioTotalPageUpdate_Commanding;
            }
            Radio radioNumberOly = Find("IDC_RADIO_UpdatePageNumbersOnly", true) as Radio;
            if (radioNumberOly != null)
            {
                Binder.BindSelect((ITalretecSelectEditable)Find("IDC_RADIO_UpdatePageNumbersOnly", true), Set, 0, 9);
                // Page-numbers-only is the default, and the flag is set to match so
                // IsPageNumberOnly is correct even if the user clicks neither radio.
                radioNumberOly.IsChecked = true;
                isPageNumerOnly = true;
                radioNumberOly.Commanding += RadioPageNumberOnly_Commanding;
            }
        }

        /// <summary>
        /// Makes the whole-table radio exclusive by hand: it unchecks the other radio, checks this
        /// one and clears the flag.
        /// </summary>
        private void RadioTotalPageUpdate_Commanding(object sender, EventArgs e)
        {
            Radio radio = Find("IDC_RADIO_UpdateEntireTable", true) as Radio;
            
            if (radio != null)
            {
                Radio radioNumberOnly = Find("IDC_RADIO_UpdatePageNumbersOnly", true) as Radio;
                if (radioNumberOnly != null)
                {
                    radioNumberOnly.IsChecked = false;
                }
                radio.IsChecked = true;
                isPageNumerOnly = false;
            }
        }

        /// <summary>
        /// Mirrors RadioTotalPageUpdate_Commanding: it checks this radio, unchecks the whole-table
        /// radio and sets the flag.
        /// </summary>
        private void RadioPageNumberOnly_Commanding(object sender, EventArgs e)
        {
            Radio radio = Find("IDC_RADIO_UpdatePageNumbersOnly", true) as Radio;

            if (radio != null)
            {
                Radio radioTotal = Find("IDC_RADIO_UpdateEntireTable", true) as Radio;
                if (radioTotal != null)
                {
                    radioTotal.IsChecked = false;
                }
                radio.IsChecked = true;
                isPageNumerOnly = true;
            }
        }
    }
}
