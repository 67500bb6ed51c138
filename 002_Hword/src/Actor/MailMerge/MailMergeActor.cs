using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using TalretecOfficeModule;
using Hword.Dlg;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Hword.Actor.MailMerge
{
    /// <summary>
    /// Lets the user pick a file as the mail-merge recipient source. If it is a spreadsheet, it
    /// then asks which sheet to use and reconnects with a query on that sheet.
    /// </summary>
    class OpenAnExistingListDlgActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null) return false;

            HwordAppModule.HwordMarkerProxy markerProxy = frame.Marker;

            HwordFileDialogManager.HwordFileDialogInfo fileInfo;
            // If the dialog returns true, fileInfo must not be null. Otherwise the code goes on
            // with whatever fileInfo the manager set, and an empty file list ends the action.
            if (HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.FileOpenMailmerge, "", "", false, 
                out fileInfo, frame.GetWindowHandle()) == true)
            {
                if (fileInfo == null) return false;
            }

            if (fileInfo.FileNames == null || fileInfo.FileNames.Length == 0) return false;

            int nConvertOption = -1;

            string fileName = fileInfo.FileName;

            // The ".xls" test also matches ".xlsx", so the second check never changes the result.
            // nConvertOption stays -1 for any other extension.
            if (fileName.IndexOf(".xls") != -1 || fileName.IndexOf(".xlsx") != -1)
            {
                HwordAppModule.HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();
                
                // nConvertOption is 1 when the file opens as structured storage and 0 otherwise,
                // and is passed to action 41263 as set item 513.
                if (uiHelper.StgOpenStorage(fileName) == true)
                {
                    nConvertOption = 1;
                }
                else
                {
                    nConvertOption = 0;
                }
            }

            set = new TalretecParameterSetModule.TalretecParameterSet(163);
            set.SetString(512, fileName);
            set.SetInt(513, 5, nConvertOption);
            // The current record source is closed before connecting, so action 41263 starts
            // without an open database.
            markerProxy.CloseMailMergeRecordDatabase();
            frame.ExecuteSetAction(41263, set);

            set = markerProxy.GetMailMergeConnectionInfo();
            // Item 521 holds the connection status: 2 continues to sheet selection, 0 shows the
            // open-failed message, and any other value returns true quietly.
            if (!set.ItemExist(521)) return false;

            int connectionStatus = set.GetInt(521);

            // 올바른 파일일 경우

            if (connectionStatus == 2)
            {
                // Closed again because the connection is rebuilt below with a per-sheet query.
                markerProxy.CloseMailMergeRecordDatabase();
                string strRecentDatasource_connection = set.GetString(522);

                TalretecParameterSetModule.TalretecParameterSet parameterSet = new TalretecParameterSetModule.TalretecParameterSet(0);
                parameterSet.SetString(0, strRecentDatasource_connection);
                parameterSet.SetString(1, fileInfo.FileName);

                DlgFactory dlgFactory = new DlgFactory(HwordApp.ControlEngine);
                ParameterSetDlg pSetDlg = dlgFactory.Create("MailmergeSheetListDlg");

                if (pSetDlg == null) return false;

                pSetDlg.Set = parameterSet;

                bool? res = pSetDlg.ShowDialog();
                if (res == true)
                {
                    MailmergeSheetListDlg sheetListDlg = (MailmergeSheetListDlg)pSetDlg;

                    string strSql = "SELECT * FROM ";
                    // The sheet name is wrapped in backticks so names with spaces or punctuation
                    // still form one identifier in the query.
                    strSql += "`" + sheetListDlg.GetSelectedSheetName() + "`";
                    set.SetString(517, strSql);
                    set.SetString(516, sheetListDlg.GetSelectedSheetName());
                    set.SetString(524, sheetListDlg.GetSelectedSheetName());
                    // 엑셀 파일이 옴
                    set.SetInt(518, 5, 1);

                    // The same set goes back to 41263 with the query (517), sheet name (516, 524)
                    // and item 518 set to 1.
                    bool bUpdatePtotoMerge = frame.ExecuteSetAction(41263, set);

                    if (bUpdatePtotoMerge == false)
                    {
                        ErrorMsg(true); // 불러오는 것을 실패했다는 메시지 출력
                    }
                    else
                    {
                        uint recordCount = markerProxy.GetMailMergeRecordCount();
                        // Reaching zero records after a successful connect is reported with the
                        // second message, not the open-failed one.
                        if (recordCount == 0) // 엑셀 필드 항목에 문자를 입력하면 레코드 수가 0개임.
                        {
                            ErrorMsg(false); // 필드에 문자를 입력했다는 메시지 출력
                        }
                    }

                    markerProxy.UpdateMailmergeFields();
                }
            }
            else if (connectionStatus == 0) // 파일이 없는 경우
            {
                ErrorMsg(true);
            }

            return true;
        }

        /// <summary>
        /// true shows the "unexpected table format" string, false shows the "not a database"
        /// string.
        /// </summary>
        void ErrorMsg(bool isOpenFail)
        {
            string sLocaleCulture;
            if (isOpenFail == true)
                sLocaleCulture = HwordApp.StringManager.GetString("IDS_TABLE_NOT_EXPECTED_FORMAT", false);
            else
                sLocaleCulture = HwordApp.StringManager.GetString("IDS_NOT_DATABASE", false);

            Talretec.Controls.MessageBox.Show(HwordApp.ControlEngine, sLocaleCulture, HwordApp.StringManager.AppName);
        }
    }

    // The Outlook-contacts actor names another version's main window (HwordWindow,
    // HwordUtility.FindMenuAndLinkTheRecipientListActionID), which this program has not, so it stays out of the build.
#if HWORD_WINDOW
    /// <summary>
    /// Connects to contacts as the recipient source using convert option 2, lets the user choose a
    /// contact list, then opens the recipient list editor.
    /// </summary>
    class ChooseFromOutlookContactsDlgActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            int nConvertOption = 2;

            set = new TalretecParameterSetModule.TalretecParameterSet(163);
            set.SetInt(513, 5, nConvertOption);

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null) return false;

            HwordAppModule.HwordMarkerProxy markerProxy = frame.Marker;

            markerProxy.CloseMailMergeRecordDatabase();
            frame.ExecuteSetAction(41263, set);

            var peekMsg = new System.Windows.Interop.MSG();

            // Pumps only pending messages with id 275 (WM_TIMER), removing each one, so timer work
            // started by the connect runs before the status is read below.
            while (Talretec.Controls.Native.NativeMethods.PeekMessage(ref peekMsg, System.IntPtr.Zero, 275, 275, 1))
            {
                Talretec.Controls.Native.NativeMethods.TranslateMessage(ref peekMsg);
                Talretec.Controls.Native.NativeMethods.DispatchMessage(ref peekMsg);
            }

            set = markerProxy.GetMailMergeConnectionInfo();

            if (!set.ItemExist(521)) return false;

            int connectionStatus = set.GetInt(521);

            if (connectionStatus == 2)
            {
                markerProxy.CloseMailMergeRecordDatabase();

                if (set.ItemExist(522))
                {
                    string strRecentDatasource_connection = set.GetString(522);

                    TalretecParameterSetModule.TalretecParameterSet parameterSet = new TalretecParameterSetModule.TalretecParameterSet(0);
                    parameterSet.SetString(0, strRecentDatasource_connection);

                    DlgFactory dlgFactory = new DlgFactory(HwordApp.ControlEngine);
                    ParameterSetDlg pSetDlg = dlgFactory.Create("ContactListDlg");

                    if (pSetDlg == null) return false;

                    pSetDlg.Set = parameterSet;

                    bool? res = pSetDlg.ShowDialog();
                    if (res == true)
                    {
                        ContactListDlg contactListDlg = (ContactListDlg)pSetDlg;

                        string strSql = "SELECT * FROM ";
                        strSql = strSql + "`" + contactListDlg.GetSelectedContact() + "`";
                        set.SetString(517, strSql);

                        // Keeps the connection string up to the first ';'. With no ';' present,
                        // IndexOf returns -1 and Substring throws.
                        string path = strRecentDatasource_connection.Substring(0, strRecentDatasource_connection.IndexOf(";"));
                        set.SetString(512, path);
                        set.SetString(516, contactListDlg.GetSelectedContact());
                        // Item 524 gets the entry ID here, while the spreadsheet path stores the
                        // sheet name in it.
                        set.SetString(524, contactListDlg.GetSelectedEndtryID());
                        set.SetInt(518, 5, 1);

                        bool bUpdatePtotoMerge = frame.ExecuteSetAction(41263, set);

                        // 연락처 정보 불러오오지 못했을때 처리
                        if (bUpdatePtotoMerge == false)
                        {
                            ErrorMsg(true); // 불러오는 것을 실패했다는 메시지 출력
                            // Unlike the spreadsheet path, failures here return false and skip the
                            // field update and the list dialog.
                            return false; // 리턴해줌
                        }

                        uint recordCount = markerProxy.GetMailMergeRecordCount();
                        if (recordCount == 0)
                        {
                            ErrorMsg(false);
                            return false; // 리턴해줌
                        }

                        markerProxy.UpdateMailmergeFields();

                        Window mainWindow = Window.GetWindow(HwordApp.ControlEngine);

                        // The recipient list action ID is linked on the main window's menu before
                        // the editor is run.
                        Utility.HwordUtility.FindMenuAndLinkTheRecipientListActionID((HwordWindow)mainWindow);

                        HwordApp.ActorManager.Run("EditRecipientListDlg", null);
                    }
                }
            }
            else if (connectionStatus == 0) // 파일이 없는 경우
            {
                ErrorMsg(true);
            }

            return true;
        }

        void ErrorMsg(bool isOpenFail)
        {
            string sLocaleCulture = null;
            if (isOpenFail == true)
                sLocaleCulture = HwordApp.StringManager.GetString("IDS_TABLE_NOT_EXPECTED_FORMAT", false);
            else
                sLocaleCulture = HwordApp.StringManager.GetString("IDS_NOT_DATABASE", false);

            // Both branches show the same text. Only the caption source differs, taken from the
            // path manager or the control engine's string manager.
            if (string.IsNullOrEmpty(sLocaleCulture) == false)
            {
                System.Windows.MessageBox.Show(sLocaleCulture, HwordApp.PathManager.AppName);
            }
            else
            {
                System.Windows.MessageBox.Show(sLocaleCulture, HwordApp.ControlEngine.StringManager.AppName);
            }
        }
    }
#endif
}
