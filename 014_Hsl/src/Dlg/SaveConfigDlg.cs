/*
 * Shows a save-settings dialog whose controls are bound to items of the inherited parameter set,
 * indexed by the ItemId values. OnInitDialog binds the controls, records the starting save format,
 * sets which backup and format controls are enabled, and then hooks the check and button events.
 * Toggling a check enables or disables the controls that depend on it. The backup-path buttons
 * write the chosen or cleared path to both the edit box and the set. On OK, if the format changed
 * and a document frame is current, the file dialog manager's save filter is reset with a default
 * file name that matches the new format, before the base OK step runs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Hsl.Dlg;

internal sealed class SaveConfigDlg : ParameterSetDlg
{
    /// <summary>
    /// Format index read from the set when the dialog opens; OnOK compares it with the current
    /// value to tell whether the user changed the format. It holds -1 until InitControl runs.
    /// </summary>
    private int SaveFormatIndex { get; set; }

    public SaveConfigDlg(Talretec.Controls.Engine engine) : base(engine, "hshow_save_config_dlg.xml")
    {
        SaveFormatIndex = -1;
    }

    protected override void OnInitDialog()
    {
        base.OnInitDialog();
        // Bindings are set up before InitControl, which reads the checks' states to enable
        // dependent controls, and the events are hooked last.
        SetupBinder();
        InitControl();
        InitCommanding();
    }

    protected override void OnOK()
    {
        var currentSaveFilterIndex = base.Set.GetUInt((int)ItemId.IDC_SaveFileFormatCombo);
        // Only a changed format touches the file dialog manager: opening with 0 and choosing 1
        // resets the filter with index 1, while leaving 0 goes straight to base.OnOK.
        if (SaveFormatIndex != currentSaveFilterIndex)
        {
            HslFrame current = HslApp.Instance.Current;
            if (current == null)
            {
                // With no current frame the method returns here, before base.OnOK runs.
                return;
            }

            string fileName = Path.GetFileNameWithoutExtension(current.GetDocumentPath());
            // An empty name, as for a document with an empty path, is replaced by the
            // IDS_Presentation1 string as the default name.
            if (fileName.Length == 0)
            {
                fileName = HslApp.StringManager.GetString("IDS_Presentation1");
            }

            string extension = HslApp.StringManager.GetString("IDS_PPTXFileType");
            // Indices 0, 1 and 2 pick the PPTX, PPT and slide file-type strings; any other index
            // falls back to the PPTX string.
            extension = currentSaveFilterIndex switch
            {
                0 => HslApp.StringManager.GetString("IDS_PPTXFileType"),
                1 => HslApp.StringManager.GetString("IDS_PPTFileType"),
                2 => HslApp.StringManager.GetString("IDS_SlideFileType"),
                _ => HslApp.StringManager.GetString("IDS_PPTXFileType")
            };

            // Path.ChangeExtension swaps any extension on the name for the chosen one and adds a
            // dot if the string lacks one, so the default name matches the new filter index.
            HslFileDialogManager.Instance.ResetSaveFilter(currentSaveFilterIndex, Path.ChangeExtension(fileName, extension));
        }
        base.OnOK();
    }

    private void MakeBackupCheck_Commanding(object? sender, EventArgs e)
    {
        EnableBackupButtons();
    }

    private void AutoSaveCheck_Commanding(object? sender, EventArgs e)
    {
        EnableAutoSaveButtons();
    }

    private void AutoSaveIdleCheck_Commanding(object? sender, EventArgs e)
    {
        EnableIdleSaveButtons();
    }

    private void SaveBrowserButton_Commanding(object? sender, EventArgs e)
    {
        FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
        folderBrowserDialog.ShowNewFolderButton = false;
        // Only an OK result changes anything; the dialog shows no new-folder button.
        if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            Edit edit = Find("IDC_MakeBackupSavePath") as Edit;
            if (edit != null)
            {
                edit.Text = folderBrowserDialog.SelectedPath;
                // The path is written to the set item directly as well as to the edit box.
                base.Set.SetString((int)ItemId.IDC_MakeBackupSavePath, edit.Text);
            }
        }
    }

    private void BasisButton_Commanding(object? sender, EventArgs e)
    {
        Edit edit = Find("IDC_MakeBackupSavePath") as Edit;
        if (edit != null)
        {
            // Clears the backup path in both the edit box and its set item.
            edit.Text = "";
            base.Set.SetString((int)ItemId.IDC_MakeBackupSavePath, edit.Text);
        }
    }

    private void EnableBackupButtons()
    {
        EnableButtons("IDC_MakeBackupFile", "IDC_MakeBackupLabel", "IDC_MakeBackupSavePath", "IDC_MakeBackupBrowser",
            "IDC_MakeBackupDefault");
    }

    private void EnableAutoSaveButtons()
    {
        EnableButtons("IDC_CheckAutoSaveTempFile", "IDC_AutoSaveTempFile");
    }

    private void EnableIdleSaveButtons()
    {
        EnableButtons("IDC_CheckAutoSaveTempFileIdle", "IDC_AutoSaveTempFileIdle");
    }

    /// <summary>
    /// Enables or disables every found sub-control to match the named check. If the check is not
    /// found as a Check, nothing changes. A null IsChecked counts as unchecked, and any id that
    /// does not resolve to a View is skipped.
    /// </summary>
    private void EnableButtons(string checkId, params string[] subCtrlIds)
    {
        bool isChecked = false;
        if (Find(checkId) is not Check check)
        {
            return;
        }

        if (check.IsChecked.HasValue)
        {
            isChecked = check.IsChecked.Value;
        }

        foreach (string id in subCtrlIds)
        {
            if (Find(id) is Talretec.Controls.Views.View view)
            {
                view.IsEnabled = isChecked;
            }
        }
    }

    private void InitControl()
    {
        // Stored before any edits so OnOK can detect a format change.
        SaveFormatIndex = base.Set.GetUInt((int)ItemId.IDC_SaveFileFormatCombo);
        EnableButtons("IDC_MakeBackupFile", "IDC_MakeBackupLabel", "IDC_MakeBackupSavePath", "IDC_MakeBackupBrowser",
            "IDC_MakeBackupDefault");
        // The format combo follows the IDC_SaveFileFormat check; only the backup group and this
        // combo are adjusted here.
        EnableButtons("IDC_SaveFileFormat", "IDC_SaveFileFormatCombo");
    }

    /// <summary>
    /// Each control found with the expected interface is bound to the set item of the same name in
    /// ItemId; a missing control, or one of another type, is skipped without error.
    /// </summary>
    private void SetupBinder()
    {
        if (Find("IDC_MakeBackupFile") is ITalretecCheckable makeBackupCheck)
        {
            Binder.BindCheck(makeBackupCheck, base.Set, (int)ItemId.IDC_MakeBackupFile);
        }

        if (Find("IDC_MakeBackupSavePath") is ITalretecTextable backupPathText)
        {
            Binder.BindText(backupPathText, base.Set, (int)ItemId.IDC_MakeBackupSavePath);
        }

        if (Find("IDC_SetPasswordSave") is ITalretecCheckable passwordSaveCheck)
        {
            Binder.BindCheck(passwordSaveCheck, base.Set, (int)ItemId.IDC_SetPasswordSave);
        }

        if (Find("IDC_NotifySaveTempFolder") is ITalretecCheckable notifyTempFolderCheck)
        {
            Binder.BindCheck(notifyTempFolderCheck, base.Set, (int)ItemId.IDC_NotifySaveTempFolder);
        }

        if (Find("IDC_CleanMasterSlide") is ITalretecCheckable cleanMasterSlideCheck)
        {
            Binder.BindCheck(cleanMasterSlideCheck, base.Set, (int)ItemId.IDC_CleanMasterSlide);
        }

        if (Find("IDC_SaveFileFormatCombo") is ITalretecSelectEditable fileFormatSelect)
        {
            Binder.BindSelect(fileFormatSelect, base.Set, (int)ItemId.IDC_SaveFileFormatCombo, 9);
        }

        if (Find("IDC_EmbeddedFontSaveEnable") is ITalretecCheckable embeddedFontEnableCheck)
        {
            Binder.BindCheck(embeddedFontEnableCheck, base.Set, (int)ItemId.IDC_EmbeddedFontSaveEnable);
        }

        if (Find("IDC_EmbeddedFontSave") is ITalretecCheckable embeddedFontCheck)
        {
            Binder.BindCheck(embeddedFontCheck, base.Set, (int)ItemId.IDC_EmbeddedFontSave);
        }

        if (Find("IDC_CheckAutoSaveTempFile") is ITalretecCheckable autoSaveCheck)
        {
            Binder.BindCheck(autoSaveCheck, base.Set, (int)ItemId.IDC_CheckAutoSaveTempFile);
        }

        if (Find("IDC_AutoSaveTempFile") is ITalretecNumberEditable autoSaveEdit)
        {
            Binder.BindNumberEdit(autoSaveEdit, base.Set, (int)ItemId.IDC_AutoSaveTempFile, 8);
        }

        if (Find("IDC_CheckAutoSaveTempFileIdle") is ITalretecCheckable autoSaveIdleCheck)
        {
            Binder.BindCheck(autoSaveIdleCheck, base.Set, (int)ItemId.IDC_CheckAutoSaveTempFileIdle);
        }

        if (Find("IDC_AutoSaveTempFileIdle") is ITalretecNumberEditable autoSaveIdleEdit)
        {
            Binder.BindNumberEdit(autoSaveIdleEdit, base.Set, (int)ItemId.IDC_AutoSaveTempFileIdle, 8);
        }
    }

    /// <summary>
    /// Hooks the three checks that drive enabled states and the two backup-path buttons; a control
    /// that is not found as the expected type gets no handler.
    /// </summary>
    private void InitCommanding()
    {
        if (Find("IDC_MakeBackupFile") is Check makeBackupCheck)
        {
            makeBackupCheck.Commanding += MakeBackupCheck_Commanding;
        }

        if (Find("IDC_CheckAutoSaveTempFile") is Check autoSaveCheck)
        {
            autoSaveCheck.Commanding += AutoSaveCheck_Commanding;
        }

        if (Find("IDC_CheckAutoSaveTempFileIdle") is Check autoSaveIdleCheck)
        {
            autoSaveIdleCheck.Commanding += AutoSaveIdleCheck_Commanding;
        }

        if (Find("IDC_MakeBackupBrowser") is Talretec.Controls.Widgets.Button browseButton)
        {
            browseButton.Commanding += SaveBrowserButton_Commanding;
        }

        if (Find("IDC_MakeBackupDefault") is Talretec.Controls.Widgets.Button defaultButton)
        {
            defaultButton.Commanding += BasisButton_Commanding;
        }
    }

    public enum SetId
    {
        Main
    }

    /// <summary>
    /// Each member's int value is the item index passed to the set, so reordering or inserting
    /// members changes which item each control reads and writes.
    /// </summary>
    public enum ItemId
    {
        IDC_MakeBackupFile,
        IDC_MakeBackupSavePath,
        IDC_MakeBackupBrowser,
        IDC_MakeBackupDefault,
        IDC_SetPasswordSave,
        IDC_NotifySaveTempFolder,
        IDC_CleanMasterSlide,
        IDC_SaveFileFormatCombo,
        IDC_CheckAutoSaveTempFile,
        IDC_AutoSaveTempFile,
        IDC_CheckAutoSaveTempFileIdle,
        IDC_AutoSaveTempFileIdle,
        IDC_EmbeddedFontSaveEnable,
        IDC_EmbeddedFontSave
    }
}
