/*
 * Drives a parameter-set dialog for choosing a short text, a shape from a list and one of three
 * styles stored under ID_CharType as 0, 1 or 2. On init, the edit box and shape list are bound to
 * the set. The recent-text list is filled from the recent manager, or from eight localized default
 * strings if that yields nothing. OnInitFocus checks and focuses the button matching the stored
 * style and wires the three style buttons. Each button rewrites ID_CharType, toggles the shape
 * list and updates the checked state. On OK, the current text is pushed to the front of the recent
 * list before the base commits.
 */
namespace Hword.Dlg
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;
    using Talretec.Frame;
    using Talretec.Frame.UxXml;
    using Talretec.Office.Dlg;
    using System;
    using System.Collections.Generic;

    public class CircleCharsDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main = 0,
        }

        /// <summary>
        /// IDC_EDIT_EditText holds the text, IDC_LIST_ShapeList the chosen shape and ID_CharType
        /// the style: 0 none, 1 small char, 2 large symbol.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_BUTTON_None = 0,
            IDC_BUTTON_SMALL_CHAR,
            IDC_BUTTON_LARGE_SYMBOL,
            IDC_EDIT_EditText,
            IDC_LIST_ShapeList,
            IDC_EditTextList,

            ID_CharType,
        }

        public CircleCharsDlg(Talretec.Controls.Engine engine) :
            base(engine, "hword_circle_char_dlg.xml")
        {
        }

        /// <summary>
        /// InitComponent runs before LoadCircleTextMRU, so the text list already has its one-column
        /// layout and click handler when items are added.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            this.InitComponent();

            this.LoadCircleTextMRU();
        }

        /// <summary>
        /// The recent list is saved first, from the edit box and list as they stand when OK is
        /// pressed.
        /// </summary>
        protected override void OnOK()
        {
            this.SaveCircleTextMRU();

            base.OnOK();
        }

        /// <summary>
        /// When ID_CharType is absent, nothing is checked or focused. With 0, only focus moves to
        /// None; its IsChecked is not touched. With 1 or 2, the matching button is both checked and
        /// focused. The shape list's enabled state is not adjusted here, even for style 0.
        /// </summary>
        protected override void OnInitFocus()
        {
            base.OnInitFocus();

            int id = (int)ItemId.ID_CharType;

            Talretec.Controls.Widgets.Button noneButton = this.Find("IDC_BUTTON_None", true) as Talretec.Controls.Widgets.Button;
            if (noneButton != null)
            {
                noneButton.Commanding += StyleNoneButton_Commanding;

                if (Set.ItemExist(id) && Set.GetInt(id) == 0)
                {
                    noneButton.Focus();
                }
            }

            Talretec.Controls.Widgets.Button smallCharButton = this.Find("IDC_BUTTON_SmallChar", true) as Talretec.Controls.Widgets.Button;
            if (smallCharButton != null)
            {
                if (Set.ItemExist(id))
                {
                    smallCharButton.IsChecked = Set.GetInt(id) == 1;

                    if (Set.ItemExist(id) && Set.GetInt(id) == 1)
                    {
                        smallCharButton.Focus();
                    }
                }

                smallCharButton.Commanding += StyleSmallCharButton_Commanding;
            }

            Talretec.Controls.Widgets.Button largeSymbolButton = this.Find("IDC_BUTTON_LargeSymbol", true) as Talretec.Controls.Widgets.Button;
            if (largeSymbolButton != null)
            {
                if (Set.ItemExist(id))
                {
                    largeSymbolButton.IsChecked = Set.GetInt(id) == 2;

                    if (Set.ItemExist(id) && Set.GetInt(id) == 2)
                    {
                        largeSymbolButton.Focus();
                    }
                }
                
                largeSymbolButton.Commanding += StyleLargeSymbolButton_Commanding;
            }
        }

        /// <summary>
        /// The edit box and the shape list's selection are bound to their set keys through Binder.
        /// The recent-text list is not bound; its clicks go through TextList_Commanding instead.
        /// </summary>
        private void InitComponent()
        {
            int id = (int)ItemId.IDC_EDIT_EditText;
            Talretec.Controls.Widgets.Edit editText = this.Find("IDC_EDIT_EditText", true) as Talretec.Controls.Widgets.Edit;
            if (editText != null)
            {
                Binder.BindEdit(editText, Set, id);
                editText.TextChanged += EditText_TextChanged;
            }

            Talretec.Controls.Widgets.List editTextList = this.Find("IDC_EditTextList", true) as Talretec.Controls.Widgets.List;
            if (editTextList != null)
            {
                editTextList.IsFixColCount = true;
                editTextList.ColCount = 1;
                editTextList.Commanding += TextList_Commanding;
            }

            id = (int)ItemId.IDC_LIST_ShapeList;
            Talretec.Controls.Widgets.List shapelist = this.Find("IDC_LIST_ShapeList", true) as Talretec.Controls.Widgets.List;
            if (shapelist != null)
            {
                shapelist.IsFixColCount = true;
                shapelist.ColCount = 1;
                Binder.BindSelect(shapelist, Set, id, 5);
            }
        }

        /// <summary>
        /// If the recent manager is not an HwordRecentManager, or it returns no entries, the list
        /// stays empty. In that case the eight default strings are loaded instead.
        /// </summary>
        private void LoadCircleTextMRU()
        {
            Talretec.Controls.Widgets.List editTextList = this.Find("IDC_EditTextList", true) as Talretec.Controls.Widgets.List;
            if (editTextList == null)
            {
                return;
            }

            HwordRecentManager recentManager = Engine.RecentManager as HwordRecentManager;
            if (recentManager != null)
            {
                List<string> list = recentManager.GetCircleTextList();

                foreach (string caption in list)
                {
                    editTextList.Add(new Talretec.Controls.Data(caption));
                }
            }

            if (editTextList.ItemsSource.Count == 0)
            {
                this.LoadCircleCharText();
            }
        }

        private void LoadCircleCharText()
        {
            Talretec.Controls.Widgets.List editTextList = this.Find("IDC_EditTextList", true) as Talretec.Controls.Widgets.List;
            if (editTextList == null)
                return;

            // String keys are the prefix plus 1 through 8, for example
            // IDS_CIRCLE_CHAR_DEFAULT_CHAR3 when i is 3.
            for (int i = 1; i <= 8; i++)
            {
                string code = "IDS_CIRCLE_CHAR_DEFAULT_CHAR" + i;
                string caption = Engine.StringManager.GetString(code);
                editTextList.Add(new Talretec.Controls.Data(caption));
            }
        }

        /// <summary>
        /// Builds the new recent list: the entered text first, then up to the first eight existing
        /// captions, dropping exact (ordinal, case-sensitive) matches of the new text. For example,
        /// list [A, B, C] with new text B gives [B, A, C]. When the new text is not among the first
        /// eight captions, the result holds nine entries. An empty edit box leaves the stored list
        /// unchanged.
        /// </summary>
        private void SaveCircleTextMRU()
        {
            Talretec.Controls.Widgets.Edit editText = this.Find("IDC_EDIT_EditText", true) as Talretec.Controls.Widgets.Edit;
            if (editText == null)
            {
                return;
            }

            Talretec.Controls.Widgets.List editTextList = this.Find("IDC_EditTextList", true) as Talretec.Controls.Widgets.List;
            if (editTextList == null)
            {
                return;
            }

            string newText = editText.Text;
            if (newText.Length == 0)
            {
                return;
            }

            List<string> circleTexts = new List<string>();
            circleTexts.Add(newText);

            for (int i = 0; i < editTextList.ItemsSource.Count && i < 8; i++)
            {
                string caption = editTextList.GetItemAt(i).Caption;

                if (caption.Equals(newText))
                    continue;

                circleTexts.Add(caption);
            }

            HwordRecentManager recentManager = Engine.RecentManager as HwordRecentManager;
            if (recentManager != null)
            {
                recentManager.SetCircleTextList(circleTexts);
            }
        }

        /// <summary>
        /// Disables the shape list, leaves None as the only checked button and writes 0 to
        /// ID_CharType. The small-char and large-symbol handlers below mirror this with 1 and 2,
        /// but they re-enable the list.
        /// </summary>
        private void StyleNoneButton_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Button clickedButton = sender as Talretec.Controls.Widgets.Button;

            if (clickedButton != null)
            {
                Talretec.Controls.Widgets.List shapelist = this.Find("IDC_LIST_ShapeList", true) as Talretec.Controls.Widgets.List;
                if (shapelist != null)
                {
                    if (shapelist.IsEnabled)
                    {
                        shapelist.IsEnabled = false;
                    }
                }

                UpdateButton(ItemId.IDC_BUTTON_None);

                Set.SetInt((int)ItemId.ID_CharType, 5, 0);
            }
        }

        private void StyleSmallCharButton_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Button clickedButton = sender as Talretec.Controls.Widgets.Button;

            if (clickedButton != null)
            {
                Talretec.Controls.Widgets.List shapelist = this.Find("IDC_LIST_ShapeList", true) as Talretec.Controls.Widgets.List;
                if (shapelist != null)
                {
                    if (!shapelist.IsEnabled)
                    {
                        shapelist.IsEnabled = true;
                    }
                }

                UpdateButton(ItemId.IDC_BUTTON_SMALL_CHAR);

                Set.SetInt((int)ItemId.ID_CharType, 5, 1);
            }
        }

        private void StyleLargeSymbolButton_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Button clickedButton = sender as Talretec.Controls.Widgets.Button;

            if (clickedButton != null)
            {
                Talretec.Controls.Widgets.List shapelist = this.Find("IDC_LIST_ShapeList", true) as Talretec.Controls.Widgets.List;
                if (shapelist != null)
                {
                    if (!shapelist.IsEnabled)
                    {
                        shapelist.IsEnabled = true;
                    }
                }

                UpdateButton(ItemId.IDC_BUTTON_LARGE_SYMBOL);

                Set.SetInt((int)ItemId.ID_CharType, 5, 2);
            }
        }

        /// <summary>
        /// Limits the text to a width of 2, counting UTF-16 units of 127 or below as 1 and others
        /// as 2. Text shorter than 2 units is not measured, so it is left as typed. Over the limit,
        /// only the last unit is kept: typing c after ab gives width 3, which is trimmed to c. At
        /// exactly 2, as with ab, the whole text is selected so the next keystroke replaces it.
        /// </summary>
        private void EditText_TextChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            Talretec.Controls.Widgets.Edit clickedEdit = sender as Talretec.Controls.Widgets.Edit;

            string text = clickedEdit.Text;
            int length = text.Length;
            int currLength = 0;

            if (length >= 2)
            {
                for (int i = 0; i < length; i++)
                {
                    if (text[i] <= 127)
                    {
                        currLength += 1;
                    }
                    else
                    {
                        currLength += 2;
                    }
                }
            }

            if (currLength > 2)
            {
                text = text.Substring(text.Length - 1, 1);
                clickedEdit.Text = text;
                clickedEdit.SelectAll();
            }
            else if (currLength == 2)
            {
                clickedEdit.SelectAll();
            }
        }

        /// <summary>
        /// Copies the clicked caption into the edit box and selects it. It also writes the caption
        /// to the IDC_EDIT_EditText key in the set directly.
        /// </summary>
        private void TextList_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.List clickedList = sender as Talretec.Controls.Widgets.List;

            if (clickedList != null)
            {
                Talretec.Controls.Widgets.Edit editText = this.Find("IDC_EDIT_EditText", true) as Talretec.Controls.Widgets.Edit;

                if (editText != null && clickedList.SelectedItem != null)
                {
                    string selectedText = clickedList.SelectedItem.Caption;
                    editText.Text = selectedText;
                    editText.SelectAll();

                    Set.SetString((int)ItemId.IDC_EDIT_EditText, selectedText);
                }
            }
        }

        /// <summary>
        /// Clears all three buttons, then checks only the one matching id, so they behave like
        /// radio buttons. Any other id leaves all three unchecked.
        /// </summary>
        private void UpdateButton(ItemId id)
        {
            Talretec.Controls.Widgets.Button noneButton = this.Find("IDC_BUTTON_None", true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button smallCharButton = this.Find("IDC_BUTTON_SmallChar", true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button largeSymbolButton = this.Find("IDC_BUTTON_LargeSymbol", true) as Talretec.Controls.Widgets.Button;

            noneButton.IsChecked = false;
            smallCharButton.IsChecked = false;
            largeSymbolButton.IsChecked = false;

            switch (id)
            {
                case ItemId.IDC_BUTTON_None:
                    noneButton.IsChecked = true;
                    break;
                case ItemId.IDC_BUTTON_SMALL_CHAR:
                    smallCharButton.IsChecked = true;
                    break;
                case ItemId.IDC_BUTTON_LARGE_SYMBOL:
                    largeSymbolButton.IsChecked = true;
                    break;
                default:
                    break;
            }
        }
    }
}
