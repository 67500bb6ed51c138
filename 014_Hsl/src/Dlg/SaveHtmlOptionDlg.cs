/*
 * Shows the web-save options dialog, where the user picks which pages to export: a target mode, a
 * typed page range, or an entry from a list of titles. On open it copies the title strings from
 * the set and fills the custom combo with them. It then enables the range edit or the combo to
 * match the stored mode, binds the three controls, and hooks the target's selection event. On OK
 * in range mode it parses the range text into a page array stored in the set, and returns before
 * the base OK step when the text does not parse.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hsl.Dlg;

internal class SaveHtmlOptionDlg : ParameterSetDlg
{
    /// <summary>
    /// Titles read from the set's IDC_ConfigTitleArray item; InitCustomShowCombo adds one combo
    /// entry per title, so the list must be filled first.
    /// </summary>
    private List<string> m_ConfigTitleList { get; set; }

    public SaveHtmlOptionDlg(Talretec.Controls.Engine engine)
        : base(engine, "hshow_save_web_setting_dlg.xml")
    {
        m_ConfigTitleList = new List<string>();
    }

    protected override void OnInitDialog()
    {
        base.OnInitDialog();
        // Runs before InitControl, which fills the custom combo from the list built here.
        MakeConfigTitleList();
        InitControl();
        SetupBinder();
        InitCommanding();
    }

    protected override void OnOK()
    {
        int targetMode = base.Set.GetUInt((int)ItemId.IDC_Target);
        // Mode 2 is the one in which the range edit is enabled; other modes skip parsing.
        if (targetMode == 2)
        {
            Edit edit = Find("IDC_Range") as Edit;
            if (edit == null)
            {
                return;
            }

            base.Set.GetUInt((int)ItemId.IDC_TotalPageCount);
            // A failed parse leaves IDC_PageArray unchanged, shows IDS_ERR_PAGE_RANGE titled with
            // the app name, and returns before base.OnOK.
            if (!SetPageRange(edit.Text))
            {
                string rangeError = HslApp.StringManager.GetString("IDS_ERR_PAGE_RANGE");
                MessageBox.Show(HslApp.ControlEngine, rangeError,
                    HslApp.ControlEngine.StringManager.AppName);
                return;
            }
        }

        base.OnOK();
    }

    private void InitControl()
    {
        InitTargetControl();
        InitCustomShowCombo();
    }

    private void MakeConfigTitleList()
    {
        TalretecParameterArray itemArray = base.Set.GetItemArray((int)ItemId.IDC_ConfigTitleArray);
        int count = itemArray.GetCount();
        for (int i = 0; i < count; i++)
        {
            string configTitle = itemArray.GetString(i);
            m_ConfigTitleList.Add(configTitle);
        }
    }

    private void InitTargetControl()
    {
        int targetMode = base.Set.GetUInt((int)ItemId.IDC_Target);
        Edit edit = Find("IDC_Range") as Edit;
        if (edit == null)
        {
            return;
        }

        Combo combo = Find("IDC_Custom") as Combo;
        if (combo == null)
        {
            return;
        }

        // Both controls start disabled. Mode 2 enables only the range edit, mode 3 only the custom
        // combo, and any other mode leaves both off.
        edit.IsEnabled = false;
        combo.IsEnabled = false;
        switch (targetMode)
        {
            case 2:
                edit.IsEnabled = true;
                break;
            case 3:
                combo.IsEnabled = true;
                break;
        }
    }

    /// <summary>
    /// Parses comma-separated pages and dash ranges into one list, in typed order with duplicates
    /// kept, and stores it as IDC_PageArray only when every piece is valid. With 10 total pages,
    /// "1-3,5" stores 1, 2, 3, 5, while "1, 3" fails because the space is not a digit.
    /// </summary>
    private bool SetPageRange(string rangeStr)
    {
        string[] pieces = rangeStr.Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        List<int> pages = new List<int>();
        if (pieces == null || pieces.Length == 0)
        {
            return false;
        }

        for (int i = 0; i < pieces.Length; i++)
        {
            string piece = pieces[i];
            if (piece.Contains("-"))
            {
                // The piece is split at its first dash, so "1-2-3" gives a last part of "2-3",
                // which is not a valid number and fails the whole range.
                int dashIndex = piece.IndexOf("-");
                string firstText = piece.Substring(0, dashIndex);
                string lastText = piece.Substring(dashIndex + 1);
                if (IsValidNumber(firstText) && IsValidNumber(lastText))
                {
                    int lastPage = Convert.ToInt32(lastText);
                    // Adds every page from first to last inclusive; "4-6" adds 4, 5 and 6.
                    for (int j = Convert.ToInt32(firstText); j <= lastPage; j++)
                    {
                        pages.Add(j);
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (IsValidNumber(piece))
            {
                pages.Add(Convert.ToInt32(piece));
            }
            else
            {
                return false;
            }
        }

        TalretecParameterArray talretecParameterArray = new TalretecParameterArray(pages.Count);
        for (int k = 0; k < pages.Count; k++)
        {
            talretecParameterArray.SetUInt(k, 8, pages[k]);
        }

        base.Set.SetItemArray((int)ItemId.IDC_PageArray, talretecParameterArray);
        return true;
    }

    /// <summary>
    /// A piece is valid only if it is non-empty, all digits, parses to an int, and lies from 1 to
    /// the set's total page count. With 10 pages, "0" and "11" fail while "007" passes as 7.
    /// </summary>
    private bool IsValidNumber(string splitStr)
    {
        if (splitStr.Length == 0)
        {
            return false;
        }

        for (int i = 0; i < splitStr.Length; i++)
        {
            // char.IsNumber also accepts non-ASCII digits; those and values too large for an int
            // fail the parse below.
            if (!char.IsNumber(splitStr[i]))
            {
                return false;
            }
        }

        int totalPageCount = base.Set.GetUInt((int)ItemId.IDC_TotalPageCount);
        if (!int.TryParse(splitStr, out int page) || page > totalPageCount || page == 0)
        {
            return false;
        }

        return true;
    }

    private void InitCustomShowCombo()
    {
        Combo combo = Find("IDC_Custom") as Combo;
        if (combo == null)
        {
            return;
        }

        Radio radio = Find("IDC_CustomRadio") as Radio;
        if (radio == null)
        {
            return;
        }

        // With no titles the custom radio is disabled; otherwise each title becomes one combo
        // entry, in list order.
        int titleCount = m_ConfigTitleList.Count;
        if (titleCount != 0)
        {
            for (int i = 0; i < titleCount; i++)
            {
                Data data = new Data(m_ConfigTitleList[i]);
                combo.Add(data);
            }
        }
        else
        {
            radio.IsEnabled = false;
        }
    }

    /// <summary>
    /// Binds the target selection, range text and custom selection to their set items; a control
    /// not found as the expected interface is skipped.
    /// </summary>
    private void SetupBinder()
    {
        ITalretecSelectEditable targetSelect =
            Find("IDC_Target") as ITalretecSelectEditable;
        if (targetSelect != null)
        {
            Binder.BindSelect(targetSelect, base.Set, (int)ItemId.IDC_Target, 6);
        }

        ITalretecTextEditable rangeEdit =
            Find("IDC_Range") as ITalretecTextEditable;
        if (rangeEdit != null)
        {
            Binder.BindEdit(rangeEdit, base.Set, (int)ItemId.IDC_Range);
        }

        ITalretecSelectEditable customSelect =
            Find("IDC_Custom") as ITalretecSelectEditable;
        if (customSelect != null)
        {
            Binder.BindSelect(customSelect, base.Set, (int)ItemId.IDC_Custom, 8);
        }
    }

    private void InitCommanding()
    {
        if (Find("IDC_Target") is Radio radio)
        {
            radio.BindCommanding += Target_BindCommanding;
        }
    }

    /// <summary>
    /// Applies the same rule as InitTargetControl, but to the sender's new SelectedIndex rather
    /// than the stored mode: 2 enables the range edit, 3 the custom combo.
    /// </summary>
    private void Target_BindCommanding(object? sender, EventArgs e)
    {
        ITalretecSelectable talretecSelectable = sender as ITalretecSelectable;
        if (talretecSelectable == null)
        {
            return;
        }

        Edit edit = Find("IDC_Range") as Edit;
        if (edit == null)
        {
            return;
        }

        Combo combo = Find("IDC_Custom") as Combo;
        if (combo == null)
        {
            return;
        }

        edit.IsEnabled = false;
        combo.IsEnabled = false;
        switch (talretecSelectable.SelectedIndex)
        {
            case 2:
                edit.IsEnabled = true;
                break;
            case 3:
                combo.IsEnabled = true;
                break;
        }
    }

    public enum SetId
    {
        Main
    }

    /// <summary>
    /// Member values are the set item indices; None is -1, so IDC_Target is 0 and
    /// IDC_ConfigTitleArray is 5.
    /// </summary>
    public enum ItemId
    {
        None = -1,
        IDC_Target,
        IDC_Range,
        IDC_Custom,
        IDC_TotalPageCount,
        IDC_PageArray,
        IDC_ConfigTitleArray
    }
}
