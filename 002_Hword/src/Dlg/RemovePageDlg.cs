/*
 * Asks which pages to remove and writes the choice into the parameter set on OK. After the base
 * dialog initializes, InitComponent finds the three radios and the range edit, keeps them in
 * fields, and hooks each radio to one handler that enables the edit only for the range choice.
 * OnOK stores the group's selected index. For the range choice it also parses the typed range
 * against TotalPageNumber into a zero-based start and a page count. Invalid input shows a message
 * and returns without calling base.OnOK.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

using System;
namespace Hword.Dlg
{
    public class RemovePageDlg : ParameterSetDlg
    {
        /// <summary>
        /// Selected index of the radio group that means "page range"; both OnOK and the radio
        /// handler compare against it.
        /// </summary>
        private const int PageRangeIndex = 2;

        private Talretec.Controls.Widgets.Radio mCurrentPageRadio;
        private Talretec.Controls.Widgets.Radio mSelectedPageRadio;
        private Talretec.Controls.Widgets.Radio mPageRangeRadio;
        private Talretec.Controls.Widgets.Edit mPageRangeEdit;

        /// <summary>
        /// Page count used to bound the typed range and to stand in for an end page written as 0;
        /// it must hold the document's page count before OK is pressed.
        /// </summary>
        public int TotalPageNumber { get; set; }
        public enum SetId : int
        {   
            Main                    = 0,
        }

        /// <summary>
        /// Set items written on OK: the removal type as the radio group's index, the zero-based
        /// first page, and the number of pages.
        /// </summary>
        public enum ItemId : int
        {   
            None                    = -1,
            IDC_RADIO_RemoveType    = 0,
            IDC_EDIT_RemoveStart    = 1,
            IDC_EDIT_RemoveCount    = 2,
        }

        public RemovePageDlg(Engine engine)
            :base(engine, "hword_page_remove_option_dlg.xml")
        {
            
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
        }

        protected override void OnOK()
        {
            // Both controls come from InitComponent; if either was not found, nothing is written
            // and base.OnOK runs with the set unchanged.
            if (mCurrentPageRadio != null && mPageRangeEdit != null)
            {
                // The group's choice is read through the current-page radio, the same
                // SelectedIndex the handler compares with PageRangeIndex.
                var sel = (ITalretecSelectEditable) mCurrentPageRadio;
                if (sel != null)
                {
                    Set.SetInt((int)ItemId.IDC_RADIO_RemoveType, 4, sel.SelectedIndex);
                }

                // Only the range choice needs parsing; the other choices only store the type.
                if (sel != null && sel.SelectedIndex == PageRangeIndex)
                {
                    string strRange = mPageRangeEdit.Text.Trim();
                    // A range that is empty after trimming is refused before any parsing.
                    if (strRange.Length == 0)
                    {
                        (HwordApp.Framework as Framework).InfoMessageUsingKey("IDS_PAGE_REMOVE_ERROR_RANGE");
                        return;
                    }
                    
                    int start = 0;
                    int end = 0;

                    // One part means a single page and two parts mean a range; three or more
                    // parts, as in "1-2-3", are refused below.
                    string[] strRRanges = strRange.Split('-');
                    // Parse failures, such as the empty parts produced by "-" or non-digit text,
                    // land in the catch and show the same range message.
                    try
                    {
                        int strRRangesLen = strRRanges.Length;
                        if (strRRangesLen == 1)
                        {
                            // "7" gives start 7 and end 7, one page.
                            start = int.Parse(strRange);
                            end = int.Parse(strRange);
                        }
                        else if (strRRangesLen == 2)
                        {
                            // A blank side leaves its bound at 0 for the check below, and an end
                            // of 0 is read as the last page.
                            if (strRRanges[0].Length == 0)
                            {
                                end = int.Parse(strRRanges[1]);
                                if (end == 0)
                                {
                                    end = TotalPageNumber;
                                }
                            }
                            else if (strRRanges[1].Length == 0)
                            {
                                start = int.Parse(strRRanges[0]);
                            }
                            else
                            {
                                // With 10 pages, "3-0" becomes start 3 and end 10.
                                start = int.Parse(strRRanges[0]);
                                end = int.Parse(strRRanges[1]);
                                if (end == 0)
                                {
                                    end = TotalPageNumber;
                                }
                            }
                        }
                        else
                        {
                            (HwordApp.Framework as Framework).InfoMessageUsingKey("IDS_PAGE_REMOVE_ERROR_RANGE");
                            return;
                        }

                        // Refuses page numbers below 1, an end beyond the page count, and reversed
                        // ranges such as "5-3".
                        if (start <= 0 || end > TotalPageNumber || start > end)
                        {
                            (HwordApp.Framework as Framework).InfoMessageUsingKey("IDS_PAGE_REMOVE_ERROR_RANGE");
                            return;
                        }

                        // The start is stored zero-based and the count is inclusive, so "3-5" is
                        // stored as start 2 and count 3.
                        Set.SetInt((int)ItemId.IDC_EDIT_RemoveStart, 4, start - 1);
                        Set.SetInt((int)ItemId.IDC_EDIT_RemoveCount, 4, end - start + 1);
                    }
                    catch (Exception)
                    {
                        (HwordApp.Framework as Framework).InfoMessageUsingKey("IDS_PAGE_REMOVE_ERROR_RANGE");
                        return;
                    }
                }
            }
            // Reached for the non-range choices, when a control is missing, and after a valid
            // range has been stored.
            base.OnOK();
        }

        private void InitComponent()
        {
            // Each control is optional; a missing one leaves its field null, and OnOK and the
            // handler check for that.
            Talretec.Controls.Widgets.Radio currentPageRadio = Find("IDC_RADIO_CurrnetPage", true) as Talretec.Controls.Widgets.Radio;
            if (currentPageRadio != null)
            {
                mCurrentPageRadio = currentPageRadio;
                currentPageRadio.Commanding += RemoveTypeRadio_Commanding;
            }

            Talretec.Controls.Widgets.Radio selectedPageRadio = Find("IDC_RADIO_SelectedPage", true) as Talretec.Controls.Widgets.Radio;
            if (selectedPageRadio != null)
            {
                mSelectedPageRadio = selectedPageRadio;
                selectedPageRadio.Commanding += RemoveTypeRadio_Commanding;
            }           

            Talretec.Controls.Widgets.Radio pageRangeRadio = Find("IDC_RADIO_PageRange", true) as Talretec.Controls.Widgets.Radio;
            if (pageRangeRadio != null)
            {
                mPageRangeRadio = pageRangeRadio;
                pageRangeRadio.Commanding += this.RemoveTypeRadio_Commanding;                
            }

            Talretec.Controls.Widgets.Edit pageRangeEdit = Find("IDC_EDIT_PageRange", true) as Talretec.Controls.Widgets.Edit;
            if (pageRangeEdit != null)
            {
                mPageRangeEdit = pageRangeEdit;
                // The edit shows an example range from the dialog string table as its hint.
                mPageRangeEdit.HintText = Engine.StringManager.GetString("IDS_PageRemoveExample", ContainerType.Dialog, false);
            }
        }

        private void RemoveTypeRadio_Commanding(object sender, EventArgs e)
        {
            // Runs for every radio in the group, enabling the range edit only while the range
            // choice is selected.
            var sel = sender as ITalretecSelectEditable;
            if (sel != null && mPageRangeEdit != null)
            {
                if (sel.SelectedIndex == PageRangeIndex)
                {
                    mPageRangeEdit.IsEnabled = true;
                }
                else
                {
                    mPageRangeEdit.IsEnabled = false;
                }
            }
        }
    }

}
