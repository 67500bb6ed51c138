using System.Windows;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    /// <summary>
    /// The word processor's find dialog, kept open while the user searches. The text to find
    /// (item 0) and the replacement (item 1) are bound to their edits and the options to the
    /// checks named IDC_Option{item}; item 6 is the mode: 0 find, 1 find and replace, 2 find in a
    /// document that cannot be changed (replace shown but disabled). Each button takes the texts
    /// and raises its event with the dialog as sender; the actor runs the search from the set.
    /// </summary>
    public class FindDlg_Hword : ParameterSetDlg
    {
        public enum ItemId
        {
            IDC_FindText = 0,
            IDC_ReplaceText = 1,
            ID_ReplaceMode = 6
        }

        private static readonly int[] OptionItems = { 2, 3, 4, 5, 7, 8, 9, 10, 11, 12, 13, 14 };

        /// <summary>Find the next match.</summary>
        public event RoutedEventHandler ExecuteFind;

        /// <summary>Replace the current match.</summary>
        public event RoutedEventHandler ExecuteReplace;

        /// <summary>Replace every match.</summary>
        public event RoutedEventHandler ExecuteReplaceAll;

        /// <summary>The actor that handles the dialog's events.</summary>
        public object EventHandlerOwner { get; set; }

        public FindDlg_Hword(Talretec.Controls.Engine engine)
            : base(engine, "hword_find_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Binder.BindEdit(Find(ItemId.IDC_FindText.ToString(), true) as ITalretecTextEditable, Set, (long)ItemId.IDC_FindText);
            Binder.BindEdit(Find(ItemId.IDC_ReplaceText.ToString(), true) as ITalretecTextEditable, Set, (long)ItemId.IDC_ReplaceText);
            foreach (int item in OptionItems)
            {
                Binder.BindCheck(Find("IDC_Option" + item, true) as ITalretecCheckable, Set, item);
            }

            Hook("IDC_FindNext", () => ExecuteFind);
            Hook("IDC_Replace", () => ExecuteReplace);
            Hook("IDC_ReplaceAll", () => ExecuteReplaceAll);
            ResetReplaceMode();
        }

        /// <summary>
        /// Shows the replace part for modes 1 and 2, enabled in mode 1 only.
        /// </summary>
        public void ResetReplaceMode()
        {
            int mode = Set == null ? 0 : Set.GetUInt((long)ItemId.ID_ReplaceMode);
            Talretec.Controls.Views.View replacePart = Find("IDC_ReplacePart", true) as Talretec.Controls.Views.View;
            if (replacePart != null)
            {
                replacePart.Visibility = mode == 0 ? AttrType.Visibility.Collapsed : AttrType.Visibility.Visible;
                replacePart.IsEnabled = mode == 1;
            }
        }

        /// <summary>
        /// Raises the event the button stands for (read when clicked), after taking the texts.
        /// </summary>
        private void Hook(string buttonId, System.Func<RoutedEventHandler> handler)
        {
            Button button = Find(buttonId, true) as Button;
            if (button == null)
            {
                return;
            }

            button.Commanding += (sender, e) =>
            {
                TakeText(ItemId.IDC_FindText);
                TakeText(ItemId.IDC_ReplaceText);
                RoutedEventHandler raise = handler();
                if (raise != null)
                {
                    raise(this, new RoutedEventArgs());
                }
            };
        }

        private void TakeText(ItemId id)
        {
            ITalretecTextEditable edit = Find(id.ToString(), true) as ITalretecTextEditable;
            if (edit != null && Set != null)
            {
                Set.SetString((long)id, edit.Text ?? string.Empty);
            }
        }
    }
}
