/*
 * Shows the save options dialog loaded from hword_save_option.xml and ties its backup and
 * auto-save widgets to the parameter set in Set. After the base setup, InitComponent looks up each
 * widget by name, binds it to Set under its ItemId value, hooks the click handlers, and runs the
 * enable/disable handlers once so the starting layout matches the stored check states. The folder
 * buttons and the reset buttons write a new path into both the edit box and Set, so the two stay
 * in step. Any widget the lookup does not find is skipped.
 */
using System;
using System.Windows.Forms;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Office.Dlg;


using Button = Talretec.Controls.Widgets.Button;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Hword.Dlg
{
    class SaveOptionDlg : ParameterSetDlg
    {
        /// <summary>
        /// Each member's position is its key in Set, cast to UInt32: IDS_CHECK_CreateBackupCopy is
        /// 0 and IDC_EDIT_AutoSavePath is 7, so reordering the members changes which stored value
        /// each widget reads and writes.
        /// </summary>
        public enum ItemId
        {
            IDS_CHECK_CreateBackupCopy,
            IDC_EDIT_BackupCopyPath,
            IDC_CHECK_AutoSaveAlways,
            IDC_SPIN_AutoSaveAlways,
            IDC_CHECK_AutoSaveWhenIdle,
            IDC_SPIN_AutoSaveWhenIdle,
            IDC_CHECK_KeepAutoSaveFile,
            IDC_EDIT_AutoSavePath,
        }

        public enum SetId
        {
            Main,
	    };

        /// <summary>
        /// Set once the base Dispose has run, so a second call returns early instead of disposing
        /// the base again.
        /// </summary>
        private bool disposed;

        public SaveOptionDlg(Engine engine)
            : base(engine, "hword_save_option.xml")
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

        /// <summary>
        /// The order keeps the base initialization ahead of the widget lookups and bindings in
        /// InitComponent.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
        }

        private void InitComponent()
        {
            //백업 파일 만들기
            Check createBackupCopy = this.Find("IDS_CHECK_CreateBackupCopy", true) as Check;
            if (null != createBackupCopy)
            {
                Binder.BindCheck(createBackupCopy, this.Set, (UInt32)ItemId.IDS_CHECK_CreateBackupCopy);
                createBackupCopy.Commanding += CreateBackupCopy_Commanding;
                // Called once by hand with a null argument so the backup path row starts enabled
                // or disabled to match the stored check state, before any click happens.
                CreateBackupCopy_Commanding(createBackupCopy, null);
            }

            //백업 파일 저장 경로
            ITalretecTextEditable backupCopyPath = this.Find("IDC_EDIT_BackupCopyPath", true) as ITalretecTextEditable;
            if (null != backupCopyPath)
            {
                Binder.BindEdit(backupCopyPath, this.Set, (UInt32)ItemId.IDC_EDIT_BackupCopyPath);
            }

            //백업 파일 저장 경로
            Button backupCopyBrowser = this.Find("IDC_BUTTON_BackupCopyBrowser", true) as Button;
            if (null != backupCopyBrowser)
            {
                backupCopyBrowser.Commanding += BackupCopyBrowser_Commanding;
            }

            //백업 파일 기준 문서
            Button backupCopyBasisFile = this.Find("IDC_BUTTON_BackupCopyBasisFile", true) as Button;
            if (null != backupCopyBasisFile)
            {
                backupCopyBasisFile.Commanding += BackupCopyBasisFile_Commanding;
            }

            //자동 저장 간격 1분마다
            Check autoSaveAlways = this.Find("IDC_CHECK_AutoSaveAlways", true) as Check;
            if (null != autoSaveAlways)
            {
                Binder.BindCheck(autoSaveAlways, this.Set, (UInt32)ItemId.IDC_CHECK_AutoSaveAlways);
                autoSaveAlways.Commanding += AutoSaveCheck_Commanding;
                // Both auto-save checks share one handler, which tells them apart by sender.
                // Calling it for each check at start sets both spins, and the later call leaves
                // the shared auto-save row in its final state.
                AutoSaveCheck_Commanding(autoSaveAlways, null);
            }

            //자동 저장 간격 분
            Spin autoSaveTimeAlways = this.Find("IDC_SPIN_AutoSaveAlways", true) as Spin;
            if (null != autoSaveTimeAlways)
            {
                Binder.BindNumberEdit(autoSaveTimeAlways, this.Set, (UInt32)ItemId.IDC_SPIN_AutoSaveAlways, 4);
            }

            //자동 저장 간격 조작안할 시
            Check autoSaveWhenIdle = this.Find("IDC_CHECK_AutoSaveWhenIdle", true) as Check;
            if (null != autoSaveWhenIdle)
            {
                Binder.BindCheck(autoSaveWhenIdle, this.Set, (UInt32)ItemId.IDC_CHECK_AutoSaveWhenIdle);
                autoSaveWhenIdle.Commanding += AutoSaveCheck_Commanding;
                AutoSaveCheck_Commanding(autoSaveWhenIdle, null);
            }

            //자동 저장 간격 조작안할 시 분
            Spin autoSaveTimeWhenIdle = this.Find("IDC_SPIN_AutoSaveWhenIdle", true) as Spin;
            if (null != autoSaveTimeWhenIdle)
            {
                Binder.BindNumberEdit(autoSaveTimeWhenIdle, this.Set, (UInt32)ItemId.IDC_SPIN_AutoSaveWhenIdle, 4);
            }

            //자동 저장 파일 보존 
            Check keepAutoSaveFile = this.Find("IDC_CHECK_KeepAutoSaveFile", true) as Check;
            if (null != keepAutoSaveFile)
            {
                Binder.BindCheck(keepAutoSaveFile, this.Set, (UInt32)ItemId.IDC_CHECK_KeepAutoSaveFile);
            }

            //자동 저장 경로
            ITalretecTextEditable autoSavePath = this.Find("IDC_EDIT_AutoSavePath", true) as ITalretecTextEditable;
            if (null != autoSavePath)
            {
                Binder.BindEdit(autoSavePath, this.Set, (UInt32)ItemId.IDC_EDIT_AutoSavePath);
            }

            //자동 저장 경로
            Button autoSavePathBrowser = this.Find("IDC_BUTTON_AutoSavePathBrowser", true) as Button;
            if (null != autoSavePathBrowser)
            {
                autoSavePathBrowser.Commanding += AutoSavePathBrowser_Commanding;
            }

            //자동 저장 기준 문서
            Button autoSaveBasisFile = this.Find("IDC_BUTTON_AutoSaveBasisFile", true) as Button;
            if (null != autoSaveBasisFile)
            {
                autoSaveBasisFile.Commanding += AutoSaveBasisFile_Commanding;
            }

        }

        /// <summary>
        /// Looks the check up again by name instead of using sender, so it works for the
        /// null-argument call from InitComponent as well as for clicks. The
        /// IDC_BackupCopyPathLinear widget is enabled only when IsChecked is true.
        /// </summary>
        private void CreateBackupCopy_Commanding(object sender, System.EventArgs e)
        {
            Check autoSaveAlways = this.Find("IDS_CHECK_CreateBackupCopy", true) as Check;
            if (null != autoSaveAlways)
            {
                Widget autoSaveAlwaysLinear = this.Find("IDC_BackupCopyPathLinear", true) as Widget;
                if (null != autoSaveAlwaysLinear)
                    autoSaveAlwaysLinear.IsEnabled = (autoSaveAlways.IsChecked == true) ? true : false;
            }
        }

        /// <summary>
        /// Lets the user pick a folder and stores it with a trailing backslash, so C:\Backup
        /// becomes C:\Backup\. If the chosen folder does not exist, the path becomes an empty
        /// string in both the edit box and Set. On Cancel nothing changes, and the folder dialog is
        /// disposed after either outcome.
        /// </summary>
        private void BackupCopyBrowser_Commanding(object sender, System.EventArgs e)
        {
            FolderBrowserDialog folder = new FolderBrowserDialog();
            DialogResult dialogResult = folder.ShowDialog();
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                Edit backupCopyPath = this.Find("IDC_EDIT_BackupCopyPath", true) as Edit;
                if (null != backupCopyPath)
                {
                    string pathName = "";
                    if (System.IO.Directory.Exists(folder.SelectedPath))
                    {
                        pathName = folder.SelectedPath;
                        // Directory.Exists returns false for an empty string, so here the string
                        // has at least one character and indexing its last character stays in
                        // range.
                        if (pathName[pathName.Length - 1] != '\\') pathName += '\\';
                    }
                    backupCopyPath.Text = pathName;
                    // Set is written directly as well as the edit box, so the stored value matches
                    // the new text.
                    this.Set.SetString((uint)ItemId.IDC_EDIT_BackupCopyPath, pathName);
                }
            }
            folder.Dispose();
        }

        /// <summary>
        /// An empty backup path is the same value the folder browser stores when the chosen folder
        /// is missing.
        /// </summary>
        private void BackupCopyBasisFile_Commanding(object sender, System.EventArgs e)
        {
            Edit backupCopyPath = this.Find("IDC_EDIT_BackupCopyPath", true) as Edit;
            if (null != backupCopyPath)
            {
                //clear
                backupCopyPath.Text = string.Empty;
                this.Set.SetString((uint)ItemId.IDC_EDIT_BackupCopyPath, string.Empty);
            }
        }

        /// <summary>
        /// Handles clicks on both auto-save checks and the start-up calls from InitComponent. Only
        /// the spin that belongs to sender is toggled. The IDC_AutoSaveLinear row is then evaluated
        /// again from both checks: if Always is ticked and WhenIdle is clear, the row stays
        /// enabled; if both are clear, it is disabled.
        /// </summary>
        private void AutoSaveCheck_Commanding(object sender, System.EventArgs e)
        {
            //입력폼 활성화/비활성화
            Check autoSaveAlways = this.Find("IDC_CHECK_AutoSaveAlways", true) as Check;
            Check autoSaveWhenIdle = this.Find("IDC_CHECK_AutoSaveWhenIdle", true) as Check;

            if (null != autoSaveAlways && sender == autoSaveAlways)
            {
                Spin autoSaveTimeAlways = this.Find("IDC_SPIN_AutoSaveAlways", true) as Spin;
                if (null != autoSaveTimeAlways) autoSaveTimeAlways.IsEnabled = (autoSaveAlways.IsChecked == true) ? true : false;
            }
            else if (null!= autoSaveWhenIdle &&  sender == autoSaveWhenIdle)
            {
                Spin autoSaveTimeWhenIdle = this.Find("IDC_SPIN_AutoSaveWhenIdle", true) as Spin;
                if (null != autoSaveTimeWhenIdle) autoSaveTimeWhenIdle.IsEnabled = (autoSaveWhenIdle.IsChecked == true) ? true : false;
            }

            // The row state depends on both checks, so it is left unchanged when either one is
            // missing.
            if (null != autoSaveAlways && null != autoSaveWhenIdle)
            {
                Widget autoSaveLinear = this.Find("IDC_AutoSaveLinear", true) as Widget;
                if (null != autoSaveLinear)
                {
                    // Only two unchecked boxes disable the row; any other combination, including a
                    // single tick, enables it.
                    if (autoSaveAlways.IsChecked == false && autoSaveWhenIdle.IsChecked == false)
                        autoSaveLinear.IsEnabled = false;
                    else
                        autoSaveLinear.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Same flow as BackupCopyBrowser_Commanding, but it writes to the auto-save path edit and
        /// its Set item.
        /// </summary>
        private void AutoSavePathBrowser_Commanding(object sender, System.EventArgs e)
        {
            FolderBrowserDialog folder = new FolderBrowserDialog();
            DialogResult dialogResult = folder.ShowDialog();
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                Edit autoSavePath = this.Find("IDC_EDIT_AutoSavePath", true) as Edit;
                if (null != autoSavePath)
                {
                    string pathName = "";
                    if (System.IO.Directory.Exists(folder.SelectedPath))
                    {
                        pathName = folder.SelectedPath;
                        if (pathName[pathName.Length - 1] != '\\') pathName += '\\';
                    }
                    autoSavePath.Text = pathName;
                    this.Set.SetString((uint)ItemId.IDC_EDIT_AutoSavePath, pathName);
                }
            }
            folder.Dispose();
        }

        /// <summary>
        /// Resets the auto-save path to a default made of the ${Temp} token, a backslash, AppName,
        /// VersionName and a closing backslash. The UI helper then turns this into an absolute
        /// path. Without a helper the method returns and the path stays as it was.
        /// </summary>
        private void AutoSaveBasisFile_Commanding(object sender, System.EventArgs e)
        {
            Edit autoSavePath = this.Find("IDC_EDIT_AutoSavePath", true) as Edit;
            if (null != autoSavePath)
            {
                HwordAppModule.HwordUIHelper helper = HwordFrame.GetUIHelper();
                if (helper == null) return;

                string defaultPath = "${Temp}\\" + HwordAppMain.AppName + HwordAppMain.VersionName + "\\";
                autoSavePath.Text = helper.GetPathToAbsolute(defaultPath);
                // Set receives the resolved text read back from the edit box, not the token form.
                this.Set.SetString((uint)ItemId.IDC_EDIT_AutoSavePath, autoSavePath.Text);
            }
        }

        /// <summary>
        /// Only forwards to the base OK handling.
        /// </summary>
        protected override void OnOK()
        {
            base.OnOK();
        }
    }
}
