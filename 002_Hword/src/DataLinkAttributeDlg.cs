/*
 * Lets the user pick a mail-merge data source file and choose a sheet from it. OK starts disabled
 * and is enabled only after the test button opens the file and the user picks a non-empty sheet in
 * a MailmergeSheetListDlg; that name is then stored in the Table item. Loading another file
 * disables OK again, so each new path must be tested. The file path itself is held in the Path
 * item through the bound edit.
 */
using System;
using System.Text;
using System.IO;

using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Controls.Panels;

using HwordAppModule;

namespace Hword
{
    namespace Dlg
    {
        public class DataLinkAttributeDlg : ParameterSetDlg
        {
            /// <summary>
            /// Raised at the start of every test click, with the dialog as sender and null event
            /// args, before any connection attempt.
            /// </summary>
            public event System.Windows.RoutedEventHandler onTestConnection;
            public enum SetId
            {
                Main = 0,
            };

            public enum ItemId
            {
                Path = 0,
                Table = 1,
            };

            /// <summary>
            /// Assigned in OnInitDialog. Both handlers read or write its text, so they need it to
            /// have been found.
            /// </summary>
            private Edit loadDataSource;


            /// <summary>
            /// Enabled only by a successful test connection.
            /// </summary>
            private DialogButton okButton;

            /// <summary>
            /// Keeps the base Dispose from running more than once.
            /// </summary>
            bool disposed;

            public DataLinkAttributeDlg(Engine engine)
                : base(engine, "hword_mailmerge_datalink_attribute_dlg.xml")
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

            private void loadData_Commanding(Object sender, EventArgs e)
            {         
                HwordFileDialogManager.HwordFileDialogInfo outputInfo = null;

                // The checks below end the handler whenever no file comes back, whether the popup
                // reports success or not.
                if (HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.FileOpenMailmerge,
                    "",
                    "",
                    out outputInfo,
                    GetHandle()))
                {
                    if (outputInfo == null)
                        return;
                }

                if (null == outputInfo || null == outputInfo.FileNames || 0 == outputInfo.FileNames.Length)
                {
                    return;
                }

                // FileName is used once FileNames is known to hold at least one entry.
                string dataSourcePath = outputInfo.FileName;

                loadDataSource.Text = dataSourcePath;

                // TestContion的确认信息没有弹出框，所以只有通过确认后才能弹出
                okButton.IsEnabled = false;

            }

            private void testCntButton_Commanding(Object sender, EventArgs e)
            {
                // Subscribers are notified before the helper lookup, so they run even when no UI
                // helper is available.
                if (onTestConnection != null)
                    onTestConnection(this, null);

                string sheetName = "";

                HwordUIHelper uiHelper = HwordFrame.GetUIHelper();

                // Without a UI helper the test ends silently. No message is shown and OK keeps its
                // state.
                if (null == uiHelper)
                {
                    return;
                }

                string sheetDataInfo = "";
                string strPath = loadDataSource.Text;
                bool IsExpected = false;
                // DBConnectorOpen fills sheetDataInfo through the ref argument. An empty result
                // skips the sheet list and leads to the warning.
                uiHelper.DBConnectorOpen(strPath, ref sheetDataInfo);

                if (sheetDataInfo.Length > 0)
                {
                    // A fresh set carries the raw sheet data and the file path to the sheet list
                    // dialog under that dialog's own item keys.
                    TalretecParameterSetModule.TalretecParameterSet contactSet = new TalretecParameterSetModule.TalretecParameterSet();

                    contactSet.SetString((uint)MailmergeSheetListDlg.ItemId.expandInfo, sheetDataInfo);
                    contactSet.SetString((uint)MailmergeSheetListDlg.ItemId.filePath, strPath);

                    DlgFactory factory = new DlgFactory(HwordApp.ControlEngine);
                    // If the factory returns null, IsExpected stays false and the warning is
                    // shown.
                    ParameterSetDlg dlg = factory.Create("MailmergeSheetListDlg");
                    if (null != dlg)
                    {
                        dlg.Set = contactSet;

                        if (true == dlg.ShowDialog())
                        {
                            MailmergeSheetListDlg sheetListDlg = (MailmergeSheetListDlg)dlg;
                            sheetName = sheetListDlg.GetSelectedSheetName();
                            // Cancelling the sheet list or picking an empty name also ends in the
                            // warning and leaves the Table item unchanged.
                            if (sheetName.Length > 0)
                            {
                                Set.SetString((uint)ItemId.Table, sheetName);
                                IsExpected = true;
                            }

                        }
                    }
                }


                //弹出确认信息;确认完后才让 确认按钮可用
                if (true == IsExpected)
                {
                    string strMessage = HwordApp.StringManager.GetString("IDS_TEST_CONNECTION_SUCCEEDED");
                    string strTitle = HwordApp.StringManager.GetString("IDS_APP_TITLE");
                    HwordApp.Framework.ShowMessageBox(strMessage, strTitle, (int)MessageBoxType.Information);
                    // This is the only place that enables OK.
                    okButton.IsEnabled = true;
                    return;
                }
                else
                {
                    string strMessage = HwordApp.StringManager.GetString("IDS_TABLE_NOT_EXPECTED_FORMAT");
                    string strTitle = HwordApp.StringManager.GetString("IDS_APP_TITLE");
                    HwordApp.Framework.WarningMessage(strMessage, strTitle);
                }
            }

            protected override void OnInitDialog()
            {
                base.OnInitDialog();

                loadDataSource = this.Find("IDC_Edit_DataSource") as Edit;
                if (loadDataSource != null)
                {
                    Binder.BindEdit(loadDataSource, Set, (uint)ItemId.Path, false);
                }

                Button loadData = this.Find("IDC_Button_loadDataSource") as Button;
                if (loadData != null)
                {
                    loadData.Commanding += loadData_Commanding;
                }

                Button testCnt = this.Find("IDC_MailmergeTestConnection") as Button;
                if (testCnt != null)
                {
                    testCnt.Commanding += testCntButton_Commanding;
                }

                okButton = this.Find("IDC_Ok") as DialogButton;
                if (null != okButton)
                {
                    // OK stays disabled until a test connection succeeds.
                    okButton.IsEnabled = false;
                }
            }
        }
    }
}
