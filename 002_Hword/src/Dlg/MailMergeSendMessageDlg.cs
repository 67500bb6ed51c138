/*
 * Gathers the settings for sending mail merge results by mail: the column that holds the
 * recipient, the subject, the mail format and the record range. InitComponent fills the recipient
 * combo with the merge column names and restores any earlier choice from the parameter set. OnOK
 * writes the recipient, subject and format first. It then converts the range choice into
 * zero-based start and end indexes and calls the base OK only when the range is valid. Typing in
 * either range box switches the radio selection to Range.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    sealed class MailMergeSendMessageDlg : ParameterSetDlg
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
            ID_MailToIndex,
            ID_Subject,
            ID_Type,
            ID_StartRecord,
            ID_EndRecord,
        }

        public enum SetId
        {
            Main,
        }

        public MailMergeSendMessageDlg(Engine engine): base(engine, "hword_mailmerge_result_sendmail_dlg.xml")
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

        private Combo messageTo;
        private Edit subject;
        private Combo mailType;
        private ITalretecSelectEditable recordRange;
        private Edit startRecord;
        private Edit endRecord;

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
        }

        private void InitComponent()
        {
            // 收件人
            this.messageTo = this.Find("IDC_COMBO_MessageTo", true) as Combo;
            if (this.messageTo != null)
            {
                // The combo lists every merge column name in the order returned; a null result
                // leaves it empty.
                string[] fieldNames = HwordApp.Marker.GetAllMailMergeColumnNames();
                if (fieldNames != null)
                {
                    foreach (string fieldName in fieldNames)
                    {
                        this.messageTo.Add(new Data(fieldName));
                    }
                }
            }

            // Restores an earlier recipient choice, stored as a combo index.
            if (this.Set.ItemExist((int)ItemId.ID_MailToIndex))
            {
                this.messageTo.SelectedIndex = this.Set.GetInt((int)ItemId.ID_MailToIndex);
            }

            // 电邮主题
            this.subject = this.Find("IDC_EDIT_SubjectLine", true) as Edit;

            // 电邮格式
            this.mailType = this.Find("IDC_COMBO_MailFormat", true) as Combo;

            // 发送记录
            this.recordRange = this.Find("IDC_RADIO_All", true) as ITalretecSelectEditable;
            if (this.recordRange != null)
            {
                this.recordRange.SelectedIndex = (int)RecordRangeType.All;
            }

            // recordCount is read here but not used in this method.
            uint recordCount = HwordApp.Marker.GetMailMergeRecordCount();
            this.startRecord = this.Find("IDC_EDIT_Start", true) as Edit;
            if (this.startRecord != null)
            {
                this.startRecord.BindCommanding += EditRecord_Commanding;
            }

            this.endRecord = this.Find("IDC_EDIT_End", true) as Edit;
            if (this.endRecord != null)
            {
                this.endRecord.BindCommanding += EditRecord_Commanding;
            }
        }

        /// <summary>
        /// The recipient, subject and format are written before the range is checked, so they stay
        /// in the set even when the range warning keeps the dialog open.
        /// </summary>
        protected override void OnOK()
        {
            Set.SetInt((int)ItemId.ID_MailToIndex, 4, this.messageTo.SelectedIndex);
            Set.SetString((int)ItemId.ID_Subject, this.subject.Text);
            Set.SetInt((int)ItemId.ID_Type, 4, this.mailType.SelectedIndex);

            uint recordCount = HwordApp.Marker.GetMailMergeRecordCount();
            int currRecordIndex= HwordApp.Marker.GetMailMergeActiveRecordIndex();

            if (recordRange.SelectedIndex == (int)RecordRangeType.All)
            {
                Set.SetInt((int)ItemId.ID_StartRecord, 4, 0);
                // All spans 0 to recordCount - 1. With zero records the uint wraps, and the cast
                // stores -1 as the end index.
                Set.SetInt((int)ItemId.ID_EndRecord, 4, (int)(recordCount - 1));
            }
            else if (recordRange.SelectedIndex == (int)RecordRangeType.Current)
            {
                // Current stores the active record index as both start and end.
                Set.SetInt((int)ItemId.ID_StartRecord, 4, currRecordIndex);
                Set.SetInt((int)ItemId.ID_EndRecord, 4, currRecordIndex);
            }
            else
            {
                // In Range mode both boxes are required; either one empty gives the warning.
                if (string.IsNullOrEmpty(this.startRecord.Text) || string.IsNullOrEmpty(this.endRecord.Text))
                {
                    HwordApp.Framework.WarningMessage(HwordApp.StringManager.GetString("IDS_PAGE_REMOVE_ERROR_RANGE"));
                    return;
                }

                // Boxes hold one-based numbers, so entries 1 to 3 become indexes 0 to 2;
                // non-numeric text is rejected with the range warning.
                int startRecord = int.TryParse(this.startRecord.Text, out startRecord) ? startRecord - 1 : -1;
                int endTRecord = int.TryParse(this.endRecord.Text, out endTRecord) ? endTRecord - 1 : -1;
                // The int-to-uint comparison is done in long, so -1 is not treated as a large
                // value. With 5 records, "2" to "6" gives indexes 1 to 5 and is rejected because 5
                // >= 5.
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

        /// <summary>
        /// Selecting Range on edit makes the typed numbers take effect in OnOK.
        /// </summary>
        private void EditRecord_Commanding(object sender, EventArgs e)
        {
            this.recordRange.SelectedIndex = (int)RecordRangeType.Range;
        }
    }
}
