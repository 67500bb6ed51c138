/*
 * Edits the two-lines-in-one effect: the text, whether brackets are combined, and which of four
 * bracket pairs is used. Each value is written into the dialog's parameter set as soon as its
 * control changes, and a preview built from that set is redrawn. Initialization sets up the remove
 * button from ID_IsApplied, fills the controls, enables the bracket combo from the combine flag,
 * and allows OK only for non-empty text. OK and Remove both close through the base OK path, with
 * ID_IsApplied written as 1 or 0 respectively.
 */
using System;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Talretec.Foundation.Interface;

using TalretecParameterSetModule;

namespace Hword.Dlg
{
    public class TwoLinesInOneDlg : ParameterSetDlg
    {
        #region Id Defines
        
        /// <summary>
        /// IDC_ names match layout control names. ID_IsApplied exists only in the set, and a
        /// nonzero value on entry enables Remove.
        /// </summary>
        public enum ItemId
        {
            None                    = -1,
            IDC_EditText            = 0,
            IDC_IsCombine           = 1,
            IDC_CombineBracket      = 2,
            ID_IsApplied            = 3,
        }

        public enum SetId
        {
            Main    = 0
        }
        #endregion

        #region Event

        /// <summary>
        /// Converts the set into the preview's input and needs a handler whenever a preview control
        /// exists.
        /// </summary>
        public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;

        #endregion

        #region  Field

        private bool disposed = false;

        #endregion

        #region Public Function

        public TwoLinesInOneDlg(Talretec.Controls.Engine engine)
            : base(engine, "hword_change_two_line_in_one_dlg.xml")
        {
            
        }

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

        private void UnregisterEvent()
        {
            ToEngineSet.Dispose();
        }

        #endregion

        #region Overrides
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            
            // Remove is enabled before anything else because DrawTwoLinesInOnePreview, which
            // InitComponent can also trigger through TextChanged, overwrites ID_IsApplied with 1.
            EnableRemoveComponent();
            InitComponent();
            EnableCombineBracketsComponent();
            EnableOkButton();

            // With init true, the preview gets its set without an explicit invalidate.
            DrawTwoLinesInOnePreview(true);
        }
        #endregion

        #region Private Function

        private void InitComponent()
        {
            Combo combineBracketCombo = Find("IDC_CombineBracket") as Combo;
            if (combineBracketCombo != null)
            {
                // Indices 0 to 3 map to these four pairs and are what IDC_CombineBracket stores.
                combineBracketCombo.Insert(0, new Data("()"));
                combineBracketCombo.Insert(1, new Data("[]"));
                combineBracketCombo.Insert(2, new Data("<>"));
                combineBracketCombo.Insert(3, new Data("{}"));
                combineBracketCombo.Commanding += CombineBracketCombo_Commanding;

                int combineBracketsIndex = Set.GetInt((int)ItemId.IDC_CombineBracket);
                combineBracketCombo.SelectedIndex = combineBracketsIndex;
            }

            Check isCombineCheck = Find("IDC_IsCombine") as Check;
            if (isCombineCheck != null)
            {
                isCombineCheck.Commanding += CombineBracketCheck_Commanding;

                // Any nonzero value counts as checked.
                bool midIsCombine = (Set.GetInt((int)ItemId.IDC_IsCombine) == 0) ? false : true;
                isCombineCheck.IsChecked = midIsCombine;
            }

            Edit textChangeEdit = Find("IDC_EditText") as Edit;
            if (textChangeEdit != null)
            {
                textChangeEdit.TextChanged += TextEdit_TextChanged;
                textChangeEdit.Text = Set.GetString((int)ItemId.IDC_EditText);
            }

            DialogButton removeButton = Find("IDC_Remove") as DialogButton;
            if (removeButton != null)
            {
                removeButton.Commanding += OnRemove_Commanding;
            }
        }

        private void EnableRemoveComponent()
        {
            bool isCharTwoLinesinOne = (Set.GetInt((int)ItemId.ID_IsApplied) == 0) ? false : true;
            DialogButton removeButton = Find("IDC_Remove") as DialogButton;
            if (removeButton != null)
            {
                removeButton.IsEnabled = isCharTwoLinesinOne;
            }
        }

        private void EnableCombineBracketsComponent()
        { 
            bool isCombine = (Set.GetInt((int)ItemId.IDC_IsCombine) == 0) ? false : true;
            Combo bracketsCombo = Find("IDC_CombineBracket") as Combo;
            if (bracketsCombo != null)
            {
                bracketsCombo.IsEnabled = isCombine;                
            }           
        }

        private void EnableOkButton()
        {
            Edit textChangeEdit = Find("IDC_EditText") as Edit;
            if (textChangeEdit == null)
            {
                return;
            }

            DialogButton okButton = Find("IDC_Ok") as DialogButton;
            if (okButton != null)
            {
                // Null or empty text disables OK; any other text, even a single space, enables it.
                if (String.IsNullOrEmpty(textChangeEdit.Text))
                {
                    okButton.IsEnabled = false;
                    return;
                }
                
                okButton.IsEnabled = true;
            }
        }

        private void OnRemove_Commanding(object sender, EventArgs e)
        {
            Set.SetInt((int)ItemId.ID_IsApplied, (int)TalretecTypeEnum.Int, 0);
            // Calls the base directly, skipping this class's OnOK override, which would set
            // ID_IsApplied back to 1.
            base.OnOK();
        }

        protected override void OnOK()
        {
            Set.SetInt((int)ItemId.ID_IsApplied, (int)TalretecTypeEnum.Int, 1);
            base.OnOK();
        }

        private void CombineBracketCombo_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo == null)
            {
                return;
            }

            Set.SetInt((int)ItemId.IDC_CombineBracket, (int)TalretecTypeEnum.Int, combo.SelectedIndex);

            DrawTwoLinesInOnePreview();
        }

        private void CombineBracketCheck_Commanding(object sender, EventArgs e)
        {
            Check check = sender as Check;
            if (check == null) return;

            // IsChecked is nullable and only true counts, so an indeterminate state stores 0.
            int isCombine = (check.IsChecked == true) ? 1 : 0;
            Set.SetInt((int)ItemId.IDC_IsCombine, (int)TalretecTypeEnum.Int, isCombine);

            EnableCombineBracketsComponent();
            DrawTwoLinesInOnePreview();
        }

        /// <summary>
        /// OK state is refreshed first, and then each edit is saved into the set and previewed, so
        /// the set always holds the current text.
        /// </summary>
        private void TextEdit_TextChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            EnableOkButton();

            Edit textChangeEdit = sender as Edit;
            if (textChangeEdit == null) return;

            Set.SetString((int)ItemId.IDC_EditText,  textChangeEdit.Text);

            DrawTwoLinesInOnePreview();
        }

        private void DrawTwoLinesInOnePreview(bool init = false)
        {
            TwoLinesInOneDlgPreview preview = Find("IDC_Preview_ChangeText") as TwoLinesInOneDlgPreview;
            if (preview != null)
            {
                // Forces ID_IsApplied to 1 before conversion, so the preview always shows the
                // effect as applied.
                Set.SetInt((int)ItemId.ID_IsApplied, (int)TalretecTypeEnum.Int, 1);
                preview.Set = ToEngineSet(Set);
                if (!init)
                {
                    preview.InvalidateVisual();
                }
            }
        }
        #endregion
    }
}
