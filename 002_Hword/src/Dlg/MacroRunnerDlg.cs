/*
 * Runs, edits, creates and deletes script macros from a name box and a list. The dialog keeps no
 * macro data. Each query to the script side goes through an event that the owner subscribes to:
 * the script type, the VBA macro names, whether a name exists, and deletion. The name box text
 * decides which buttons are enabled and whether Edit or New is shown. Execute, Edit and New all
 * close the dialog through OnOK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Button = Talretec.Controls.Widgets.Button;

namespace Hword.Dlg
{
    class MacroRunnerDlg : ParameterSetDlg
    {
        public enum SetId : int
        {
            Main = 0,
        }

        /// <summary>
        /// With None at -1, IDC_Macro_Name is 0 and IDC_Macro_List is 1; OnSelectExecute writes the
        /// name into set item 0.
        /// </summary>
        public enum ItemId : int
        {
            None = -1,

            IDC_Macro_Name,
            IDC_Macro_List,
        }

        #region _ScriptCore Constants

        /// <summary>
        /// Script type codes compared with GetScriptType's result; only SCRIPT_VBA is tested in
        /// this dialog.
        /// </summary>
        const int SCRIPT_ERROR = 1;
        const int SCRIPT_NONE = 2;
        const int SCRIPT_VBA = 8;

        #endregion
        bool disposed = false;

        /// <summary>
        /// The events are invoked without null checks, so the owner subscribes before the dialog
        /// initializes; OnInitDialog already calls GetScriptType.
        /// </summary>
        public event Func<int> GetScriptType;
        public event Func<String, bool> IsMacroName;
        public event Func<List<String>, bool> GetVBAList;
        public event Func<String, bool> DeleteMacro;
        public event Func<bool> SendScriptEditorDeleteMacro;
        public event Func<String, bool> RunMacroEdit;
        public event Func<String, bool> NewMacro;

        public MacroRunnerDlg(Engine engine)
            : base(engine, "hword_macro_runner_dlg.xml")
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                UnregisterEvent();
            }

            base.Dispose(disposing);

            disposed = true;
        }
        /// <summary>
        /// Releases the subscribers of every event when disposing.
        /// </summary>
        private void UnregisterEvent()
        {
            HwordExtensionMethods.Dispose(GetScriptType);
            HwordExtensionMethods.Dispose(IsMacroName);
            HwordExtensionMethods.Dispose(GetVBAList);
            HwordExtensionMethods.Dispose(DeleteMacro);
            HwordExtensionMethods.Dispose(SendScriptEditorDeleteMacro);
            HwordExtensionMethods.Dispose(RunMacroEdit);
            HwordExtensionMethods.Dispose(NewMacro);
        }
        
        /// <summary>
        ///  프로퍼티 윈도우 초기화
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Edit oMac_Name = this.Find("IDC_Macro_Name") as Edit;
            if (oMac_Name != null)
                oMac_Name.TextChanged += OnChangeEdit;

            Button oMac_Edit = this.Find("IDC_Macro_Edit_Button") as Button;
            if (oMac_Edit != null)
                oMac_Edit.Commanding += OnSelectEdit;

            Button oMac_Del = this.Find("IDC_Macro_Delete_Button") as Button;
            if (oMac_Del != null)
                oMac_Del.Commanding += OnSelectDel;

            Button oMac_New = this.Find("IDC_Macro_New_Button") as Button;
            if (oMac_New != null)
                oMac_New.Commanding += OnSelectNewMacro;

            List list = this.Find("IDC_Macro_List") as List;
            if (list != null)
                list.Commanding += OnSelectChange;

            Button oExecute = this.Find("IDC_Execute") as Button;
            if (oExecute != null)
                oExecute.Commanding += OnSelectExecute;

            // Fills the list with the first entry selected; New stays hidden until OnChangeEdit
            // meets a name that is not an existing macro.
            RefreshListBox(0);
            EnableCtrls();

            if (oMac_New != null)
                oMac_New.Visibility = AttrType.Visibility.Collapse;
        }

        /// <summary>
        ///  실행 버튼
        /// </summary>
        private void OnSelectExecute(object sender, EventArgs e)
        {
            Edit oMac_Name = this.Find("IDC_Macro_Name") as Edit;
            if (oMac_Name != null)
            {
                // The name goes into set item 0 so the caller can read which macro to run after
                // OK.
                this.Set.SetString(0, oMac_Name.Text);
            }

            base.OnOK();
        }

        /// <summary>
        ///  List 선택 변경시
        /// </summary>
        private void OnSelectChange(object sender, EventArgs e)
        {
            List list = this.Find("IDC_Macro_List") as List;
            Edit oMac_Name = this.Find("IDC_Macro_Name") as Edit;

            if (list == null || oMac_Name == null)
                return;

            int iIndex = 0;
            string strMacroName = "";

            iIndex = list.SelectedIndex;
            // A click with no selection or an empty caption leaves the name box unchanged.
            if (iIndex >= 0)
            {
                strMacroName = list.GetItemAt(iIndex).Caption;
            }
            
            if (strMacroName.Length > 0)
            {
                oMac_Name.Text = strMacroName;
                EnableCtrls();  
            }
        }

        /// <summary>
        ///  추가 버튼
        /// </summary>
        private void OnSelectNewMacro(object sender, EventArgs e)
        {
            Edit oMac_Name = this.Find("IDC_Macro_Name") as Edit;

            if (oMac_Name == null)
                return;

            string strMacroName = oMac_Name.Text;

            // A failed creation only shows a warning; the dialog closes either way.
            if (false == NewMacro(strMacroName))
            {
                ((Talretec.Controls.Framework)HwordApp.Framework).WarningMessageUsingKey("IDS_MacroNameError", "IDS_MacroRecTitle");
            }

            base.OnOK();
        }

        /// <summary>
        ///  삭제 버튼
        /// </summary>
        private void OnSelectDel(object sender, EventArgs e)
        {
            List list = this.Find("IDC_Macro_List") as List;
            Edit oMac_Name = this.Find("IDC_Macro_Name") as Edit;

            if (list == null || oMac_Name == null)
                return;

            int iIndex = list.SelectedIndex;
            string strMacroName = "";

            if (iIndex != -1)
            {
                strMacroName = list.GetItemAt(iIndex).Caption;

                if (strMacroName.Length == 0)
                    return;

                if (DeleteMacro(strMacroName))
                {
                    // Count is read before the refresh, so it is the size before deletion:
                    // deleting the last of three (index 2) selects index 1, otherwise the same
                    // index now holds the next macro.
                    if (iIndex == (list.Count - 1))
                    {
                        RefreshListBox(iIndex - 1);
                    }
                    else
                    {
                        RefreshListBox(iIndex);
                    }
                }
            }

            // An empty list clears the name box.
            if (list.Count < 1)
            {
                oMac_Name.Text = "";
            }

            // Sent on every delete click, even when nothing was deleted.
            SendScriptEditorDeleteMacro();
            EnableCtrls();
        }

        /// <summary>
        ///  ComboBoxEditCtrl 이름 변경시
        /// </summary>
        private void OnChangeEdit(object sender, TextChangedEventArgs e)
        {
            Edit oMac_Name = this.Find("IDC_Macro_Name") as Edit;
            Button oMac_Edit = this.Find("IDC_Macro_Edit_Button") as Button;
            Button oMac_Del = this.Find("IDC_Macro_Delete_Button") as Button;
            Button oMac_New = this.Find("IDC_Macro_New_Button") as Button;
            Button oExecute = this.Find("IDC_Execute") as Button;

            if (oMac_Name == null || oMac_Edit == null || oMac_Del == null || oMac_New == null || oExecute == null)
                return;

            String strMacroName = oMac_Name.Text;

            // An empty name disables Execute, Edit and Delete and shows Edit instead of New.
            if (strMacroName.Length == 0)
            {
                oMac_Edit.Visibility = AttrType.Visibility.Visible;
                oMac_New.Visibility = AttrType.Visibility.Collapse;
                oExecute.IsEnabled = false;
                oMac_Edit.IsEnabled = false;
                oMac_Del.IsEnabled = false;
                return;
            }

            // EnableCtrls runs first, and the branches below override its button states.
            EnableCtrls();

            // For a name that is not a macro, New replaces Edit and Execute and Delete are
            // disabled, so only creation remains.
            if (false == IsMacroName(strMacroName))
            {
                oMac_Edit.Visibility = AttrType.Visibility.Collapse;
                oMac_New.Visibility = AttrType.Visibility.Visible;
                oExecute.IsEnabled = false;
                oMac_Del.IsEnabled = false;
                return;
            }

            oMac_Edit.Visibility = AttrType.Visibility.Visible;
            oMac_New.Visibility = AttrType.Visibility.Collapse;
            oExecute.IsEnabled = true;
            oMac_Del.IsEnabled = true;
        }

        /// <summary>
        /// 편집 옵션 버튼 선택시
        /// 스크립트 에디터 모드로 변경
        /// </summary>
        private void OnSelectEdit(object sender, EventArgs e)
        {
            Edit oMac_Name = this.Find("IDC_Macro_Name") as Edit;

            if (oMac_Name == null)
                return;

            // The dialog closes before the owner opens the editor for the name.
            base.OnOK();

            RunMacroEdit(oMac_Name.Text);
        }

        /// <summary>
        /// 컨트롤 UI 조정
        /// </summary>
        private void EnableCtrls()
        {
            List list = this.Find("IDC_Macro_List") as List;
            Button oMac_Edit = this.Find("IDC_Macro_Edit_Button") as Button;
            Button oMac_Del = this.Find("IDC_Macro_Delete_Button") as Button;
            Button oMac_New = this.Find("IDC_Macro_New_Button") as Button;
            Button oExecute = this.Find("IDC_Execute") as Button;

            if (list == null || oMac_Edit == null || oMac_Del == null || oMac_New == null || oExecute == null)
                return;

            // An empty list disables Edit and Delete and leaves Execute as it was.
            if (list.Count < 1)
            {
                oMac_Edit.IsEnabled = false;
                oMac_Del.IsEnabled = false;
                return;
            }

            oExecute.IsEnabled = true;

            // Only the VBA script type sets Edit and New visibility and enables Delete; Edit ends
            // up disabled.
            int iType = GetScriptType();
            
            if ((iType > 0) && (iType == SCRIPT_VBA))
            {
                oMac_Edit.IsEnabled = true;
                oMac_Edit.Visibility = AttrType.Visibility.Visible;
                oMac_New.Visibility = AttrType.Visibility.Collapse;
                oMac_Del.IsEnabled = true;
                oMac_Edit.IsEnabled = false;
            }
        }

        /// <summary>
        /// 리스트 새로 고침
        /// </summary>
        /// <param Name="iIndex"> 선택위치 지정</param>
        private void RefreshListBox(int iIndex)
        {
            int iType = GetScriptType();
            
            // For any other script type the list is left untouched.
            if ((iType > 0) && (iType == SCRIPT_VBA))
            {
                _RefreshList(iIndex);
            }
        }

        /// <summary>
        /// 리스트 새로고침
        /// </summary>
        private void _RefreshList(int iIndex)
        {
            List list = this.Find("IDC_Macro_List") as List;
            Edit oMac_Name = this.Find("IDC_Macro_Name") as Edit;

            if (list == null || oMac_Name == null)
                return;

            list.Clear();

            List<String> lstName = new List<string>();
            
            // The owner fills lstName; on false the list stays empty.
            bool bResult = GetVBAList(lstName);

            if(bResult)
            {
                foreach(String name in lstName)
                {
                    list.Add(new Talretec.Controls.Data(name));
                }

                if (lstName.Count > 0)
                {
                    // When names are present, iIndex must be a valid row: e.g. with three names,
                    // iIndex 1 puts the second name into the name box and selects row 1.
                    String selData = list.GetItemAt(iIndex).Caption;
                    if (selData.Length > 0)
                    {
                        oMac_Name.Text = selData;
                    }

                    if (iIndex != -1)
                    {
                        list.SelectedIndex = iIndex;
                    }
                }
            }
        }
    }
}
