/*
 * Three modal dialogs that edit form-field settings held in a parameter set inherited from
 * ParameterSetDlg: one for check-box fields, one for drop-down list fields, and a help-text dialog
 * that both of them open. The check-box and drop-down dialogs each call InitComponent after the
 * base initialization to copy items from Set into named controls, wire up event handlers, and
 * write the control states back to Set in OnOK before calling base.OnOK. The help-text dialog is
 * handed the caller's Set and reads and writes that same instance, so its edits land in the
 * calling dialog's parameter set.
 */
namespace Hword.Dlg
{
    using System;
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;
    using TalretecParameterSetModule;
    using Talretec.Office.Dlg;

    /// <summary>
    /// Edits a check-box form field: automatic or fixed size, default checked state, bookmark name,
    /// enabled flag and calculate-on-exit flag. Loads them from Set when the dialog opens and saves
    /// them back on OK.
    /// </summary>
    public class FFDataCheckBoxDlg : ParameterSetDlg
    {
        /// <summary>
        /// Control identifiers whose names match the strings passed to Find; the trailing comments
        /// give the control kind. They count up from 0, and None is -1.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_SizeAuto = 0,  // Radio
            IDC_SizeFixed,  // Radio
            IDC_Size, // Spin
            IDC_NotSelected,  // Radio
            IDC_Selected,  // Radio
            IDC_EnabledCheckBox,  // Check
            IDC_MacroStart,
            IDC_MacroEnd,
            IDC_BookmarkName,  // Edit
            IDC_CalcOnExit,  // Check
            IDC_HelpText,  // Button
            IDC_Ok,
        }

        public enum SetId
        {
            Main,
        }

        /// <summary>
        /// The layout comes from the named XML file, and every control looked up below must exist
        /// in it for its setting to be shown or saved.
        /// </summary>
        public FFDataCheckBoxDlg(Engine engine)
            : base(engine, "hword_ffdata_checkbox_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // Control values are filled in only once the base dialog has been initialized.
            InitComponent();
        }

        /// <summary>
        /// Copies each setting present in Set into its control and attaches the handlers that keep
        /// the paired radio buttons exclusive. Settings missing from Set leave their controls in
        /// the layout's default state, except the default-value radios, which fall back to "not
        /// selected".
        /// </summary>
        private void InitComponent()
        {
            // Item 523 holds the size: -1 means automatic, and any other value is stored at twice
            // the number shown in the spin control.
            if (Set.ItemExist(523))
            {
                int nCheckBoxSize = Set.GetInt(523);
                Radio sizeAuto = this.Find("IDC_SizeAuto", true) as Radio;
                Radio sizeFixed = this.Find("IDC_SizeFixed", true) as Radio;
                Spin sizeSpin = this.Find("IDC_Size", true) as Spin;

                // Both size radios share one handler, which keeps them mutually exclusive and
                // turns the spin on or off.
                sizeAuto.Commanding += new EventHandler(sizeRaido_Commanding);
                sizeFixed.Commanding += new EventHandler(sizeRaido_Commanding);

                // Automatic size: the spin is disabled and preset to 10, so switching to fixed
                // later starts from 10.
                if (nCheckBoxSize == -1)
                {
                    if (sizeAuto != null)
                    {
                        sizeAuto.IsChecked = true;
                    }
                    if (sizeSpin != null)
                    {
                        sizeSpin.IsEnabled = false;
                        sizeSpin.IsRoundOff = false;
                        sizeSpin.Value = 10;
                        sizeSpin.CurValue = 10;
                    }
                }
                else
                {
                    if (sizeFixed != null)
                    {
                        sizeFixed.IsChecked = true;
                    }
                    if (sizeSpin != null)
                    {
                        sizeSpin.IsEnabled = true;
                        sizeSpin.IsRoundOff = false;
                        // Integer division halves the stored value, so 20 shows as 10 and an odd
                        // 21 also shows as 10.
                        sizeSpin.Value = nCheckBoxSize / 2;
                        sizeSpin.CurValue = nCheckBoxSize / 2;
                    }
                }
            }

            // When item 524 is absent, isSelected stays false and "not selected" is checked.
            bool isSelected = false;
            Radio selected = this.Find("IDC_Selected", true) as Radio;
            Radio notSelected = this.Find("IDC_NotSelected", true) as Radio;
            selected.Commanding += new EventHandler(defaultValueRadio_Commanding);
            notSelected.Commanding += new EventHandler(defaultValueRadio_Commanding);

            if (Set.ItemExist(524))
            {
                int defaultValue = Set.GetInt(524);
                // Any nonzero stored value counts as selected, so 1 and 5 both check the
                // "selected" radio.
                isSelected = defaultValue != 0;
            }

            // Both radios are set explicitly, one true and one false, rather than relying on the
            // framework to clear the other.
            if (isSelected)
            {
                if (selected != null)
                {
                    selected.IsChecked = true;
                }
                if (notSelected != null)
                {
                    notSelected.IsChecked = false;
                }
            }
            else
            {
                if (selected != null)
                {
                    selected.IsChecked = false;
                }
                if (notSelected != null)
                {
                    notSelected.IsChecked = true;
                }
            }

            // The bookmark edit is filled only when item 512 exists; otherwise it keeps its layout
            // text, which OnOK still writes back.
            if (Set.ItemExist(512))
            {
                Edit bookmarkEdit = this.Find("IDC_BookmarkName", true) as Edit;
                if (bookmarkEdit != null)
                {
                    string bookmarkName = Set.GetString(512);
                    bookmarkEdit.Text = bookmarkName;
                }
            }

            if (Set.ItemExist(515))
            {
                Check enabledCheck = this.Find("IDC_EnabledCheckBox", true) as Check;
                int enabled = Set.GetInt(515);
                enabledCheck.IsChecked = enabled != 0;
            }

            if (Set.ItemExist(516))
            {
                Check calcOnExitCheck = this.Find("IDC_CalcOnExit", true) as Check;
                int calcOnExit = Set.GetInt(516);
                calcOnExitCheck.IsChecked = calcOnExit != 0;
                // The calculate-on-exit box shows the stored flag but is disabled, so the user
                // cannot change it here.
                calcOnExitCheck.Visibility = AttrType.Visibility.VisibleDisable;
            }

            // The help-text button opens a nested dialog that works on this dialog's Set.
            Button helpTextButton = this.Find("IDC_HelpText", true) as Button;
            if (helpTextButton != null)
            {
                helpTextButton.Commanding += new EventHandler(helpTextButton_Commanding);
            }
        }

        /// <summary>
        /// Writes every control state back to Set, then lets the base class finish the OK handling.
        /// </summary>
        protected override void OnOK()
        {
            // Starts at -1, which means automatic, and stays -1 unless the fixed radio is checked
            // and the spin control is found.
            int nCheckBoxSize = -1;
            Radio sizeFixed = this.Find("IDC_SizeFixed", true) as Radio;

            if (sizeFixed != null)
            {
                bool isFixed = false;
                if (sizeFixed.IsChecked.HasValue)
                {
                    isFixed = sizeFixed.IsChecked.Value;
                }
                if (isFixed)
                {
                    Spin sizeSpin = this.Find("IDC_Size", true) as Spin;
                    // Example: a spin value of 10 is saved as 20, which halves back to 10 when the
                    // dialog reopens.
                    if (sizeSpin != null)
                    {
                        // Stores twice the spin value, truncated to an int, to match the halving
                        // done when the dialog opens.
                        nCheckBoxSize = (int)(sizeSpin.CurValue * 2);
                    }
                }
            }
            // The size is always written, so choosing automatic overwrites any fixed size stored
            // earlier with -1.
            Set.SetInt(523, 5, nCheckBoxSize);

            // An unchecked or indeterminate "selected" radio saves 0.
            bool isSelected = false;
            Radio selected = this.Find("IDC_Selected", true) as Radio;
            if (selected != null)
            {
                if (selected.IsChecked.HasValue)
                {
                    isSelected = selected.IsChecked.Value;
                }
            }
            Set.SetUInt(524, 9, isSelected ? 1 : 0);

            Edit bookmarkEdit = this.Find("IDC_BookmarkName", true) as Edit;
            if (bookmarkEdit != null)
            {
                string bookmarkName = bookmarkEdit.Text;
                Set.SetString(512, bookmarkName);
            }

            // Unlike the drop-down dialog, this one writes 0 for the enabled and calculate-on-exit
            // flags even when the check state is indeterminate or the control is missing.
            bool isEnabled = false;
            Check enabledCheck = this.Find("IDC_EnabledCheckBox", true) as Check;
            if (enabledCheck != null)
            {
                if (enabledCheck.IsChecked.HasValue)
                {
                    isEnabled = enabledCheck.IsChecked.Value;
                }
            }
            Set.SetUInt(515, 9, isEnabled ? 1 : 0);

            bool isCalcOnExit = false;
            Check calcOnExitCheck = this.Find("IDC_CalcOnExit", true) as Check;
            if (calcOnExitCheck != null)
            {
                if (calcOnExitCheck.IsChecked.HasValue)
                {
                    isCalcOnExit = calcOnExitCheck.IsChecked.Value;
                }
            }
            Set.SetUInt(516, 9, isCalcOnExit ? 1 : 0);

            base.OnOK();
        }

        /// <summary>
        /// Runs the help-text dialog modally on the same Set and disposes it once it closes.
        /// </summary>
        private void helpTextButton_Commanding(object sender, EventArgs e)
        {
            FFDataHelpTextDlg helpTextDlg = new FFDataHelpTextDlg(Engine, Set);
            helpTextDlg.ShowDialog();
            helpTextDlg.Dispose();
        }

        /// <summary>
        /// Keeps the two size radios exclusive by setting the other one to the negation of the one
        /// clicked. The spin is enabled only while "fixed" is checked. If any of the three controls
        /// is missing, nothing changes.
        /// </summary>
        private void sizeRaido_Commanding(object sender, EventArgs e)
        {
            Radio sizeAuto = this.Find("IDC_SizeAuto", true) as Radio;
            Radio sizeFixed = this.Find("IDC_SizeFixed", true) as Radio;
            Spin sizeSpin = this.Find("IDC_Size", true) as Spin;

            if (sizeAuto == null || sizeFixed == null || sizeSpin == null)
            {
                return;
            }

            if (sender == sizeAuto)
            {
                // IsChecked is nullable, so a null state is copied across as null.
                sizeFixed.IsChecked = !sizeAuto.IsChecked;
            }
            else if (sender == sizeFixed)
            {
                sizeAuto.IsChecked = !sizeFixed.IsChecked;
            }

            // When the fixed radio's state is null, the spin keeps its current enabled state.
            if (sizeFixed.IsChecked.HasValue)
            {
                sizeSpin.IsEnabled = sizeFixed.IsChecked.Value;
            }
        }

        /// <summary>
        /// Keeps the "selected" and "not selected" radios exclusive: the radio that was not clicked
        /// takes the negation of the clicked one's state.
        /// </summary>
        private void defaultValueRadio_Commanding(object sender, EventArgs e)
        {
            Radio selected = this.Find("IDC_Selected", true) as Radio;
            Radio notSelected = this.Find("IDC_NotSelected", true) as Radio;

            if (selected == null || notSelected == null)
            {
                return;
            }

            if (sender == selected)
            {
                notSelected.IsChecked = !selected.IsChecked;
                return;
            }

            if (sender == notSelected)
            {
                selected.IsChecked = !notSelected.IsChecked;
            }
        }
    }

    /// <summary>
    /// Edits a drop-down form field: its list of entries (added, removed and reordered in the
    /// dialog), the initially selected entry, bookmark name, enabled flag and calculate-on-exit
    /// flag.
    /// </summary>
    public class FFDataDDListDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            None = -1,
            IDC_DropDownItem = 0,  // Edit
            IDC_AddItem,  // Button
            IDC_RemoveItem,  // Button
            IDS_DropDownItemList,  // List
            IDC_ItemMoveUp,// Button
            IDC_ItemMoveDown,// Button
            IDC_EnabledDDList,// Check
            IDC_MacroStart,
            IDC_MacroEnd,
            IDC_BookmarkName,  // Edit
            IDC_CalcOnExit,  // Check
            IDC_HelpText,  // Button
            IDC_Ok,
        }

        public enum SetId
        {
            Main,
        }

        public FFDataDDListDlg(Engine engine)
            : base(engine, "hword_ffdata_ddlist_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
        }

        /// <summary>
        /// Fills the list from the item array in Set, selects the stored entry, wires the editing
        /// buttons, loads the remaining settings, then sets the initial enabled state of the Add
        /// and Remove buttons.
        /// </summary>
        private void InitComponent()
        {
            List itemList = this.Find("IDS_DropDownItemList", true) as List;
            if (itemList != null)
            {
                itemList.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
            }

            // Each element of the array under item 528 is its own parameter set whose item 528
            // holds the caption. Each one is disposed right after its caption is read.
            if (Set.ItemExist(528))
            {
                TalretecParameterArray itemArray = Set.GetItemArray(528);
                if (itemList != null)
                {
                    for (int i = 0; i < itemArray.GetCount(); i++)
                    {
                        TalretecParameterSet itemSet = itemArray.GetItemSet(i);
                        string caption = itemSet.GetString(528);
                        itemList.Add(new Data(caption));
                        itemSet.Dispose();
                    }
                }

                // A stored index of -1 falls back to the value in item 527. For example, 526 = -1
                // and 527 = 2 selects the third entry.
                if (Set.ItemExist(526))
                {
                    int selectedIndex = Set.GetInt(526);
                    if (selectedIndex == -1)
                    {
                        selectedIndex = Set.GetInt(527);
                    }
                    if (itemList != null)
                    {
                        itemList.SelectedIndex = selectedIndex;
                    }
                }
            }

            Button moveUpButton = this.Find("IDC_ItemMoveUp", true) as Button;
            if (moveUpButton != null)
            {
                moveUpButton.Commanding += new EventHandler(moveUpButton_Commanding);
            }

            Button moveDownButton = this.Find("IDC_ItemMoveDown", true) as Button;
            if (moveDownButton != null)
            {
                moveDownButton.Commanding += new EventHandler(moveDownButton_Commanding);
            }

            Edit itemEdit = this.Find("IDC_DropDownItem", true) as Edit;
            if (itemEdit != null)
            {
                // Each text change re-evaluates whether Add may be used.
                itemEdit.TextChanged += new System.Windows.Controls.TextChangedEventHandler(dropDownItemTextChanged);
            }

            Button addButton = this.Find("IDC_AddItem", true) as Button;
            if (addButton != null)
            {
                addButton.Commanding += new EventHandler(addButton_Commanding);
            }

            Button removeButton = this.Find("IDC_RemoveItem", true) as Button;
            if (removeButton != null)
            {
                removeButton.Commanding += new EventHandler(removeButton_Commanding);
            }

            if (Set.ItemExist(512))
            {
                Edit bookmarkEdit = this.Find("IDC_BookmarkName", true) as Edit;
                if (bookmarkEdit != null)
                {
                    string bookmarkName = Set.GetString(512);
                    bookmarkEdit.Text = bookmarkName;
                }
            }

            if (Set.ItemExist(515))
            {
                Check enabledCheck = this.Find("IDC_EnabledDDList", true) as Check;
                int enabled = Set.GetInt(515);
                enabledCheck.IsChecked = enabled != 0;
            }

            if (Set.ItemExist(516))
            {
                Check calcOnExitCheck = this.Find("IDC_CalcOnExit", true) as Check;
                int calcOnExit = Set.GetInt(516);
                calcOnExitCheck.IsChecked = calcOnExit != 0;
                calcOnExitCheck.Visibility = AttrType.Visibility.VisibleDisable;
            }

            Button helpTextButton = this.Find("IDC_HelpText", true) as Button;
            if (helpTextButton != null)
            {
                helpTextButton.Commanding += new EventHandler(helpTextButton_Commanding);
            }

            // Must run after the list has been filled, so that Remove starts out enabled only when
            // there are entries.
            enabledButtons();
        }

        /// <summary>
        /// Rebuilds the item array from the list on every OK, so the saved order is the order
        /// shown, then stores the entry count and the other settings.
        /// </summary>
        protected override void OnOK()
        {
            List itemList = this.Find("IDS_DropDownItemList", true) as List;
            if (itemList != null)
            {
                TalretecParameterArray itemArray = new TalretecParameterArray(itemList.Count);
                for (int i = 0; i < itemList.Count; i++)
                {
                    // Each entry gets a fresh parameter set created with 146, and its caption goes
                    // under item 528, matching the layout read in InitComponent.
                    TalretecParameterSet itemSet = new TalretecParameterSet(146);
                    string caption = itemList.GetItemAt(i).Caption;
                    // An entry with a null caption leaves its array slot unfilled, but it is still
                    // included in the count written to item 529.
                    if (caption != null)
                    {
                        itemSet.SetString(528, caption);
                        itemArray.SetItemSet(i, itemSet);
                    }
                    itemSet.Dispose();
                }
                Set.SetItemArray(528, itemArray);
                Set.SetInt(529, 5, itemList.Count);
            }

            Edit bookmarkEdit = this.Find("IDC_BookmarkName", true) as Edit;
            if (bookmarkEdit != null)
            {
                string bookmarkName = bookmarkEdit.Text;
                Set.SetString(512, bookmarkName);
            }

            // Here the enabled and calculate-on-exit flags are written only when the check state
            // is not null; otherwise the stored values are left as they were.
            bool isEnabled = false;
            Check enabledCheck = this.Find("IDC_EnabledDDList", true) as Check;
            if (enabledCheck != null)
            {
                if (enabledCheck.IsChecked.HasValue)
                {
                    isEnabled = enabledCheck.IsChecked.Value;
                    Set.SetUInt(515, 9, isEnabled ? 1 : 0);
                }
            }

            bool isCalcOnExit = false;
            Check calcOnExitCheck = this.Find("IDC_CalcOnExit", true) as Check;
            if (calcOnExitCheck != null)
            {
                if (calcOnExitCheck.IsChecked.HasValue)
                {
                    isCalcOnExit = calcOnExitCheck.IsChecked.Value;
                    Set.SetUInt(516, 9, isCalcOnExit ? 1 : 0);
                }
            }

            base.OnOK();
        }

        /// <summary>
        /// Keeps the Add button in step with whether the entry edit has any text.
        /// </summary>
        private void dropDownItemTextChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            enabledButtons();
        }

        /// <summary>
        /// Moves the selected entry up one place and keeps it selected, wrapping the top entry to
        /// the bottom. Nothing happens with fewer than two entries or no selection.
        /// </summary>
        private void moveUpButton_Commanding(object sender, EventArgs e)
        {
            Button moveUpButton = sender as Button;
            if (moveUpButton != null)
            {
                List itemList = this.Find("IDS_DropDownItemList", true) as List;
                if (itemList != null)
                {
                    int count = itemList.Count;
                    if (count > 1)
                    {
                        int index = itemList.SelectedIndex;
                        if (index < 0)
                        {
                            return;
                        }
                        // Builds a new item from the caption, removes the old one and inserts the
                        // copy, because the list is changed only through Add, Insert and RemoveAt.
                        Data item = new Data(itemList.GetItemAt(index).Caption);
                        itemList.RemoveAt(index);
                        // Wrap-around example: entries A, B, C with A selected become B, C, A, and
                        // index 2 is selected.
                        if (index - 1 < 0)
                        {
                            itemList.Add(item);
                            itemList.SelectedIndex = itemList.Count - 1;
                            return;
                        }
                        itemList.Insert(index - 1, item);
                        itemList.SelectedIndex = index - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the selected entry down one place and keeps it selected, wrapping the bottom entry
        /// to the top. It needs at least two entries and a selection.
        /// </summary>
        private void moveDownButton_Commanding(object sender, EventArgs e)
        {
            Button moveDownButton = this.Find("IDC_ItemMoveDown", true) as Button;
            if (moveDownButton != null)
            {
                List itemList = this.Find("IDS_DropDownItemList", true) as List;
                if (itemList != null)
                {
                    int count = itemList.Count;
                    if (count > 1)
                    {
                        int index = itemList.SelectedIndex;
                        if (index < 0)
                        {
                            return;
                        }
                        Data item = new Data(itemList.GetItemAt(index).Caption);
                        itemList.RemoveAt(index);
                        // count is taken before the removal, so the last entry is the one that
                        // wraps. For example, A, B, C with C selected become C, A, B, and index 0
                        // is selected.
                        if (index + 1 >= count)
                        {
                            itemList.Insert(0, item);
                            itemList.SelectedIndex = 0;
                            return;
                        }
                        itemList.Insert(index + 1, item);
                        itemList.SelectedIndex = index + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Appends the edit's text as a new entry, selects it, clears the edit and returns focus to
        /// it so the next entry can be typed at once.
        /// </summary>
        private void addButton_Commanding(object sender, EventArgs e)
        {
            Edit itemEdit = this.Find("IDC_DropDownItem", true) as Edit;
            if (itemEdit != null)
            {
                List itemList = this.Find("IDS_DropDownItemList", true) as List;
                if (itemList != null)
                {
                    // The list is capped at 25 entries; at the cap a warning reports the limit and
                    // the typed text stays in the edit.
                    if (itemList.Count >= 25)
                    {
                        string caption = HwordApp.StringManager.GetString("IDS_FormField_DropDown", false);
                        string message = string.Format(HwordApp.StringManager.GetFormatString("IDS_DROPDOWN_LIMIT_COUNT", ContainerType.None), 25);
                        HwordApp.Framework.ShowMessageBox(message, caption, Talretec.Controls.Framework.MB_ICONWARNING);
                    }
                    else
                    {
                        // This handler does not check for empty text itself; Add is disabled when
                        // the edit is empty.
                        itemList.Add(new Data(itemEdit.Text));
                        itemList.SelectedIndex = itemList.Count - 1;
                        itemEdit.Text = "";
                    }
                }
                itemEdit.Focus();
            }
            // Clearing the edit after an add disables Add again until more text is typed.
            enabledButtons();
        }

        /// <summary>
        /// Removes the selected entry, selects its neighbour and puts the removed caption back in
        /// the edit, selected, so it can be re-added or changed.
        /// </summary>
        private void removeButton_Commanding(object sender, EventArgs e)
        {
            List itemList = this.Find("IDS_DropDownItemList", true) as List;
            if (itemList != null)
            {
                int index = itemList.SelectedIndex;
                if (index < 0)
                {
                    return;
                }
                ITalretecData item = itemList.GetItemAt(index);
                string caption = item.Caption;
                itemList.RemoveAt(index);
                // Removing the last entry moves the selection up one. For example, removing index
                // 2 of three entries selects index 1, and removing the only entry leaves the index
                // at -1.
                if (index >= itemList.Count)
                {
                    index--;
                }
                itemList.SelectedIndex = index;

                Edit itemEdit = this.Find("IDC_DropDownItem", true) as Edit;
                if (itemEdit != null)
                {
                    itemEdit.Text = caption;
                    itemEdit.SelectAll();
                }
            }
            enabledButtons();
        }

        private void helpTextButton_Commanding(object sender, EventArgs e)
        {
            FFDataHelpTextDlg helpTextDlg = new FFDataHelpTextDlg(Engine, Set);
            helpTextDlg.ShowDialog();
            helpTextDlg.Dispose();
        }

        /// <summary>
        /// Add is enabled only while the entry edit has text, and Remove only while the list has
        /// entries. The move buttons are not updated here.
        /// </summary>
        private void enabledButtons()
        {
            Edit itemEdit = this.Find("IDC_DropDownItem", true) as Edit;
            if (itemEdit != null)
            {
                bool hasText = itemEdit.Text.Length > 0;
                Button addButton = this.Find("IDC_AddItem", true) as Button;
                if (addButton != null)
                {
                    addButton.IsEnabled = hasText;
                }
            }

            List itemList = this.Find("IDS_DropDownItemList", true) as List;
            if (itemList != null)
            {
                bool hasItems = itemList.Count != 0;
                Button removeButton = this.Find("IDC_RemoveItem", true) as Button;
                if (removeButton != null)
                {
                    removeButton.IsEnabled = hasItems;
                }
            }
        }
    }

    /// <summary>
    /// Edits the status-bar text and help text of a form field, each set either to none or to typed
    /// text; the boilerplate options are shown but disabled.
    /// </summary>
    public class FFDataHelpTextDlg : ParameterSetDlg
    {
        /// <summary>
        /// The caller's parameter set; all reads and writes in this dialog go through it, so its
        /// changes are seen by the calling dialog.
        /// </summary>
        private TalretecParameterSet mSet;

        public FFDataHelpTextDlg(Engine engine, TalretecParameterSet Set)
            : base(engine, "hword_ffdata_helptext_dlg.xml")
        {
            mSet = Set;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
        }

        /// <summary>
        /// For each of the two texts, checks the input-text radio and fills its edit when a stored
        /// text exists, and checks "none" otherwise. Focusing either edit selects its input-text
        /// radio.
        /// </summary>
        private void InitComponent()
        {
            Radio statusTextNone = this.Find("IDC_StatusText_None", true) as Radio;
            Radio statTextBoiler = this.Find("IDC_StatusText_Boilerplate", true) as Radio;
            Combo statTextBoilerCombo = this.Find("IDC_StatusText_BoilerplateCombo", true) as Combo;
            Radio statTextInputText = this.Find("IDC_StatusText_InputText", true) as Radio;

            // The boilerplate radio and combo stay visible but disabled, so only "none" or typed
            // text can be chosen.
            if (statTextBoiler != null)
            {
                statTextBoiler.IsEnabled = false;
                statTextBoiler.Visibility = AttrType.Visibility.VisibleDisable;
            }
            if (statTextBoilerCombo != null)
            {
                statTextBoilerCombo.IsEnabled = false;
                statTextBoilerCombo.Visibility = AttrType.Visibility.VisibleDisable;
            }


            // Having the item at all decides the choice, so a stored empty string still selects
            // input text.
            if (mSet.ItemExist(522))
            { // 입력된 내용이 있을 때 
                if (statusTextNone != null)
                {
                    statusTextNone.IsChecked = false;
                }

                if (statTextInputText != null)
                {
                    statTextInputText.IsChecked = true;
                }

                string value = mSet.GetString(522);
                Edit inputTextEdit = this.Find("IDC_StatusText_InputTextEdit", true) as Edit;
                if (inputTextEdit != null)
                {
                    inputTextEdit.Text = value;
                    // Putting focus in the edit checks the matching input-text radio, so typing
                    // picks that option without clicking it.
                    inputTextEdit.GotFocus += new System.Windows.RoutedEventHandler(statusTextEditFocusHandler);
                }

            }
            else
            { // 입력된 내용이 없을 때 
                if (statusTextNone != null)
                {
                    statusTextNone.IsChecked = true;
                }

                if (statTextInputText != null)
                {
                    statTextInputText.IsChecked = false;
                }

                Edit inputTextEdit = this.Find("IDC_StatusText_InputTextEdit", true) as Edit;
                if (inputTextEdit != null)
                {
                    inputTextEdit.Text = "";

                    inputTextEdit.GotFocus += new System.Windows.RoutedEventHandler(statusTextEditFocusHandler);
                }

            }


            // The help text repeats the status-text setup, using items 520 and 519 in place of 522
            // and 521.
            Radio helpTextNone = this.Find("IDC_HelpText_None", true) as Radio;
            Radio helpTextBoiler = this.Find("IDC_HelpText_Boilerplate", true) as Radio;
            Combo helpTextBoilerCombo = this.Find("IDC_HelpText_BoilerplateCombo", true) as Combo;
            Radio helpInputText = this.Find("IDC_HelpText_InputText", true) as Radio;

            if (helpTextBoiler != null)
            {
                helpTextBoiler.IsEnabled = false;
                helpTextBoiler.Visibility = AttrType.Visibility.VisibleDisable;
            }
            if (helpTextBoilerCombo != null)
            {
                helpTextBoilerCombo.IsEnabled = false;
                helpTextBoilerCombo.Visibility = AttrType.Visibility.VisibleDisable;
            }

            if (mSet.ItemExist(520))
            { // 입력된 내용이 있을 때 
                if (helpTextNone != null)
                {
                    helpTextNone.IsChecked = false;
                }

                if (helpInputText != null)
                {
                    helpInputText.IsChecked = true;
                }

                string value = mSet.GetString(520);
                Edit inputTextEdit = this.Find("IDC_HelpText_InputTextEdit", true) as Edit;
                if (inputTextEdit != null)
                {
                    inputTextEdit.Text = value;
                    inputTextEdit.GotFocus += new System.Windows.RoutedEventHandler(helpTextEditFocusHandler);
                }

            }
            else
            { // 입력된 내용이 없을 때 
                if (helpTextNone != null)
                {
                    helpTextNone.IsChecked = true;
                }

                if (helpInputText != null)
                {
                    helpInputText.IsChecked = false;
                }

                Edit inputTextEdit = this.Find("IDC_HelpText_InputTextEdit", true) as Edit;
                if (inputTextEdit != null)
                {
                    inputTextEdit.Text = "";
                    inputTextEdit.GotFocus += new System.Windows.RoutedEventHandler(helpTextEditFocusHandler);
                }

            }
        }

        /// <summary>
        /// For each text, "none" removes the stored string; any other state stores the edit's text
        /// and writes "text" under the companion item.
        /// </summary>
        protected override void OnOK()
        {
            Radio statusTextNone = this.Find("IDC_StatusText_None", true) as Radio;

            if (statusTextNone != null)
            {
                System.Nullable<bool> isCheck = statusTextNone.IsChecked;

                // Only a definite true counts as "none", so a null state is saved as typed text.
                if (isCheck == true)
                { // none checked
                    if (mSet.ItemExist(522))
                    {
                        mSet.RemoveItem(522);
                    }
                }
                else
                { // none unchecked
                    Edit inputTextEdit = this.Find("IDC_StatusText_InputTextEdit", true) as Edit;
                    if (inputTextEdit != null)
                    {
                        mSet.SetString(522, inputTextEdit.Text);
                    }
                    // Item 521 is set to "text" whenever the status text is saved, even when the
                    // edit was not found.
                    mSet.SetString(521, "text");
                }
            }

            Radio helpTextNone = this.Find("IDC_HelpText_None", true) as Radio;

            if (helpTextNone != null)
            {
                System.Nullable<bool> isCheck = helpTextNone.IsChecked;

                if (isCheck == true)
                { // none checked
                    if (mSet.ItemExist(520))
                    {
                        mSet.RemoveItem(520);
                    }
                }
                else
                { // none unchecked
                    Edit inputTextEdit = this.Find("IDC_HelpText_InputTextEdit", true) as Edit;
                    if (inputTextEdit != null)
                    {
                        mSet.SetString(520, inputTextEdit.Text);
                    }
                    // This does the same for the help text, with item 519 as the companion.
                    mSet.SetString(519, "text");
                }
            }

            base.OnOK();
        }

        /// <summary>
        /// Fires on focus rather than on typing, so simply tabbing into the edit selects input
        /// text, and OnOK will then save the edit's contents.
        /// </summary>
        private void statusTextEditFocusHandler(object sender, System.Windows.RoutedEventArgs e)
        {
            Radio inputText = this.Find("IDC_StatusText_InputText", true) as Radio;
            if (inputText != null)
            {
                inputText.IsChecked = true;
            }
        }

        private void helpTextEditFocusHandler(object sender, System.Windows.RoutedEventArgs e)
        {
            Radio inputText = this.Find("IDC_HelpText_InputText", true) as Radio;
            if (inputText != null)
            {
                inputText.IsChecked = true;
            }
        }
    }
}
