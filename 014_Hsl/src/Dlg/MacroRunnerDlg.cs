/*
 * Runs a modal dialog that lists macros, lets the user pick or type a macro name, and then
 * execute, edit or delete it. The dialog keeps no macro storage of its own: every query and action
 * goes through the public Func events the host subscribes to, and the names returned by GetVBAList
 * are cached in VBAList. OnInitDialog wires the control handlers and fills the list, and Dispose
 * detaches them. EnableCtrls and OnChangeEdit keep the buttons in step with the script type, the
 * list contents and the typed name. Executing writes the chosen name into the Main parameter slot
 * before closing with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hsl.Dlg
{
    /// <summary>
    /// Reads and writes its result through the inherited Set, keyed by SetId values, and finds
    /// controls either by the string name of an ItemId member or by a literal control name.
    /// </summary>
    internal sealed class MacroRunnerDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            None = -1,
            IDC_Macro_Name,
            IDC_Macro_List,
        }

        public enum SetId
        {
            Main,
        }

        #region 상수
        /// <summary>
        /// Compared against the value returned by GetScriptType; only this type fills the list and
        /// shows the edit and delete buttons.
        /// </summary>
        public const int HSL_SCRIPTTYPE_VBA = 1;
        private const int MAX_MACRO_TEXT_LENGTH = 64;   // 매크로 이름 64로 제한함.

        #endregion

        /// <summary>
        /// The layout comes from the named XML resource, and controls exist only once the dialog is
        /// initialized, so every handler looks them up again with Find and returns quietly when one
        /// is missing.
        /// </summary>
        public MacroRunnerDlg(Engine engine)
            : base(engine, @"hshow_macro_runner_dlg.xml")
        {
        }

        private bool disposed;
        /// <summary>
        /// The disposed flag makes a second call do nothing; handlers and events are released only
        /// on an explicit dispose, before the base class tears down its own state.
        /// </summary>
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

            disposed = true;
        }

        /// <summary>
        /// Mirrors OnInitDialog handler by handler, so any subscription added there needs a
        /// matching removal here.
        /// </summary>
        private void UnregisterEvent()
        {
            // The events are released with the Dispose idiom, which also takes an event that has
            // no subscriber.
            this.GetScriptType.Dispose();
            this.MacroExists.Dispose();
            this.GetVBAList.Dispose();
            this.DeleteMacro.Dispose();
            this.SendScriptEditorDeleteMacro.Dispose();
            this.RunMacroEdit.Dispose();

            var editName = this.Find(ItemId.IDC_Macro_Name.ToString(), true) as Edit;
            if (editName != null)
            {
                editName.TextChanged -= OnChangeEdit;
            }

            var buttonEdit = this.Find(@"IDC_Macro_Edit_Button", true) as Button;
            if (buttonEdit != null)
            {
                buttonEdit.Commanding -= OnSelectEdit;
            }

            var buttonDel = this.Find(@"IDC_Macro_Delete_Button", true) as Button;
            if (buttonDel != null)
            {
                buttonDel.Commanding -= OnSelectDel;
            }

            var boxMacroList = this.Find(@"IDC_Macro_List", true) as List;
            if (boxMacroList != null)
            {
                boxMacroList.Commanding -= OnSelectChange;
                boxMacroList.ItemDoubleClick -= OnItemDoubleClick;
            }

            var buttonExecute = this.Find(@"IDC_Execute", true) as Button;
            if (buttonExecute != null)
            {
                buttonExecute.Commanding -= OnSelectExecute;
            }
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            var editName = this.Find(ItemId.IDC_Macro_Name.ToString(), true) as Edit;
            if (editName != null)
            {
                editName.TextChanged += OnChangeEdit;
                editName.MaxLength = MAX_MACRO_TEXT_LENGTH;
            }

            var buttonEdit = this.Find(@"IDC_Macro_Edit_Button", true) as Button;
            if (buttonEdit != null)
            {
                buttonEdit.Commanding += OnSelectEdit;
            }

            var buttonDel = this.Find(@"IDC_Macro_Delete_Button", true) as Button;
            if (buttonDel != null)
            {
                buttonDel.Commanding += OnSelectDel;
            }

            var boxMacroList = this.Find(@"IDC_Macro_List", true) as List;
            if (boxMacroList != null)
            {
                boxMacroList.Commanding += OnSelectChange;
                boxMacroList.ItemDoubleClick += OnItemDoubleClick;
            }

            var buttonExecute = this.Find(@"IDC_Execute", true) as Button;
            if (buttonExecute != null)
            {
                buttonExecute.Commanding += OnSelectExecute;
            }

            // VBAList must exist before RefreshListBox, which clears and refills it, and before
            // OnChangeEdit consults it through _MacroExists.
            VBAList = new List<string>();
            // Index 0 preselects the first macro and copies its name into the edit box when the
            // list is not empty.
            RefreshListBox(0);
            EnableCtrls();
        }

        /// <summary>
        /// The edit box text is stored rather than the list selection, so a name typed by hand is
        /// what the host receives in the Main slot.
        /// </summary>
        private void OnSelectExecute(object sender, EventArgs e)
        {
            var editName = this.Find(ItemId.IDC_Macro_Name.ToString(), true) as Edit;
            if (editName != null)
            {
                this.Set.SetString((int)SetId.Main, editName.Text);
            }

            OnOK();
        }

        private void OnSelectChange(object sender, EventArgs e)
        {
            var listMacro = this.Find(ItemId.IDC_Macro_List.ToString(), true) as List;
            var editName = this.Find(ItemId.IDC_Macro_Name.ToString(), true) as Edit;
            if (listMacro == null || editName == null)
            {
                return;
            }

            int iIndex = 0;
            string strItem = @"";

            iIndex = listMacro.SelectedIndex;
            if (iIndex >= 0)
            {
                strItem = listMacro.GetItemAt(iIndex).Caption;
            }
            // No selection or an empty caption leaves the edit box unchanged; otherwise the name
            // is copied in and the buttons are re-evaluated.
            if (strItem.Length > 0)
            {
                editName.Text = strItem;
                EnableCtrls();
            }
        }

        /// <summary>
        /// Same effect as the execute button: stores the edit box text in Main and closes with OK.
        /// </summary>
        private void OnItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var editName = this.Find(ItemId.IDC_Macro_Name.ToString(), true) as Edit;
            if (editName != null)
            {
                this.Set.SetString((int)SetId.Main, editName.Text);
            }

            OnOK();
        }

        private void OnSelectDel(object sender, EventArgs e)
        {
            var listMacro = this.Find(ItemId.IDC_Macro_List.ToString(), true) as List;
            var editName = this.Find(ItemId.IDC_Macro_Name.ToString(), true) as Edit;
            if (listMacro == null || editName == null)
            {
                return;
            }

            int iIndex = listMacro.SelectedIndex;
            string strMacro = "";

            // With no selection nothing is deleted, but the empty-list check, the editor notice
            // and EnableCtrls below still run.
            if (iIndex != -1)
            {
                strMacro = (listMacro.GetItemAt(iIndex)).Caption;
                if (strMacro.Length == 0)
                {
                    return;
                }

                var bDelete = DeleteMacro(strMacro);
                if (bDelete)
                {
                    // Count is still the count from before the delete, because the list is rebuilt
                    // only afterwards. For example, with three items, deleting index 2 refreshes
                    // with index 1 so the new last item is selected, and deleting index 0
                    // refreshes with 0, which selects the item that moved up. Deleting the only
                    // item gives index -1, which selects nothing.
                    if (iIndex == listMacro.Count - 1)
                    {
                        // 삭제한 리스트박스(publish)가 리스트상 제일 하위면
                        RefreshListBox(iIndex - 1);
                    }
                    else
                    {
                        RefreshListBox(iIndex);
                    }
                }
            }

            // An empty list leaves no name to act on, so the box is cleared.
            if (listMacro.Count < 1)
            {
                editName.Text = "";
            }
            SendScriptEditorDeleteMacro();
            EnableCtrls();
        }
        private void OnChangeEdit(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            var editName = this.Find(ItemId.IDC_Macro_Name.ToString(), true) as Edit;
            var buttonEdit = this.Find(@"IDC_Macro_Edit_Button", true) as Button;
            var buttonDel = this.Find(@"IDC_Macro_Delete_Button", true) as Button;
            var buttonExecute = this.Find(@"IDC_Execute", true) as Button;
            var listMacro = this.Find(@"IDC_Macro_List", true) as List;
            if (editName == null || buttonEdit == null || buttonDel == null || buttonExecute == null || listMacro == null)
            {
                return;
            }

            string strName = editName.Text;

            // For VBA an empty or unknown name disables all three buttons; for other types only
            // execute is disabled, since EnableCtrls hides edit and delete.
            int iType = GetScriptType();
            if (iType == HSL_SCRIPTTYPE_VBA)
            {
                if (string.IsNullOrEmpty(strName))
                {
                    buttonEdit.Visibility = AttrType.Visibility.Visible;
                    buttonEdit.IsEnabled = false;
                    buttonExecute.IsEnabled = false;
                    buttonDel.IsEnabled = false;
                    return;
                }

                else if (!_MacroExists(strName))
                {
                    buttonEdit.IsEnabled = false;
                    buttonExecute.IsEnabled = false;
                    buttonDel.IsEnabled = false;
                    return;
                }               
            }
            else if (string.IsNullOrEmpty(strName) || !_MacroExists(strName))
            {
                buttonExecute.IsEnabled = false;
                return;
            }


            // 조건을 만족하는 경우
            if (iType == HSL_SCRIPTTYPE_VBA)
            {
                buttonEdit.Visibility = AttrType.Visibility.Visible;
                buttonEdit.IsEnabled = true;
                buttonDel.IsEnabled = true;
            }

            buttonExecute.IsEnabled = true;

            // The match is case-insensitive under the current culture and stops at the first hit,
            // so typing macro1 selects an item captioned Macro1.
            for (int i = 0; i < listMacro.Count; i++)
            {
                if (strName.Equals(listMacro.GetItemAt(i).Caption, StringComparison.CurrentCultureIgnoreCase))
                {
                    listMacro.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Closes the dialog with Cancel before asking the host to open the editor for the typed
        /// name, then rebuilds the list from index 0 and re-evaluates the buttons.
        /// </summary>
        private void OnSelectEdit(object sender, EventArgs e)
        {
            var editName = this.Find(ItemId.IDC_Macro_Name.ToString(), true) as Edit;
            if (editName == null)
            {
                return;
            }

            OnCancel();
            RunMacroEdit(editName.Text);
            RefreshListBox(0);
            EnableCtrls();
        }

        /// <summary>
        /// Sets button state from the list alone, not from the typed name. For VBA all three
        /// buttons follow whether the list has items; for other types edit and delete are hidden
        /// and execute follows the count.
        /// </summary>
        private void EnableCtrls()
        {
            var listMacro = this.Find(@"IDC_Macro_List", true) as List;
            var buttonEdit = this.Find(@"IDC_Macro_Edit_Button", true) as Button;
            var buttonDel = this.Find(@"IDC_Macro_Delete_Button", true) as Button;
            var buttonExecute = this.Find(@"IDC_Execute", true) as Button;
            if (listMacro == null || buttonEdit == null || buttonDel == null || buttonExecute == null)
            {
                return;
            }

            int iType = GetScriptType();
            if (iType == HSL_SCRIPTTYPE_VBA)
            {
                if (listMacro.Count < 1)
                {
                    buttonEdit.IsEnabled = false;
                    buttonDel.IsEnabled = false;
                    buttonExecute.IsEnabled = false;
                }
                else
                {
                    buttonEdit.IsEnabled = true;
                    buttonEdit.Visibility = AttrType.Visibility.Visible;
                    buttonDel.IsEnabled = true;
                    buttonExecute.IsEnabled = true;
                }
            }
            else
            {
                buttonEdit.Visibility = AttrType.Visibility.Hide;
                buttonDel.Visibility = AttrType.Visibility.Hide;
                if (listMacro.Count < 1)
                {
                    buttonExecute.IsEnabled = false;
                }
                else
                {
                    buttonExecute.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Only VBA scripts have a list to show; for other types the list box and VBAList keep
        /// whatever they already held.
        /// </summary>
        private void RefreshListBox(int iIndex)
        {
            int iType = GetScriptType();
            if (iType == HSL_SCRIPTTYPE_VBA)
            {
                _RefreshList(iIndex);
            }
        }

        /// <summary>
        /// Rebuilds both the list box and VBAList from the host. If GetVBAList returns false, the
        /// list box stays empty. An index outside 0 to Count-1 leaves nothing selected and the edit
        /// box untouched.
        /// </summary>
        private void _RefreshList(int iIndex)
        {
            var listMacro = this.Find(@"IDC_Macro_List", true) as List;
            var editName = this.Find(ItemId.IDC_Macro_Name.ToString(), true) as Edit;
            if (listMacro == null || editName == null)
            {
                return;
            }

            listMacro.Clear();

            VBAList.Clear();
            var bVBAList = GetVBAList(VBAList);
            if (bVBAList)
            {
                foreach (string vba in VBAList)
                {
                    listMacro.Add(new Data(vba));
                }

                if (iIndex >= 0 && VBAList.Count > iIndex)
                {
                    string strCaption = listMacro.GetItemAt(iIndex).Caption;
                    if (strCaption.Length > 0)
                    {
                        editName.Text = strCaption;
                    }
                    listMacro.SelectedIndex = iIndex;
                }
            }
        }

        /// <summary>
        /// Cache of the names from the last GetVBAList call, shared by _RefreshList and
        /// _MacroExists.
        /// </summary>
        private List<string> VBAList;

        /// <summary>
        /// Answers from the cache only, so the result reflects the last refresh, and the comparison
        /// is exact and case-sensitive.
        /// </summary>
        private bool _MacroExists(string macroName)
        {
            return VBAList.Contains(macroName);
        }

        /// <summary>
        /// The dialog invokes GetScriptType and GetVBAList during OnInitDialog, so both need
        /// subscribers before it is shown; the others are invoked when their buttons are used.
        /// </summary>
        public event Func<int> GetScriptType;
        public event Func<string, bool> MacroExists;
        public event Func<List<string>, bool> GetVBAList;
        public event Func<string, bool> DeleteMacro;
        public event Func<bool> SendScriptEditorDeleteMacro;
        public event Func<string, bool> RunMacroEdit;
    }
}
