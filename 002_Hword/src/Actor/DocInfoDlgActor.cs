/*
 * Backs the document properties dialog. Its converter maps document metadata and element counts
 * between dialog ids and engine ids. OnUpdateDlgSet then fills in items the engine does not supply
 * and reformats dates before the dialog shows them. OnExecute stores the user's choice about total
 * statistics on the active frame, once the base OnExecute reports success. The statistics handler
 * refreshes the open dialog by sending its current set to the document and merging the reply back
 * in. The frame's IsShowTotalDocStatistics flag carries that choice from one opening of the dialog
 * to the next.
 */
using System.IO;
using System.Windows;

using Talretec.Controls;

using HwordAppModule;
using TalretecParameterSetModule;
using Talretec.Office.Dlg;

namespace Hword.Actor
{
    class DocInfoDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // The dialog set uses the document-properties class id and the engine set uses the
            // actor's SetId. FILEPATH, CREATOR and TOTAL_SATISTICS are not mapped here;
            // OnUpdateDlgSet writes them into the dialog set only.
            ParameterSetConverter converter = new ParameterSetConverter((int)HwordDlgSetId.HIDP_HWP_CLASS_DOC_PROPERTIES, SetId);

            // Text items such as the file name, title, author and the three dates are mapped with
            // TW on both sides. The counts further down use WI on both sides.
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_FILENAME, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_FILENAME, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_FILESIZE, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_FILESIZE, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_TITLE, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_TITLE, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_SUBJECT, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_SUBJECT, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_COMPANY, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_COMPANY, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_MODIFIER, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_MODIFIER, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_DEPARTMENT, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_DEPARTMENT, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_AUTHOR, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_AUTHOR, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_KEYWORDS, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_KEYWORDS, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_COMMENTS, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_COMMENTS, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_CATEGORY, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_CATEGORY, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_CREATIONDATE, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_CREATIONDATE, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_SAVEDATE, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_SAVEDATE, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_PRINTDATE, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_PRINTDATE, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_TIME, (int)TalretecParameterInfo.TW,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_TIME, (int)TalretecParameterInfo.TW);
            // The four character counts differ in whether spaces and punctuation are included.
            // Each is mapped to the engine item of the same name, so the dialog and the engine
            // must agree on these ids for the counts to land in the right fields.
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHSPACE, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHSPACE, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHOUTSPACE, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHOUTSPACE, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHSPACEWITHOUNTPUNTUATION, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHSPACEWITHOUNTPUNTUATION, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHOUNTPUNTUATION, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHOUNTPUNTUATION, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_PARA, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_PARA, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_HEADER, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_HEADER, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_FOOTER, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_FOOTER, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_SECTION, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_SECTION, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_LINE, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_LINE, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_COLUMN, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_COLUMN, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_PAGE, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_PAGE, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_WORD, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_WORD, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_TABLE, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_TABLE, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_PICTURE, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_PICTURE, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_FOOTNOTE, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_FOOTNOTE, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_ENDNOTE, (int)TalretecParameterInfo.WI,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_ENDNOTE, (int)TalretecParameterInfo.WI);
            // IS_TOTAL is the only BL item. It is mapped so that OnExecute can read the user's
            // choice back from the engine set under the engine id.
            converter.Add((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_IS_TOTAL, (int)TalretecParameterInfo.BL,
                    (int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_IS_TOTAL, (int)TalretecParameterInfo.BL);

            return converter;
        }

        /// <summary>
        /// Runs on the dialog-side set before the dialog is shown. It adds values the converter
        /// does not carry and rewrites some converted ones. If there is no active frame or no UI
        /// helper, the set is left exactly as converted.
        /// </summary>
        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            HwordUIHelper frameUIHelper = HwordFrame.GetUIHelper();
            if (frameUIHelper == null)
                return;

            // The local path is shown in the dialog and is also checked further down to decide
            // whether a save date is shown.
            string filePath = frame.Document.GetLocalFilePath();

            dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_FILEPATH, filePath);
            string[] productInfo = frameUIHelper.GetProductInfo();
            // Index 3 requires GetProductInfo to return an array of at least four entries; that
            // fourth entry is shown as the creator.
            dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_CREATOR, productInfo[3]);

            // Company, modifier and department are each filled from the current user's info only
            // when the item exists and is an empty string. A value the document already holds is
            // left as it is. For example, an empty COMPANY becomes the user's company, while a
            // non-empty one is kept.
            if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_COMPANY))
            {
                string companyName = dlgSet.GetString((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_COMPANY);
                if (companyName.Length == 0)
                {
                    companyName = frameUIHelper.GetUserInfo(UserInfo.User_Company);
                    dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_COMPANY, companyName);
                }
            }

            if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_MODIFIER))
            {
                string modifierName = dlgSet.GetString((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_MODIFIER);
                if (modifierName.Length == 0)
                {
                    modifierName = frameUIHelper.GetUserInfo(UserInfo.User_Name);
                    dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_MODIFIER, modifierName);
                }
            }

            if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_DEPARTMENT))
            {
                string deptId = dlgSet.GetString((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_DEPARTMENT);
                if (deptId.Length == 0)
                {
                    deptId = frameUIHelper.GetUserInfo(UserInfo.User_Department);
                    dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_DEPARTMENT, deptId);
                }
            }

            // Creation, save and print dates come from the engine as strings and are passed
            // through GetDateString before display. Each is touched only if the item is present.
            if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_CREATIONDATE))
            {
                string chgdate = frameUIHelper.GetDateString(dlgSet.GetString((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_CREATIONDATE));
                dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_CREATIONDATE, chgdate);
            }

            if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_SAVEDATE))
            {
                string chgdate = string.Empty;
                // The save date is blanked for a file whose extension is exactly ".pdf". The
                // comparison is case-sensitive, so "report.PDF" still has its save date formatted
                // and shown.
                if (Path.GetExtension(filePath) != ".pdf")
                    chgdate = frameUIHelper.GetDateString(dlgSet.GetString((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_SAVEDATE));

                dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_SAVEDATE, chgdate);
            }

            if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_PRINTDATE))
            {
                string chgdate = frameUIHelper.GetDateString(dlgSet.GetString((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_PRINTDATE));
                dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_PRINTDATE, chgdate);
            }

            // TOTAL_SATISTICS is reset to 0 on every update; DocStatisticsDlgActor overrides it to
            // 2 after this runs. IS_TOTAL is taken from the frame's remembered flag (true gives 1,
            // false gives 0), which replaces any value the converter copied from the engine.
            dlgSet.SetInt((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_TOTAL_SATISTICS, (int)TalretecParameterInfo.WI, 0);
            dlgSet.SetUInt((int)HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_IS_TOTAL, (int)TalretecParameterInfo.BL, (frame.IsShowTotalDocStatistics ? 1 : 0));
        }

        /// <summary>
        /// The value is read under the engine id, because the set given here is on the engine side.
        /// Only a value of exactly 1 turns total statistics on; 0 or any other number turns it off.
        /// When the base OnExecute fails, the frame flag is left unchanged and false is returned.
        /// </summary>
        protected override bool OnExecute(TalretecParameterSet set)
        {
            if (base.OnExecute(set))
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                int isTotalShow = set.GetUInt((int)HwordEngineSetId.HIDP_HWP_DOC_PROPERTIES_IS_TOTAL);
                frame.IsShowTotalDocStatistics = isTotalShow == 1;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Recomputes statistics for the open dialog. It converts the dialog's current set to the
        /// engine side, so the engine sees options such as IS_TOTAL. It asks the document for
        /// statistics under a wait cursor, converts the reply back to dialog ids and merges it into
        /// Dlg.Set, which updates the values on screen.
        /// </summary>
        private void DocInfoDlgActor_GetDocStatistics(object sender, RoutedEventArgs e)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;


            // 获取文档统计信息
            TalretecParameterSet engineSet = ParameterSetConverter.ToEngineSet(Dlg.Set);

            HwordDocProxy doc = frame.Document;

            frame.FrameWindow.WaitCursor();
            TalretecParameterSet repSet = doc.GetStatisticInfo(engineSet);
            frame.FrameWindow.RestoreCursor();

            // Each intermediate set is disposed as soon as the next step no longer needs it: the
            // request after the reply arrives, the reply after conversion, and the converted set
            // after the merge.
            engineSet.Dispose();
            engineSet = null;

            TalretecParameterSet dlgSet = ParameterSetConverter.ToDlgSet(repSet);
            repSet.Dispose();
            repSet = null;

            Dlg.Set.Merge(dlgSet);

            dlgSet.Dispose();
            dlgSet = null;
        }
    }
}
