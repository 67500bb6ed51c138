using System;
using System.IO;
using System.Windows.Forms;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Hsl.Dlg;

/// <summary>
/// Save-options dialog whose controls are bound to parameter-set items; the ItemId enum below lists
/// them in item-index order.
/// </summary>
internal sealed class SaveConfigDlg : ParameterSetDlg
{
    private int SaveFormatIndex { get; set; }

    public SaveConfigDlg(Talretec.Controls.Engine engine) : base(engine, "hshow_save_config_dlg.xml")
    {
        // -1 is a placeholder until InitControl reads item 7, so OnOK compares against the format
        // that was in effect when the dialog opened.
        SaveFormatIndex = -1;
    }

    protected override void OnInitDialog()
    {
        base.OnInitDialog();
        SetupBinder();
        InitControl();
        InitCommanding();
    }

    protected override void OnOK()
    {
        // Item 7 holds the format combo selection, already updated through the binder by the time
        // OK is pressed.
        var currentSaveFilterIndex = base.Set.GetUInt(7);
        // The save filter is reset only when the default format actually changed during this
        // dialog.
        if (SaveFormatIndex != currentSaveFilterIndex)
        {
            HslFrame current = HslApp.Instance.Current;
            if (current == null)
            {
                // Without an active frame the dialog stays open and base.OnOK is never reached.
                return;
            }

            string fileName = Path.GetFileNameWithoutExtension(current.GetDocumentPath());
            // A document that has never been saved has an empty path, so a default presentation
            // name is used instead.
            if (fileName.Length == 0)
            {
                fileName = HslApp.StringManager.GetString("IDS_Presentation1");
            }

            string extension = HslApp.StringManager.GetString("IDS_PPTXFileType");
            // Index 0 is pptx, 1 is ppt, 2 is the slide type; any other value falls back to pptx.
            extension = currentSaveFilterIndex switch
            {
                0 => HslApp.StringManager.GetString("IDS_PPTXFileType"),
                1 => HslApp.StringManager.GetString("IDS_PPTFileType"),
                2 => HslApp.StringManager.GetString("IDS_SlideFileType"),
                _ => HslApp.StringManager.GetString("IDS_PPTXFileType")
            };

            // The extension string replaces whatever extension the fallback name has, giving the
            // file name suggested by the save dialog.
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
        if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            Edit edit = Find("IDC_MakeBackupSavePath") as Edit;
            if (edit != null)
            {
                edit.Text = folderBrowserDialog.SelectedPath;
                // The edit text is written straight into item 1, since setting it from code may
                // not go through the binder.
                base.Set.SetString(1, edit.Text);
            }
        }
    }

    private void BasisButton_Commanding(object? sender, EventArgs e)
    {
        Edit edit = Find("IDC_MakeBackupSavePath") as Edit;
        if (edit != null)
        {
            edit.Text = "";
            // An empty backup path stands for the default backup location.
            base.Set.SetString(1, edit.Text);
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
    /// Enables or disables each dependent control to follow a check box; an indeterminate check
    /// counts as unchecked, and a missing check box leaves everything as it is.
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
        // Keeps the starting format so OnOK can tell whether it changed.
        SaveFormatIndex = base.Set.GetUInt(7);
        EnableButtons("IDC_MakeBackupFile", "IDC_MakeBackupLabel", "IDC_MakeBackupSavePath", "IDC_MakeBackupBrowser",
            "IDC_MakeBackupDefault");
        // Only these two pairs are synced at start-up; the auto-save controls change state only
        // from their check handlers.
        EnableButtons("IDC_SaveFileFormat", "IDC_SaveFileFormatCombo");
    }

    private void SetupBinder()
    {
        if (Find("IDC_MakeBackupFile") is ITalretecCheckable checkable)
        {
            Binder.BindCheck(checkable, base.Set, 0);
        }

        if (Find("IDC_MakeBackupSavePath") is ITalretecTextable textable)
        {
            Binder.BindText(textable, base.Set, 1);
        }

        if (Find("IDC_SetPasswordSave") is ITalretecCheckable checkable2)
        {
            Binder.BindCheck(checkable2, base.Set, 4);
        }

        if (Find("IDC_NotifySaveTempFolder") is ITalretecCheckable checkable3)
        {
            Binder.BindCheck(checkable3, base.Set, 5);
        }

        if (Find("IDC_CleanMasterSlide") is ITalretecCheckable checkable4)
        {
            Binder.BindCheck(checkable4, base.Set, 6);
        }

        if (Find("IDC_SaveFileFormatCombo") is ITalretecSelectEditable selectEditable)
        {
            // The trailing number passed to BindSelect and BindNumberEdit is forwarded unchanged
            // to the binder.
            Binder.BindSelect(selectEditable, base.Set, 7, 9);
        }

        if (Find("IDC_EmbeddedFontSaveEnable") is ITalretecCheckable checkable5)
        {
            Binder.BindCheck(checkable5, base.Set, 12);
        }

        if (Find("IDC_EmbeddedFontSave") is ITalretecCheckable checkable6)
        {
            Binder.BindCheck(checkable6, base.Set, 13);
        }

        if (Find("IDC_CheckAutoSaveTempFile") is ITalretecCheckable checkable7)
        {
            Binder.BindCheck(checkable7, base.Set, 8);
        }

        if (Find("IDC_AutoSaveTempFile") is ITalretecNumberEditable numberEditable)
        {
            Binder.BindNumberEdit(numberEditable, base.Set, 9, 8);
        }

        if (Find("IDC_CheckAutoSaveTempFileIdle") is ITalretecCheckable checkable8)
        {
            Binder.BindCheck(checkable8, base.Set, 10);
        }

        if (Find("IDC_AutoSaveTempFileIdle") is ITalretecNumberEditable numberEditable2)
        {
            Binder.BindNumberEdit(numberEditable2, base.Set, 11, 8);
        }
    }

    private void InitCommanding()
    {
        if (Find("IDC_MakeBackupFile") is Check check)
        {
            check.Commanding += MakeBackupCheck_Commanding;
        }

        if (Find("IDC_CheckAutoSaveTempFile") is Check check2)
        {
            check2.Commanding += AutoSaveCheck_Commanding;
        }

        if (Find("IDC_CheckAutoSaveTempFileIdle") is Check check3)
        {
            check3.Commanding += AutoSaveIdleCheck_Commanding;
        }

        if (Find("IDC_MakeBackupBrowser") is Talretec.Controls.Widgets.Button button)
        {
            button.Commanding += SaveBrowserButton_Commanding;
        }

        if (Find("IDC_MakeBackupDefault") is Talretec.Controls.Widgets.Button button2)
        {
            button2.Commanding += BasisButton_Commanding;
        }
    }

    public enum SetId
    {
        Main
    }

    /// <summary>
    /// Values must match the item indices used with Set, for example IDC_SaveFileFormatCombo is 7
    /// and IDC_EmbeddedFontSave is 13.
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
