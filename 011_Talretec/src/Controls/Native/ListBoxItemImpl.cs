/*
 * Provides two controls: a text block that shows one span marked with (b)…(/b) in bold, with
 * static helpers that add or strip those markers, and a list item container that works with its
 * owning ListImpl. FormattedTextBlock reparses its Text each time the Text property changes. It
 * watches Text through a property descriptor that it detaches on unload and attaches again on
 * load. ListBoxItemImpl tracks a pressed state, passes hover and focus to the owner, lets the
 * owner veto a selection through OnCheckValid, and scrolls the owner's viewer when keyboard focus
 * moves with the Up or Down key held.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Reflection;

namespace Talretec.Controls.Native
{
    using System.ComponentModel;
    using Primitives = System.Windows.Controls.Primitives;

    /// <summary>
    /// Turns marker text into inlines: "ab(b)cd(/b)ef" becomes the run "ab", the bold run "cd" and
    /// the run "ef".
    /// </summary>
    public sealed class FormattedTextBlock : TextBlock
    {
        /// <summary>
        /// The substring offsets in UpdateCaption use 3 and 4, the lengths of these two markers, so
        /// those numbers must change if the markers change.
        /// </summary>
        public static readonly string OpenBoldBracket = "(b)";
        public static readonly string CloseBoldBracket = "(/b)";

        /// <summary>
        /// Watches TextProperty on this instance, because TextBlock offers no Text-changed event to
        /// override.
        /// </summary>
        private DependencyPropertyDescriptor pd = DependencyPropertyDescriptor.FromProperty(TextProperty, typeof(FormattedTextBlock));

        public FormattedTextBlock()
        {
            this.pd.AddValueChanged(this, this.pd_ValueChanged);
            this.Unloaded += this.this_Unloaded;
        }

        /// <summary>
        /// Only the first open marker and the first close marker are used, so any later marked
        /// spans stay as literal text inside the last run.
        /// </summary>
        private void UpdateCaption()
        {
            // Both markers must be present, so text with only one of them is shown as it is.
            if (!string.IsNullOrEmpty(Text) && Text.Contains(OpenBoldBracket) && Text.Contains(CloseBoldBracket))
            {
                string markedText = this.Text;
                // Clearing Text raises the value-changed handler again, but the text is then
                // empty, so that nested call does nothing.
                this.Text = "";

                int openBracketIndex = markedText.IndexOf(OpenBoldBracket);
                int closeBracketIndex = markedText.IndexOf(CloseBoldBracket);

                this.Inlines.Add(new Run(markedText.Substring(0, openBracketIndex)));
                // The bold text starts just past "(b)" and ends at the close marker: with open 2
                // and close 7 this is Substring(5, 2).
                this.Inlines.Add(new Bold(new Run(markedText.Substring(openBracketIndex + 3, closeBracketIndex - (openBracketIndex + 3)))));
                this.Inlines.Add(new Run(markedText.Substring(closeBracketIndex + 4)));
            }
        }

        private void pd_ValueChanged(object sender, System.EventArgs e)
        {
            this.UpdateCaption();
        }

        /// <summary>
        /// Detaching while unloaded keeps the descriptor from calling into a control that is out of
        /// the tree, and subscribing to Loaded restores the watch if the control returns.
        /// </summary>
        private void this_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Unloaded -= this.this_Unloaded;
            this.pd.RemoveValueChanged(this, this.pd_ValueChanged);
            this.Loaded += this.this_Loaded;
        }

        /// <summary>
        /// Mirrors this_Unloaded, so exactly one of the two handlers is subscribed at any time.
        /// </summary>
        private void this_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.this_Loaded;
            this.pd.AddValueChanged(this, this.pd_ValueChanged);
            this.Unloaded += this.this_Unloaded;
        }


        /// <summary>
        /// Strips old markers first, so calling this again with a new target moves the bold span
        /// and does not nest markers.
        /// </summary>
        public static string UpdateBoldBrackets(string text, string targetText, bool ignoreCase = false)
        {
            text = RemoveBoldBrackets(text);

            return AddBoldBrackets(text, targetText, ignoreCase);
        }


        /// <summary>
        /// Returns the input unchanged when either string is null or empty.
        /// </summary>
        public static string AddBoldBrackets(string text, string targetText, bool ignoreCase = false)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(targetText))
            {
                return text;
            }


            // The case-insensitive path marks only the first match and keeps that match's original
            // casing.
            if (ignoreCase)
            {
                int index = text.IndexOf(targetText, System.StringComparison.CurrentCultureIgnoreCase);
                if (index > -1)
                {
                    text = text.Insert(index, OpenBoldBracket);

                    // The close marker goes after the match plus the inserted open marker: "Open
                    // file" with target "file" gives index 5, then an insert at 5+4+3=12, giving
                    // "Open (b)file(/b)".
                    text = text.Insert(index + targetText.Length + OpenBoldBracket.Length, CloseBoldBracket);
                }

                return text;
            }

            // The case-sensitive path wraps every ordinal occurrence, although FormattedTextBlock
            // bolds only the first.
            return text.Replace(targetText, OpenBoldBracket + targetText + CloseBoldBracket);
        }


        /// <summary>
        /// Null or empty input comes back as it is.
        /// </summary>
        public static string RemoveBoldBrackets(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                text = text.Replace(OpenBoldBracket, string.Empty);
                text = text.Replace(CloseBoldBracket, string.Empty);
            }

            return text;
        }
    }




    /// <summary>
    /// A list item container that gets its hover, focus and selection behaviour from the ListImpl
    /// that generated it.
    /// </summary>
    internal class ListBoxItemImpl : ListBoxItem
    {
        /// <summary>
        /// True only while the left button is held over the item: it is set on entering with the
        /// button down and cleared on leave or button release.
        /// </summary>
        public static readonly DependencyProperty IsPressedProperty =
                DependencyProperty.Register("IsPressed", typeof(bool), typeof(ListBoxItemImpl), new PropertyMetadata(false));

        public bool IsPressed
        {
            get { return (bool)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }


        public static readonly DependencyProperty IsContextOpenedProperty =
            DependencyProperty.Register("IsContextOpened", typeof(bool), typeof(ListBoxItemImpl), new PropertyMetadata(false));

        public bool IsContextOpened
        {
            get { return (bool)GetValue(IsContextOpenedProperty); }
            set { SetValue(IsContextOpenedProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            IsPressed = false;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                IsPressed = true;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            IsPressed = false;
        }

        /// <summary>
        /// Marks the move as handled before the base call. When the owner does not select on focus,
        /// or is a submenu, it tells the owner which item the pointer is over.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            e.Handled = true;

            ListImpl owner = ItemsControl.ItemsControlFromItemContainer(this) as ListImpl;
            if (owner != null)
            {
                if (!owner.ChangeSelectAsFocus || owner.ContainerType == Talretec.Controls.ContainerType.Submenu)
                {
                    owner.NotifyListBoxItemEnter(this);
                }
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// The base focus handling runs only without an owner, or when the owner selects on focus
        /// and is not a submenu. Otherwise it is suppressed and the mouse-move notification drives
        /// the highlight.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            ListImpl owner = ItemsControl.ItemsControlFromItemContainer(this) as ListImpl;
            if (owner == null || (owner.ChangeSelectAsFocus == true && owner.ContainerType != Talretec.Controls.ContainerType.Submenu))
            {
                base.OnGotFocus(e);
            }
        }

        /// <summary>
        /// Without a ListImpl owner this returns before the base handler runs.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            ListImpl owner = ItemsControl.ItemsControlFromItemContainer(this) as ListImpl;
            if (owner == null)
            {
                return;
            }

            // Scrolling into view and selecting on focus happen only when the last input came from
            // the keyboard, not from a mouse click.
            bool isReceivedFromKeyboard = InputManager.Current.MostRecentInputDevice is KeyboardDevice;

            if (owner != null && isReceivedFromKeyboard)
            {
                owner.ScrollIntoView(this);
            }

            if (owner != null && owner.ChangeSelectAsFocus && isReceivedFromKeyboard)
            {
                if (owner.IsLoaded && owner.SelectedIndex > -1)
                {
                    // The owner can mark the event handled to reject leaving the current
                    // selection, in which case this item is deselected and the base handler is
                    // skipped.
                    owner.OnCheckValid(e);
                    if (e.Handled)
                    {
                        IsSelected = false;
                        return;
                    }
                }
                // Calls ListBox's non-public MakeSingleSelection so that this item becomes the
                // only selection, as a keyboard move in single mode would.
                typeof(ListBox).GetMethod("MakeSingleSelection", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(owner, new object[] { this });
            }
            else if (e.NewFocus is ListBoxItemImpl && owner.ScrollViewer.CanContentScroll && owner.StackPanel != null)
            {
                // With item-based scrolling, offsets count items, so the item's top is its index
                // and its bottom is index + 1.
                int horVisibleCount = 1;
                int index = owner.ItemContainerGenerator.IndexFromContainer((e.NewFocus as FrameworkElement)) / horVisibleCount;

                double valueH = index;

                double valueNextH = index + 1;

                // An item fully inside the viewport needs no scroll. For index 10, offset 3 and
                // viewport 5, the bottom 11 passes 8, so it must scroll.
                if ((owner.ScrollViewer.VerticalOffset <= valueH) && (valueNextH <= owner.ScrollViewer.VerticalOffset + owner.ScrollViewer.ViewportHeight))
                {
                }
                else if (Keyboard.IsKeyDown(Key.Up))
                {
                    owner.ScrollViewer.ScrollToVerticalOffset(valueH);
                }
                else if (Keyboard.IsKeyDown(Key.Down))
                {
                    // With Down held, the item's bottom is aligned to the viewport bottom: 11 - 5
                    // = 6, which shows items 6 to 10.
                    owner.ScrollViewer.ScrollToVerticalOffset(valueNextH - owner.ScrollViewer.ViewportHeight);
                }
            }
            else if (e.NewFocus is ListBoxItemImpl)
            {
                // Reached for pixel scrolling, or when the owner has no StackPanel. Offsets here
                // are in device-independent pixels.
                int index = owner.ItemContainerGenerator.IndexFromContainer((e.NewFocus as FrameworkElement));

                int horVisibleCount = 1;

                ListBoxItem lbi = e.NewFocus as ListBoxItemImpl;
                // Without a StackPanel the items are taken to wrap in rows, so the index becomes a
                // row number: viewport 300 wide with items 100 wide gives 3 per row, and item 7 is
                // in row 2.
                if (owner.StackPanel == null)
                {
                    if (lbi.ActualWidth > 0)
                    {
                        if ((int)(owner.ScrollViewer.ViewportWidth / lbi.ActualWidth) > 0)
                        {
                            horVisibleCount = (int)(owner.ScrollViewer.ViewportWidth / lbi.ActualWidth);
                        }
                    }
                    index = owner.ItemContainerGenerator.IndexFromContainer((e.NewFocus as FrameworkElement)) / horVisibleCount;
                }
                // The row height is the focused item's height plus its vertical margins, so all
                // rows are assumed to match it: 40 + 5 + 5 = 50, and row 2 spans 100 to 150.
                double height = lbi.ActualHeight + lbi.Margin.Top + lbi.Margin.Bottom;
                double valueH = index * height;

                double heightNext = lbi.ActualHeight + lbi.Margin.Top + lbi.Margin.Bottom;
                double valueNextH = valueH + heightNext;

                // As in the item branch, no scroll happens while the row is fully visible. Up
                // aligns the top and Down aligns the bottom.
                if ((owner.ScrollViewer.VerticalOffset <= valueH) && (valueNextH <= owner.ScrollViewer.VerticalOffset + owner.ScrollViewer.ViewportHeight))
                {
                }
                else if (Keyboard.IsKeyDown(Key.Up))
                {
                    owner.ScrollViewer.ScrollToVerticalOffset(valueH);
                }
                else if (Keyboard.IsKeyDown(Key.Down))
                {
                    owner.ScrollViewer.ScrollToVerticalOffset(valueNextH - owner.ScrollViewer.ViewportHeight);
                }
            }
            base.OnGotKeyboardFocus(e);
        }

        /// <summary>
        /// Gives the owner the same veto as keyboard focus. Once it is loaded and has a selection,
        /// a handled event reverts this item's selection and skips the base handler.
        /// </summary>
        protected override void OnSelected(RoutedEventArgs e)
        {
            ListImpl owner = ItemsControl.ItemsControlFromItemContainer(this) as ListImpl;
            if (owner != null && owner.IsLoaded && owner.SelectedIndex > -1)
            {
                owner.OnCheckValid(e);
                if (e.Handled)
                {
                    IsSelected = false;
                    return;
                }
            }
            base.OnSelected(e);
        }
    }
}
