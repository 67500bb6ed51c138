using System.Windows;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The presentation program's find dialog, kept open while the user searches. The text to
    /// find (item 0), the replacement (item 1) and the options (items 2 to 11) are bound to the
    /// widgets named after them, so the set always holds what the dialog shows; each button raises
    /// its event with the dialog as sender, and the actor runs the search from the set. Item 12
    /// shows the replace part, item 13 (1) keeps it disabled.
    /// </summary>
    public class FindDlg_HShow : ParameterSetDlg
    {
        public enum ItemId
        {
            IDC_FindText = 0,
            IDC_ReplaceText = 1,
            IDC_Option2 = 2,
            IDC_Option3 = 3,
            IDC_Option4 = 4,
            IDC_Option5 = 5,
            IDC_Option6 = 6,
            IDC_Option7 = 7,
            IDC_Option8 = 8,
            IDC_Option9 = 9,
            IDC_Option10 = 10,
            IDC_Option11 = 11,
            IDC_ReplaceMode = 12,
            IDC_DisableReplace = 13
        }

        /// <summary>Find the next match.</summary>
        public event RoutedEventHandler ExecuteFind;

        /// <summary>Find and mark every match.</summary>
        public event RoutedEventHandler ExecuteFindAll;

        /// <summary>Replace the current match.</summary>
        public event RoutedEventHandler ExecuteReplace;

        /// <summary>Replace every match.</summary>
        public event RoutedEventHandler ExecuteReplaceAll;

        /// <summary>The dialog is being closed.</summary>
        public event RoutedEventHandler CloseDlg;

        public FindDlg_HShow(Talretec.Controls.Engine engine)
            : this(engine, "hshow_find_dlg.xml")
        {
        }

        protected FindDlg_HShow(Talretec.Controls.Engine engine, string uxXmlPath)
            : base(engine, uxXmlPath)
        {
        }

        /// <summary>Whether the replace part is shown when the set does not say.</summary>
        protected virtual bool DefaultReplaceMode
        {
            get { return false; }
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                Set = new TalretecParameterSet();
            }

            Binder.BindEdit(Find(ItemId.IDC_FindText.ToString(), true) as ITalretecTextEditable, Set, (long)ItemId.IDC_FindText);
            Binder.BindEdit(Find(ItemId.IDC_ReplaceText.ToString(), true) as ITalretecTextEditable, Set, (long)ItemId.IDC_ReplaceText);
            for (ItemId id = ItemId.IDC_Option2; id <= ItemId.IDC_Option11; ++id)
            {
                Binder.BindCheck(Find(id.ToString(), true) as ITalretecCheckable, Set, (long)id, false);
            }

            bool replaceMode = Set.ItemExist((long)ItemId.IDC_ReplaceMode) ? Set.GetUInt((long)ItemId.IDC_ReplaceMode) != 0 : DefaultReplaceMode;
            bool replaceDisabled = Set.GetUInt((long)ItemId.IDC_DisableReplace) != 0;
            Talretec.Controls.Views.View replacePart = Find("IDC_ReplacePart", true) as Talretec.Controls.Views.View;
            if (replacePart != null)
            {
                replacePart.Visibility = replaceMode ? AttrType.Visibility.Visible : AttrType.Visibility.Collapsed;
                replacePart.IsEnabled = !replaceDisabled;
            }

            Hook("IDC_FindNext", () => ExecuteFind);
            Hook("IDC_FindAll", () => ExecuteFindAll);
            Hook("IDC_Replace", () => ExecuteReplace);
            Hook("IDC_ReplaceAll", () => ExecuteReplaceAll);
        }

        protected override void OnClosing()
        {
            RoutedEventHandler handler = CloseDlg;
            if (handler != null)
            {
                handler(this, new RoutedEventArgs());
            }

            base.OnClosing();
        }

        /// <summary>
        /// Raises the event the button stands for (read when clicked, so a handler added after
        /// the dialog opened is called too), after taking the texts as they stand; nothing runs
        /// when the document-rights check refuses the button.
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
                if (!OnCheckDRMCommand(button))
                {
                    return;
                }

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

    /// <summary>
    /// The find dialog opened on its replace part.
    /// </summary>
    public class FindReplaceDlg_HShow : FindDlg_HShow
    {
        public FindReplaceDlg_HShow(Talretec.Controls.Engine engine)
            : base(engine, "hshow_find_dlg.xml")
        {
        }

        protected override bool DefaultReplaceMode
        {
            get { return true; }
        }
    }
}
