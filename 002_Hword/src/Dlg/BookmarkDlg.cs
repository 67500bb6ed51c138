/*
 * A bookmark dialog lets the user name, add, delete and jump to bookmarks. OnInitDialog wires the
 * controls from the dialog layout, fills the list and sets which buttons are enabled. The Add,
 * Delete and Go To buttons raise the public events so the host does the actual bookmark work.
 * Changes to sort order or hidden-bookmark visibility reload the list from HwordApp.Marker and
 * keep the previous selection where its name still exists. The edit box mirrors the selected list
 * item and is checked character by character to decide whether Add is enabled.
 */
namespace Hword.Dlg
{
    using Talretec.Controls;
    using Talretec.Controls.Native;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;
    using Talretec.Office.Dlg;
    using HwordAppModule;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public class BookmarkDlg : ParameterSetDlg
    {
        /// <summary>
        /// Static, so the chosen sort order is shared by every instance and carries over to the
        /// next time the dialog opens.
        /// </summary>
        public static bool? IS_SORT_BY_NAME = new bool?(true);
        /// <summary>
        /// Also static, but InitComponent overwrites it from engine property 0x6c each time the
        /// dialog initializes.
        /// </summary>
        public static bool? IS_HIDDEN_BOOKMARK = new bool?(false);
        private Edit mBookmarkNameEdit;
        private List mBookmarkNameList;
        private string[] mBookmarkNames;
        /// <summary>
        /// Guards Dispose so a second call does nothing.
        /// </summary>
        private bool disposed;

        public event RoutedEventHandler OnAdd;

        public event RoutedEventHandler OnDelete;

        public event RoutedEventHandler OnGoto;

        /// <summary>
        /// Control fields stay null until InitComponent finds the controls, so the accessor
        /// properties return null before OnInitDialog runs.
        /// </summary>
        public BookmarkDlg(Engine engine) : base(engine, "hword_bookmark_dlg.xml")
        {
            mBookmarkNameList = null;
            mBookmarkNameEdit = null;
            disposed = false;
        }

        /// <summary>
        /// Events are unregistered only on an explicit dispose (disposing true), then the base
        /// class is disposed once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    UnregisterEvent();
                }
                base.Dispose(disposing);
                disposed = true;
            }
        }

        /// <summary>
        /// Raises OnAdd with null args and then closes the dialog, so the handler runs while the
        /// dialog's controls still exist.
        /// </summary>
        private void ExecuteOnAdd(object sender, EventArgs e)
        {
            RoutedEventHandler onAdd = OnAdd;
            if (onAdd != null)
            {
                onAdd(this, null);
            }
            Close();
        }

        /// <summary>
        /// Unlike Add, the dialog stays open: after the handler runs, the name box is cleared,
        /// button states are recomputed and focus returns to the default control.
        /// </summary>
        private void ExecuteOnDelete(object sender, EventArgs e)
        {
            RoutedEventHandler onDelete = OnDelete;
            if (onDelete != null)
            {
                onDelete(this, null);
            }
            if (Find("IDC_EDIT_BookMarkName", true) is Edit edit)
            {
                edit.Text = "";
            }
            UpdateButtonEnable();
            SetDefaultFocus();
        }

        /// <summary>
        /// Only raises OnGoto; the dialog stays open and no controls are refreshed.
        /// </summary>
        private void ExecuteOnGoTo(object sender, EventArgs e)
        {
            RoutedEventHandler onGoto = OnGoto;
            onGoto?.Invoke(this, null);
        }

        /// <summary>
        /// Returns true for a character not allowed in a bookmark name: ASCII space and punctuation
        /// (32–47, 58–64, 91–94, 96, 123–126), plus digits or underscore in the first position.
        /// Letters are always accepted, and so are codes below 32 and above 126. For example, "a_1"
        /// passes, while "1a", "_a" and "a b" fail.
        /// </summary>
        private bool InCorrectChar(int asciiCode, bool isFirstChar)
        {
            if (((((((asciiCode >= 32) && (asciiCode <= 0x2f)) || ((asciiCode >= 0x3a) && (asciiCode <= 0x40))) || ((asciiCode >= 0x5b) && (asciiCode <= 0x5e))) || ((asciiCode >= 0x7b) && (asciiCode <= 0x7e))) || (asciiCode == 0x60)) || (isFirstChar && ((((asciiCode >= 0x30) && (asciiCode <= 0x39)) || (asciiCode == 0x5f)))))
            {
                return true;
            }
            return false;
        }

        private void InitComponent()
        {
            // Stays 0 if the engine call leaves it unchanged, which makes hidden bookmarks hidden
            // by default.
            int hiddenBookmarkValue = 0;
            if (Find("IDC_RADIO_Name", true) is Radio nameRadio)
            {
                nameRadio.IsChecked = IS_SORT_BY_NAME;
                nameRadio.Commanding += SortByName_Commanding;
            }
            if (Find("IDC_RADIO_Location", true) is Radio locationRadio)
            {
                // The two radios are kept as complements of the one shared flag.
                locationRadio.IsChecked = !IS_SORT_BY_NAME;
                locationRadio.Commanding += SortByPosition_Commanding;
            }
            HwordApp.Instance.EngineSiteProxy.GetProperty(0x6c, ref hiddenBookmarkValue);
            // Only the exact value 1 counts as showing hidden bookmarks; any other value hides
            // them.
            if (hiddenBookmarkValue == 1)
            {
                IS_HIDDEN_BOOKMARK = new bool?(true);
            }
            else
            {
                IS_HIDDEN_BOOKMARK = new bool?(false);
            }
            if (Find("IDC_CHECK_HiddenBookMark", true) is Talretec.Controls.Widgets.Check check)
            {
                check.IsChecked = IS_HIDDEN_BOOKMARK;
                check.Commanding += HiddenBookmark_Commanding;
            }
            if (Find("IDC_Add", false) is DialogButton addButton)
            {
                addButton.Commanding += ExecuteOnAdd;
                // The indexes passed to the binder match the ItemId values: 7 Add, 5 Delete, 6 Go
                // To, and 0 for the name edit below.
                Binder.BindCheck(addButton, Set, 7, false);
            }
            if (Find("IDC_DeleteBookMark", false) is DialogButton deleteButton)
            {
                deleteButton.Commanding += ExecuteOnDelete;
                Binder.BindCheck(deleteButton, Set, 5, false);
            }
            if (Find("IDC_Goto", false) is DialogButton goToButton)
            {
                goToButton.Commanding += ExecuteOnGoTo;
                Binder.BindCheck(goToButton, Set, 6, false);
            }
            if (Find("IDC_LIST_BookmarkList", true) is List list)
            {
                // Both nullable flags are read with .Value, so each must hold a value at this
                // point.
                string[] bookmarkNames = HwordApp.Marker.GetBookmarkNames(IS_SORT_BY_NAME.Value, IS_HIDDEN_BOOKMARK.Value);
                if (bookmarkNames != null)
                {
                    foreach (string bookmarkName in bookmarkNames)
                    {
                        list.Add(new Data(bookmarkName));
                    }
                    if (list.Count > 0)
                    {
                        // Selecting the first item lets the edit box below start with that
                        // bookmark's name.
                        list.SelectedIndex = 0;
                    }
                }
                mBookmarkNameList = list;
                list.Commanding += OnSelectBookmark_Commanding;
            }
            // This must run after the list block so that mBookmarkNameList is already set when the
            // edit is seeded from the selection.
            if (Find("IDC_EDIT_BookMarkName", true) is Edit edit)
            {
                if (mBookmarkNameList != null)
                {
                    Data selectedItem = mBookmarkNameList.SelectedItem;
                    if (selectedItem != null)
                    {
                        edit.Text = selectedItem.Caption;
                    }
                }
                mBookmarkNameEdit = edit;
                edit.TextChanged += OnEditBookname_TextChanged;
                Binder.BindEdit(edit, Set, 0, false);
            }
        }

        /// <summary>
        /// InitComponent must come before UpdateButtonEnable, because the button states depend on
        /// the list selection and edit text that it sets up.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
            UpdateButtonEnable();
        }

        /// <summary>
        /// Add is disabled at the first invalid character; otherwise it is enabled exactly when the
        /// text is non-empty. For example, typing "9x" disables Add at index 0.
        /// </summary>
        private void OnEditBookname_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!(Find("IDC_Add", false) is DialogButton addButton) || !(sender is Edit edit))
            {
                return;
            }
            string text = edit.Text;
            if (text.Length > 0)
            {
                bool isIncorrect = false;
                int textLength = text.Length;
                for (int i = 0; i < textLength; i++)
                {
                    isIncorrect = InCorrectChar(text[i], i == 0);
                    if (isIncorrect)
                    {
                        addButton.IsEnabled = false;
                        return;
                    }
                }
            }
            addButton.IsEnabled = !string.IsNullOrEmpty(edit.Text);
        }

        /// <summary>
        /// The selected name is copied into the edit first, so UpdateButtonEnable sees the new
        /// text.
        /// </summary>
        private void OnSelectBookmark_Commanding(object sender, EventArgs e)
        {
            UpdateBookmarkName();
            UpdateButtonEnable();
        }

        private void SortByName_Commanding(object sender, EventArgs e)
        {
            Radio radio = sender as Radio;
            // Stores the radio's own checked state, so checking "Name" sets sorting by name to
            // true.
            IS_SORT_BY_NAME = radio.IsChecked;
            UpdateBookmarkList();
        }

        private void SortByPosition_Commanding(object sender, EventArgs e)
        {
            Radio radio = sender as Radio;
            // The Location radio stores the inverse, so checking it sets sorting by name to false.
            IS_SORT_BY_NAME = !radio.IsChecked;
            UpdateBookmarkList();
        }

        private void HiddenBookmark_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Check check = sender as Talretec.Controls.Widgets.Check;
            IS_HIDDEN_BOOKMARK = check.IsChecked;
            // Writes the new choice back to the engine as 1 or 0, and InitComponent reads that
            // value again next time.
            HwordApp.Instance.EngineSiteProxy.SetProperty(0x6c, IS_HIDDEN_BOOKMARK == true ? 1 : 0);
            UpdateBookmarkList();
            Edit edit = Find("IDC_EDIT_BookMarkName", true) as Edit;
            // Selecting the whole name lets the next keystroke replace it.
            if ((edit != null) && (edit.Text.Length > 0))
            {
                edit.SelectAll();
            }
        }

        private void UnregisterEvent()
        {
            OnAdd.Dispose();
            OnDelete.Dispose();
            OnGoto.Dispose();
        }

        /// <summary>
        /// The current selection is remembered by caption rather than index, because re-sorting or
        /// hiding bookmarks moves items around. If the engine returns null, the old list contents
        /// are kept.
        /// </summary>
        private void UpdateBookmarkList()
        {
            if (Find("IDC_LIST_BookmarkList", true) is List list)
            {
                string caption = null;
                if (list.SelectedIndex != -1)
                {
                    caption = list.ItemsSource.GetAt(list.SelectedIndex).Caption;
                }
                string[] bookmarkNames = HwordApp.Marker.GetBookmarkNames(IS_SORT_BY_NAME.Value, IS_HIDDEN_BOOKMARK.Value);
                if (bookmarkNames != null)
                {
                    list.Clear();
                    foreach (string bookmarkName in bookmarkNames)
                    {
                        list.Add(new Data(bookmarkName));
                    }
                }
                if ((caption != null) && (caption.Length > 0))
                {
                    // Matching uses exact, case-sensitive string equality. If the old name is no
                    // longer listed, the selection is left as it is after the reload.
                    int index = -1;
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list.ItemsSource.GetAt(i).Caption.Equals(caption))
                        {
                            index = i;
                            break;
                        }
                    }
                    if (index != -1)
                    {
                        list.SelectedIndex = index;
                    }
                }
            }
            // Runs even if the list was not found, so the edit box is refreshed from whatever
            // selection now exists.
            UpdateBookmarkName();
        }

        private void UpdateBookmarkName()
        {
            List list = Find("IDC_LIST_BookmarkList", true) as List;
            Edit edit = Find("IDC_EDIT_BookMarkName", true) as Edit;
            if (list != null)
            {
                int selectedIndex = list.SelectedIndex;
                // With no selection (index -1) the edit box keeps its current text.
                if ((selectedIndex >= 0) && (edit != null))
                {
                    ITalretecData data = list.GetItemAt(selectedIndex);
                    edit.Text = data.Caption;
                    edit.SelectAll();
                }
            }
        }

        /// <summary>
        /// Add is enabled unless the name box is empty. Delete and Go To start enabled and are then
        /// enabled only when the list has a selection; if the list control is not found, they stay
        /// enabled.
        /// </summary>
        private void UpdateButtonEnable()
        {
            DialogButton addButton = Find("IDC_Add", false) as DialogButton;
            addButton.IsEnabled = true;
            if ((Find("IDC_EDIT_BookMarkName", true) is Edit edit) && (string.IsNullOrEmpty(edit.Text) && (addButton != null)))
            {
                addButton.IsEnabled = false;
            }
            DialogButton deleteButton = Find("IDC_DeleteBookMark", false) as DialogButton;
            deleteButton.IsEnabled = true;
            DialogButton goToButton = Find("IDC_Goto", false) as DialogButton;
            goToButton.IsEnabled = true;
            if (Find("IDC_LIST_BookmarkList", true) is List list)
            {
                if (list.SelectedIndex > -1)
                {
                    if (deleteButton != null)
                    {
                        deleteButton.IsEnabled = true;
                    }
                    if (goToButton != null)
                    {
                        goToButton.IsEnabled = true;
                    }
                }
                else
                {
                    if (deleteButton != null)
                    {
                        deleteButton.IsEnabled = false;
                    }
                    if (goToButton != null)
                    {
                        goToButton.IsEnabled = false;
                    }
                }
            }
        }

        public List BookmarkNameList
        {
            get
            {
                return mBookmarkNameList;
            }
        }

        /// <summary>
        /// Returns null when the list has not been initialized or nothing is selected.
        /// </summary>
        public string SelectedBookmarkName
        {
            get
            {
                if (mBookmarkNameList != null)
                {
                    int selectedIndex = mBookmarkNameList.SelectedIndex;
                    if (selectedIndex != -1)
                    {
                        return mBookmarkNameList.ItemsSource.GetAt(selectedIndex).Caption;
                    }
                }
                return null;
            }
        }

        public Edit BookmarkNameEdit
        {
            get
            {
                return mBookmarkNameEdit;
            }
        }

        public string[] BookmarkNames
        {
            set
            {
                mBookmarkNames = value;
            }
        }

        /// <summary>
        /// These values are the control indexes passed to the binder in InitComponent.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_EDIT_BookMarkName = 0,
            IDC_LIST_BookmarkList = 1,
            IDC_RADIO_Name = 2,
            IDC_RADIO_Location = 3,
            IDC_CHECK_HiddenBookMark = 4,
            IDC_DeleteBookMark = 5,
            IDC_Goto = 6,
            IDC_Add = 7
        }

        /// <summary>
        /// A single parameter set is defined, with id 0.
        /// </summary>
        public enum SetId
        {
            Main = 0
        }
    }
}
