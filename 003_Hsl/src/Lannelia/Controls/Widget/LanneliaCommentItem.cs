using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// One comment in the comment tree: its author (with initial and colour), date, text, and a
    /// reply box; replies are its child items. It is identified by (author index, comment index).
    /// Its user actions go to the LanneliaCommentTreeViewImpl above it, which turns them into
    /// commands.
    /// </summary>
    public class LanneliaCommentItem : TreeViewItem
    {
        private readonly int m_AuthorIndex;
        private readonly int m_CommentIndex;
        private readonly DateTime m_DateTime;
        private readonly TextBlock m_DateText;
        private readonly TextBox m_CommentText;
        private readonly TextBox m_ReplyText;
        private readonly Button m_RemoveButton;
        private readonly Border m_Header;
        private bool m_IsTextEditing;
        private bool m_IsReadOnly;

        public LanneliaCommentItem(int authorIndex, int commentIndex, string author, string authorInitial, Color color, string text, DateTime dateTime)
        {
            m_AuthorIndex = authorIndex;
            m_CommentIndex = commentIndex;
            m_DateTime = dateTime;

            var initial = new Border
            {
                Background = new SolidColorBrush(color),
                Width = 20,
                Height = 20,
                CornerRadius = new CornerRadius(10),
                Child = new TextBlock { Text = authorInitial, Foreground = Brushes.White, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center },
            };
            m_DateText = new TextBlock { Margin = new Thickness(6, 0, 0, 0), Foreground = Brushes.Gray };
            m_RemoveButton = new Button { Content = "×", Margin = new Thickness(6, 0, 0, 0), Padding = new Thickness(2, 0, 2, 0) };
            m_RemoveButton.Click += (sender, e) => RunOnTree(tree => tree.CommentItemOnRemove(this));
            var authorLine = new StackPanel { Orientation = Orientation.Horizontal };
            authorLine.Children.Add(initial);
            authorLine.Children.Add(new TextBlock { Text = author, Margin = new Thickness(6, 0, 0, 0), FontWeight = FontWeights.Bold });
            authorLine.Children.Add(m_DateText);
            authorLine.Children.Add(m_RemoveButton);

            m_CommentText = new TextBox { Text = text, TextWrapping = TextWrapping.Wrap, IsReadOnly = true, BorderThickness = new Thickness(0), Background = Brushes.Transparent };
            m_CommentText.LostKeyboardFocus += CommentText_LostKeyboardFocus;
            m_ReplyText = new TextBox { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 4, 0, 0) };
            m_ReplyText.LostKeyboardFocus += ReplyText_LostKeyboardFocus;

            var panel = new StackPanel();
            panel.Children.Add(authorLine);
            panel.Children.Add(m_CommentText);
            panel.Children.Add(m_ReplyText);
            m_Header = new Border { Child = panel, Padding = new Thickness(4), BorderThickness = new Thickness(1), BorderBrush = Brushes.Transparent };
            m_Header.MouseEnter += (sender, e) => RunOnTree(tree => tree.MouseEnterCommentItem(this));
            m_Header.MouseLeave += (sender, e) => RunOnTree(tree => tree.MouseLeaveCommentItem(this));
            Header = m_Header;

            Expanded += (sender, e) => { if (e.OriginalSource == this) RunOnTree(tree => tree.CommentItemOnExpanded(this)); };
            Collapsed += (sender, e) => { if (e.OriginalSource == this) RunOnTree(tree => tree.CommentItemOnCollapsed(this)); };

            UpdateDateText();
        }

        /// <summary>
        /// (author index, comment index).
        /// </summary>
        public KeyValuePair<int, int> GetCommentIndex()
        {
            return new KeyValuePair<int, int>(m_AuthorIndex, m_CommentIndex);
        }

        public string GetCommentText()
        {
            return m_CommentText.Text;
        }

        public string GetReplyText()
        {
            return m_ReplyText.Text;
        }

        public bool IsTextEditing()
        {
            return m_IsTextEditing;
        }

        /// <summary>
        /// Opens the comment's text for editing, unless the tree is read-only.
        /// </summary>
        public void EditComment()
        {
            if (m_IsReadOnly)
                return;
            m_IsTextEditing = true;
            m_CommentText.IsReadOnly = false;
            m_CommentText.Focus();
            m_CommentText.SelectAll();
        }

        /// <summary>
        /// A read-only comment can be neither edited, replied to nor removed.
        /// </summary>
        public void SetReadOnly(bool isReadOnly)
        {
            m_IsReadOnly = isReadOnly;
            m_ReplyText.Visibility = isReadOnly ? Visibility.Collapsed : Visibility.Visible;
            m_RemoveButton.Visibility = isReadOnly ? Visibility.Collapsed : Visibility.Visible;
            foreach (object child in Items)
            {
                (child as LanneliaCommentItem)?.SetReadOnly(isReadOnly);
            }
        }

        /// <summary>
        /// Outlines the comment (or reply) with this index, and no other.
        /// </summary>
        public void HoverCommentIndex(KeyValuePair<int, int> index)
        {
            m_Header.BorderBrush = GetCommentIndex().Equals(index) ? Brushes.SteelBlue : Brushes.Transparent;
            foreach (object child in Items)
            {
                (child as LanneliaCommentItem)?.HoverCommentIndex(index);
            }
        }

        /// <summary>
        /// Selects the comment (or reply) with this index.
        /// </summary>
        public void SelectionCommentIndex(KeyValuePair<int, int> index)
        {
            if (GetCommentIndex().Equals(index))
                IsSelected = true;
            foreach (object child in Items)
            {
                (child as LanneliaCommentItem)?.SelectionCommentIndex(index);
            }
        }

        /// <summary>
        /// Shows how long ago the comment was written: minutes and hours within a day, else the
        /// date. The replies are updated with it.
        /// </summary>
        public void UpdateDateText()
        {
            TimeSpan age = DateTime.Now - m_DateTime;
            if (age.TotalMinutes < 1)
                m_DateText.Text = "0 min";
            else if (age.TotalHours < 1)
                m_DateText.Text = string.Format(CultureInfo.CurrentCulture, "{0} min", (int)age.TotalMinutes);
            else if (age.TotalDays < 1)
                m_DateText.Text = string.Format(CultureInfo.CurrentCulture, "{0} h", (int)age.TotalHours);
            else
                m_DateText.Text = m_DateTime.ToString("d", CultureInfo.CurrentCulture);
            foreach (object child in Items)
            {
                (child as LanneliaCommentItem)?.UpdateDateText();
            }
        }

        private void CommentText_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!m_IsTextEditing)
                return;
            m_IsTextEditing = false;
            m_CommentText.IsReadOnly = true;
            RunOnTree(tree => tree.CommentItemTextLostKeyboardFocus(this));
        }

        /// <summary>
        /// A non-empty reply is handed on when the reply box loses the focus, and the box is
        /// emptied for the next one.
        /// </summary>
        private void ReplyText_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(m_ReplyText.Text))
                return;
            RunOnTree(tree => tree.CommentItemReplyLostKeyboardFocus(this));
            m_ReplyText.Text = string.Empty;
        }

        private void RunOnTree(Action<LanneliaCommentTreeViewImpl> action)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(this);
            while (parent != null && !(parent is LanneliaCommentTreeViewImpl))
                parent = VisualTreeHelper.GetParent(parent);
            var tree = parent as LanneliaCommentTreeViewImpl;
            if (tree != null)
                action(tree);
        }
    }
}
