/*
 * Shows the PDF save settings dialog loaded from hword_save_pdf_setting_dlg.xml and ties its range
 * choice, range text, user-order check and quality combo to Set. Initialization first binds the
 * widgets. It then sets whether the range text and order check are enabled from the stored range
 * choice, and copies the stored range text into the edit. Each later click on the range radio
 * repeats the enabled-state step. Pressing OK asks the CheckRange subscribers to validate the
 * range text, and the dialog closes only if they accept it.
 */
using System;
using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;

namespace Hword.Dlg
{
    class SavePDFSettingDlg : ParameterSetDlg
    {
        /// <summary>
        /// Carries the range text to the CheckRange handlers and brings their verdict back. The
        /// result starts as true, so a handler must set it to false to reject the range.
        /// </summary>
        public class CheckRangeEventArgs : EventArgs
        {
            public string rangeText { get; set; }
            public bool result { get; set; }
        }

        /// <summary>
        /// None is -1, so the remaining members are numbered from 0, and those values are the Set
        /// keys.
        /// </summary>
        public enum ItemId
        {
            None = -1,

            IDC_SaveRange,  // Radio
            IDC_Partial,    // Edit
            IDC_UserOrder,  // Check

            IDC_StartPageNum,   // Spin
            IDC_EndPageNum,     // Spin


            IDC_SaveQuality // Combo
        }

        public enum SetId
        {
            Main,
        };

        public event EventHandler<CheckRangeEventArgs> CheckRange;


        /// <summary>
        /// Kept as fields because InitSaveRange and IsValidPrintRange use them after
        /// initialization.
        /// </summary>
        Talretec.Foundation.Interface.ITalretecSelectEditable saveRange;
        Talretec.Foundation.Interface.ITalretecTextEditable partial;
        Talretec.Foundation.Interface.ITalretecCheckable order;

        private bool disposed;

        public SavePDFSettingDlg(Engine engine)
            : base(engine, "hword_save_pdf_setting_dlg.xml")
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitDlgControl();
            InitCommanding();
        }

        protected override void OnOK()
        {
            if (!IsValidPrintRange())
            {
                return;
            }

            base.OnOK();
        }

        /// <summary>
        /// A disabled range edit skips the check. When it is enabled but has no CheckRange
        /// subscriber, the result stays false and OK is refused.
        /// </summary>
        private bool IsValidPrintRange()
        {
            if (!partial.IsEnabled)
            {
                return true;
            }

            bool result = false;
            if (null != CheckRange)
            {
                CheckRangeEventArgs args = new CheckRangeEventArgs();
                args.rangeText = partial.Text;
                args.result = true;

                CheckRange(this, args);
                result = args.result;
            }

            return result;
        }

        private void InitDlgControl()
        {
            saveRange = this.Find("IDC_SaveRange", true) as Talretec.Foundation.Interface.ITalretecSelectEditable;
            if (null != saveRange)
            {
                Binder.BindSelect(saveRange, this.Set, (UInt32)ItemId.IDC_SaveRange, 6);
            }

            partial = this.Find("IDC_Partial", true) as Talretec.Foundation.Interface.ITalretecTextEditable;
            if (null != partial)
            {
                Binder.BindEdit(partial, this.Set, (UInt32)ItemId.IDC_Partial);
            }

            order = this.Find("IDC_UserOrder", true) as Talretec.Foundation.Interface.ITalretecCheckable;
            if (null != order)
            {
                Binder.BindCheck(order, this.Set, (UInt32)ItemId.IDC_UserOrder);
            }

            Talretec.Foundation.Interface.ITalretecSelectEditable saveQuality = this.Find("IDC_SaveQuality", true) as Talretec.Foundation.Interface.ITalretecSelectEditable;
            if (null != saveQuality)
            {
                Binder.BindSelect(saveQuality, this.Set, (UInt32)ItemId.IDC_SaveQuality, 8);
            }


            InitSaveRange();
            InitPartial();
        }

        private void InitSaveRange()
        {
            // Only the stored choice 4 enables the range text and order check; every other value
            // disables both. The choice is read from Set, not from the radio widget.
            if (this.Set.GetUInt((UInt32)ItemId.IDC_SaveRange) == 4)
            {
                this.partial.IsEnabled = true;
                this.order.IsEnabled = true;
            }
            else
            {
                this.partial.IsEnabled = false;
                this.order.IsEnabled = false;
            }
        }

        private void InitPartial()
        {
            // Copies the stored range text into the edit after binding.
            partial.Text = this.Set.GetString((UInt32)ItemId.IDC_Partial);
        }

        private void InitCommanding()
        {
            // The same widget is looked up again as Radio because the click handler is attached
            // through the Radio type.
            Radio saveRangeRadio = this.Find("IDC_SaveRange", true) as Radio;
            if (null != saveRangeRadio)
            {
                saveRangeRadio.Commanding += new EventHandler(SaveRange_Commanding);
            }
        }



        private void SaveRange_Commanding(object sender, EventArgs e)
        {
            InitSaveRange();
        }
    }
}
