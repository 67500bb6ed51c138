/*
 * Drives a spell-check pass from a dialog. OnInitDialog finds the error label, the replace box and
 * the suggestion list, wires the five action buttons through Attach, and lets the site set itself
 * up with SetSite. After that and after each button action, ShowError reads the site's state,
 * error word and suggestions; once the state is negative it cancels the dialog. Closing calls the
 * site's OnExit, and losing activation calls its OnDeactivated.
 */
using System.Collections.Generic;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Spell-check dialog: shows the word the program's checker stopped at with its suggestions,
    /// and passes skip, replace and dictionary requests to the program through its site. The
    /// dialog closes when the site reports no further error (a negative state).
    /// </summary>
    public class SpellingDlg : ParameterSetDlg
    {
        /// <summary>
        /// The program's spell checker as the dialog drives it.
        /// </summary>
        public interface ISpellDlgSite
        {
            void SetSite();
            bool IsExistDirection();
            void OnSkip(bool isReStart);
            void OnSkipAll();
            void OnReplace(string replaceWord);
            void OnReplaceAll(string replaceWord);
            /// <summary>
            /// A negative value means no error is left to show; ShowError then closes the dialog.
            /// </summary>
            int GetCurState();
            void OnStartFromCeiling();
            void OnCheckOtherArea();
            bool OnInsertDic();
            string GetErrorAttr();
            string GetErrorWord();
            int GetErrorDepthType();
            void SetSearchOrder(int order);
            int GetSearchOrder();
            bool IsSuggestionExist();
            IList<string> GetSuggestionWordList();
            void OnExit();
            bool IsErrorHelp();
            int GetHelpInfo();
            void OnDeactivated();
        }

        private Label errorWordLabel;
        private Edit replaceEdit;
        private List suggestionList;

        /// <summary>
        /// Must be set before the dialog initialises. With a null site, the first ShowError cancels
        /// the dialog at once, and the buttons do nothing.
        /// </summary>
        public ISpellDlgSite Site { get; set; }

        public SpellingDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_spelling_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            errorWordLabel = Find("IDC_ErrorWord", true) as Label;
            replaceEdit = Find("IDC_ReplaceWord", true) as Edit;
            suggestionList = Find("IDC_SuggestionList", true) as List;
            if (suggestionList != null)
            {
                // Picking a suggestion copies its caption into the replace box, where Replace and
                // Replace All read it.
                suggestionList.Commanding += (sender, e) =>
                {
                    if (replaceEdit != null && suggestionList.SelectedItem != null)
                    {
                        replaceEdit.Text = suggestionList.SelectedItem.Caption;
                    }
                };
            }

            // Skip passes false for isReStart.
            Attach("IDC_Skip", () => Site.OnSkip(false));
            Attach("IDC_SkipAll", () => Site.OnSkipAll());
            Attach("IDC_Replace", () => Site.OnReplace(ReplaceWord));
            Attach("IDC_ReplaceAll", () => Site.OnReplaceAll(ReplaceWord));
            Attach("IDC_AddDic", () => Site.OnInsertDic());

            // SetSite runs before the first ShowError, so the first state and word are read after
            // the site has been set up.
            if (Site != null)
            {
                Site.SetSite();
            }
            ShowError();
        }

        protected override void OnDeactivated()
        {
            base.OnDeactivated();
            if (Site != null)
            {
                Site.OnDeactivated();
            }
        }

        protected override void OnClosed()
        {
            if (Site != null)
            {
                Site.OnExit();
            }
            base.OnClosed();
        }

        private string ReplaceWord
        {
            // Empty when the layout has no IDC_ReplaceWord box.
            get { return replaceEdit == null ? string.Empty : replaceEdit.Text; }
        }

        /// <summary>
        /// Buttons missing from the layout are skipped. A found button runs its action only when a
        /// site is present, then refreshes the view through ShowError.
        /// </summary>
        private void Attach(string id, System.Action action)
        {
            Button button = Find(id, true) as Button;
            if (button == null)
            {
                return;
            }

            button.Commanding += (sender, e) =>
            {
                if (Site == null)
                {
                    return;
                }

                action();
                // Refreshing after every action keeps the label, the suggestions and the replace
                // box on the site's next error, or closes the dialog.
                ShowError();
            };
        }

        private void ShowError()
        {
            if (Site == null || Site.GetCurState() < 0)
            {
                // Closes the dialog through OnCancel, not OnOK.
                OnCancel();
                return;
            }

            // A null word shows as empty.
            string word = Site.GetErrorWord() ?? string.Empty;
            if (errorWordLabel != null)
            {
                errorWordLabel.Caption = word;
            }

            if (suggestionList != null)
            {
                // Cleared before refilling, so suggestions for the previous error never stay
                // behind; with no suggestions the list stays empty.
                suggestionList.Clear();
                if (Site.IsSuggestionExist())
                {
                    foreach (string suggestion in Site.GetSuggestionWordList())
                    {
                        suggestionList.Add(new Talretec.Controls.Data(suggestion));
                    }
                }
            }

            if (replaceEdit != null)
            {
                // The replace box restarts at the error word itself, overwriting any text typed
                // for the previous error.
                replaceEdit.Text = word;
            }
        }
    }
}
