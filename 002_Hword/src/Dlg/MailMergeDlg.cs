/*
 * Lets the user choose which mail merge records to use: all of them, the current one, or a typed
 * range. On OK it converts the choice into zero-based start and end record indexes and stores them
 * in the parameter set before the base OK runs. If the range is invalid it shows a warning and
 * returns early, which keeps the dialog open. Typing in either range box switches the radio
 * selection to Range. Two sealed subclasses differ only in the dialog layout file they load.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    abstract class MailMergeDlg : ParameterSetDlg
    {
        public enum RecordRangeType
        {
            All,
            Current,
            Range,
        }

        public enum ItemId
        {
            None = -1,
            ID_StartRecord,
            ID_EndRecord,
        }

        public enum SetId
        {
            Main,
        }

        /// <summary>
        /// Radio group whose selected index maps directly onto RecordRangeType.
        /// </summary>
        private ITalretecSelectEditable recordRange;
        private Edit startRecord;
        private Edit endRecord;

        public MailMergeDlg(Engine engine, string xml)
            : base(engine, xml)
        {
        }

        public event Func<TalretecParameterSetModule.TalretecParameterSet, TalretecParameterSetModule.TalretecParameterSet> ToEngineSet;
        public event Func<TalretecParameterSetModule.TalretecParameterSet, TalretecParameterSetModule.TalretecParameterSet> ToDlgSet;

        private bool disposed;
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                UnregisterEvent();
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            ToEngineSet.Dispose();
            ToDlgSet.Dispose();
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
        }

        private void InitComponent()
        {
            // The group is looked up by its first button's id and starts on All.
            this.recordRange = this.Find("IDC_RADIO_All", true) as ITalretecSelectEditable;
            if (this.recordRange != null)
            {
                this.recordRange.SelectedIndex = (int)RecordRangeType.All;
            }

            uint recordCount = HwordApp.Marker.GetMailMergeRecordCount();
            this.startRecord = this.Find("IDC_EDIT_Start", true) as Edit;
            if (this.startRecord != null)
            {
                // Editing either box selects Range, so the typed numbers are the ones OnOK reads.
                this.startRecord.BindCommanding += EditRecord_Commanding;
            }

            this.endRecord = this.Find("IDC_EDIT_End", true) as Edit;
            if (this.endRecord != null)
            {
                this.endRecord.BindCommanding += EditRecord_Commanding;
            }
        }

        protected override void OnOK()
        {
            uint recordCount = HwordApp.Marker.GetMailMergeRecordCount();
            int currRecordIndex = HwordApp.Marker.GetMailMergeActiveRecordIndex();

            if (this.recordRange.SelectedIndex == (int)RecordRangeType.All)
            {
                Set.SetInt((int)ItemId.ID_StartRecord, 4, 0);
                // All covers 0 to recordCount - 1. With zero records the uint subtraction wraps,
                // and the cast stores -1 as the end index.
                Set.SetInt((int)ItemId.ID_EndRecord, 4, (int)(recordCount - 1));
            }
            else if (this.recordRange.SelectedIndex == (int)RecordRangeType.Current)
            {
                Set.SetInt((int)ItemId.ID_StartRecord, 4, currRecordIndex);
                Set.SetInt((int)ItemId.ID_EndRecord, 4, currRecordIndex);
            }
            else
            {
                // Only both boxes empty is rejected. If one box is empty it falls back to the
                // first or last record.
                if (string.IsNullOrEmpty(this.startRecord.Text) && string.IsNullOrEmpty(this.endRecord.Text))
                {
                    HwordApp.Framework.WarningMessage(HwordApp.StringManager.GetString("IDS_PAGE_REMOVE_ERROR_RANGE"));
                    return;
                }

                int startRecord = 0;
                if (!string.IsNullOrEmpty(this.startRecord.Text))
                {
                    // Boxes hold one-based numbers. Non-numeric text gives -1, which fails the
                    // range check below.
                    startRecord = int.TryParse(this.startRecord.Text, out startRecord) ? startRecord - 1 : -1;
                }

                // With 10 records, an empty end box and a start of "4", the range becomes indexes
                // 3 to 9.
                int endTRecord = (int)(recordCount - 1);
                if (!string.IsNullOrEmpty(this.endRecord.Text))
                {
                    endTRecord = int.TryParse(this.endRecord.Text, out endTRecord) ? endTRecord - 1 : -1;
                }

                // For 10 records, "3" to "12" gives indexes 2 to 11 and is rejected because 11 >=
                // 10. An unparsable end gives -1, which is rejected as start > end.
                if (startRecord < 0 || endTRecord >= recordCount || startRecord > endTRecord)
                {
                    HwordApp.Framework.WarningMessage(HwordApp.StringManager.GetString("IDS_PAGE_REMOVE_ERROR_RANGE"));
                    return;
                }

                Set.SetInt((int)ItemId.ID_StartRecord, 4, startRecord);
                Set.SetInt((int)ItemId.ID_EndRecord, 4, endTRecord);
            }

            base.OnOK();
        }

        private void EditRecord_Commanding(object sender, EventArgs e)
        {
            this.recordRange.SelectedIndex = (int)RecordRangeType.Range;
        }
    }

    /// <summary>
    /// Uses the mail merge result-document layout.
    /// </summary>
    sealed class MailMergeDocumentDlg : MailMergeDlg
    {
        public MailMergeDocumentDlg(Engine engine)
            : base(engine, "hword_mailmerge_result_document_dlg.xml")
        {
        }
    }

    /// <summary>
    /// Uses the mail merge result-print layout.
    /// </summary>
    sealed class MailMergePrintDlg : MailMergeDlg
    {
        public MailMergePrintDlg(Engine engine)
            : base(engine, "hword_mailmerge_result_print_dlg.xml")
        {
        }
    }
}
