using System.Windows;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    /// <summary>
    /// The go-to dialog, kept open while the user moves through the document: the kind of target
    /// (IDC_GotoList: page, section, line, bookmark …; index 3 is bookmark), the number typed for
    /// it (IDC_GotoText, "+n"/"-n" for a relative move) or the bookmark picked (IDC_BookmarkList).
    /// Each button raises its event with the dialog as sender; the actor moves the cursor.
    /// </summary>
    public class GotoDlg : ParameterSetDlg
    {
        /// <summary>The kinds of target, in the engine's order (GotoWhatNumber's first argument).</summary>
        private static readonly string[] TargetKinds = { "Page", "Section", "Line", "Bookmark" };

        public event RoutedEventHandler onPrev;
        public event RoutedEventHandler onNext;
        public event RoutedEventHandler onGoto;

        /// <summary>The actor that handles the dialog's events.</summary>
        public object EventHandlerOwner { get; set; }

        /// <summary>The document's bookmarks, listed when the bookmark kind is chosen.</summary>
        public string[] BookmarkNames { get; set; }

        public GotoDlg(Talretec.Controls.Engine engine)
            : base(engine, "hword_goto_dlg.xml")
        {
        }

        /// <summary>The chosen kind of target; 0 when the list is not there.</summary>
        public int SelectedIndexOfList
        {
            get
            {
                List list = Find("IDC_GotoList", true) as List;
                return list == null || list.SelectedIndex < 0 ? 0 : list.SelectedIndex;
            }
        }

        /// <summary>The bookmark picked in the bookmark list; empty when none is.</summary>
        public string SelectedBookmarkName
        {
            get
            {
                Combo combo = Find("IDC_BookmarkList", true) as Combo;
                return combo == null || combo.SelectedIndex < 0 ? string.Empty : combo.GetItemAt(combo.SelectedIndex).Caption;
            }
        }

        /// <summary>The number (or "+n"/"-n") typed for the target.</summary>
        public string InputedText
        {
            get
            {
                Edit edit = Find("IDC_GotoText", true) as Edit;
                return edit == null ? string.Empty : edit.Text ?? string.Empty;
            }
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            List kinds = Find("IDC_GotoList", true) as List;
            if (kinds != null && kinds.Count == 0)
            {
                foreach (string kind in TargetKinds)
                {
                    kinds.Add(new Talretec.Controls.Data(kind));
                }
                kinds.SelectedIndex = 0;
            }

            Combo bookmarks = Find("IDC_BookmarkList", true) as Combo;
            if (bookmarks != null && BookmarkNames != null)
            {
                foreach (string name in BookmarkNames)
                {
                    bookmarks.Add(new Talretec.Controls.Data(name));
                }
            }

            Hook("IDC_Prev", () => onPrev);
            Hook("IDC_Next", () => onNext);
            Hook("IDC_Goto", () => onGoto);
        }

        private void Hook(string buttonId, System.Func<RoutedEventHandler> handler)
        {
            Button button = Find(buttonId, true) as Button;
            if (button == null)
            {
                return;
            }

            button.Commanding += (sender, e) =>
            {
                RoutedEventHandler raise = handler();
                if (raise != null)
                {
                    raise(this, new RoutedEventArgs());
                }
            };
        }
    }
}
