/*
 * Runs the Insert Caption dialog. Its layout comes from an XML resource, and its values live in
 * the parameter set Set under ItemId keys. Everything about labels comes from the owner through
 * the delegator events: the label list, each label's position, numbering style and exclusion flag,
 * the caption text, and adding, removing, updating and remembering labels. OnInitDialog fills the
 * controls, attaches their Commanding handlers and then sets enabled states. Each handler pushes
 * its change out through a delegator and then rebuilds the caption preview with GetCaptionName.
 * The delegators used during initialization are invoked directly, so the owner must subscribe to
 * them before the dialog initializes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Markup;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    /// <summary>
    /// Dialog for choosing a caption label, position, numbering style and exclusion flag, with
    /// every label decision delegated to subscribers of the events at the bottom of the class.
    /// </summary>
    public class InsertCaptionDlg : ParameterSetDlg
    {
        /// <summary>
        /// Set once disposal finishes, so a second Dispose call returns at once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Integer keys into Set. Because None is -1, the first real member is 0, so
        /// IDC_COMBO_CaptionPosition is 0, IDC_CHECK_ExcludeLabelFromCaption is 3 and
        /// CaptionLabelName is 5. Reordering members changes every key after the moved one.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_COMBO_CaptionPosition,
            IDC_COMBO_CaptionLabel,
            IDC_COMBO_CaptionNumberStyle,
            IDC_CHECK_ExcludeLabelFromCaption,

            /// <summary>
            /// These keys have no bound control. CaptionPositionEnable is only read in InitEnable,
            /// and CaptionLabelName is written whenever the selected label changes and on OK.
            /// </summary>
            CaptionPositionEnable,
            CaptionLabelName,
            IDC_COMBO_CaptionIndex,
        };

        public enum SetId
        {
            Main,
        }

        /// <summary>
        /// Controls are later looked up by name with Find, so the names used below must match those
        /// in the XML layout.
        /// </summary>
        public InsertCaptionDlg(Engine engine)
            : base(engine, "hword_insert_caption_dlg.xml")
        {

        }

        // Dispose 
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // Delegator teardown happens only on explicit disposal (disposing true); the base
            // class is disposed in either case.
            if (disposing)
            {
                UnregisterEvent();

            }

            // The flag is set after base disposal, so it marks a completed Dispose.
            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            // delegator 객체들.
            LabelListDelegator.Dispose();
            AddLabelInfoDelegator.Dispose();
            RemoveLabelInfoDelegator.Dispose();
            UpdateLabelInfoDelegator.Dispose();
            CaptionNameDelegator.Dispose();
            CaptionPositionDelegator.Dispose();
            CaptionNumberingStyleDelegator.Dispose();
            CaptionExcludeLabelDelegator.Dispose();
            SelectionLabelDelegator.Dispose();
            LoadLastLabelDelegator.Dispose();
            SaveLastLabelDelegator.Dispose();
        }

        protected override void OnInitDialog()
        {
            // InitComponent must run before InitEnable, because UpdateDeleteButton reads the label
            // combo's selection, which InitComponent sets.
            base.OnInitDialog();

            InitComponent();
            InitEnable();
        }

        // 컨트롤 초기화 함수
        private void InitComponent()
        {
            // 캡션 위치 콤보박스
            Combo captionPositionCombo = Find("IDC_COMBO_CaptionPosition", true) as Combo;
            if (captionPositionCombo != null)
            {
                // Ties the combo's selected index to Set under key 0.
                Binder.BindSelect(captionPositionCombo, Set, (int)ItemId.IDC_COMBO_CaptionPosition, 9);

                captionPositionCombo.Commanding += new EventHandler(PositionCombo_Commanding);
            }

            // 캡션 레이블 콤보박스
            Combo labelCombo = Find("IDC_COMBO_CaptionLabel", true) as Combo;
            if (labelCombo != null)
            {
                // The combo is filled only from LabelListDelegator; a null list would throw in the
                // foreach.
                List<string> customList = LabelListDelegator();
                foreach (string name in customList)
                {
                    labelCombo.Add(new Data(name));
                }

                // Label to preselect: the owner's current selection first, and if that is empty,
                // the last label saved on OK. Both delegators must return non-null strings, since
                // Length is read directly.
                string selectionCaption = SelectionLabelDelegator();
                if (selectionCaption.Length == 0)
                {
                    selectionCaption = LoadLastLabelDelegator();
                }

                // Falls back to the first item when no label is known or the label is missing from
                // the list. For example, with items A, B, C and a last label of B, index becomes
                // 1; with a last label of Z, GetItemIndex gives a negative value and index returns
                // to 0.
                int index = 0;
                if (selectionCaption.Length > 0)
                {
                    index = labelCombo.GetItemIndex(selectionCaption);
                    if (index < 0)
                    {
                        index = 0;
                    }
                }
                labelCombo.SelectedIndex = index;
                labelCombo.Commanding += new EventHandler(LabelCombo_Commanding);
            }

            // 캡션명 에디트컨트롤
            Edit captionEdit = Find("IDC_EDIT_Caption", true) as Edit;
            if (captionEdit != null)
            {
                // The label combo is already filled and selected at this point, so GetCaptionName
                // can read the selection for the preview text.
                captionEdit.Text = GetCaptionName();
            }

            // 새 레이블 버튼
            Button newLabelButton = Find("IDC_BUTTON_NewLabel", true) as Button;
            if (newLabelButton != null)
            {
                newLabelButton.Commanding += new EventHandler(NewLabelButton_Commanding);
            }

            // 레이블 삭제 버튼
            Button deleteLabelButton = Find("IDC_BUTTON_DeleteLabel", true) as Button;
            if (deleteLabelButton != null)
            {
                deleteLabelButton.Commanding += new EventHandler(DeleteLabelButton_Commanding);
            }

            // 캡션 번호 서식 콤보박스
            Combo numberingStyleCombo = Find("IDC_COMBO_CaptionNumberStyle", true) as Combo;
            if (numberingStyleCombo != null)
            {
                Binder.BindSelect(numberingStyleCombo, Set, (int)ItemId.IDC_COMBO_CaptionNumberStyle, 5);

                // Seven numbering formats are always offered.
                numberingStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_NumberFormat1")));
                numberingStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_NumberFormat2")));
                numberingStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_NumberFormat3")));
                numberingStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_NumberFormat4")));
                numberingStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_NumberFormat5")));
                numberingStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_NumberFormat6")));
                numberingStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_NumberFormat7")));
                // string.Equals is ordinal and case-sensitive, so only the exact culture name
                // "ko-KR" adds the four extra formats, giving 11 entries instead of 7.
                String languageType = Engine.PathManager.CultureName;
                if (languageType.Equals("ko-KR"))
                {
                    numberingStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_NumberFormat8")));
                    numberingStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_NumberFormat9")));
                    numberingStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_NumberFormat10")));
                    numberingStyleCombo.Add(new Data(Engine.StringManager.GetString("IDS_NumberFormat11")));
                }

                numberingStyleCombo.Commanding += new EventHandler(NumberingStyleCombo_Commanding);
            }

            // 캡션에서 레이블과 번호 제외 체크박스
            Check excludeLabelCheck = Find("IDC_CHECK_ExcludeLabelFromCaption", true) as Check;
            if (excludeLabelCheck != null)
            {
                // Binds the check to Set under key 3.
                Binder.BindCheck(excludeLabelCheck, Set, (int)InsertCaptionDlg.ItemId.IDC_CHECK_ExcludeLabelFromCaption, false);
                excludeLabelCheck.Commanding += new EventHandler(ExcludeLabelCheck_Commanding);
            }
        }

        // 컨트롤 상태 초기화
        private void InitEnable()
        {
            // 캡션 위치 콤보박스
            Combo captionPositionCombo = Find("IDC_COMBO_CaptionPosition", true) as Combo;
            if (captionPositionCombo != null)
            {
                // The position combo is enabled only when the CaptionPositionEnable item exists
                // and equals 1. A missing item or any other value leaves it disabled.
                bool positionEnable = false;
                if (Set.ItemExist((int)ItemId.CaptionPositionEnable) &&
                    Set.GetUInt((int)ItemId.CaptionPositionEnable) == 1)
                {
                    positionEnable = true;
                }
                captionPositionCombo.IsEnabled = positionEnable;
            }

            UpdateDeleteButton();
        }

        // 캡션명 가져오기
        private string GetCaptionName(string label = null)
        {
            // With no label given, the current combo selection is used. Label stays null if the
            // combo is missing or has no selected item, and null is then passed to every delegator
            // below.
            if (label == null)
            {
                Combo labelCombo = Find("IDC_COMBO_CaptionLabel", true) as Combo;
                if (labelCombo != null &&
                    labelCombo.GetItemAt(labelCombo.SelectedIndex) != null &&
                    labelCombo.GetItemAt(labelCombo.SelectedIndex).Caption != null)
                {
                    label = labelCombo.GetItemAt(labelCombo.SelectedIndex).Caption;
                }
            }

            // The style index and exclusion flag come from the delegators for this label, not from
            // the controls. The controls are only checked for presence, and a missing control
            // leaves the defaults 0 and false.
            int numberingStyleIndex = 0;
            Combo numberingStyleCombo = Find("IDC_COMBO_CaptionNumberStyle", true) as Combo;
            if (numberingStyleCombo != null)
            {
                numberingStyleIndex = CaptionNumberingStyleDelegator(label);
            }

            bool isExcludeLabel = false;
            Check excludeLabelCheck = Find("IDC_CHECK_ExcludeLabelFromCaption", true) as Check;
            if (excludeLabelCheck != null)
            {
                isExcludeLabel = CaptionExcludeLabelDelegator(label);
            }

            // The owner composes the final preview text from the label, style index and exclusion
            // flag.
            return CaptionNameDelegator(label, numberingStyleIndex, isExcludeLabel);
        }

        // 캡션 위치 콤보박스 공지 함수
        private void PositionCombo_Commanding(object sender, EventArgs e)
        {
            Combo captionCombo = sender as Combo;
            if (captionCombo != null)
            {
                Combo labelCombo = Find("IDC_COMBO_CaptionLabel", true) as Combo;
                if (labelCombo != null)
                {
                    string label = labelCombo.GetItemAt(labelCombo.SelectedIndex).Caption;
                    // Only position is passed; the nulls leave the other settings out of the
                    // update. The preview is not rebuilt because GetCaptionName does not use
                    // position.
                    UpdateLabelInfoDelegator(label, captionCombo.SelectedIndex, null, null);
                }
            }
        }

        // 캡션 레이블 콤보박스 공지 함수
        private void LabelCombo_Commanding(object sender, EventArgs e)
        {
            Combo labelCombo = sender as Combo;
            if (labelCombo != null)
            {
                // Throws if nothing is selected, since GetItemAt's result is used without a null
                // check.
                string label = labelCombo.GetItemAt(labelCombo.SelectedIndex).Caption;
                Set.SetString((int)ItemId.CaptionLabelName, label);

                Edit captionEdit = Find("IDC_EDIT_Caption", true) as Edit;
                if (captionEdit != null)
                {
                    // Order among these refreshes does not matter for the preview, because
                    // GetCaptionName reads the style and exclusion values from the delegators, not
                    // from the combo and check updated below.
                    captionEdit.Text = GetCaptionName(label);
                }

                Combo positionCombo = Find("IDC_COMBO_CaptionPosition", true) as Combo;
                if (positionCombo != null)
                {
                    positionCombo.SelectedIndex = CaptionPositionDelegator(label);
                }

                Button deleteLabelButton = Find("IDC_BUTTON_DeleteLabel", true) as Button;
                if (deleteLabelButton != null)
                {
                    // The three built-in labels (figure, equation, table) cannot be deleted; any
                    // other label can. Comparison is against the localized strings, so labels from
                    // another language are treated as user labels.
                    bool isNotUserLabel = label.Equals(Engine.StringManager.GetString("IDS_Figure")) ||
                                          label.Equals(Engine.StringManager.GetString("IDS_Equation")) ||
                                          label.Equals(Engine.StringManager.GetString("IDS_ShadingApplyToTable"));
                    deleteLabelButton.IsEnabled = !isNotUserLabel;
                }

                Combo numberingCombo = Find("IDC_COMBO_CaptionNumberStyle", true) as Combo;
                if (numberingCombo != null)
                {
                    // The per-label values from the delegators are loaded into the controls so
                    // they show the stored settings for the new label.
                    numberingCombo.SelectedIndex = CaptionNumberingStyleDelegator(label);
                }

                Check excludeCheck = Find("IDC_CHECK_ExcludeLabelFromCaption", true) as Check;
                if (excludeCheck != null)
                {
                    excludeCheck.IsChecked = CaptionExcludeLabelDelegator(label);
                }
            }
        }

        // 새 레이블 버튼 공지 함수
        private void NewLabelButton_Commanding(object sender, EventArgs e)
        {
            InsertCaptionNewLabelDlg dlg = new InsertCaptionNewLabelDlg(Engine);
            // ShowDialog returns bool?, so a null or false result both skip adding a label.
            bool? ret = dlg.ShowDialog();
            const bool OK = true;
            if (ret == OK)
            {
                string label = dlg.GetLabel();
                if (label != null)
                {
                    // The owner registers the label first, so the CaptionNumberingStyleDelegator
                    // and CaptionExcludeLabelDelegator calls made by GetCaptionName below can see
                    // it.
                    AddLabelInfoDelegator(label);

                    Combo comboBox = Find("IDC_COMBO_CaptionLabel", true) as Combo;
                    if (comboBox != null)
                    {
                        comboBox.Add(new Data(label));
                        // Selects the just-added item by looking it up by caption.
                        comboBox.SelectedIndex = comboBox.GetItemIndex(label);
                    }

                    Edit captionEdit = Find("IDC_EDIT_Caption", true) as Edit;
                    if (captionEdit != null)
                    {
                        captionEdit.Text = GetCaptionName(label);
                    }

                    Set.SetString((int)InsertCaptionDlg.ItemId.CaptionLabelName, label);

                    UpdateDeleteButton();
                }
            }
            // The child dialog is disposed whether or not a label was added.
            dlg.Dispose();
        }

        // 레이블 삭제 버튼 공지 함수
        private void DeleteLabelButton_Commanding(object sender, EventArgs e)
        {
            Combo comboBox = Find("IDC_COMBO_CaptionLabel", true) as Combo;
            if (comboBox != null)
            {
                string label = comboBox.GetItemAt(comboBox.SelectedIndex).Caption;

                bool isNotUserLabel = label.Equals(Engine.StringManager.GetString("IDS_Figure")) ||
                                      label.Equals(Engine.StringManager.GetString("IDS_Equation")) ||
                                      label.Equals(Engine.StringManager.GetString("IDS_ShadingApplyToTable"));
                // Guards against deleting a built-in label even if the button was left enabled.
                if (isNotUserLabel)
                {
                    return;
                }

                // The combo item is removed only when the owner reports that the label was
                // removed.
                bool needUpdate = RemoveLabelInfoDelegator(label);

                if (needUpdate)
                {
                    int index = comboBox.SelectedIndex;
                    // Moves the selection off the item before removing it whenever a previous item
                    // exists. For example, with items Figure, Table, Mine and Mine at index 2,
                    // index 1 is selected and then index 2 is removed. At index 0, the item is
                    // removed first and the new first item is selected.
                    if (index == 0)
                    {
                        comboBox.RemoveAt(0);
                        comboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        comboBox.SelectedIndex = index - 1;
                        comboBox.RemoveAt(index);
                    }
                }

                // Runs even when nothing was removed, so the preview and the stored label always
                // reflect the current selection.
                Edit captionEdit = Find("IDC_EDIT_Caption", true) as Edit;
                if (captionEdit != null)
                {
                    captionEdit.Text = GetCaptionName();
                }

                label = comboBox.GetItemAt(comboBox.SelectedIndex).Caption;
                Set.SetString((int)InsertCaptionDlg.ItemId.CaptionLabelName, label);

                UpdateDeleteButton();
            }
        }

        // 캡션 번호 서식 콤보박스 공지 함수
        private void NumberingStyleCombo_Commanding(object sender, EventArgs e)
        {
            Combo numberingStyleCombo = sender as Combo;
            if (numberingStyleCombo != null)
            {
                Combo labelCombo = Find("IDC_COMBO_CaptionLabel", true) as Combo;
                if (labelCombo != null)
                {
                    string label = labelCombo.GetItemAt(labelCombo.SelectedIndex).Caption;
                    // The update must come before the preview rebuild, because GetCaptionName
                    // reads the numbering style back through CaptionNumberingStyleDelegator.
                    UpdateLabelInfoDelegator(label, null, numberingStyleCombo.SelectedIndex, null);

                    Edit captionEdit = Find("IDC_EDIT_Caption", true) as Edit;
                    if (captionEdit != null)
                    {
                        captionEdit.Text = GetCaptionName(label);
                    }
                }
            }
        }

        // 캡션에서 레이블과 번호 제외 체크박스 공지 함수
        private void ExcludeLabelCheck_Commanding(object sender, EventArgs e)
        {
            Check excludeLabelCheck = sender as Check;
            if (excludeLabelCheck != null)
            {
                Combo labelCombo = Find("IDC_COMBO_CaptionLabel", true) as Combo;
                if (labelCombo != null)
                {
                    string label = labelCombo.GetItemAt(labelCombo.SelectedIndex).Caption;
                    // As with numbering, the owner is updated first, because GetCaptionName reads
                    // the flag back through CaptionExcludeLabelDelegator.
                    UpdateLabelInfoDelegator(label, null, null, excludeLabelCheck.IsChecked);

                    Edit captionEdit = Find("IDC_EDIT_Caption", true) as Edit;
                    if (captionEdit != null)
                    {
                        captionEdit.Text = GetCaptionName(label);
                    }
                }
            }
        }

        // 레이블 삭제버튼 활성화, 비활성화 상태 갱신
        private void UpdateDeleteButton()
        {
            Button deleteLabelButton = Find("IDC_BUTTON_DeleteLabel", true) as Button;
            Combo labelCombo = Find("IDC_COMBO_CaptionLabel", true) as Combo;
            // Does nothing unless both controls exist in the layout.
            if (deleteLabelButton  == null || labelCombo == null)
            {
                return;
            }

            // Uses the same three built-in labels as LabelCombo_Commanding and
            // DeleteLabelButton_Commanding; a change to one list must be repeated in all three.
            string label = labelCombo.GetItemAt(labelCombo.SelectedIndex).Caption;
                
            bool isNotUserLabel = label.Equals(Engine.StringManager.GetString("IDS_Figure")) ||
                                    label.Equals(Engine.StringManager.GetString("IDS_Equation")) ||
                                    label.Equals(Engine.StringManager.GetString("IDS_ShadingApplyToTable"));
            deleteLabelButton.IsEnabled = !isNotUserLabel;
        }

        // 확인 버튼 이벤트 핸들러
        protected override void OnOK()
        {
            Combo comboBox = Find("IDC_COMBO_CaptionLabel", true) as Combo;

            // The label combo must exist here, since it is dereferenced without a check.
            string label = comboBox.GetItemAt(comboBox.SelectedIndex).Caption;
            Set.SetString((int)InsertCaptionDlg.ItemId.CaptionLabelName, label);
            // The label is stored in Set and handed to the owner before base.OnOK, so both are in
            // place when the dialog closes.
            SaveLastLabelDelegator(label);

            base.OnOK();
        }

        //-------------------- Delegator --------------------
        // 레이블 목록을 가져오는 함수
        public event Func<List<string>> LabelListDelegator;

        /// <summary>
        /// Called when a new label is confirmed, before it is added to the combo. The remove
        /// delegator that follows returns true when the combo item should also be removed.
        /// </summary>
        public delegate void AddLabelInfoHandler(string label);
        // 레이블 정보를 추가하는 함수
        public event AddLabelInfoHandler AddLabelInfoDelegator;

        // 레이블를 삭제하는 함수
        public event Func<string, bool> RemoveLabelInfoDelegator;

        /// <summary>
        /// Callers here pass a value only for the setting that changed and null for the other two.
        /// </summary>
        public delegate void UpdateLabelInfoHandler(string label, int? position, int? numberingStyle, bool? excludeLabel);
        // 레이블 정보를 갱신하는 함수
        public event UpdateLabelInfoHandler UpdateLabelInfoDelegator;

        /// <summary>
        /// Called by GetCaptionName, whose label may be null when no selection exists. The
        /// position, numbering-style and exclusion delegators after it feed the controls and
        /// preview for one label.
        /// </summary>
        public delegate string CaptionNameHandler(string label, int numberingStyleIndex, bool isExcludeLabel);
        // 캡션명에 대한 대한 문자열을 리턴하는 함수
        public event CaptionNameHandler CaptionNameDelegator;

        // 레이블 별 캡션 위치를 얻는 함수
        public event Func<string, int> CaptionPositionDelegator;

        // 레이블 별 캡션 번호 서식을 얻는 함수
        public event Func<string, int> CaptionNumberingStyleDelegator;

        // 레이블 별 캡션에서 레이블과 번호 제외 여부를 얻는 함수
        public event Func<string, bool> CaptionExcludeLabelDelegator;

        // 캡션추가 다이얼로그에서 선택된 레이블을 가져오는 함수
        public event Func<string> SelectionLabelDelegator;

        // 캡션을 이전에 삽입했던 레이블명 가져오기
        public event Func<string> LoadLastLabelDelegator;

        /// <summary>
        /// Called only from OnOK with the label selected when the dialog was confirmed.
        /// </summary>
        public delegate void SaveLastLabelHandler(string lastLabel);
        // 캡션을 삽입한 레이블명 저장하기
        public event SaveLastLabelHandler SaveLastLabelDelegator;
    }
}
